/*
 * Each frame publishes accelerometer input minus a baseline, which Calliberate captures from the
 * current reading and Start resets.
 */
using UnityEngine;

public class AccelerometerCalibrator : MonoBehaviour {
	
	private static Vector3 FirstInput = Vector3.zero;
	public static Vector3 CalliberatedInput;
	
	void Start () {
		
		FirstInput = Vector3.zero;
		
	}
	
	void Update () {
		
		CalliberatedInput = Input.acceleration - FirstInput;

	}

	public static void Calliberate() {
		
		FirstInput = Input.acceleration;
		
	}
}
