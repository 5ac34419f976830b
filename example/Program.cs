// The start: does the engine's part for one scene of the scripts in src/. It builds the scene in code,
// feeds the input, steps frames and prints what the scripts changed. The README lists the scenes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reads the command line word by word: the first word picks a scene, and every reader takes from
/// one shared queue and also records each word in said. Calibrate, Loading, Lod and Pivot read all
/// their numbers up front and print once. Fire, Heli and Deer build their objects, then hand Play a
/// step handler and a printer, which Play calls for each remaining step. Frames run only through
/// Step, which passes the held touches in fingers to Engine.Step and ages them afterwards. Bad or
/// leftover words raise UsageException, which Main turns into the usage text and exit code 2.
/// </summary>
public static class Program {

	/// <summary>Seconds in one frame.</summary>
	public const float Frame = 0.02f;
	const string Usage = "usage: dotnet run --project example -- calibrate x y z x2 y2 z2 | loading S | lod d0 d1 ... | pivot x,y,z ... | fire|heli|deer [steps] (see README)";

	/// <summary>
	/// The command-line words not yet read; Word takes from the front.
	/// </summary>
	static Queue<string> words;
	/// <summary>The words of the step being played.</summary>
	static readonly List<string> said = new List<string>();
	/// <summary>The touches held on the screen, by finger id.</summary>
	static readonly SortedDictionary<int, Touch> fingers = new SortedDictionary<int, Touch>();

	public static int Main(string[] args) {
		// The interpolated numbers printed below use the current culture, so setting it to
		// invariant gives a decimal point whatever the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// All of this state is static and outlives a call, so Main resets it before reading any
		// word.
		Engine.Reset();
		Pause.p = false;
		fingers.Clear();
		said.Clear();
		words = new Queue<string>(args);
		try {
			switch(Word()) {
			case "calibrate": Calibrate(); break;
			case "loading": Loading(); break;
			case "lod": Lod(); break;
			case "pivot": Pivot(); break;
			case "fire": Fire(); break;
			case "heli": Heli(); break;
			case "deer": Deer(); break;
			default: throw new UsageException();
			}
			return 0;
		} catch(UsageException) {
			Console.Error.WriteLine(Usage);
			return 2;
		}
	}

	class UsageException : Exception {
	}

	/// <summary>
	/// Each word taken is also appended to said, so Play can echo every word a step consumed, its
	/// arguments included.
	/// </summary>
	static string Word() {
		if(words.Count == 0)
			throw new UsageException();
		said.Add(words.Peek());
		return words.Dequeue();
	}

	static float Number(string word) {
		// NumberStyles.Float accepts a sign, decimals and an exponent such as 1e3, but no group
		// separators, so "1,5" is a usage error.
		if(!float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float n))
			throw new UsageException();
		return n;
	}

	static float Number() {
		return Number(Word());
	}

	/// <summary>
	/// Scenes that take a fixed number of words call this so that extra words are rejected instead
	/// of ignored.
	/// </summary>
	static void End() {
		if(words.Count > 0)
			throw new UsageException();
	}

	/// <summary>One frame with the held touches; a touch that began is held still after it, one that ended is lifted.</summary>
	static void Step() {
		// SortedDictionary keeps the touches in finger-id order, so finger 0 comes first in
		// Input.touches.
		Input.touches = fingers.Values.ToArray();
		Engine.Step(Frame);
		// Ageing the touches after the frame means a Began or Ended phase is seen by exactly one
		// frame: a pressed finger then reads as Stationary, and a released one is dropped from
		// fingers.
		foreach(Touch t in Input.touches) {
			Touch next = t;
			next.phase = TouchPhase.Stationary;
			if(t.phase == TouchPhase.Ended)
				fingers.Remove(t.fingerId);
			else
				fingers[t.fingerId] = next;
		}
	}

	static void Wait(float seconds) {
		// Seconds are rounded to whole frames, with halves going to the even count: 1 s runs 50
		// frames, 0.03 s runs 2, 0.01 s runs none, and a negative time runs none.
		for(int i = (int)Math.Round(seconds / Frame); i > 0; i--)
			Step();
	}

	/// <summary>
	/// Starts the scene with one frame, then plays each step named on the command line: "wait S" or one
	/// that the scene's own steps take, and prints the scene after it.
	/// </summary>
	static void Play(Func<string, bool> sceneStep, Action print) {
		// This first frame runs Start for every script before any step word is read.
		Step();
		while(words.Count > 0) {
			// Clearing said first means the heading shows only this step's words, such as "wait
			// 1:".
			said.Clear();
			string step = Word();
			// wait is checked before the scene's handler is asked, so no scene step can use that
			// name.
			if(step == "wait")
				Wait(Number());
			else if(!sceneStep(step))
				throw new UsageException();
			Console.WriteLine(string.Join(" ", said) + ":");
			print();
		}
	}

	static GameObject Child(string name, GameObject parent, Vector3 localPosition) {
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.transform.localPosition = localPosition;
		return child;
	}

	static AudioClip Clip(string name) {
		return new AudioClip { name = name };
	}

	static Texture Blank(string name) {
		return new Texture2D(1, 1) { name = name };
	}

	/// <summary>An Animation with a clip of that length for each name; the first is its default clip.</summary>
	static Animation Clips(GameObject target, float length, params string[] names) {
		Animation animation = target.AddComponent<Animation>();
		foreach(string name in names)
			animation.AddClip(new AnimationClip { name = name, length = length }, name);
		// names[0] must exist, so at least one name is needed; for a deer the default clip is
		// DeerIdle.
		animation.clip = animation[names[0]].clip;
		return animation;
	}

	/// <summary>A private field of a script, as the editor's debug inspector shows it.</summary>
	static object Field(object script, string name) {
		// GetField with NonPublic and Instance finds only fields declared on the script's own
		// class; a misspelt name makes it return null, and the GetValue call then throws.
		return script.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(script);
	}

	/// <summary>A collision with a new object of that tag, delivered to a live target as the engine does.</summary>
	public static void Collide(GameObject target, string tag) {
		GameObject other = new GameObject(tag + " object");
		other.tag = tag;
		// The tagged object is created even when the target has been destroyed; the message is
		// sent only to a target that still exists.
		if(target)
			target.SendMessage("OnCollisionEnter", new Collision { gameObject = other, collider = other.AddComponent<SphereCollider>() });
	}

	static string Names(IEnumerable<UnityEngine.Object> played) {
		// A destroyed or null clip reads as "null", and an empty list prints as "nothing".
		string names = string.Join(", ", played.Select(p => p ? p.name : "null"));
		return names == "" ? "nothing" : names;
	}

	static void Calibrate() {
		Vector3 first = new Vector3(Number(), Number(), Number());
		Vector3 second = new Vector3(Number(), Number(), Number());
		End();
		new GameObject("Calibrator").AddComponent<AccelerometerCalibrator>();
		// This frame runs the calibrator's Start. The first reading is then taken by the static
		// Calliberate call, and one more frame runs with the second reading before
		// CalliberatedInput is printed.
		Step();
		Input.acceleration = first;
		AccelerometerCalibrator.Calliberate();
		Input.acceleration = second;
		Step();
		Console.WriteLine("CalliberatedInput " + AccelerometerCalibrator.CalliberatedInput);
	}

	static void Loading() {
		float seconds = Number();
		End();
		new GameObject("Loading").AddComponent<HeliLoadingScript>();
		// Engine.Reset leaves requestedLevel at -1, so the first frame after which it is 0 or more
		// gives the time of the request. For example, "loading 3" steps 150 frames.
		double askedAt = -1;
		for(int i = (int)Math.Round(seconds / Frame); i > 0; i--) {
			Step();
			if(askedAt < 0 && Application.requestedLevel >= 0)
				askedAt = Engine.time;
		}
		Console.WriteLine(askedAt < 0 ? $"no level asked for in {Engine.time:F2} s" : $"level {Application.requestedLevel} asked for at {askedAt:F2} s");
	}

	static void Lod() {
		GameObject camera = new GameObject("Main Camera");
		// The MainCamera tag lets Camera.main find this camera when the layer distances are
		// printed.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		LODcam lod = camera.AddComponent<LODcam>();
		int layer = 0;
		// Each number fills the next slot of lodDistances, starting at 0. At least one number is
		// required, and more numbers than the array holds is a usage error.
		do {
			if(layer == lod.lodDistances.Length)
				throw new UsageException();
			lod.lodDistances[layer++] = Number();
		} while(words.Count > 0);
		Step();
		Console.WriteLine("layerCullDistances " + string.Join(" ", Camera.main.layerCullDistances));
	}

	static void Pivot() {
		List<Vector3> points = new List<Vector3>();
		do {
			// Each point is a single word x,y,z with no spaces, such as 1,0,-2.
			string[] xyz = Word().Split(',');
			if(xyz.Length != 3)
				throw new UsageException();
			points.Add(new Vector3(Number(xyz[0]), Number(xyz[1]), Number(xyz[2])));
		} while(words.Count > 0);
		GameObject model = new GameObject("Model");
		model.AddComponent<MeshFilter>().mesh = new Mesh { vertices = points.ToArray() };
		model.AddComponent<RotatePivot180>();
		// No frame is stepped, so the printed vertices show only what RotatePivot180 does while it
		// is being added.
		Console.WriteLine("vertices " + string.Join(" ", model.GetComponent<MeshFilter>().mesh.vertices));
	}

	static void Fire() {
		GameObject fire = new GameObject("Fire");
		fire.AddComponent<AudioSource>();
		FireScript script = fire.AddComponent<FireScript>();
		// The two cores get emission ranges 40..60 and 20..30 and sizes 4 and 2, so the printout
		// shows how hits change them.
		script.outerCore = Emitter("OuterCore", fire, 40, 60, 4);
		script.innerCore = Emitter("InnerCore", fire, 20, 30, 2);
		script.smoke = Child("Smoke", fire, new Vector3(0, 5, 0));
		GameObject water = new GameObject("Water");
		// Only the water object carries the Water tag; dust is untagged, so hit-dry sends hits
		// from an object without that tag.
		water.tag = "Water";
		GameObject dust = new GameObject("Dust");
		Play(step => {
			switch(step) {
			case "hit": Hits(fire, water); break;
			case "hit-dry": Hits(fire, dust); break;
			case "pause": Pause.p = true; break;
			case "resume": Pause.p = false; break;
			default: return false;
			}
			return true;
		}, () => {
			Console.WriteLine($"  fireHealth {FireScript.fireHealth}, outerCore {Emission(script.outerCore)}, innerCore {Emission(script.innerCore)}");
			Console.WriteLine($"  tag {fire.tag}, smoke at {script.smoke.transform.localPosition}, played {Names(fire.GetComponent<AudioSource>().played)}, "
				+ (GUI.drawn.Count == 0 ? "no health bar drawn" : $"health bar {GUI.drawn[0].rect.width:F1} wide in {GUI.drawn[0].color}"));
		});
	}

	static GameObject Emitter(string name, GameObject parent, float minEmission, float maxEmission, float maxSize) {
		ParticleEmitter emitter = Child(name, parent, Vector3.zero).AddComponent<ParticleEmitter>();
		emitter.minEmission = minEmission;
		emitter.maxEmission = maxEmission;
		emitter.maxSize = maxSize;
		// The GameObject is returned rather than the component, because the FireScript fields it
		// fills hold GameObjects.
		return emitter.gameObject;
	}

	static string Emission(GameObject core) {
		ParticleEmitter e = core.GetComponent<ParticleEmitter>();
		// The format 0.### prints up to three decimals without trailing zeros: 40 gives 40 and
		// 37.5 gives 37.5.
		return $"emission {e.minEmission:0.###}..{e.maxEmission:0.###} size {e.maxSize:0.###} emit {e.emit}";
	}

	/// <summary>N particle hits on the fire from that object, one a frame, delivered as the engine does.</summary>
	static void Hits(GameObject fire, GameObject from) {
		// The cast truncates the count, so "hit 2.9" makes two hits and a count of 0 or less makes
		// none; each hit gets its own frame.
		for(int n = (int)Number(); n > 0; n--) {
			fire.SendMessage("OnParticleCollision", from);
			Step();
		}
	}

	/// <summary>The helicopter on the ground at the end of the runway, set up as the game does.</summary>
	static void Heli() {
		GameObject ground = new GameObject("Ground");
		// The ground stands at y 60 with a collider, and the helicopter starts one unit above it
		// at y 61, just over LowerY 60.5.
		ground.layer = 12;
		ground.transform.position = new Vector3(0, 60, 0);
		ground.AddComponent<Collider>();
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		JetSounds jet = camera.AddComponent<JetSounds>();
		jet.takeOffSound = Clip("TakeOff");
		jet.flightSound = Clip("Flight");
		Slider slider = new GameObject("Slider2D").AddComponent<Slider>();
		slider.maxValue = 18;
		GameObject heli = new GameObject("Helicopter");
		// The helicopter stays inactive while its components and fields are filled in. In Unity,
		// Awake for scripts on an inactive object waits until the object is activated.
		heli.SetActive(false);
		heli.transform.position = new Vector3(0, 61, 0);
		Clips(heli, 1, "Rotor");
		heli.AddComponent<Rigidbody>();
		heli.AddComponent<AudioSource>();
		heli.AddComponent<FlightOnHit>().SoundOnHit = new[] { Clip("Hit") };
		heli.AddComponent<DamageManager>().HP = 1000;
		heli.AddComponent<AccelerometerCalibrator>();
		HeliController c = heli.AddComponent<HeliController>();
		c.UpperY = 120;
		c.LowerY = 60.5f;
		c.Forward = Blank("Forward");
		c.Back = Blank("Back");
		c.halos = Child("Halos", heli, Vector3.zero);
		c.myBody = Child("Body", heli, Vector3.zero).transform;
		c.heliAudio = Child("Rotor", heli, Vector3.zero).AddComponent<AudioSource>();
		c.sliderValues = slider;
		c.particleEffect = Child("Dust", heli, new Vector3(0, -1, 0));
		c.wheels = new GameObject[2];
		for(int i = 0; i < 2; i++) {
			// i * 2 - 1 places the two wheels at x -1 and +1, one unit below the body.
			c.wheels[i] = Child("Wheel", heli, new Vector3(i * 2 - 1, -1, 0));
			c.wheels[i].AddComponent<SphereCollider>();
			Clips(c.wheels[i], 1, "Gear");
		}
		c.wheels1 = c.wheels[0].AddComponent<playanimation802>();
		c.wheels2 = c.wheels[1].AddComponent<playanimation802>();
		Child("Tyres", heli, new Vector3(0, -1, 0)).AddComponent<RotateTyres>();
		heli.SetActive(true);
		// A button's index serves as both its finger id and the index of its Rect field: start
		// uses RectStart, climb RectForward and descend RectBack.
		string[] buttons = { "start", "climb", "descend" };
		Play(step => {
			switch(step) {
			case "press":
			case "release":
				int finger = Array.IndexOf(buttons, Word());
				if(finger < 0)
					throw new UsageException();
				Rect r = (Rect)Field(c, new[] { "RectStart", "RectForward", "RectBack" }[finger]);
				// GUI rects count y from the top and touches count it from the bottom, so the
				// centre is flipped. A rect at (10, 20) sized 100 by 50 on the 480-high screen
				// gives (60, 435).
				Vector2 at = new Vector2(r.x + r.width / 2, Screen.height - r.y - r.height / 2);
				// "release ... outside" lifts the finger at the screen centre instead of on the
				// button.
				if(step == "release" && words.Count > 0 && words.Peek() == "outside") {
					Word();
					at = new Vector2(Screen.width / 2, Screen.height / 2);
				}
				// A release replaces the held touch with an Ended one, which Step delivers for one
				// frame and then drops; a release with no press before it is still delivered.
				fingers[finger] = new Touch { fingerId = finger, position = at, phase = step == "press" ? TouchPhase.Began : TouchPhase.Ended };
				Step();
				break;
			case "engine": c.StartEngine(); break;
			case "slider": slider.value = Number(); break;
			case "keys": Input.axes["Horizontal"] = Number(); Input.axes["Vertical"] = Number(); break;
			case "tilt":
				// These settings stay for every later step, so one tilt switches the rest of the
				// run to a mobile Android platform.
				Application.platform = RuntimePlatform.Android;
				Application.isMobilePlatform = true;
				Input.acceleration = new Vector3(Number(), Number(), 0);
				break;
			case "crash": Collide(heli, Word()); Step(); break;
			default: return false;
			}
			return true;
		}, () => {
			// heli tests false once the object is destroyed, as when DamageManager's HP reaches 0,
			// and then HP is not read.
			Console.WriteLine($"  {(heli ? "HP " + heli.GetComponent<DamageManager>().HP : "destroyed")}, position {heli.transform.position}, heading {heli.transform.localEulerAngles.y:F1}, "
				+ $"currentSpeed {HeliController.currentSpeed:F2}, start {c.start}, fly {Field(c, "fly")}");
			Console.WriteLine($"  slider {slider.minValue}..{slider.maxValue} at {slider.value:0.##}, gear open {c.wheels1.isOpen}, tyres turning {RotateTyres.rotateTyre}, halos {(c.halos.activeSelf ? "on" : "off")}");
			// Clips played through PlayClipAtPoint have no source, so they are listed with the
			// helicopter's own clips.
			Console.WriteLine($"  camera played {Names(camera.GetComponent<AudioSource>().played)}; helicopter played {Names(heli.GetComponent<AudioSource>().played.Concat(AudioSource.playedAtPoint))}");
			Console.WriteLine("  buttons drawn: " + (GUI.drawn.Count == 0 ? "none" : string.Join(", ", GUI.drawn.Select(d => d.texture.name + " " + d.rect))));
		});
	}

	/// <summary>Two deer of the herd, the first a target, and the hunt's control object.</summary>
	static void Deer() {
		GameObject control = new GameObject("GamePlayControl");
		control.AddComponent<GamePlayScript>();
		control.AddComponent<Gun>();
		GameObject canvas = new GameObject("Canvas");
		GameObject shotText = new GameObject("ShotText");
		shotText.AddComponent<Text>();
		// This one final point at z 150 ends every deer's running route.
		Transform final = Point(0, 150);
		final.gameObject.AddComponent<FinalPoint>();
		List<AnimalBehavior> herd = new List<AnimalBehavior>();
		Func<AnimalBehavior> another = () => {
			// The new deer's x is 20 times the herd size, so the first stands at x 0 and the
			// second at x 20.
			AnimalBehavior deer = Deer(herd.Count * 20, canvas, shotText, final);
			herd.Add(deer);
			return deer;
		};
		// Only the first deer is a target. GamePlayScript counts targets in its Start, which runs
		// in Play's first frame after both deer exist.
		another().thisIsTarget = true;
		another();
		Func<AnimalBehavior> chosen = () => {
			// Deer are numbered from 1 in the order they were added; 0 or a number past the herd
			// size is a usage error.
			int n = (int)Number();
			if(n < 1 || n > herd.Count)
				throw new UsageException();
			return herd[n - 1];
		};
		Play(step => {
			switch(step) {
			// No frame is stepped here, so the flag's effect shows only after a later wait.
			case "fire": AnimalBehavior.gunFire = true; break;
			case "hit":
				AnimalBehavior deer = chosen();
				string part = Word();
				// A part other than Head or Body throws, which makes it a usage error.
				Collider struck = part == "Head" ? deer.myHead : part == "Body" ? deer.myBody : throw new UsageException();
				int health = (int)Number();
				// The hit is skipped for a destroyed deer or a disabled collider. Otherwise health
				// is set first, then GotHit runs with the part's name.
				if(deer && struck.enabled) {
					deer.health = health;
					deer.GotHit(part + " shot", part);
				}
				break;
			case "stop": chosen().Stop(); break;
			// A deer added now misses the target count taken at Start; its own Start runs in the
			// Step that follows.
			case "direct": another().DirectRunState(); Step(); break;
			default: return false;
			}
			return true;
		}, () => {
			foreach(AnimalBehavior deer in herd)
				Console.WriteLine($"  {deer.name}: " + (deer ? $"state {deer.state} {Field(deer, "currentAnimation")} at {deer.transform.position} health {deer.health}, played {Names(deer.GetComponent<AudioSource>().played)}" : "gone"));
			// Only Text objects under the canvas are listed, which leaves out the parentless
			// shotText object itself.
			IEnumerable<string> texts = UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.transform.parent == canvas.transform).Select(t => t.text);
			Console.WriteLine($"  targetNumber {GamePlayScript.targetNumber}, levelClear {GamePlayScript.levelClear}, gameOver {GamePlayScript.gameOver}, shot texts: {string.Join(", ", texts.DefaultIfEmpty("none"))}");
		});
	}

	static Transform Point(float x, float z) {
		GameObject point = new GameObject("Point");
		point.transform.position = new Vector3(x, 0, z);
		return point.transform;
	}

	/// <summary>A deer set up as the game does, facing +z: one walk point ahead and one behind, then a run to the final point.</summary>
	static AnimalBehavior Deer(float x, GameObject canvas, GameObject shotText, Transform final) {
		// x / 20 + 1 gives Deer1 for x 0, Deer2 for x 20 and Deer3 for x 40.
		GameObject deer = new GameObject("Deer" + (x / 20 + 1));
		deer.transform.position = new Vector3(x, 0, 0);
		Clips(deer, 2, "DeerIdle", "DeerWalk", "DeerLook", "DeerSprint", "DeerDeath", "DeerHit", "DeerTurnLeft", "DeerTurnRight", "DeerRunDeath");
		deer.AddComponent<AudioSource>();
		deer.AddComponent<NavMeshAgent>();
		AnimalBehavior a = deer.AddComponent<AnimalBehavior>();
		a.idlePose = new[] { "DeerIdle" };
		a.walkPose = new[] { "DeerWalk" };
		a.lookPose = new[] { "DeerLook" };
		a.runPose = new[] { "DeerSprint" };
		a.deathPose = new[] { "DeerDeath" };
		a.shotPose = new[] { "DeerHit" };
		a.turnLeftPose = new[] { "DeerTurnLeft" };
		a.turnRightPose = new[] { "DeerTurnRight" };
		a.runDeathPose = new[] { "DeerRunDeath" };
		a.cryFX = Clip("DeerCry");
		a.dieFX = Clip("DeerDie");
		a.fallFX = Clip("DeerFall");
		a.myBody = deer.AddComponent<CapsuleCollider>();
		a.myHead = deer.AddComponent<SphereCollider>();
		a.shotTextPoints = new[] { Child("ShotTextPoint", deer, new Vector3(0, 3, 0)).transform };
		a.canvas = canvas;
		a.shotText = shotText;
		a.runningSpeed = 8;
		// The walk points lie 20 units ahead and behind on z. The run goes to a point 30 to the
		// side at z 60, then to the shared final point.
		a.walkPoints = new[] { Point(x, 20), Point(x, -20) };
		a.runningPoints = new[] { Point(x + 30, 60), final };
		return a;
	}
}
