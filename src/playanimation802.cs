using UnityEngine;

/// <summary>
/// Landing gear: when isOpen changes, its Animation's clip plays forward (opening) or backward (closing).
/// </summary>
public class playanimation802 : MonoBehaviour {

	public bool isOpen;
	private bool wasOpen;

	void Update () {

		if(isOpen != wasOpen) {

			wasOpen = isOpen;

			AnimationState gear = GetComponent<Animation>()[GetComponent<Animation>().clip.name];
			gear.speed = isOpen ? 1.0f : -1.0f;

			// A clip at rest stands at 0, so closing starts from its end.
			if(!isOpen && gear.normalizedTime == 0)
				gear.normalizedTime = 1.0f;

			GetComponent<Animation>().Play();

		}
	}
}
