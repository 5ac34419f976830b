using UnityEngine;

/// <summary>
/// The game's pause state, set by its pause button.
/// </summary>
public class Pause : MonoBehaviour {

	/// <summary>
	/// True while the game is paused.
	/// </summary>
	public static bool p;
}
