// Stand-in for Unity 4's GameObject: a live scene object holding components.
using System;
using System.Collections.Generic;
namespace UnityEngine {
	public sealed class GameObject : Object {
		internal static List<GameObject> s_all = new List<GameObject>();
		internal List<Component> m_components = new List<Component>();
		internal bool m_keep;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; private set; }
		public AudioSource audio { get { return GetComponent(typeof(AudioSource)) as AudioSource; } }
		public Renderer renderer { get { return GetComponent(typeof(Renderer)) as Renderer; } }

		public GameObject(string _name) {
			name = _name;
			transform = (Transform)AddComponent(typeof(Transform));
			s_all.Add(this);
		}
		public void SetActive(bool _value) { activeSelf = _value; }
		internal bool Active() { return activeSelf && ((object)transform.parent == null || transform.parent.gameObject.Active()); }

		public Component AddComponent(Type _type) {
			Component c = (Component)Activator.CreateInstance(_type);
			c.gameObject = this;
			m_components.Add(c);
			if (c is MonoBehaviour) {
				if (PlayerLoop.s_toAwake != null) PlayerLoop.s_toAwake.Add(c);
				else PlayerLoop.Call(c, "Awake", null);
			}
			return c;
		}
		public Component AddComponent(string _className) {
			Type t = Type.GetType(_className + ", Game") ?? typeof(Object).Assembly.GetType("UnityEngine." + _className);
			if (t == null) throw new ArgumentException("AddComponent: no class named " + _className);
			return AddComponent(t);
		}
		public Component GetComponent(Type _type) {
			foreach (Component c in m_components) if (_type.IsInstanceOfType(c)) return c;
			return null;
		}
		public void SendMessage(string _method, object _value = null) {
			bool found = false;
			foreach (Component c in m_components.ToArray()) if (c && PlayerLoop.Call(c, _method, _value)) found = true;
			// This stub throws, while Unity only logs an error when no component has the method.
			if (!found) throw new MissingMethodException("SendMessage " + _method + " has no receiver on " + name);
		}

		public static GameObject Find(string _name) {
			foreach (GameObject go in s_all) if (go.name == _name && go.Active()) return go;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string _tag) {
			// An undefined tag gives an empty array here, while Unity throws for a tag that is not
			// defined.
			return s_all.FindAll(go => go.tag == _tag && go.Active()).ToArray();
		}

		internal override void Kill() {
			base.Kill();
			foreach (Transform t in transform.m_children.ToArray()) t.gameObject.Kill();
			foreach (Component c in m_components) c.m_destroyed = true;
			m_components.Clear();
			transform.parent = null;
			s_all.Remove(this);
		}
	}
}
