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
	const string Usage = "usage: dotnet run --project example -- calibrate x y z x2 y2 z2 | loading S | lod d0 d1 ... | pivot x,y,z ...";

	static Queue<string> words;
	/// <summary>The touches held on the screen, by finger id.</summary>
	static readonly SortedDictionary<int, Touch> fingers = new SortedDictionary<int, Touch>();

	public static int Main(string[] args) {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.Reset();
		Pause.p = false;
		fingers.Clear();
		words = new Queue<string>(args);
		try {
			switch(Word()) {
			case "calibrate": Calibrate(); break;
			case "loading": Loading(); break;
			case "lod": Lod(); break;
			case "pivot": Pivot(); break;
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
}
