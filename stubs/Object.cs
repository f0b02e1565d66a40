// Stand-in for Unity 4's UnityEngine.Object: a name, and equal to null once destroyed.
namespace UnityEngine {
	public class Object {
		public string name;
		internal bool m_destroyed;

		internal static bool Live(Object _o) { return !ReferenceEquals(_o, null) && !_o.m_destroyed; }
		public static implicit operator bool(Object _o) { return Live(_o); }
		public static bool operator ==(Object _a, Object _b) {
			if (ReferenceEquals(_a, null) || ReferenceEquals(_b, null)) return !Live(_a) && !Live(_b);
			return ReferenceEquals(_a, _b);
		}
		public static bool operator !=(Object _a, Object _b) { return !(_a == _b); }
		public override bool Equals(object _o) { return _o is Object o ? this == o : _o == null && !Live(this); }
		public override int GetHashCode() { return base.GetHashCode(); }

		internal virtual void Kill() { m_destroyed = true; }
		/// <summary>
		/// Destroys at once here, while Unity delays the actual destruction until after the current
		/// Update loop.
		/// </summary>
		public static void Destroy(Object _obj) { if (_obj) _obj.Kill(); }
		public static void Destroy(Object _obj, float _delay) {
			if (_delay <= 0) Destroy(_obj);
			else if (_obj) PlayerLoop.s_delayed.Add((_obj, Time.time + _delay));
		}
		public static void DontDestroyOnLoad(Object _obj) {
			if (_obj is Component c) _obj = c.gameObject;
			if (_obj is GameObject go) go.m_keep = true;
		}
	}
}
