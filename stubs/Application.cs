// Stand-in for Unity 4's Application, AsyncOperation, ThreadPriority: loads happen at the frame's end.
namespace UnityEngine {
	public static class Application {
		internal static string s_pending;
		internal static AsyncOperation s_op;
		public static ThreadPriority backgroundLoadingPriority = ThreadPriority.BelowNormal;
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel(string _name) { s_pending = _name; }
		public static AsyncOperation LoadLevelAsync(string _name) { s_pending = _name; return s_op = new AsyncOperation(); }
	}

	public class AsyncOperation {
		public bool isDone { get; internal set; }
	}

	public enum ThreadPriority { Low, BelowNormal, Normal, High }
}
