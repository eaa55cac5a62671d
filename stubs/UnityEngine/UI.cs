// Stand-in for Unity's UI (UnityEngine.UI, Canvas), UnityEngine.Events, the pointer handlers of
// UnityEngine.EventSystems and the UnityEngine.SceneManagement namespace, with the members the
// game's scripts call. Nothing is drawn: a host presses a button by invoking its onClick.
using System.Collections.Generic;

namespace UnityEngine {

	public class Canvas : Behaviour {
		public Camera worldCamera { get; set; }
	}
}

namespace UnityEngine.UI {

	public class Graphic : Behaviour {
		public Color color { get; set; } = new Color(1, 1, 1, 1);
	}

	public class Text : Graphic {
		public string text { get; set; } = string.Empty;
	}

	public class Image : Graphic {
		public Sprite sprite { get; set; }

		/// <summary>There is no art to measure, so the size stays.</summary>
		public void SetNativeSize () {
		}
	}

	public class Button : Behaviour {
		public bool interactable { get; set; } = true;
		public Events.UnityEvent onClick { get; set; } = new Events.UnityEvent();
	}

	public class Toggle : Behaviour {
		public bool isOn { get; set; }
	}

	public class InputField : Behaviour {
		public string text { get; set; } = string.Empty;
	}

	public class ScrollRect : Behaviour {
		public enum MovementType { Unrestricted, Elastic, Clamped }

		public MovementType movementType { get; set; } = MovementType.Elastic;
	}
}

namespace UnityEngine.Events {

	public delegate void UnityAction ();

	public delegate void UnityAction<T0, T1> (T0 arg0, T1 arg1);

	public abstract class UnityEventBase {
	}

	public class UnityEvent : UnityEventBase {
		private readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener (UnityAction call) { listeners.Add(call); }

		public void Invoke () {
			foreach (UnityAction call in listeners.ToArray()) call();
		}
	}

	public class UnityEvent<T0, T1> : UnityEventBase {
		private readonly List<UnityAction<T0, T1>> listeners = new List<UnityAction<T0, T1>>();

		public void AddListener (UnityAction<T0, T1> call) { listeners.Add(call); }

		public void Invoke (T0 arg0, T1 arg1) {
			foreach (UnityAction<T0, T1> call in listeners.ToArray()) call(arg0, arg1);
		}
	}
}

namespace UnityEngine.EventSystems {

	public class PointerEventData {
	}

	public interface IPointerDownHandler {
		void OnPointerDown (PointerEventData eventData);
	}

	public interface IPointerUpHandler {
		void OnPointerUp (PointerEventData eventData);
	}
}

namespace UnityEngine.SceneManagement {

	/// <summary>Two scripts name this namespace and call nothing in it.</summary>
	public static class SceneManager {
	}
}
