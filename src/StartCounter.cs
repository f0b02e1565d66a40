using UnityEngine;

/// <summary>
/// StartCounter
/// <para> The race's countdown. The opening one lasts long enough for the talk bubble, shown from 2 to
/// 6 s after the level loads, and shows its last 3 seconds; Init starts a short one to resume. </para>
/// </summary>
public class StartCounter {
	public static float OPENING_TM = 7;
	public static float SHOWN_TM = 3;
	
	float m_fLeftTm;
	int m_nOldCount;
	bool m_bPause;
	
	public StartCounter() { Init(OPENING_TM); }
	
	public virtual void Init(float _time) {
		m_fLeftTm = _time;
		m_nOldCount = GetCount();
		m_bPause = false;
	}
	
	public virtual void Update() {
		m_nOldCount = GetCount();
		if (!m_bPause) m_fLeftTm -= Time.deltaTime;
	}
	
	// Whole seconds left, 0 when done.
	public virtual int GetCount() { return Mathf.Max(0, Mathf.CeilToInt(m_fLeftTm)); }
	
	// Shown from its last 3 seconds until a second after it ends.
	public virtual bool IsVisible() { return m_fLeftTm <= SHOWN_TM && m_fLeftTm > -1; }
	public virtual bool IsChangedCounter() { return GetCount() != m_nOldCount; }
	public virtual void Pause(bool _pause) { m_bPause = _pause; }
}
