using System;

using UnityEngine;

public class FlightOnHit : MonoBehaviour
{
    public String[] Tag = new string[] { "Scene" };

    public int Damage = 100;

    public AudioClip[] SoundOnHit;

    [HideInInspector]
    public bool terrainHitDestroy;

	// Use this for initialization
	void Start ()
	{
	}

    void OnCollisionEnter(Collision collision)
    {
        // A hit counts on an object tagged with one of Tag, and every hit counts while terrainHitDestroy is set.
        bool foundTag = terrainHitDestroy || Array.IndexOf(Tag, collision.gameObject.tag) >= 0;

        if (foundTag)
        {
            if (SoundOnHit.Length > 0)
            {
                // The integer Range excludes the length, so every index is valid.
                AudioSource.PlayClipAtPoint(SoundOnHit[UnityEngine.Random.Range(0, SoundOnHit.Length)], transform.position);
            }

            // The struck object is passed along with the damage.
            if (GetComponent<DamageManager>())
                GetComponent<DamageManager>().ApplyDamage(Damage, collision.gameObject);
        }
    }

}
