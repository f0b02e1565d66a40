using UnityEngine;

/// <summary>
/// UIPuller
/// <para> A strip of items that a touch drags; on release it snaps to whole items within the list. </para>
/// </summary>
public class UIPuller {
	public static float MOVE_THRESHOLD = 8;
	
	Rect m_rect;
	bool m_bVertical;
	float m_fItemSize;
	float m_fMaxPos;
	float m_fPos;
	bool m_bEnable = true;
	bool m_bDrag;
	bool m_bMoving;
	float m_fMoved;
	
	// _visible items fit in _rect; the strip starts with _selected as near the first place as it can.
	public virtual void Init(Rect _rect, int _visible, int _total, int _selected, bool _vertical) {
		m_rect = _rect;
		m_bVertical = _vertical;
		m_fItemSize = (_vertical ? _rect.height : _rect.width)/_visible;
		m_fMaxPos = Mathf.Max(0, _total - _visible)*m_fItemSize;
		m_fPos = Mathf.Clamp(_selected*m_fItemSize, 0, m_fMaxPos);
		m_bDrag = false;
		m_bMoving = false;
	}
	
	public virtual void Update() {
		if (Toucher.IsTouched()) {
			m_bDrag = m_bEnable && m_rect.Contains(Toucher.GetPos());
			m_fMoved = 0;
		} else if (m_bDrag) {
			float d = m_bVertical ? Toucher.GetDelta().y : Toucher.GetDelta().x;
			m_fPos -= d;
			m_fMoved += Mathf.Abs(d);
			m_bMoving = m_fMoved > MOVE_THRESHOLD;
			if (Toucher.IsUntouched()) {
				m_bDrag = false;
				m_fPos = Mathf.Clamp(Mathf.RoundToInt(m_fPos/m_fItemSize)*m_fItemSize, 0, m_fMaxPos);
			}
		} else m_bMoving = false;
	}
	
	public virtual void Enable(bool _enable) { m_bEnable = _enable; }
	
	// The scroll offset of the strip.
	public virtual float GetCamConerPos() { return m_fPos; }
	
	// True while a drag moves the strip, and on the frame it ends, so that its release taps nothing.
	public virtual bool IsMoving() { return m_bMoving; }
}
