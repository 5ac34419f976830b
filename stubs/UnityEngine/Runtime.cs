// A plain stand-in for the Unity engine (not the real engine): time, input, screen, application,
// resources, GUI and rendering pieces. The static state is set by the example and cleared by Engine.Reset.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

	public static class Time {
		public static float deltaTime;
		public static float smoothDeltaTime;
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		public static Vector3 acceleration;
		public static Touch[] touches = new Touch[0];
		/// <summary>The axis values by name ("Horizontal", "Vertical"), as the keys set them.</summary>
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static float GetAxis(string axisName) {
			return axes.TryGetValue(axisName, out float value) ? value : 0;
		}
	}

	public static class Screen {
		public static int width = 800;
		public static int height = 480;
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application {
		public static RuntimePlatform platform;
		public static bool isMobilePlatform;
		public static int loadedLevel;
		/// <summary>The level that LoadLevel last asked for; -1 when none was.</summary>
		public static int requestedLevel = -1;

		public static void LoadLevel(int index) {
			requestedLevel = index;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class Resources {
		/// <summary>A Texture2D or AudioClip named path, when a file of that name is in the Resources folder beside the build.</summary>
		public static Object Load(string path, Type systemTypeInstance) {
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			if(!Directory.Exists(folder) || Directory.GetFiles(folder, path + ".*").Length == 0)
				return null;
			Object loaded = systemTypeInstance == typeof(AudioClip) ? new AudioClip() : new Texture2D(1, 1);
			loaded.name = path;
			return loaded;
		}
	}

	public static class GUI {
		public static Color color = Color.white;
		/// <summary>What the last frame's OnGUI calls drew.</summary>
		public static readonly List<(Rect rect, Texture texture, Color color)> drawn = new List<(Rect, Texture, Color)>();

		public static void DrawTexture(Rect position, Texture image) {
			drawn.Add((position, image, color));
		}
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
		public int width, height;

		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}
	}

	public class Material : Object {
	}

	public class Camera : Behaviour {
		public float[] layerCullDistances = new float[32];

		/// <summary>The camera on the active object tagged MainCamera.</summary>
		public static Camera main {
			get {
				foreach(Camera c in FindObjectsOfType<Camera>()) {
					if(c.tag == "MainCamera")
						return c;
				}
				return null;
			}
		}
	}

	public class Mesh : Object {
		private Vector3[] points = new Vector3[0];

		/// <summary>A copy of the vertices, as in the engine.</summary>
		public Vector3[] vertices {
			get { return (Vector3[])points.Clone(); }
			set { points = (Vector3[])value.Clone(); }
		}

		/// <summary>Nothing is rendered here, so there are no normals to work out.</summary>
		public void RecalculateNormals() {
		}
	}

	public class MeshFilter : Component {
		public Mesh mesh;
	}

	public class ParticleEmitter : Component {
		public float minEmission, maxEmission, maxSize;
		public bool emit = true;
	}
}
