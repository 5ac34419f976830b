using UnityEngine;

/// <summary>
/// The hunt's rules, on the object named "GamePlayControl": the targets left to kill, and whether the
/// level is cleared, lost or paused.
/// </summary>
public class GamePlayScript : MonoBehaviour {

	public static bool levelClear;
	public static bool gameOver;
	public static bool pause;

	/// <summary>
	/// The targets left to kill, counted at Start from the deer marked thisIsTarget.
	/// </summary>
	public static int targetNumber;

	void Start () {

		levelClear = false;
		gameOver = false;
		pause = false;
		targetNumber = 0;

		foreach(AnimalBehavior deer in FindObjectsOfType<AnimalBehavior>()) {

			if(deer.thisIsTarget)
				targetNumber++;

		}
	}

	void Update () {

		if(targetNumber <= 0 && !gameOver)
			levelClear = true;

	}

	/// <summary>
	/// Sets the whole herd running: every deer not yet running takes alarm and flees.
	/// </summary>
	public void ActivateRun () {

		AnimalBehavior.gunFire = true;

	}
}
