// Stand-in for Unity 4's Time and Screen: 30 frames a second, 960x640.
namespace UnityEngine {
	public static class Time {
		internal static int s_levelFrame;
		/// <summary>
		/// Fixed here, unlike Unity, where it follows each frame's real length.
		/// </summary>
		public static float deltaTime { get { return 1f / PlayerLoop.FPS; } }
		public static float time { get { return frameCount / (float)PlayerLoop.FPS; } }
		public static float timeSinceLevelLoad { get { return (frameCount - s_levelFrame) / (float)PlayerLoop.FPS; } }
		public static int frameCount { get; internal set; }
	}

	public static class Screen {
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
	}
}
