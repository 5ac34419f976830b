using UnityEngine;

/// <summary>
/// Marker only: a fleeing deer reaching this point is removed and may end the game.
/// </summary>
public class FinalPoint : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
