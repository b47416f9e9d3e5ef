// Stand-in for the Unity engine's UI, event and scene-management namespaces.
namespace UnityEngine.UI {
	public class Button : Behaviour {
		public bool interactable = true;
	}

	public class Graphic : Behaviour {
		public Color color = Color.white;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Image : Graphic {
		public float fillAmount = 1;
	}

	public class Text : Graphic {
		public string text = "";
	}

	public class Slider : Behaviour {
		public float minValue;
		public float maxValue = 1;
		float current;

		public float value {
			get { return current; }
			set { current = Mathf.Clamp(value, minValue, maxValue); }
		}
	}
}

namespace UnityEngine.EventSystems {
	public class PointerEventData {
		public Vector2 delta;
	}

	public interface IDragHandler {
		void OnDrag (PointerEventData eventData);
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static void LoadScene (string sceneName) { Host.LoadScene(sceneName); }
	}
}
