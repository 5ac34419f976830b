using UnityEngine;

public class Gun : MonoBehaviour {

	/// <summary>
	/// True while the gun may shoot.
	/// </summary>
	public static bool allowShoot;

	// The gun is ready once it has started.
	void Start () {

		allowShoot = true;

	}
}
