// Stand-in for Unity's UI and event system (Text, Image, Button, Slider, IEventSystemHandler,
// PointerEventData): a plain replacement that keeps the values the game sets. Nothing is drawn.
namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		public Color color = Color.white;
	}

	public class Button : Behaviour {
		public bool interactable = true;
	}

	/// <summary>
	/// The value is kept within minValue..maxValue.
	/// </summary>
	public class Slider : Behaviour {
		private float min;
		private float max = 1;
		private float current;

		public float minValue { get { return min; } set { min = value; this.value = current; } }

		public float maxValue { get { return max; } set { max = value; this.value = current; } }

		public float value { get { return current; } set { current = Mathf.Clamp(value, min, max); } }
	}
}

namespace UnityEngine.EventSystems {
	public interface IEventSystemHandler { }

	public class PointerEventData { }
}
