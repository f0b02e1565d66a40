using UnityEngine;

////<summary>
/// Implement the Byre screen that manage avatar gear including suit, tool...
///</summary>
[System.Serializable]
public class jsScnByre : Scene 
{
	[System.Serializable]
	public enum ScnByreState
	{
		None=0,
		DlgBuy=1,
	}
	[HideInInspector] public string 	m_Sect= string.Empty;
	[HideInInspector] public GameObject m_xox;		//the target game object to decorate
	[HideInInspector] public Texture2D	m_txImgset1;
	[HideInInspector] public Texture2D	m_txNumbers;

	private ScnByreState m_screenState=ScnByreState.None;

	//------------- Item related --------------
	private int		ITEM_CNT=4;						// # of visible items in view
	private Rect	ITEMS_RECT=new Rect(20,430,608,220);	
	private Rect	PICK_RECT=new Rect(270,100,420,300);

	private AudioSource m_bgm;
	//------------- Item related --------------
	private ItemBase[]	m_items;
	//for item selection by dragging
	private UIPuller	m_uiPuller;
	private bool		m_pickedXOX=false;		//if xox is picked
	private int			m_curSel=-1;			//currently selected

	/// Awake is called when the script instance is being loaded.
	public override void Awake()
	{
		useGUILayout=false;
		System.GC.Collect();  //minimize memory use for hot spot
	}
	
	// Use this for initialization
	public override void Start () 
	{
		base.Start();
		GD.bPause=false;

		GameObject plane=GameObject.Find("Plane");
		// Stretches the plane's width by the ratio of the iPhone screen width to the current
		// screen width.
		float fRatio=plane.transform.localScale.x*(UIUtil.IPHONE_SCR_CX/UIUtil.SCR_CX);
		Vector3 scale=plane.transform.localScale;
		scale.x=fRatio;
		plane.transform.localScale=scale;	

		//-----------a little optimization for minimize memory use------------------
		m_txImgset1=Resources.Load("Textures/UI/"+GD.Lang()+"is01",typeof(Texture2D)) as Texture2D;
		m_txNumbers=Resources.Load("Textures/UI/isNumbers",typeof(Texture2D)) as Texture2D;
		//-------------------------------------------------------------------------

		m_uiPuller=new UIPuller();    
        //gameobject to decorate
		m_xox=GameObject.Find("pfXOX");                 
        //start showing the Suit part when enter Byre as default
		SectionButtonClicked("Suit",MD.suits,GD.gear.GetSuit());
		
		// play bgm only after started
		m_bgm=GameObject.Find("Main Camera").audio; // for play sound on pause
		m_bgm.ignoreListenerVolume=true;
		// Music starts through the message queue rather than right away; the 2 is passed to
		// MsgElement as given.
		m_msgQueue.Add(new MsgElement(2,gameObject,"msgPlayBG",string.Empty));
	}
	
	public override void msgPlayBG(string param) { if (GameSetting.bMusicOn) m_bgm.Play(); }

	// Update is called once per frame
	public override void Update()
	{
        base.Update();

		m_uiPuller.Update();

		if (m_screenState==ScnByreState.None)
		{
            //to check if model is picked and rotate if true
			if (Toucher.IsTouched() && PICK_RECT.Contains(Toucher.GetPos())) m_pickedXOX=true;
			else if (Toucher.IsUntouched()) m_pickedXOX=false;
			// Rotates the parent, not the model itself, by horizontal drag times 0.3 while the
			// touch started inside PICK_RECT.
			if (m_pickedXOX) m_xox.transform.parent.Rotate(-Vector3.up*Toucher.GetDelta().x*0.3f);
		}
	}

	//Draw the helper image for purchasing
	public override void DrawHelp()
	{
	    UIUtil.DrawTexAs4G(680,20,m_txImgset1,new Rect(585,264,256,144));
	    UIUtil.DrawTexAs4G(680,160,m_txImgset1,new Rect(782,180,90,74));
		
		// m_curSel must be a valid index into m_items; it keeps its old value if
		// SectionButtonClicked finds no item with the given name.
		m_items[m_curSel].DrawHelp(this);
	}
	public override void ShowBuyDlg() { m_screenState=ScnByreState.DlgBuy; }
   
	//Draw GUI for the avatar configuration screen
	public override void OnGUI()
	{
		// All head UI and item buttons are disabled while the buy dialog is open, making the
		// dialog modal.
		bool bHeadUIEnable=(m_screenState==ScnByreState.None);

		DrawHelp();
		UIUtil.DrawHorzScalableFrameAs4G(-70,420,1100,250,m_txImgset1,new Rect(658,3, 60, 251));
		UIUtil.DrawHorzFrameAs4G(690,328,240, 86,m_txImgset1,new Rect(782,71,64, 100));
		if (UIUtil.ButtonAs4G(700,320,GD.Lang()+"btnBack",GD.Lang()+"btnBackD",bHeadUIEnable))
		{ 
			// Restores the owned gear before saving, so a previewed item is never saved as worn.
			GD.gear.GetBackOldGear(); GD.Save();
			Util.PlaySound("sfxBtnDown",false); LoadLevel("scnStation"); 
		}

		//---------------------- Start showing Byre tab button and Items  ----------------------
        //draw sect btn Tool
		UIUtil.DrawHorzFrameAs4G(750,228,180, 86,m_txImgset1,new Rect(847,71,64, 100));
		if (UIUtil.ButtonAs4G(774,236,GD.Lang()+((m_Sect!="Tool")? "btnItem":"btnItemD"),"",bHeadUIEnable)) 
		{ Util.PlaySound("sfxBtnDown",false); SectionButtonClicked("Tool",    MD.tools,    "001_Chilli"); }

		//draw sect btn Horn
		UIUtil.DrawHorzFrameAs4G(240,120,190, 82,m_txImgset1,new Rect(847,71,64, 100));
		if (UIUtil.ButtonAs4G(250, 114 ,GD.Lang()+((m_Sect!="Horn")? "btnAvtHorn":"btnAvtHornD"),"",bHeadUIEnable)) 
		{ Util.PlaySound("sfxBtnDown",false); SectionButtonClicked("Horn",MD.horns,GD.gear.GetOldHorn());  }
		//Draw sect btn Suit
		UIUtil.DrawHorzFrameAs4G( 10,120,190, 82,m_txImgset1,new Rect(847,71,64, 100));
		if (UIUtil.ButtonAs4G( 30, 114 ,GD.Lang()+((m_Sect!="Suit")? "btnAvtSuit":"btnAvtSuitD"),"",bHeadUIEnable)) 
		{ Util.PlaySound("sfxBtnDown",false); SectionButtonClicked("Suit",MD.suits,GD.gear.GetOldSuit());  }

		//draw sect btn Tail
		UIUtil.DrawHorzFrameAs4G( 74,220,176, 82 ,m_txImgset1,new Rect(847,71,64, 100));
		if (UIUtil.ButtonAs4G( 94, 214 ,GD.Lang()+((m_Sect!="Tail")?"btnAvtTail":"btnAvtTailD"),"",bHeadUIEnable)) 
		{ Util.PlaySound("sfxBtnDown",false); SectionButtonClicked("Tail",MD.tails,GD.gear.GetOldTail()); }

		//draw sect btn Hoof
		UIUtil.DrawHorzFrameAs4G( 30,320,190, 82,m_txImgset1,new Rect(847,71,64, 100));
		if (UIUtil.ButtonAs4G( 40, 314 ,GD.Lang()+((m_Sect!="Hoof")?"btnAvtHoof":"btnAvtHoofD"),"",bHeadUIEnable)) 
		{ Util.PlaySound("sfxBtnDown",false); SectionButtonClicked("Hoof",MD.hoofs,GD.gear.GetOldHoof()); }
		DrawItems(bHeadUIEnable);

		//confirm purchase dialog
		if (m_screenState==ScnByreState.DlgBuy) ShowDlgForBuy();
	}
   
	//Draw the dialog for purchasing
	public override void ShowDlgForBuy()
	{
		UIUtil.DrawHorzScalableFrameAs4G(196,130,588,390,m_txImgset1,new Rect(658,3, 60, 251));
		UIUtil.DrawTexAs4G(392,148,m_txImgset1,new Rect(286,684,178,50));
		UIUtil.DrawTexAs4G(300,240,GD.Lang()+"msgIntroShop");
		if (UIUtil.ButtonAs4G(226,406,GD.Lang()+"btnBack",GD.Lang()+"btnBackD"))
		{ Util.PlaySound("sfxBtnDown",false); m_screenState=ScnByreState.None; }
		if (UIUtil.ButtonAs4G(580,406,GD.Lang()+"btnBuy",GD.Lang()+"btnBuyD")) 
		{ Util.PlaySound("sfxBtnDown",false); LoadStore(); }
	}
	//Show the items of the targeted parts along with the index of items icons
	public override void SectionButtonClicked( string _section, ItemBase[] _icons, string _selItem)
	{
		m_Sect=_section;
		m_items=_icons;
	
		//set displayed exposed item
		for (int i=0; i<m_items.Length; i++) 
		{
			// m_curSel is not reset before the search, so an unmatched name leaves the previous
			// section's index in place.
			if (m_items[i].name==_selItem) { m_curSel=i; break; }
		}

		// The puller is rebuilt for the new list so scrolling limits and the starting position
		// follow the new item count and selection.
		m_uiPuller.Init(ITEMS_RECT,ITEM_CNT,m_items.Length,m_curSel,false);
		// Reverts any trial gear before redressing the model, so switching tabs drops an unbought
		// preview.
		GD.gear.GetBackOldGear();
		GD.gear.Apply(m_xox);
	}

	//Show the items of the targeted parts along with the index of items icons
	public override void DrawItems(bool _enable)
	{
		if (m_Sect==string.Empty) return;

		m_uiPuller.Enable(_enable);
		int i=0;
		float x=0;
		float fItemBoxGap=ITEMS_RECT.width/ITEM_CNT;
		float fItemBoxSize=128;

		// Index of the item at the left edge of the view, from the scroll offset in item-width
		// steps (608/4 = 152 px each).
		int nFirstBaseIdx=Mathf.RoundToInt(m_uiPuller.GetCamConerPos()/fItemBoxGap);
		// Draws one extra item on each side so partly visible items at the edges still show while
		// dragging; clamped to the list bounds.
		int nBeginIdx=Mathf.Max(nFirstBaseIdx-1,0); 
		int nEndIdx=Mathf.Min(nFirstBaseIdx+ITEM_CNT+1,m_items.Length-1);

		GUI.BeginGroup(UIUtil.ConvertAs4G(ITEMS_RECT));
		for(i=nBeginIdx;i<=nEndIdx;++i) 
		{
			// Centres the 128 px icon in its 152 px slot: offset (152-128)/2 = 12 px, shifted left
			// by the scroll position.
			x=fItemBoxGap*i-m_uiPuller.GetCamConerPos()+(fItemBoxGap-fItemBoxSize)/2;
			// Item buttons are clickable only while the puller is not moving, so a drag does not
			// also select an item.
			if (m_items[i].DrawItemButton(x,(m_curSel==i),this,(!m_uiPuller.IsMoving())&&_enable)) m_curSel=i;
		}
		
		//draw index control
		//-----------------
		float fMarkSize=27;	float fMarkGap=8;				
		// One index mark per possible first-visible position: with 7 items and 4 visible there are
		// 4 marks.
		int nViewIdxNumber=m_items.Length-ITEM_CNT+1;
		float fViewIdxWidth=(fMarkSize+fMarkGap)*nViewIdxNumber-fMarkGap;
		float fViewIdxBeginX=(ITEMS_RECT.width-fViewIdxWidth)/2;

		for(i=0;i<nViewIdxNumber;++i)
		{
			x=fViewIdxBeginX+i*(fMarkSize+fMarkGap);
			if (i==nFirstBaseIdx) UIUtil.DrawTexAs4G(x,174,m_txImgset1,new Rect(37,449,fMarkSize,fMarkSize)); 
			else UIUtil.DrawTexAs4G(x,174,m_txImgset1,new Rect(4,449,fMarkSize,fMarkSize));
		}
		GUI.EndGroup();

		//Base Cost and buy section
		int n=UIUtil.PrintInteger(0,0,GD.nMoney,4,-1);
        UIUtil.DrawTexAs4G(780-n/2-70,450,m_txImgset1,new Rect(795,6,63,63));
		n=UIUtil.PrintInteger(780-n/2,456,GD.nMoney,4,0);

		UIUtil.DrawHorzFrameAs4G(670,538,240, 86,m_txImgset1,new Rect(847,71,64, 100));
		m_items[m_curSel].DrawBuyButton(this,_enable);
	}

	//Load store when leaving the Byre
	private void LoadStore()
	{
		// Same revert-then-save order as the back button, so previews do not carry into the store.
		GD.gear.GetBackOldGear(); GD.Save();
		GD.isFromByreToStore=true;
		LoadLevel("scnStore");
	}
}
