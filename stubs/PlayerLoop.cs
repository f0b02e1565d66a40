// Stand-in for the Unity player's main loop (stand-in only): the host and tests drive it.
using System;
using System.Collections.Generic;
using System.Reflection;
namespace UnityEngine {
	public static class PlayerLoop {
		public const int FPS = 30;
		public static Action<string> output;
		internal static List<(Object obj, float time)> s_delayed = new List<(Object, float)>();
		internal static List<Component> s_toAwake;
		static Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();

		internal static void Report(string _text) { output?.Invoke(_text); }

		public static void Boot(string _level) {
			GameObject.s_all.Clear(); s_delayed.Clear();
			Application.s_pending = null; Application.s_op = null;
			Time.frameCount = Time.s_levelFrame = 0;
			Input.Reset(); GUI.drawn.Clear(); AudioListener.volume = 1; Random.Seed(0);
			Load(_level);
		}

		public static void Frame() {
			Time.frameCount++;
			List<MonoBehaviour> list = Behaviours();
			foreach (MonoBehaviour b in list) if (!b.m_started && Runs(b)) { b.m_started = true; Call(b, "Start", null); }
			foreach (MonoBehaviour b in list) if (b.m_started && Runs(b)) Call(b, "Update", null);
			GUI.Reset();
			// OnGUI runs once per frame here, while Unity calls it at least twice a frame, for
			// layout and repaint events.
			foreach (MonoBehaviour b in Behaviours()) if (b.m_started && Runs(b)) Call(b, "OnGUI", null);
			foreach (var d in s_delayed.ToArray()) if (d.time <= Time.time + 1e-4f) { s_delayed.Remove(d); Object.Destroy(d.obj); }
			if (Application.s_pending != null) Load(Application.s_pending);
			Input.EndFrame();
		}

		public static void Run(float _seconds) {
			for (int n = (int)Math.Round(_seconds * FPS); n > 0; n--) Frame();
		}

		public static void SendAll(string _method, object _value) {
			foreach (MonoBehaviour b in Behaviours()) if (b) Call(b, _method, _value);
		}

		static void Load(string _name) {
			AsyncOperation op = Application.s_op;
			Application.s_pending = null; Application.s_op = null;
			foreach (GameObject go in GameObject.s_all.ToArray()) if ((object)go.transform.parent == null && !go.m_keep) Object.Destroy(go);
			Application.loadedLevelName = _name;
			List<Component> added = s_toAwake = new List<Component>();
			try { Levels.Build(_name); } finally { s_toAwake = null; }
			foreach (Component c in added) if (c) Call(c, "Awake", null);
			Time.s_levelFrame = Time.frameCount;
			if (op != null) op.isDone = true;
			Report("level " + _name);
		}

		static List<MonoBehaviour> Behaviours() {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in GameObject.s_all.ToArray()) foreach (Component c in go.m_components) if (c is MonoBehaviour b) list.Add(b);
			return list;
		}
		static bool Runs(MonoBehaviour _b) { return _b && _b.enabled && _b.gameObject.Active(); }

		// Calls the script method of that name (public or not, 0 or 1 parameter) if the component's class has one.
		internal static bool Call(Component _c, string _method, object _value) {
			Type type = _c.GetType();
			if (!s_methods.TryGetValue((type, _method), out MethodInfo m)) s_methods[(type, _method)] = m = Find(type, _method);
			if (m == null) return false;
			m.Invoke(_c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new object[] { _value }, null);
			return true;
		}
		static MethodInfo Find(Type _type, string _method) {
			for (Type t = _type; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == _method && m.GetParameters().Length <= 1) return m;
			return null;
		}
	}
}
