using UnityEngine;

public class GameManager : MonoBehaviour {

	/// <summary>
	/// Set once the level's task is done.
	/// </summary>
	public static bool LevelCleared;
}
