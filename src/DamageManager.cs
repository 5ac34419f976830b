using UnityEngine;

public class DamageManager : MonoBehaviour {

	public int HP = 100;

	/// <summary>
	/// Takes the damage off HP; at 0 or less the object is destroyed.
	/// </summary>
	public void ApplyDamage (int damage, GameObject killer) {

		HP -= damage;

		if(HP <= 0)
			Destroy(gameObject);

	}
}
