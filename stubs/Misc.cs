// Stand-in for Unity 4's Handheld and HideInInspector: a vibration is reported through PlayerLoop.output.
using System;
namespace UnityEngine {
	public static class Handheld {
		public static void Vibrate() { PlayerLoop.Report("vibrate"); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute {}
}
