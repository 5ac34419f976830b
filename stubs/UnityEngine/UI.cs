// A plain stand-in for the Unity engine's UI (not the real engine): the slider and the text.
namespace UnityEngine.UI {

	public class Slider : MonoBehaviour {
		private float current, min, max = 1;

		/// <summary>Kept within minValue..maxValue.</summary>
		public float value {
			get { return current; }
			set { current = Mathf.Clamp(value, min, max); }
		}

		public float minValue {
			get { return min; }
			set { min = value; this.value = current; }
		}

		public float maxValue {
			get { return max; }
			set { max = value; this.value = current; }
		}
	}

	public class Text : MonoBehaviour {
		public string text;
	}
}
