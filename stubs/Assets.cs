// Stand-in for Unity 4's assets: Texture, Texture2D, Material, AudioClip.
namespace UnityEngine {
	public class Texture : Object {
		public int width { get; internal set; }
		public int height { get; internal set; }
	}

	public class Texture2D : Texture {}

	public class Material : Object {
		public Texture mainTexture;
	}

	public class AudioClip : Object {
		public float length { get; internal set; }
	}
}
