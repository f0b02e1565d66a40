// Stand-in for Unity 4's Component, Behaviour, MonoBehaviour, Transform, Renderer, Collider.
using System.Collections.Generic;
namespace UnityEngine {
	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Component GetComponent(System.Type _type) { return gameObject.GetComponent(_type); }
		public void SendMessage(string _method, object _value = null) { gameObject.SendMessage(_method, _value); }
		internal override void Kill() { base.Kill(); gameObject.m_components.Remove(this); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public bool useGUILayout = true;
		internal bool m_started;
	}

	public class Transform : Component {
		Vector3 m_euler;
		Transform m_parent;
		internal List<Transform> m_children = new List<Transform>();
		public Vector3 position;
		public Vector3 localScale = Vector3.one;
		public Vector3 eulerAngles { get { return m_euler; } set { m_euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); } }
		/// <summary>
		/// Only the y angle counts here, while Unity's forward follows the full rotation.
		/// </summary>
		public Vector3 forward { get { float r = m_euler.y * Mathf.Deg2Rad; return new Vector3(Mathf.Sin(r), 0, Mathf.Cos(r)); } }
		public Transform parent {
			get { return m_parent; }
			set { m_parent?.m_children.Remove(this); m_parent = value; m_parent?.m_children.Add(this); }
		}
		public void Rotate(Vector3 _eulers) { eulerAngles = m_euler + _eulers; }
		public Transform Find(string _name) {
			// This stub matches direct children by exact name only, while Unity's Find also takes
			// a slash-separated path.
			foreach (Transform t in m_children) if (t.gameObject.name == _name) return t;
			return null;
		}
		static float Wrap(float _deg) { return (_deg % 360 + 360) % 360; }
	}

	public class Renderer : Component {
		Material m_material;
		public Material material { get { return m_material ?? (m_material = new Material()); } set { m_material = value; } }
	}

	public class Collider : Component {}
}
