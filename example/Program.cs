// The start: does the engine's part for one scene of the scripts in src/. It builds the scene in code,
// feeds the input, steps frames and prints what the scripts changed. The README lists the scenes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {

	/// <summary>Seconds in one frame.</summary>
	public const float Frame = 0.02f;
	const string Usage = "usage: dotnet run --project example -- calibrate x y z x2 y2 z2 | loading S | lod d0 d1 ... | pivot x,y,z ... | fire [steps] (see README)";

	static Queue<string> words;
	/// <summary>The words of the step being played.</summary>
	static readonly List<string> said = new List<string>();
	/// <summary>The touches held on the screen, by finger id.</summary>
	static readonly SortedDictionary<int, Touch> fingers = new SortedDictionary<int, Touch>();

	public static int Main(string[] args) {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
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

	static string Word() {
		if(words.Count == 0)
			throw new UsageException();
		said.Add(words.Peek());
		return words.Dequeue();
	}

	static float Number(string word) {
		if(!float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float n))
			throw new UsageException();
		return n;
	}

	static float Number() {
		return Number(Word());
	}

	static void End() {
		if(words.Count > 0)
			throw new UsageException();
	}

	/// <summary>One frame with the held touches; a touch that began is held still after it, one that ended is lifted.</summary>
	static void Step() {
		Input.touches = fingers.Values.ToArray();
		Engine.Step(Frame);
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
		for(int i = (int)Math.Round(seconds / Frame); i > 0; i--)
			Step();
	}

	/// <summary>
	/// Starts the scene with one frame, then plays each step named on the command line: "wait S" or one
	/// that the scene's own steps take, and prints the scene after it.
	/// </summary>
	static void Play(Func<string, bool> sceneStep, Action print) {
		Step();
		while(words.Count > 0) {
			said.Clear();
			string step = Word();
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

	static string Names(IEnumerable<UnityEngine.Object> played) {
		string names = string.Join(", ", played.Select(p => p ? p.name : "null"));
		return names == "" ? "nothing" : names;
	}

	static void Calibrate() {
		Vector3 first = new Vector3(Number(), Number(), Number());
		Vector3 second = new Vector3(Number(), Number(), Number());
		End();
		new GameObject("Calibrator").AddComponent<AccelerometerCalibrator>();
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
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		LODcam lod = camera.AddComponent<LODcam>();
		int layer = 0;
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
			string[] xyz = Word().Split(',');
			if(xyz.Length != 3)
				throw new UsageException();
			points.Add(new Vector3(Number(xyz[0]), Number(xyz[1]), Number(xyz[2])));
		} while(words.Count > 0);
		GameObject model = new GameObject("Model");
		model.AddComponent<MeshFilter>().mesh = new Mesh { vertices = points.ToArray() };
		model.AddComponent<RotatePivot180>();
		Console.WriteLine("vertices " + string.Join(" ", model.GetComponent<MeshFilter>().mesh.vertices));
	}

	static void Fire() {
		GameObject fire = new GameObject("Fire");
		fire.AddComponent<AudioSource>();
		FireScript script = fire.AddComponent<FireScript>();
		script.outerCore = Emitter("OuterCore", fire, 40, 60, 4);
		script.innerCore = Emitter("InnerCore", fire, 20, 30, 2);
		script.smoke = Child("Smoke", fire, new Vector3(0, 5, 0));
		GameObject water = new GameObject("Water");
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
		return emitter.gameObject;
	}

	static string Emission(GameObject core) {
		ParticleEmitter e = core.GetComponent<ParticleEmitter>();
		return $"emission {e.minEmission:0.###}..{e.maxEmission:0.###} size {e.maxSize:0.###} emit {e.emit}";
	}

	/// <summary>N particle hits on the fire from that object, one a frame, delivered as the engine does.</summary>
	static void Hits(GameObject fire, GameObject from) {
		for(int n = (int)Number(); n > 0; n--) {
			fire.SendMessage("OnParticleCollision", from);
			Step();
		}
	}
}
