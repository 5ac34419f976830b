using UnityEngine;

public class RotateTyres : MonoBehaviour {

	/// <summary>
	/// While set, the tyres turn.
	/// </summary>
	public static bool rotateTyre;

	public float degreesPerSecond = 360.0f;

	void Start () {

		rotateTyre = false;

	}

	void Update () {

		if(rotateTyre)
			transform.Rotate(new Vector3(degreesPerSecond * Time.deltaTime, 0, 0));

	}
}
