/*
 * Drives an animal through an integer state machine in Update, pairing a NavMeshAgent with legacy
 * Animation clips: idle (0), walk to walkPoints (1), turn toward the next walk point (6), look
 * around (2), flee along runningPoints (3), flinch (4), and die standing (5) or running (7). Each
 * state starts one random clip from its pose array, guarded by animationStarted, and moves on near
 * the clip's end or within 5 units of its target. The static stop and gunFire flags are shared by
 * every instance. GotHit reacts to health as its caller left it, counts targets and shows floating
 * shot text.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimalBehavior : MonoBehaviour {

	private NavMeshAgent agent;
	
	public AudioClip cryFX;
	public AudioClip dieFX;
	public AudioClip fallFX;

	/// <summary>
	/// Shared by all animals: while true, every living animal that is not yet running switches to
	/// the look state at running speed.
	/// </summary>
	public static bool gunFire;

	public bool headShot = true;
	public bool bodyShot = true;

	public Transform[] walkPoints;
	public Transform[] runningPoints;

	public Transform[] shotTextPoints;
	public GameObject canvas;
	public GameObject shotText;

	public string[] idlePose;
	public string[] walkPose;
	public string[] lookPose;
	public string[] runPose;
	public string[] deathPose;
	public string[] shotPose;
	public string[] turnLeftPose;
	public string[] turnRightPose;
	public string[] runDeathPose;

	public CapsuleCollider myBody;
	public SphereCollider myHead;

	/// <summary>
	/// Name of the clip last chosen; Update and Stop index the Animation component with it to read
	/// its time or set its speed.
	/// </summary>
	private string currentAnimation;
	/// <summary>
	/// Cleared on every state change so the next state starts its own clip, and sets its
	/// destination, on its first pass.
	/// </summary>
	private bool animationStarted;
	/// <summary>
	/// Nothing here clears it after Start, so once set the animal never returns to idle or walking,
	/// ignores further gunfire, and resumes at runningSpeed after a freeze.
	/// </summary>
	private bool run;

	public int state;
	private int walkIndex;
	private int runIndex;
	/// <summary>
	/// GotHit only reads this value to choose between flinching and dying.
	/// </summary>
	[HideInInspector]public int health;
	public int runningSpeed;

	private Vector3 turningPoint;
	private Vector3 stopPosition;

	public bool thisIsTarget;

	/// <summary>
	/// Static, so one Stop call, or GotHit clearing it, freezes or releases every animal at once.
	/// </summary>
	public static bool stop;
	private bool stopped;

	private bool firstRot;

	private bool fell;

	/// <summary>
	/// Read only in Start, so DirectRunState must be called before Start runs for the animal to
	/// begin in the flee state.
	/// </summary>
	private bool directRun;

	void Start () {

		stopped = false;
		fell = false;

		stop = false;
		run = false;
		firstRot = false;

		turningPoint = Vector3.zero;
		stopPosition = Vector3.zero;

		gunFire = false;
		animationStarted = false;
		state = 0;
        walkIndex = 0;
        runIndex = 0;
		health = 100;

		foreach(AnimationState anim in GetComponent<Animation>()) {

			if(anim.name == "DeerWalk") {
				
				anim.speed = 1.5f;
				
			}
			
			if(anim.name == "DeerLook") {
			
				anim.speed = 2.0f;
			
			}
			
			if(anim.name == "DeerSprint") {
				
				anim.speed = 1.25f;
				
			}

		}

		if(directRun)
		{
			GameObject.Find("GamePlayControl").GetComponent<GamePlayScript>().ActivateRun();
			
			animationStarted = false;
			state = 3;
			run = true;
			agent.speed = runningSpeed;
		}
	}
	
	/// <summary>
	/// Awake runs before Start, so agent is already set when Start may raise its speed for a direct
	/// run.
	/// </summary>
	void Awake () {

		agent = gameObject.GetComponent<NavMeshAgent>();

	}
	
	void Update () {

		if(stop) {

			// Only the first frozen frame stops the agent and clip; later frames just pin the
			// position.
			if(!stopped) {
				
				stopped = true;
				
				stopPosition = transform.position;
				
				if(agent.enabled)
					agent.Stop();
				
				agent.speed = 0.0f;
				
				GetComponent<Animation>()[currentAnimation].speed = 0.0f;

			}
			
			// The position is reset every frame so nothing can drift the animal while frozen.
			transform.position = stopPosition;
			
		} else if(stopped) {

			stopped = false;
			
			if(agent.enabled) {
				
				agent.Resume();
				
				if(!run) {
					
					agent.speed = 2.0f;
					
				} else {
				
					agent.speed = runningSpeed;
					
				}
				
			}

			GetComponent<Animation>()[currentAnimation].speed = 1.0f;
		}

		// Gunfire interrupts any living, non-running state, including a walk or turn in progress.
		if(gunFire && !run && health > 0) {
		
			animationStarted = false;
			state = 2;
			run = true;
			agent.speed = runningSpeed;

		}

		switch(state) {

		case 0:
			// A time of exactly 0 after the clip started is taken as the clip having wrapped, so a
			// new idle clip is picked.
			if(animationStarted && GetComponent<Animation>()[currentAnimation].normalizedTime == 0) {
			
				animationStarted = false;
			
			}

			if(!animationStarted) {
				animationStarted = true;
				currentAnimation = idlePose[Random.Range(0, idlePose.Length)];
				// Starting at 0.025 rather than 0 keeps the wrap check above from firing on the
				// very next frame.
				GetComponent<Animation>()[currentAnimation].normalizedTime = 0.025f;
				GetComponent<Animation>().CrossFade(currentAnimation, 0.2f, PlayMode.StopAll);
			}
			if( GetComponent<Animation>()[currentAnimation].normalizedTime >= 0.9f) {
				animationStarted = false;
				// The integer range excludes 2, so the animal either idles again (0) or starts
				// walking (1).
				state = Random.Range(0, 2);
			}
			break;
		case 1:

			float angle = Vector3.Angle(walkPoints[walkIndex].position - transform.position, transform.forward);

			// Vector3.Angle returns 0 to 180, so this only tests for a point more than 90 degrees
			// off the facing, e.g. 120 degrees sends it to the turn state.
			if(angle > 90.0f && angle < 270.0f) {

				animationStarted = false;
				state = 6;

			} else {
			
				if(!animationStarted)
				{
					agent.SetDestination(walkPoints[walkIndex].position);
					
					animationStarted = true;
					currentAnimation = walkPose[Random.Range(0, walkPose.Length)];
					GetComponent<Animation>().CrossFade(currentAnimation, 0.2f, PlayMode.StopAll);
				} else if(Vector3.Distance(transform.position, agent.destination) <= 5.0f){
					
					animationStarted = false;
					agent.Stop();
					state = 0;
					walkIndex++;
					
					if(walkIndex >= walkPoints.Length)
					{
						walkIndex = 0;
					}
				}
				
				break;

			}

			break;

		case 2:
			
			if(animationStarted && GetComponent<Animation>()[currentAnimation].normalizedTime == 0) {
				
				animationStarted = false;
				state = 3;

				GameObject.Find("GamePlayControl").GetComponent<GamePlayScript>().ActivateRun();
				
			}
			
			if(!animationStarted) {
				
				// The agent halts while the look clip plays; state 3 sets a new destination to
				// move it again.
				agent.Stop();
				
				animationStarted = true;
				currentAnimation = lookPose[Random.Range(0, lookPose.Length)];
				GetComponent<Animation>()[currentAnimation].normalizedTime = 0.025f;
				GetComponent<Animation>().CrossFade(currentAnimation, 0.5f, PlayMode.StopAll);
			} else if( GetComponent<Animation>()[currentAnimation].normalizedTime >= 0.9f) {
				animationStarted = false;
				state = 3;

				GameObject.Find("GamePlayControl").GetComponent<GamePlayScript>().ActivateRun();

			}
			break;

		case 3:

			if(!animationStarted) {
				
				animationStarted = true;
				currentAnimation = runPose[Random.Range(0, runPose.Length)];
				GetComponent<Animation>().CrossFade(currentAnimation, 0.2f, PlayMode.StopAll);

				agent.SetDestination(runningPoints[runIndex].position);
				
			} else if(currentAnimation != runPose[0]) {
				
				animationStarted = false;
				
			}

			if(Vector3.Distance(transform.position, runningPoints[runIndex].position) <= 5.0f)
			{
				if(runningPoints[runIndex].GetComponent<FinalPoint>() != null)
				{
					// Reaching the final point ends the game only while play is still live and
					// shooting is allowed; the animal is removed either way.
					if(!GamePlayScript.levelClear && !GamePlayScript.gameOver && !GamePlayScript.pause && Gun.allowShoot)
					{
						GamePlayScript.gameOver = true;
					}

					Destroy(gameObject);

					// Returning here keeps the rest of the frame from touching a destroyed object.
					return;
				}

				bool destroy = false;

				runIndex++;
				
				// Past the last running point the animal is destroyed, and the flag keeps the
				// index from being used out of range.
				if(runIndex >= runningPoints.Length)
				{
					destroy = true;

					Destroy(gameObject);
				}


				if(!destroy){
					agent.SetDestination(runningPoints[runIndex].position);
				}

			}


			break;

		case 4:
			
			if(animationStarted && GetComponent<Animation>()[currentAnimation].normalizedTime == 0) {
				
				animationStarted = false;
				state = 3;
				
			}
			
			if(!animationStarted) {

				agent.Stop();

				animationStarted = true;
				currentAnimation = shotPose[Random.Range(0, shotPose.Length)];
				GetComponent<Animation>()[currentAnimation].normalizedTime = 0.025f;
				GetComponent<Animation>().CrossFade(currentAnimation, 0.2f, PlayMode.StopAll);
			} else if( GetComponent<Animation>()[currentAnimation].normalizedTime >= 0.9f) {
				animationStarted = false;
				state = 3;
			}

			break;

		case 5:

			if(!animationStarted) {
				
				animationStarted = true;
				currentAnimation = deathPose[Random.Range(0, deathPose.Length)];
				GetComponent<Animation>().CrossFade(currentAnimation, 0.2f, PlayMode.StopAll);
			} else if(GetComponent<Animation>()[currentAnimation].normalizedTime >= 0.62f && !fell) {
			
				GetComponent<AudioSource>().PlayOneShot(fallFX);
				fell = true;
			
			}

			break;

		case 6:

			float turnAngle = Vector3.Angle(walkPoints[walkIndex].position - transform.position, transform.forward);

			// Angle is unsigned, so a walk point on the left is measured the other way round, past 180°.
			if(Vector3.Cross(transform.forward, walkPoints[walkIndex].position - transform.position).y < 0)
				turnAngle = 360.0f - turnAngle;

			// Within 45 degrees either side of forward, e.g. 30 or 340, the turn is done and the
			// walk or run resumes.
			if(turnAngle >= 0.0f && turnAngle <= 45.0f || turnAngle >= 315.0f && turnAngle <= 360.0f) {

				
				if(!run) {
				
					state = 1;
					animationStarted = false;
				
				} else {
				
					state = 3;
					animationStarted = false;
				
				}

			} else {
			
				if(!animationStarted) {
				
					animationStarted = true;

					// 45 to 180 is a turn to the right; 180 to 315 turns left.
					if(turnAngle > 45.0f && turnAngle <= 180.0f) {
					
						currentAnimation = turnRightPose[Random.Range(0, turnRightPose.Length)];

						GetComponent<Animation>().CrossFade(currentAnimation, 0.2f, PlayMode.StopAll);
					
					} else {
					
						currentAnimation = turnLeftPose[Random.Range(0, turnLeftPose.Length)];

						GetComponent<Animation>().CrossFade(currentAnimation, 0.2f, PlayMode.StopAll);
					
					}

				}

				if(animationStarted) {
				
					if(turnAngle > 45.0f && turnAngle <= 180.0f) {
						
						// Turning runs at 20 degrees per second until the point falls within the
						// 45-degree cone.
						transform.Rotate(new Vector3(0, 20.0f * Time.deltaTime, 0));
						
					} else {
						
						transform.Rotate(new Vector3(0, -20.0f * Time.deltaTime, 0));
						
					}
				
				}

			}

			break;

		case 7:

			// GotHit has already started the running death clip, so this state only adds the fall
			// sound.
			if(GetComponent<Animation>()[currentAnimation].normalizedTime >= 0.62f && !fell) {
				
			GetComponent<AudioSource>().PlayOneShot(fallFX);
			fell = true;
				
			}
			
			break;
		}
	}

	public void GotHit(string shot, string shotPoint) {

		// Clearing the shared flag releases every frozen animal, not only this one.
		stop = false;

		if(health > 0) {

			Invoke("Cry", 1.0f);

			GameObject.Find("GamePlayControl").GetComponent<GamePlayScript>().ActivateRun();

			// An animal already running keeps its run; otherwise it flinches first.
			if(!run) {

				animationStarted = false;
				state = 4;
				run = true;
				agent.speed = runningSpeed;

			}

		} else {

			GetComponent<AudioSource>().PlayOneShot(dieFX);

			if(!run) {
			
				state = 5;
				animationStarted = false;
				run = true;
				// The agent is disabled immediately, so a standing death stays in place.
				agent.enabled = false;
			
			} else {

				// The agent keeps moving for one second before StopAgent halts it. A deer killed
				// while running plays one of runDeathPose.
				Invoke("StopAgent", 1);

				state = 7;
				animationStarted = false;
				currentAnimation = runDeathPose[Random.Range(0, runDeathPose.Length)];
				GetComponent<Animation>().CrossFade(currentAnimation, 0.5f, PlayMode.StopAll);
				run = true;
				
			}

			if(thisIsTarget) {

				// With both flags set any kill counts; with only bodyShot only a "Body" hit
				// counts, with only headShot only a "Head" hit; with neither it never counts.
				if(headShot && bodyShot)
					GamePlayScript.targetNumber--;
				else if(!headShot && bodyShot) {
					if(shotPoint == "Body")
						GamePlayScript.targetNumber--;
				}
				else if(headShot && !bodyShot) {
					if(shotPoint == "Head")
						GamePlayScript.targetNumber--;
				}
			}
			
			// Disabling both colliders stops further hits on the dying animal.
			myHead.enabled = false;
			myBody.enabled = false;

			// Integer Random.Range excludes 11, so the body stays 7 to 10 seconds.
			Destroy(gameObject, Random.Range(7, 11));

		}

		// Runs for both hits and kills: the text appears at a random point under the canvas and is
		// removed after 1.5 seconds.
		Transform shotTextPoint = shotTextPoints[Random.Range(0, shotTextPoints.Length)];
		GameObject st = (GameObject)Instantiate(shotText, shotTextPoint.position, shotTextPoint.rotation);
		st.GetComponent<Text>().text = shot;
		st.transform.parent = canvas.transform;
		Destroy(st, 1.5f);

	}
	
	private void Cry() {
	
		GetComponent<AudioSource>().PlayOneShot(cryFX);
	
	}
	
	public void DirectRunState(){
	
		directRun = true;
	
	}

	public void Stop() {

		// stopped stays false here, so the next Update captures the position again and freezes the
		// clip through the shared flag.
		stopPosition = transform.position;
		
		agent.Stop();

		agent.speed = 0.0f;

		stop = true;

		GetComponent<Animation>()[currentAnimation].speed = 0.0f;

	}

	/// <summary>
	/// Called one second after a running death, letting the body slide on before it halts.
	/// </summary>
	private void StopAgent() {
	
		agent.Stop();
		agent.enabled = false;
	
	}

}
