using UnityEngine;

////<summary>
/// Implement the Loading screen
///</summary>
[System.Serializable]
public class jsScnLoading : MonoBehaviour 
{
	private Texture2D m_txISLoading;
	//resources and handling variables
	//---------------------------
	private AsyncOperation m_asyncLoading;  //for async loading
	private float 	m_percent=0;				//percent of loading
	private float	m_oldPercent=0;
	private float	m_dstPercent=0;
	private float	m_dstTm;
	private float 	m_curTm;					//for remained speed check
	
	// Use this for initialization
	public virtual void Start () 
	{
		m_txISLoading=Resources.Load("Textures/UI/"+GD.Lang()+"isLoading",typeof(Texture2D)) as Texture2D;	//gob top tex

		// Keeps this component alive across the level load so the bar keeps animating while the
		// target scene loads.
		Object.DontDestroyOnLoad(this); 
		// An empty name means the game was launched straight into this scene, so the start scene
		// is chosen from saved data.
		if (s_loadScene==string.Empty) 
		{
			GD.Load();
			s_loadScene=!GD.bUserGuided ? "scnRace00" : "scnStation";
		}

		Application.backgroundLoadingPriority=ThreadPriority.Low;
		m_asyncLoading=Application.LoadLevelAsync(s_loadScene);
		PrepareNextTarget();
	}
	
	// Draw the loading screen
	public virtual void OnGUI()
	{
		//draw background
		UIUtil.DrawBGTexAs4G("bg01");

		UIUtil.DrawTexAs4GAtCenterH(-170,434,m_txISLoading,new Rect(14,423,341*m_percent, 24));
		UIUtil.DrawTexAs4GAtCenterH(-178,424,m_txISLoading,new Rect(  4,375,359,45)); 
		UIUtil.DrawTexAs4G(UIUtil.SafeXPos(960,-260),570,m_txISLoading,new Rect(245,320,222, 44));
	}
	
	//set variables for next set of calculation
	public virtual void PrepareNextTarget()
	{
		// While loading, each step covers half of the remaining bar over s_time/2 seconds, so the
		// bar slows but never fills; once loading is done, the rest fills in 0.3 s.
		m_dstTm=!m_asyncLoading.isDone ? s_time/2 :0.3f;
		m_oldPercent=m_percent;
		// Example: at 0.5 and still loading, the next target adds 0.25, reaching 0.75.
		m_dstPercent=!m_asyncLoading.isDone ? (1-m_percent)/2 : (1-m_percent);
		m_curTm=m_dstTm;
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		//check end of load
		if (m_percent==1 && m_asyncLoading.isDone) Object.Destroy(this); 
		else
		{
			if (m_curTm>0) 
			{
				m_curTm-=Time.deltaTime;
				m_percent=m_oldPercent+m_dstPercent*Mathf.Clamp01(1-m_curTm/m_dstTm);
			}
			else PrepareNextTarget();
		}
	}

	//static variables, functions
	//--------------------------------
	[System.NonSerialized] public static string 	s_loadScene=string.Empty;			//for Loading through Loader
	[System.NonSerialized] public static float		s_time=1;	
	
	//main interface function to load a scene
	public static void LoadScreen(string _scene, float _time)
	{
		s_loadScene=_scene;
		s_time=_time;	
		// The loading scene reads s_loadScene and s_time in Start, so both must be set before this
		// call.
		Application.LoadLevel("scnLoading");
	}
}
