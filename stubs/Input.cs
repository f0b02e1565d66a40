// Stand-in for Unity 4's Input, Touch, TouchPhase: one finger and a tilt, set by the host.
namespace UnityEngine {
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	/// <summary>
	/// Only position, delta and phase; Unity's Touch also has fingerId, deltaTime and tapCount.
	/// </summary>
	public struct Touch {
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public static class Input {
		static Touch? s_touch;
		public static Vector3 acceleration { get; private set; } = new Vector3(0, 0, -1);
		public static int touchCount { get { return s_touch.HasValue ? 1 : 0; } }
		public static Touch GetTouch(int _index) {
			if (_index != 0 || !s_touch.HasValue) throw new System.ArgumentException("Index out of bounds.");
			return s_touch.Value;
		}

		// host side: GUI coordinates (top-left origin)
		public static void Touch(float _x, float _y) {
			Vector2 p = new Vector2(_x, Screen.height - _y);
			if (!s_touch.HasValue || s_touch.Value.phase == TouchPhase.Ended) { s_touch = new Touch { position = p, phase = TouchPhase.Began }; return; }
			Vector2 d = p - s_touch.Value.position;
			s_touch = new Touch { position = p, deltaPosition = d, phase = d.x == 0 && d.y == 0 ? TouchPhase.Stationary : TouchPhase.Moved };
		}
		public static void Release() { if (s_touch.HasValue) s_touch = new Touch { position = s_touch.Value.position, phase = TouchPhase.Ended }; }
		public static void Tilt(float _x) { acceleration = new Vector3(_x, 0, -1); }

		internal static void Reset() { s_touch = null; acceleration = new Vector3(0, 0, -1); }
		internal static void EndFrame() {
			if (s_touch?.phase == TouchPhase.Ended) s_touch = null;
			else if (s_touch.HasValue) s_touch = new Touch { position = s_touch.Value.position, phase = TouchPhase.Stationary };
		}
	}
}
