using UnityEngine;

/// <summary>
/// MultiToucher
/// <para> Every finger on the screen, read once a frame, in 4G GUI units. </para>
/// </summary>
public class MultiToucher {
	static Touch[] s_touches = new Touch[0];
	
	public static void Update() {
		s_touches = new Touch[Input.touchCount];
		for (int i=0; i<s_touches.Length; i++) s_touches[i] = Input.GetTouch(i);
	}
	
	public static int Count() { return s_touches.Length; }
	public static Vector2 GetPos(int _idx) { return Toucher.ToGUI(s_touches[_idx].position); }
	public static TouchPhase GetState(int _idx) { return s_touches[_idx].phase; }
}
