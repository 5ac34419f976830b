/*
 * Keeps a fire's health from 10000 down to 0, taking 10 off for each particle collision from a
 * "Water"-tagged object, and shrinks the flame emitters in steps below 7000, 5000 and 2500. At
 * exactly 0 it stops emission, moves the smoke to its parent's origin, untags the object and plays
 * the extinguish sound once. OnGUI draws a bar whose width eases toward the current health and
 * whose color flashes red after each hit and fades back to white. fireHealth, started and paused
 * are static, so every instance shares them.
 */
using UnityEngine;

public class FireScript : MonoBehaviour
{	
	/// <summary>
	/// Start resets it to full, so the last fire to start sets the shared value.
	/// </summary>
	public static int fireHealth = 10000;
	public GameObject outerCore, innerCore, smoke;
	public static bool started = true;
	private Texture2D fireHealthTex;
	private AudioClip fireExtinguished;
	private float fireHealthTexWidth;
	private float val;
	/// <summary>
	/// Each flag makes its step run once, since the health tests stay true on later frames.
	/// </summary>
	private bool below75, below50, below25, done, lerpVal;
	public static bool paused;
	private Color fireHealthColor;

	void Start ()
	{
		gameObject.tag = "Fire";
		fireHealth = 10000;
		below75 = false;
		below50 = false;
		below25 = false;
		done = false;
		paused = false;
		lerpVal = false;
		val = 0;
		fireHealthTexWidth = 1;
		fireHealthColor = new Color(1,1,1);
	}
	void Awake () {
		
		//Set required textures/sounds for later use at the start		
		fireHealthTex = Resources.Load("Rectangle 1 copy 18",typeof(Texture2D)) as Texture2D;
		// A missing clip loads as null, which the check before playing it tolerates.
		fireExtinguished = Resources.Load("FireExtinguished",typeof(AudioClip)) as AudioClip;
			
	}
	
	void Update ()
	{	
		if(lerpVal)
		{
			// Easing toward 1.2 instead of 1 lets val actually pass 1 and stop; from 0 it goes
			// 0.024, then about 0.048.
			val = Mathf.Lerp(val,1.2f,0.02f);
			if(val >= 1)
			{
				lerpVal = false;
				val = 1;
			}
			fireHealthColor = new Color(1,val,val);
		}
		// paused simply mirrors Pause.p and hides the bar while set.
		if(Pause.p && !paused)
		{
			paused = true;
		}
		if(!Pause.p && paused)
		{
			paused = false;
		}
		//Bar Health
		fireHealthTexWidth = Mathf.Lerp(fireHealthTexWidth,(float)fireHealth/10000,0.1f);
		
		//Check quantity of emission in fire and kind of fire. Work with emissions of all particles in fire system.
		if(!below75 && fireHealth < 7000)
		{
			// Cuts compound: a maxEmission of 100 becomes 50 below 7000, 32.5 below 5000, and
			// 16.25 below 2500.
			outerCore.GetComponent<ParticleEmitter>().maxEmission =  outerCore.GetComponent<ParticleEmitter>().maxEmission - ( outerCore.GetComponent<ParticleEmitter>().maxEmission * 0.5f );
			outerCore.GetComponent<ParticleEmitter>().minEmission =  outerCore.GetComponent<ParticleEmitter>().minEmission - ( outerCore.GetComponent<ParticleEmitter>().minEmission * 0.5f );
			innerCore.GetComponent<ParticleEmitter>().maxEmission = innerCore.GetComponent<ParticleEmitter>().maxEmission - (innerCore.GetComponent<ParticleEmitter>().maxEmission * 0.5f);
			innerCore.GetComponent<ParticleEmitter>().minEmission = innerCore.GetComponent<ParticleEmitter>().minEmission - (innerCore.GetComponent<ParticleEmitter>().minEmission * 0.5f);
			below75 = true;
		}
		if(!below50 && fireHealth < 5000)
		{
			outerCore.GetComponent<ParticleEmitter>().maxEmission =  outerCore.GetComponent<ParticleEmitter>().maxEmission - ( outerCore.GetComponent<ParticleEmitter>().maxEmission * 0.35f );
			outerCore.GetComponent<ParticleEmitter>().minEmission =  outerCore.GetComponent<ParticleEmitter>().minEmission - ( outerCore.GetComponent<ParticleEmitter>().minEmission * 0.35f );
			innerCore.GetComponent<ParticleEmitter>().maxEmission = innerCore.GetComponent<ParticleEmitter>().maxEmission - (innerCore.GetComponent<ParticleEmitter>().maxEmission * 0.35f);
			innerCore.GetComponent<ParticleEmitter>().minEmission = innerCore.GetComponent<ParticleEmitter>().minEmission - (innerCore.GetComponent<ParticleEmitter>().minEmission * 0.35f);
			below50 = true;
		}
		if(!below25 && fireHealth < 2500)
		{
			outerCore.GetComponent<ParticleEmitter>().maxEmission =  outerCore.GetComponent<ParticleEmitter>().maxEmission - ( outerCore.GetComponent<ParticleEmitter>().maxEmission * 0.5f );
			outerCore.GetComponent<ParticleEmitter>().minEmission =  outerCore.GetComponent<ParticleEmitter>().minEmission - ( outerCore.GetComponent<ParticleEmitter>().minEmission * 0.5f );
			innerCore.GetComponent<ParticleEmitter>().maxEmission = innerCore.GetComponent<ParticleEmitter>().maxEmission - (innerCore.GetComponent<ParticleEmitter>().maxEmission * 0.5f);
			innerCore.GetComponent<ParticleEmitter>().minEmission = innerCore.GetComponent<ParticleEmitter>().minEmission - (innerCore.GetComponent<ParticleEmitter>().minEmission * 0.5f);
			// The last step also halves particle size.
			outerCore.GetComponent<ParticleEmitter>().maxSize = outerCore.GetComponent<ParticleEmitter>().maxSize - (outerCore.GetComponent<ParticleEmitter>().maxSize * 0.5f);
			innerCore.GetComponent<ParticleEmitter>().maxSize = innerCore.GetComponent<ParticleEmitter>().maxSize - (innerCore.GetComponent<ParticleEmitter>().maxSize * 0.5f);
			below25 = true;
		}
		// The clamp in OnParticleCollision makes exactly 0 reachable.
		if(!done && fireHealth == 0)
		{
			gameObject.tag = "Untagged";
			outerCore.GetComponent<ParticleEmitter>().emit = false;
			innerCore.GetComponent<ParticleEmitter>().emit = false;
			smoke.transform.localPosition = new Vector3(0,0,0);
			done = true;
			if(fireExtinguished)
			{
				GetComponent<AudioSource>().PlayOneShot(fireExtinguished);
			}
		}
	}
	void OnParticleCollision (GameObject other) {
		if(other.tag == "Water")
		{	
			// Each hit also restarts the red flash from val 0.
			fireHealth -= 10;
			lerpVal = true;
			val = 0;
		}
		
		if(fireHealth <= 0)
		{
			// Clamped so health never goes negative: 5 minus 10 ends at 0.
			fireHealth = 0;
		}
	}
	void OnGUI()
	{
		GUI.color = fireHealthColor;
		if(started && !paused){
			// The bar starts 37.5 percent across; on a 1920-pixel screen at half health it is
			// about 228 pixels wide.
			GUI.DrawTexture(new Rect(Screen.width * 0.375f ,Screen.height * 0.067f ,Screen.width * 0.2375f * fireHealthTexWidth,Screen.height *0.0225f),fireHealthTex);
		}
		
	}

}
