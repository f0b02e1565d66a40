using UnityEngine;

////<summary>
/// Implement the credit screen
///</summary>
[System.Serializable]
public class jsScnCredits : Scene 
{
	//-----------------------------------------------------------------
	private Rect CLIP_RECT=new Rect(450,160,510,420);		//clipping region for rolling title
	//----- resources --------
	private Texture2D 	m_txImgset1;
	private Texture2D 	m_txImgset2;		//for the peole names in credits image
	private Texture2D 	m_txISLoading;		//for UI_Q title
	private AudioSource m_bgm;

	//for rolling 
	private float 	m_curTopY=640;					//topY of rolling words
	private Rect[]  m_nameRCs=new Rect[] {
		new Rect( 14, 2,262, 46), new Rect(301, 8,187, 42),
		new Rect( 14,56,260, 46), new Rect(304,56,175, 47), 
		new Rect( 14,114,340,47), new Rect( 6,161,234,47), new Rect( 14,218,290,46),
		new Rect( 14,268,285,48), new Rect(247, 163,263, 47),
		new Rect( 14,317,265,47), new Rect( 27,365,344,47), 
		new Rect(  6,413,300,48), new Rect(323,414,176, 44),
		new Rect(  6,465,330, 44), 
	};

	// Use this for initialization
	public override void Start () 
	{
		base.Start();
		
		//-----------a little optimization for minimize memory use------------------
		m_txImgset1=Resources.Load("Textures/UI/"+GD.Lang()+"is01",typeof(Texture2D)) as Texture2D;
		m_txImgset2=Resources.Load("Textures/UI/"+GD.Lang()+"isCredits",typeof(Texture2D)) as Texture2D;
		m_txISLoading =Resources.Load("Textures/UI/"+GD.Lang()+"isLoading",typeof(Texture2D)) as Texture2D;

		// play bgm only after started
		m_bgm=GameObject.Find("Main Camera").audio; // for play sound on pause
		m_bgm.ignoreListenerVolume=true;
		if (GameSetting.bMusicOn) m_bgm.Play();
	}
	
	// Update is called once per frame
	public override void Update()
	{
		base.Update();
	}

	//Draw GUI for the credits screen
	public override void OnGUI()
	{
		//draw background
		UIUtil.DrawBGTexAs4G("bg01");
		UIUtil.DrawTexAs4G(  20, 54, m_txISLoading,new Rect(  3, 0,508,296));
		UIUtil.DrawTexAs4G(620, 44, m_txImgset1,   new Rect(222,432,170, 58));	//title for credits
		UIUtil.DrawHorzFrameAs4G(18, 534, 240, 86, m_txImgset1, new Rect(782,71,64, 100));	//back button frame 
		if (UIUtil.ButtonAs4G(28, 526, GD.Lang()+"btnBack",GD.Lang()+"btnBackD")) 
		{ Util.PlaySound("sfxBtnDown",false);LoadLevel("scnStation"); }

		//draw credit names
		if (m_curTopY>-1500)
		{
			// Scrolls upward at 10 units per second; rolling stops once the top passes -1500, so
			// names start at 640 and move 2140 units in about 214 seconds.
			m_curTopY-=Time.deltaTime*10; //adjust the speed here
        	for (int i=0; i<m_nameRCs.Length; ++i) 
			{
				float fx=700-m_nameRCs[i].width/2;
				// Names are stacked 50 units apart in array order, not by their source rectangle
				// positions.
				float fy=m_curTopY+50*i;

				// Y is floored so the clipped source rectangle lines up on whole pixels.
				DrawWithinClipRectVert(fx,Mathf.FloorToInt(fy),m_txImgset2,m_nameRCs[i],CLIP_RECT);
			}
		}
	}
	//draw a visible part of the source in clip rect vertically
	public override void DrawWithinClipRectVert(float _x, float _y, Texture2D _tx, Rect _rcSrc, Rect _rcClip)
	{
		// Skips names entirely above or below the clip region.
		if (_y+_rcSrc.height<_rcClip.y || _y>_rcClip.y+_rcClip.height) return; //out of range

		float y=_y;
		Rect rcSrc=_rcSrc;
		
		if (_rcClip.y>_y) 
		{ y=_rcClip.y;
			// Trims the top of the source by the amount hidden above the clip, and draws from the
			// clip's top edge.
			rcSrc.y+=(y-_y); rcSrc.height-=(y-_y);
		}
		// Trims the bottom of the source so nothing is drawn past the clip's lower edge.
		if (y+rcSrc.height>_rcClip.y+_rcClip.height) rcSrc.height-=(y+rcSrc.height-(_rcClip.y+_rcClip.height));
		UIUtil.DrawTexAs4G(_x,y,_tx,rcSrc);
	}
}
