using UnityEngine;

/// <summary>
/// TxAnimator
/// <para> Frame animation from Textures/&lt;prefix&gt;0..n-1. A looping one plays from the start; another
/// waits for Play and stops at its last frame. </para>
/// </summary>
public class TxAnimator {
	Texture2D[] m_frames;
	float m_fFrameTm;
	bool m_bLoop;
	bool m_bPlay;
	float m_fTime;
	float m_fX;
	float m_fY;
	float m_fCX = -1;
	float m_fCY = -1;
	
	public TxAnimator(string _prefix, int _frames, float _seconds, bool _loop) {
		m_frames = new Texture2D[_frames];
		for (int i=0; i<_frames; i++) m_frames[i] = Resources.Load("Textures/" + _prefix + i, typeof(Texture2D)) as Texture2D;
		m_fFrameTm = _seconds/_frames;
		m_bLoop = _loop;
		m_bPlay = _loop;
	}
	
	public virtual void SetPos(float _x, float _y) { m_fX = _x; m_fY = _y; }
	public virtual void SetDrawSize(float _cx, float _cy) { m_fCX = _cx; m_fCY = _cy; }
	
	// Play(false) stops and hides it.
	public virtual void Play(bool _play = true) {
		m_bPlay = _play;
		m_fTime = 0;
	}
	
	public virtual void Update() {
		if (m_bPlay) m_fTime += Time.deltaTime;
	}
	
	public virtual void OnGUI() {
		if (!m_bPlay) return;
		int n = Mathf.FloorToInt(m_fTime/m_fFrameTm);
		Texture2D tx = m_frames[m_bLoop ? n%m_frames.Length : Mathf.Min(n, m_frames.Length-1)];
		if (m_fCX < 0) UIUtil.DrawTexAs4G(m_fX, m_fY, tx);
		else UIUtil.DrawTexAs4G(m_fX, m_fY, m_fCX, m_fCY, tx, new Rect(0, 0, tx.width, tx.height));
	}
}
