/*
 * Runs a touch-and-tilt flight controller through an engine start, a take-off roll and free
 * flight, with Update doing all of the work each frame. A start touch or StartEngine sets start.
 * Until fly is set, Update builds takeOffSpeed from a UI Slider, then schedules FlyNow, after
 * which the slider drives currentSpeed. Two on-screen buttons, drawn in OnGUI and hit-tested
 * against the touches, raise or lower the craft. Accelerometer or axis input tilts and turns it.
 * Pitch is kept in bodyRotationX and applied to myBody, while roll and heading are kept in rot and
 * written to the transform at the end of Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeliController : MonoBehaviour {
  
	public playanimation802 wheels1;
	public playanimation802 wheels2;
	 /// <summary>
	 /// Euler angles carried across frames. Their z is the roll and their y is the heading. The
	 /// whole vector replaces transform.localEulerAngles at the end of every Update, so the x value
	 /// from Start never changes.
	 /// </summary>
	 Vector3 rot; 					  
	/// <summary>
	/// Eased toward 20 while forward is held above 63, toward -20 while back is held, and toward 6
	/// when no button is held at speeds above 3. This class writes it but never reads it.
	/// </summary>
	public static float angle = 0; 	   
	/// <summary>
	/// Start replaces the Inspector value with 17.5. It then scales the pitch targets, for example
	/// 17.5 * 2 = 35 degrees for forward and -17.5 * 3 = -52.5 degrees for back.
	/// </summary>
	public float speedmax = 30f;     
	public float heightSpeedMax = 20f;     
	public float reverseSpeedMax = -5f;     
	public float heightReverseSpdMax = -10f; 
	public float blastSpeed = 20f;
	Vector3 input;
	Vector3 fixedPosition;
	/// <summary>
	/// Holds the id of the finger that claimed the forward button, or -1 when it is free. Claiming
	/// one button clears backFID, and backFID does the same for this one.
	/// </summary>
	int forwardFID = -1;
	int backFID = -1;
	int waterFID = -1;
	
	/// <summary>
	/// Each button has an N rect and a larger P rect drawn while pressed; RectForward, RectBack and
	/// RectWater hold whichever is current. All are in GUI coordinates with a top-left origin,
	/// fixed at Start from the screen size.
	/// </summary>
	private Rect RectForward;
	private Rect RectForwardN;
	private Rect RectForwardP;
	private Rect RectBack;
	private Rect RectBackN;
	private Rect RectBackP;
	private Rect RectStart;
	private Rect RectWater;
	private Rect RectWaterP;
	private Rect RectWaterN;
	
	public GameObject halos;				  
	public Transform myBody;				
	public AudioSource heliAudio;			
	public Texture throttleBG;				
	public Material lightMat;				
	AudioClip waterFX;						
	
	
	public Texture Forward;					
	public Texture Back;					
	public Texture startT;					
	public Texture waterT;					
	
	public Texture tiltBG;					
	public Texture Blockage;					
	public Texture cockpitView;
	
	/// <summary>
	/// UpperY and LowerY bound the altitude through the clamp in Update. FlyNow sets LowerY to 2.
	/// </summary>
	public float UpperY;					
	bool flyingForward;								
	float forwardTilt;						
	public float LowerY;						
	
	public ParticleEmitter waterP;			
	bool bound;								
	bool fly;								
	bool move;								
	[HideInInspector]
	public bool start;						
	
	Vector2 hitPoint;						
	FlightOnHit terrainDestroy;				
	bool canGoDown;							
	
	
	/// <summary>
	/// While flying, this is copied from the slider every frame. It is reset to 0 when the ground
	/// ray hits at a speed between -1 and 1.
	/// </summary>
	public static float currentSpeed;			
	float currentHeightSpd;
	float bodyRotationX;						
	float haloTime = 0f;						
	public Slider sliderValues;					
	AudioClip collisionFX;						
	bool goDown;								

	
	bool oneTime;								
	
	bool buttonPress;							
	float takeOffSpeed;							
	public static bool takeOffAgain;			
	bool takeOff;								
	public GameObject particleEffect;			
	private float audioLerp;					
	
	float landingDistance;						
	public GameObject[] wheels;					
	bool wheelCollider;							
	
	/// <summary>
	/// Takes the raw horizontal input each flying frame, from -1 to 1 on the axes.
	/// </summary>
	public static float tiltInfo;				
	[HideInInspector]
	bool fixedSlider;							
	
	
	// Use this for initialization
	void Start () {
		fixedSlider = true;						
		takeOffAgain = true;					
		oneTime = true;							
		goDown = false;							
		particleEffect.SetActive(false);		
	
		buttonPress = false;					
		canGoDown = false;						
		
		sliderValues.enabled = false;			
		takeOff = false;						
		currentSpeed = 0;						
		audioLerp = 0.7f;						
		wheelCollider = false;					
		

		tiltInfo = 0;							
		halos.SetActive(false);					
		
		// A speed of 0 holds the default clip frozen until the engine is started.
		GetComponent<Animation>()[GetComponent<Animation>().clip.name].speed = 0;	
		
		start = false;							
		fly = false;							
		move = false;							
		currentHeightSpd = 0f;					
		bodyRotationX = 0;						
		haloTime = 0;							
		takeOffSpeed = 0;						
		
		
		rot = transform.localEulerAngles;		
			
		// Sizes use Screen.height on both axes so the buttons stay square. At 1920x1080 this rect
		// is x 1651.2, y 507.6, with a side of 194.4.
		RectForwardN = new Rect(Screen.width*0.86f, Screen.height*0.47f, Screen.height*0.18f, Screen.height*0.18f);		
		RectForwardP = new Rect(Screen.width*0.85f, Screen.height*0.46f, Screen.height*0.205f, Screen.height*0.205f);	  
		RectForward = RectForwardN;																						
		RectBackN = new Rect(Screen.width*0.86f, Screen.height*0.65f, Screen.height*0.18f, Screen.height*0.18f);		  
		RectBackP = new Rect(Screen.width*0.85f, Screen.height*0.64f, Screen.height*0.205f, Screen.height*0.205f);		
		RectBack = RectBackN;
		RectStart = new Rect(Screen.width*0.88f, Screen.height*0.85f, Screen.height*0.12f, Screen.height*0.12f);		 
		RectWaterP = new Rect(Screen.width*0.8f, Screen.height*0.738f, Screen.height*0.225f, Screen.height*0.225f); 	  
		RectWaterN = new Rect(Screen.width*0.812f, Screen.height*0.75f, Screen.height*0.2f, Screen.height*0.2f);		
		RectWater = RectWaterN;

		// waterFX is loaded in Awake, which runs before Start, so the clip is already set here.
		GetComponent<AudioSource>().clip = waterFX;					
		
		speedmax = 17.5f; 										
	}
	
	
	/// <summary>
	/// Freezes the default clip by zeroing its speed, then stops it and the engine audio.
	/// </summary>
	public void StopAnimation(){
		GetComponent<Animation>()[GetComponent<Animation>().clip.name].speed = 0;		
		GetComponent<Animation>().Stop();
		
		heliAudio.Stop();		
	}
	
	/// <summary>
	/// Update schedules this again on every frame that passes the take-off check until fly is set,
	/// so it can run more than once.
	/// </summary>
	void FlyNow(){										
		LowerY = 2.0f;									
		GameObject.Find("Main Camera").GetComponent<JetSounds>().AfterTakeOff();	
		
		// This is a single easing step per call. With takeOffSpeed pinned at 6.2 and speedmax at
		// 17.5, the target is -6.2 / 17.5 * 8 ≈ -2.83 degrees.
		bodyRotationX = Mathf.Lerp( bodyRotationX, (-takeOffSpeed)/ speedmax *8.0f , Time.deltaTime * 1.2f); 
	
		// Widens the slider to 0–18 for flight; the take-off roll used 0–12.
		sliderValues.minValue = 0f; 							
		sliderValues.maxValue = 18f; 							
		currentSpeed = sliderValues.value; 		
		fly = true; 													
	}
	
	void ChangingCondition(){											
		takeOffAgain = true; 											
	}
	
	void Awake(){	
		// The wheel colliders stay off until the craft has once climbed above 65 and come back
		// below it.
		wheels[0].GetComponent<Collider>().enabled = false; 				
		wheels[1].GetComponent<Collider>().enabled = false;    				
		// Update reads this component every frame, so the object must carry a FlightOnHit.
		terrainDestroy = gameObject.GetComponent<FlightOnHit>();  			
		
		waterT = Resources.Load("WATER PUMP@", typeof(Texture2D)) as Texture2D;
		collisionFX = Resources.Load("CarCrash", typeof(AudioClip)) as AudioClip; 
		waterFX = Resources.Load("water sound pipe", typeof(AudioClip)) as AudioClip; 
	}
	
	void gameover(){										
		GameManager.LevelCleared = true;					
	}
	
	void Update () {
		
		
		// At exactly 65 neither branch runs, so the wheels keep their last isOpen state.
		if(transform.position.y >65){				
			wheels1.isOpen = true;					
			
			wheelCollider = true;					
			
			
			wheels2.isOpen = true;					
		}
		else if(transform.position.y < 65) { 		
			wheels1.isOpen = false;					
			
			// wheelCollider latches true above 65, so the colliders are enabled on every later
			// frame below 65.
			if(wheelCollider){						
				wheels[0].GetComponent<Collider>().enabled = true;				
				wheels[1].GetComponent<Collider>().enabled = true;    			
			}		
			
			wheels2.isOpen = false;					
		}
		
		if(fly){									
			if(transform.position.y < 62.0f){		
				// Each flag is added to the last, so position and rotation are all frozen.
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;  	
				GetComponent<Rigidbody>().constraints |= RigidbodyConstraints.FreezeRotationX; 
				GetComponent<Rigidbody>().constraints |= RigidbodyConstraints.FreezeRotationY; 
				GetComponent<Rigidbody>().constraints |= RigidbodyConstraints.FreezeRotationZ; 
			}
			else{
				// At or above 62 the body moves freely again.
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;				
			}
		}
		
		// canGoDown turns on once speed passes 10. After that, a speed under 1 above 62 starts the
		// goDown descent, and any speed of 1 or more cancels it.
		if(canGoDown){								
			if(currentSpeed < 1.0f){				
				if(transform.position.y > 62.0f){	
					goDown = true;					
				}
			}
			else{
				goDown = false;						
			}
		}
		
		
		// Only the pitch of myBody is replaced; its yaw and roll are kept.
		myBody.localEulerAngles = new Vector3(bodyRotationX ,  myBody.localEulerAngles.y ,  myBody.localEulerAngles.z);
		
		
		// terrainHitDestroy follows the speed: true at 15 and above, false below.
		if(currentSpeed >= 15.0f){					
			
			if(terrainDestroy.terrainHitDestroy == false){
				terrainDestroy.terrainHitDestroy = true;  		
			}
		}
		else{
			
			if(terrainDestroy.terrainHitDestroy == true){
				terrainDestroy.terrainHitDestroy = false;		
			}
		}
		
		
		
		if(start){												
			
			if(!fly){											
				
				if(!takeOff){									
					sliderValues.enabled = true;				
					
					sliderValues.minValue = 0.0f;	
					
					float high = 12.0f;						
					sliderValues.maxValue = high;	
					
					// Latches once the slider passes 2. From then on the slider is forced to 12
					// every frame, so the throttle cannot be pulled back during the roll. For
					// example, dragging to 2.5 snaps it to 12 on the next frame.
					if(sliderValues.value > 2 && fixedSlider == true){		
						fixedSlider = false;							
					}
					if(fixedSlider == false){								
						sliderValues.value = high;				
																			
					}
					
					if(sliderValues.value > 2){					
						GameObject.Find("Main Camera").GetComponent<JetSounds>().BeforeTakeOff();	
						particleEffect.SetActive(true);		
						
						// Eases toward 12 at a rate of 0.08 per second. takeOffSpeed passes 6,
						// half the gap, after about ln 2 / 0.08 ≈ 8.7 seconds of roll.
						takeOffSpeed = Mathf.Lerp(takeOffSpeed, high, Time.smoothDeltaTime * 0.08f);	
						
						transform.Translate(Vector3.forward * Time.smoothDeltaTime * (takeOffSpeed) * 2.0f);				
					}
				}
				
				// Pinning the value at 6.2 keeps this test true on every later frame until fly is
				// set. The craft therefore keeps rolling at 12 units per second until FlyNow runs.
				if(takeOffSpeed > 6){											
					takeOff = true;												
					takeOffSpeed = 6.2f;										
					
					
					if(takeOff){												
						transform.Translate(Vector3.forward * Time.smoothDeltaTime * 12.0f);					
						
						RotateTyres.rotateTyre = true;								
						
						Invoke("FlyNow", 2.0f);										
					}
				}
			}
			
			
			// Passing speed 10 starts flight directly and clears oneTime, which ends the ground
			// translate below for good.
			if(currentSpeed > 10 ){											
				canGoDown = true;											
				fly = true; 												
				oneTime = false;											
			}
			else if(oneTime){												
				transform.Translate(transform.forward * currentSpeed  * Time.smoothDeltaTime * 1.0f);			
			}
			
			// Produces a double blink: on from 3.0 to 3.25 s, off until 3.5, on until 3.75, then
			// off with the timer reset. The cycle repeats every 3.75 s. The activeInHierarchy
			// checks make each SetActive fire only on a change.
			haloTime += Time.deltaTime;										
			
			if(haloTime >= 3 && haloTime < 3.25f && halos.activeInHierarchy == false){
				halos.SetActive(true);
			}
			
			if(haloTime >= 3.25f && haloTime < 3.5f && halos.activeInHierarchy == true){
				halos.SetActive(false);
			}
			
			if(haloTime >= 3.5f && haloTime < 3.75f && halos.activeInHierarchy == false){
				halos.SetActive(true);
			}	
			
			if(haloTime >= 3.75f && halos.activeInHierarchy == true){
				halos.SetActive(false);		
				haloTime = 0;				
			}
		}
		else{														
			// Before start, the slider and velocity are held at zero, and an unconstrained body
			// gets its position frozen.
			GameObject.Find("Slider2D").GetComponent<Slider>().value = 0f;
			if(halos.activeInHierarchy == true){
				halos.SetActive(false);		
			}
			GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f); 	
			
			if(GetComponent<Rigidbody>().constraints  == RigidbodyConstraints.None){ 
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition;
			}
			
			
			if(GetComponent<Animation>()[GetComponent<Animation>().clip.name].speed != 0){		
				// Easing toward -0.2 instead of 0 lets the speed cross zero in finite time. The
				// clamp below then stops it at exactly 0, which the audio check needs.
				GetComponent<Animation>()[GetComponent<Animation>().clip.name].speed = Mathf.Lerp (GetComponent<Animation>()[GetComponent<Animation>().clip.name].speed, -0.2f, Time.deltaTime * 0.5f);
			}
			
			
			// Runs before the clamp. A clip speed of 1 gives a pitch of 1.0, and a speed of 0
			// gives 0.2.
			heliAudio.pitch = 0.2f + GetComponent<Animation>()[GetComponent<Animation>().clip.name].speed * 0.8f;
			
			if(GetComponent<Animation>()[GetComponent<Animation>().clip.name].speed <= 0.0f){
				GetComponent<Animation>()[GetComponent<Animation>().clip.name].speed = 0;
			}
			

			
			if(GetComponent<Animation>()[GetComponent<Animation>().clip.name].speed == 0.0){
				if(heliAudio.isPlaying == true){
					heliAudio.Stop();
				}
			}
			else{
				if(heliAudio.isPlaying == false){
					heliAudio.Play();
				}
			}

		}
	
		
		// Code for the upper limit so u can not forcefully throttle heli above the limit
		if(transform.position.y <= LowerY){ 
			// Resets the height to 0.1 inside the bound. With LowerY at 2, any height at or below
			// 2 becomes 2.1.
			transform.position = new Vector3(transform.position.x, LowerY + 0.1f,transform.position.z);   
		}
		else if(transform.position.y >= UpperY){ 
			transform.position = new Vector3(transform.position.x, UpperY - 0.1f,transform.position.z); 
		}
					
		foreach(Touch t in Input.touches){
			// Touch y counts up from the bottom while GUI rects count down from the top. At a
			// height of 1080, a touch at y 100 becomes 980.
			var TouchPos = new Vector2(t.position.x, Screen.height - t.position.y); 
			
			
			if(t.phase == TouchPhase.Began){	
				if(!Pause.p){
					
					// A button can be claimed only in flight and only by a finger that lands on it
					// while it is free.
					if(RectForward.Contains(TouchPos) && forwardFID == -1 && fly == true){ 
						forwardFID = t.fingerId;
						RectForward = RectForwardP;
						
						backFID = -1;
						RectBack = RectBackN;
					}
					else if(RectBack.Contains(TouchPos) && backFID == -1 && fly == true){
						backFID = t.fingerId;
						if(transform.position.y > 62.0f){
							// The back press also drops the craft once, by 1.2 * currentSpeed *
							// deltaTime, when it is above 62.
							transform.Translate(-Vector3.up * Time.deltaTime * 1.2f * currentSpeed);	
							angle  = Mathf.Lerp(angle, -20f, Time.deltaTime * 2.0f); 
						}
						RectBack = RectBackP;
						
						forwardFID = -1;
						RectForward = RectForwardN;
					}
					
					// The start rect is checked separately from the flight buttons, so it works
					// before flight.
					if(RectStart.Contains(TouchPos) && start == false){						
						start = true;
						GetComponent<Animation>().Play();	
					}					
				}
			}
			
			
			
			else if(t.phase == TouchPhase.Stationary){		
				if(!Pause.p){
					
					// A finger that drifts off its button releases it in the else branch. Holding
					// the button climbs at currentSpeed units per second. currentHeightSpd only
					// builds up here and drives the coast once the button is released.
					if(RectForward.Contains(TouchPos) && forwardFID == t.fingerId){
						
						
						if(currentSpeed > 3){
							goDown = false;
							bodyRotationX = Mathf.Lerp(bodyRotationX, speedmax*2.0f , Time.deltaTime * 0.1f); 
						}
						
						currentHeightSpd = Mathf.Lerp(currentHeightSpd, heightSpeedMax, Time.deltaTime * 3.0f);    
						if(transform.position.y > 63.0f){
							angle  = Mathf.Lerp(angle, 20f, Time.deltaTime * 2.0f); 
						}
						transform.Translate(Vector3.up * Time.deltaTime * currentSpeed);   
					}
					else if(forwardFID == t.fingerId){
						forwardFID = -1;
						RectForward = RectForwardN;
					}
					
					if(RectBack.Contains(TouchPos) && backFID == t.fingerId)
					{
						if(transform.position.y > 63.0f){
							angle  = Mathf.Lerp(angle, -20f, Time.deltaTime * 2.0f);  
						}
						
						if(transform.position.y <= 62.0f){
							bodyRotationX = Mathf.Lerp(bodyRotationX, 0, Time.deltaTime * 0.1f); 
						}
						if(transform.position.y > 62.0f){
							
							if(currentSpeed > 3){
								goDown = false;
								// At exactly 64 neither pitch branch runs, so bodyRotationX keeps
								// its value.
								if(transform.position.y > 64){
									bodyRotationX = Mathf.Lerp(bodyRotationX, -speedmax*3.0f , Time.deltaTime * 0.1f); 
								}
								else if(transform.position.y < 64){
									bodyRotationX = Mathf.Lerp(bodyRotationX, 0 , Time.deltaTime * 0.1f); 
								}
							}
							
							currentHeightSpd = Mathf.Lerp(currentHeightSpd, heightReverseSpdMax, Time.deltaTime*1.0f);    
							if(transform.position.y > 63.0f){
								transform.Translate(-Vector3.up * Time.deltaTime * 1.2f * currentSpeed);   
							}
						}
					}
					else if(backFID == t.fingerId){
						backFID = -1;
						RectBack = RectBackN;
					}
				}
			}
			
			else if(t.phase == TouchPhase.Moved){
				if(!Pause.p){
					// Same held-button handling as the Stationary phase, so a moving finger keeps
					// climbing or descending.
					if(RectForward.Contains(TouchPos) && forwardFID == t.fingerId)
					{
						if(transform.position.y > 63.0f){
							angle  = Mathf.Lerp(angle, 20f, Time.deltaTime * 2.0f); 
						}
						
						if(currentSpeed > 3){
							goDown = false;
							bodyRotationX = Mathf.Lerp(bodyRotationX, speedmax*2.0f , Time.deltaTime * 0.1f); 
						}
						
						currentHeightSpd = Mathf.Lerp(currentHeightSpd, heightSpeedMax, Time.deltaTime*3.0f);    
						transform.Translate(Vector3.up * Time.deltaTime * currentSpeed);   
					}
					else if(forwardFID == t.fingerId){
						forwardFID = -1;
						RectForward = RectForwardN;
						
					}
					
					if(RectBack.Contains(TouchPos) && backFID == t.fingerId)
					{
						if(transform.position.y <= 62.0f){
							bodyRotationX = Mathf.Lerp(bodyRotationX, 0, Time.deltaTime * 0.1f); 
						}
						if(transform.position.y > 62.0f){
							
							if(transform.position.y > 63.0f){
								angle  = Mathf.Lerp(angle, -20f, Time.deltaTime * 2.0f); 
							}
							
							if(currentSpeed > 3){
								goDown = false;
								
								if(transform.position.y > 64){
									bodyRotationX = Mathf.Lerp(bodyRotationX, -speedmax*3.0f , Time.deltaTime * 0.1f); 
								}
								else if(transform.position.y < 64){
									bodyRotationX = Mathf.Lerp(bodyRotationX, 0 , Time.deltaTime * 0.1f); 
								}
							}
							
							currentHeightSpd = Mathf.Lerp(currentHeightSpd, heightReverseSpdMax, Time.deltaTime);    
							
							if(transform.position.y > 63.0f){
								transform.Translate(-Vector3.up * Time.deltaTime * 1.2f * currentSpeed);   
							}
						}
					}
					else if(backFID == t.fingerId){
						backFID = -1;
						RectBack = RectBackN;	
					}
				}
			}
			else if(t.phase == TouchPhase.Canceled){
				if(!Pause.p){
					if(forwardFID == t.fingerId)
					{
						forwardFID = -1;
						RectForward = RectForwardN;
					}
					
					
					if(backFID == t.fingerId)
					{
						backFID = -1;
						RectBack = RectBackN;
					}
				}
			}
			else if(t.phase == TouchPhase.Ended){
				if(!Pause.p){
					// The finger that holds a button releases it wherever it is lifted.
					if(forwardFID == t.fingerId)
					{
						forwardFID = -1;
						RectForward = RectForwardN;
					}
					
					
					if(backFID == t.fingerId)
					{
						backFID = -1;
						RectBack = RectBackN;
					}
				}
			}
		}
		
		
		// With both buttons free, pitch eases back to 0 and the climb speed decays. For example,
		// starting at 20 it falls to about 7.4 after a second. After about ln(200) ≈ 5.3 s it
		// enters ±0.1 and is snapped to 0.
		if(forwardFID == -1 && backFID == -1){		
			
			if(currentSpeed > 3){
				bodyRotationX = Mathf.Lerp(bodyRotationX, speedmax*0f , Time.deltaTime * 1.0f);
				angle  = Mathf.Lerp(angle, 6f, Time.deltaTime * 2.0f); 
			}
			
			bool decaying = true;
			if(currentHeightSpd >= -0.1f && currentHeightSpd <= 0.1f){
				currentHeightSpd = 0.0f;
				decaying = false;
			}
			if(decaying == true){
				currentHeightSpd = Mathf.Lerp(currentHeightSpd, 0.0f, Time.deltaTime); 
			}
			transform.Translate(Vector3.up * Time.deltaTime * currentHeightSpd);   
		}

		
		// The downward ray only hits colliders on layer 12 within 2.5 units. A hit at a speed
		// between -1 and 1 blocks the flight block for this frame.
		int layer_mask = 1 << 12;							
		
		move = true;										
		
		if(Physics.Raycast(transform.position, Vector3.down, 2.5f , layer_mask) && currentSpeed < 1.0f && currentSpeed > -1.0f){
			move = false;									
			currentSpeed = 0.0f; 							
		}
		
		// this code will check if mobile platform are accelerometer or not 
		input = (Application.platform == RuntimePlatform.Android) ? AccelerometerCalibrator.CalliberatedInput : new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"), 0.0f); 
		if(fly && move)
		{
		
			// The slider sets the speed afresh each frame, so any easing of currentSpeed further
			// down affects only this frame.
			currentSpeed = sliderValues.value;			
			
			// For tilting the body
			if(transform.position.y > 63.0f){
				// Roll targets -35 degrees per unit of input, so an input.x of 0.5 leans toward
				// -17.5 degrees. It applies only above 63.
				rot.z = Mathf.LerpAngle (rot.z, input.x * -35f, Time.deltaTime*1); 
			}
			
			
			// Android input comes from the calibrator, but this branch uses isMobilePlatform, so
			// another mobile platform reads the axes here.
			if (Application.isMobilePlatform) {			
				// fs is the absolute value, so forward motion is taken whichever way the device is
				// tipped.
				float fs = Mathf.Abs(input.y) ; 			

				forwardTilt = fs; 							
				
				
				// Engine pitch bands: above 14 eases toward 1.0, (7, 14] toward 0.7, (3, 7] toward
				// 0.45, and below 3 toward 0. At exactly 3 the pitch is left unchanged.
				if(currentSpeed > 14){						
					audioLerp = Mathf.Lerp(audioLerp, 1.0f, Time.deltaTime * 0.4f);  
					GameObject.Find("Main Camera").GetComponent<AudioSource>().pitch = audioLerp; 
				}
				else if(currentSpeed > 7 && currentSpeed <= 14){ 
					audioLerp = Mathf.Lerp(audioLerp, 0.7f, Time.deltaTime * 0.4f);  
					GameObject.Find("Main Camera").GetComponent<AudioSource>().pitch = audioLerp; 
				}
				else if(currentSpeed > 3 && currentSpeed <= 7){ 
					audioLerp = Mathf.Lerp(audioLerp, 0.45f, Time.deltaTime * 0.4f);  
					GameObject.Find("Main Camera").GetComponent<AudioSource>().pitch = audioLerp; 
				}
				else if(currentSpeed < 3){				
					audioLerp = Mathf.Lerp(audioLerp, 0.0f, Time.deltaTime * 0.4f);  
					GameObject.Find("Main Camera").GetComponent<AudioSource>().pitch = audioLerp; 
				}
				
				if(fs < 0){							
					flyingForward = false;					
					currentSpeed = Mathf.Lerp(currentSpeed, reverseSpeedMax * fs, Time.deltaTime); 		
					
				}
				else{									
					
					
					if(goDown == true){					
						if(transform.position.y > 0.0f){
							currentSpeed = Mathf.Lerp(currentSpeed, 0.0f, Time.deltaTime * 0.1f);
							bodyRotationX = Mathf.Lerp(bodyRotationX, -speedmax*3.0f , Time.deltaTime * 0.1f);
							GetComponent<Rigidbody>().velocity = new Vector3(0.0f , -0.6f , 0.0f);
							// Moves in local space at 15 units per second forward and 9 units per
							// second down, while the rigidbody velocity is also set to 0.6
							// downward.
							transform.Translate((Vector3.forward + new Vector3(0,-0.6f,0.0f)) * Time.deltaTime * 15.0f);   
						}  
					}
					else{
						flyingForward = true;						
						transform.Translate(Vector3.forward * Time.deltaTime * 2.0f  * currentSpeed);     
					}
					
				}
			} 
			else {
				// On the axes, pushing up gives a negative fs. That eases the speed toward -5 and
				// skips the forward translate for that frame.
				float fs = -input.y ; 						
				
				if(currentSpeed > 14){						
					audioLerp = Mathf.Lerp(audioLerp, 1.0f, Time.deltaTime * 0.4f);  
					GameObject.Find("Main Camera").GetComponent<AudioSource>().pitch = audioLerp; 
				}
				else if(currentSpeed > 7 && currentSpeed <= 14){ 
					audioLerp = Mathf.Lerp(audioLerp, 0.7f, Time.deltaTime * 0.4f);  
					GameObject.Find("Main Camera").GetComponent<AudioSource>().pitch = audioLerp; 
				}
				else if(currentSpeed > 3 && currentSpeed <= 7){		
					audioLerp = Mathf.Lerp(audioLerp, 0.45f, Time.deltaTime * 0.4f);  
					GameObject.Find("Main Camera").GetComponent<AudioSource>().pitch = audioLerp; 
				}
				else if(currentSpeed < 3){							
					audioLerp = Mathf.Lerp(audioLerp, 0.0f, Time.deltaTime * 0.4f);  
					GameObject.Find("Main Camera").GetComponent<AudioSource>().pitch = audioLerp; 
				}
				
				if(fs < 0){												
					Debug.Log("Im Here");
					currentSpeed = Mathf.Lerp(currentSpeed, reverseSpeedMax * -fs, Time.deltaTime); 			
				}
				else{													
					
					if(goDown == true){									
						if(transform.position.y > 0.0f){
							currentSpeed = Mathf.Lerp(currentSpeed, 0.0f, Time.deltaTime * 0.1f);
							bodyRotationX = Mathf.Lerp(bodyRotationX, -speedmax*3.0f , Time.deltaTime * 0.1f);
							GetComponent<Rigidbody>().velocity = new Vector3(0.0f , -0.6f , 0.0f);
							transform.Translate((Vector3.forward + new Vector3(0,-0.6f,0.0f)) * Time.deltaTime * 15.0f);   
						}  
					}
					else{
						transform.Translate(Vector3.forward * Time.deltaTime * 2.0f  * currentSpeed);     
					}
				}
				
				
				
			}
			
			tiltInfo = input.x;		
			
			// For turning the heli
			float headingForTurning = 0.0f;							
			
			// The turn rate is 20 degrees per unit of input below 64 and 10 at or above it.
			if(transform.position.y < 64.0f){						
				headingForTurning = 20;								
			}
			else{													
				headingForTurning = 10;								
			}
			
			
			if(input.x != 0 && sliderValues.value > 3.0f)
			{
				// Easing toward rot.y plus the offset adds about input.x * headingForTurning * 2
				// degrees per second. At full input above 64 that is 20 degrees per second.
				// Turning needs a slider value above 3.
				rot.y = Mathf.LerpAngle (rot.y, input.x * headingForTurning + rot.y, Time.deltaTime*2); 
			}
		}
		
		
		// Overwrites any rotation set on the transform elsewhere this frame.
		transform.localEulerAngles = rot;					
	}														
	
	
	void OnCollisionEnter(Collision col){					
		bool isCollisionSoundNecessary = false;  				
		// Any contact that is not tagged Landing applies 1000 damage and plays the crash sound.
		if(col.gameObject.tag != "Landing")  				
		{
			isCollisionSoundNecessary  = true;  			
			
			gameObject.GetComponent<DamageManager>().ApplyDamage(1000,col.gameObject);  
		}	
		
		Debug.Log(col.gameObject.tag); 
		// This check uses the collider's tag, while the damage above uses the GameObject's tag. A
		// Barrier hit takes the 1000 damage but skips this block.
		if(col.collider.tag != "Landing" && col.collider.tag != "Barrier"){ 
			// Speeds strictly between -3 and 8 only zero the climb speed. Above 8 or below -3 they
			// add 300 damage, so an untagged hit at 10 totals 1300. At exactly 8 or -3 neither
			// branch runs.
			if(currentSpeed < 8 && currentSpeed > -3){			
				
				currentHeightSpd = 0;							
			}
			
			if(currentSpeed > 8 || currentSpeed < -3){			
				
				gameObject.GetComponent<DamageManager>().ApplyDamage(300,col.gameObject);  
				isCollisionSoundNecessary = true;
			}
		}
		
		// The crash sound plays at most once per contact, and only when the AudioSource component
		// is enabled.
		if(isCollisionSoundNecessary && GetComponent<AudioSource>().enabled)
		{
			GetComponent<AudioSource>().PlayOneShot(collisionFX); 
		}		
	}	
	
	public void StartEngine (){									
		// Unlike the start touch, this does not play the animation.
		start = true;											
	}
	
	void OnGUI() {												
		
		if(!Pause.p){											
			
			// Drawing each button from its current rect is what shows the pressed, larger version
			// while a finger holds it.
			GUI.DrawTexture(RectForward, Forward);
			GUI.DrawTexture(RectBack, Back);	
			
			if(bound == true){
				GUI.DrawTexture(new Rect(Screen.width*0.35f, Screen.height*0.375f, Screen.width*0.3f, Screen.width*0.3f), Blockage);
			}			
		}
	}
}
