using UnityEngine;

/// <summary>
/// jsUserGuide
/// <para> The first race's tutorial, while GD.bUserGuided is false: each step pauses the race and
/// highlights one target (steering left, in tap mode only; the chilli; the sandglass); touches elsewhere
/// are ignored, and the step's own action resumes the race and moves on. </para>
/// </summary>
public class jsUserGuide {
	public static float STEP_GAP_TM = 1.5f;	// running time before the next step
	static GuideNotify[] DONE = { GuideNotify.Dired, GuideNotify.Chillied, GuideNotify.Sandglassed };
	
	static jsScnRace s_race;
	static int s_nStep;
	static bool s_bGuiding;
	static float s_fWaitTm;
	
	public static void Init(jsScnRace _race) {
		s_race = _race;
		s_nStep = 0;
		s_bGuiding = false;
		s_fWaitTm = 0;
	}
	
	public static bool IsGuiding() { return s_bGuiding; }
	
	public static void Update() {
		if (!s_bGuiding && !GD.bPause) s_fWaitTm -= Time.deltaTime;
	}
	
	// Dir begins the next step when its time has come; the step's own notify ends it.
	public static void Notify(GuideNotify _notify, string _param) {
		if (GD.bUserGuided || s_race == null) return;
		if (!s_bGuiding) {
			if (_notify != GuideNotify.Dir || s_fWaitTm > 0) return;
			if (s_nStep == 0 && !GD.bTapMode) s_nStep = 1;
			s_bGuiding = true;
			s_race.Pause(true);
		} else if (_notify == DONE[s_nStep]) {
			s_bGuiding = false;
			s_race.Pause(false);
			s_fWaitTm = STEP_GAP_TM;
			if (++s_nStep < DONE.Length) return;
			GD.bUserGuided = true;
			GD.Save();
		}
	}
	
	// The step's target, as the race lays it out.
	static Rect GetTarget() {
		if (s_nStep == 0) return new Rect(0, 356, UIUtil.SafeXPos(0, 138), 168);
		Texture2D tx = UIUtil.Tex(s_nStep == 1 ? "btnChilli" : "btnTime");
		return new Rect(UIUtil.SafeXPos(0, s_nStep == 1 ? 10 : 222), 534, tx.width, tx.height);
	}
	
	public static bool IsValidRect(Vector2 _pos) { return !s_bGuiding || GetTarget().Contains(_pos); }
	
	// While guiding, a touch off the target is dropped for this frame.
	public static void MaskInput() {
		if (!IsValidRect(Toucher.GetPos())) Toucher.Clear();
	}
	
	// Masks all around the target and frames it.
	public static void DrawGuide() {
		if (!s_bGuiding) return;
		Rect rc = GetTarget();
		float cx = UIUtil.SCR_CX;
		s_race.DrawMaskRect(new Rect(0, 0, cx, rc.y));
		s_race.DrawMaskRect(new Rect(0, rc.yMax, cx, UIUtil.SCR_CY - rc.yMax));
		s_race.DrawMaskRect(new Rect(0, rc.y, rc.x, rc.height));
		s_race.DrawMaskRect(new Rect(rc.xMax, rc.y, cx - rc.xMax, rc.height));
		s_race.DrawGuideFrame(rc.x, rc.y, rc.width, rc.height, rc.x < cx/2);
	}
}
