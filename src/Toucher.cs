using UnityEngine;

/// <summary>
/// Toucher
/// <para> The first finger on the screen, read once a frame, in 4G GUI units (top-left origin). </para>
/// </summary>
public class Toucher {
	static TouchPhase s_phase = TouchPhase.Canceled;
	static Vector2 s_pos;
	static Vector2 s_delta;
	
	public static void Update() {
		s_phase = TouchPhase.Canceled;
		s_delta = Vector2.zero;
		if (Input.touchCount == 0) return;
		Touch t = Input.GetTouch(0);
		s_phase = t.phase;
		s_pos = ToGUI(t.position);
		s_delta = new Vector2(t.deltaPosition.x, -t.deltaPosition.y)*(1/UIUtil.Scale());
	}
	
	// Unity's screen pixels (bottom-left origin) to 4G GUI units.
	public static Vector2 ToGUI(Vector2 _pos) {
		return new Vector2(_pos.x, Screen.height - _pos.y)*(1/UIUtil.Scale());
	}
	
	// Drops this frame's touch, so that nothing else takes it.
	public static void Clear() { s_phase = TouchPhase.Canceled; }
	public static bool IsTouched() { return s_phase == TouchPhase.Began; }
	public static bool IsTouching() { return s_phase != TouchPhase.Ended && s_phase != TouchPhase.Canceled; }
	public static bool IsUntouched() { return s_phase == TouchPhase.Ended; }
	public static Vector2 GetPos() { return s_pos; }
	public static Vector2 GetDelta() { return s_delta; }
}
