using UnityEngine;

/// <summary>
/// jsXOX
/// <para> The bull (pfXOX): runs forward while the race runs, steers by the tap zones or the tilt, rushes
/// on a chilli, and tells the race what it runs into. </para>
/// </summary>
[System.Serializable]
public class jsXOX : MonoBehaviour {
	#region Types
	[System.Serializable]
	public class RushCharge {
		float m_fVal;
		
		public virtual void Charge() { m_fVal = 1; }
		// True when this drain empties it.
		public virtual bool Drain(float _f) {
			if (m_fVal <= 0) return false;
			m_fVal = Mathf.Max(0, m_fVal - _f);
			return m_fVal <= 0;
		}
		public virtual bool IsConsume() { return m_fVal > 0; }
		public virtual float GetVal() { return m_fVal; }
	}
	#endregion
	
	#region Vars
	public static float SPEED = 12;			// units a second at the speed rate 100
	public static float RUSH_RATE = 1.6f;
	public static float RUSH_TM = 3;
	public static float TURN_SPEED = 120;	// degrees a second
	// Tags of the score animals, in the order of msgCatchScoreItem's types.
	public static string[] SCORE_TAGS = { "Mutong", "Cock", "Pig" };
	
	[HideInInspector] public bool m_bLeftTap;
	[HideInInspector] public bool m_bRightTap;
	[HideInInspector] public bool isWrongWay;
	[HideInInspector] public RushCharge m_rushCharge = new RushCharge();
	
	GameObject m_scnRace;
	bool m_bRun;
	bool m_bPause;
	int m_nNextCheck;		// the checkpoint to pass next
	#endregion
	
	#region Messages
	public virtual void msgSetScnRace(GameObject _scnRace) { m_scnRace = _scnRace; }
	public virtual void msgStartRun() { m_bRun = true; }
	public virtual void msgPause() { m_bPause = GD.bPause; }
	public virtual void msgFinish() { m_bRun = false; }
	public virtual void msgVibrate() { Handheld.Vibrate(); }
	#endregion
	
	public virtual void DoChilli() {
		m_rushCharge.Charge();
		m_scnRace.SendMessage("msgShowRushEff", true);
	}
	
	// Turns it back on course.
	public virtual void FixDirection() {
		transform.Rotate(Vector3.up*180);
		isWrongWay = false;
	}
	
	public virtual void Update() {
		if (!m_bRun || m_bPause) return;
		float fTurn = GD.bTapMode ? (m_bRightTap?1:0) - (m_bLeftTap?1:0) : Mathf.Clamp(Accelerometer.GetTilt()*2, -1, 1);
		transform.Rotate(Vector3.up*fTurn*TURN_SPEED*Time.deltaTime);
		float fSpeed = SPEED*GD.gear.GetSpeedRate()/100;
		if (m_rushCharge.IsConsume()) {
			fSpeed *= RUSH_RATE;
			if (m_rushCharge.Drain(Time.deltaTime/RUSH_TM)) m_scnRace.SendMessage("msgShowRushEff", false);
		}
		transform.position += transform.forward*fSpeed*Time.deltaTime;
	}
	
	// The engine's physics calls it when the bull runs into a trigger: a score animal, an obstacle, a
	// checkpoint (named CheckPoint0, CheckPoint1, ... in course order) or the lap line.
	public virtual void OnTriggerEnter(Collider _other) {
		GameObject go = _other.gameObject;
		int nScoreItem = System.Array.IndexOf(SCORE_TAGS, go.tag);
		if (nScoreItem >= 0) {
			m_scnRace.SendMessage("msgCatchScoreItem", nScoreItem);
			go.SetActive(false);
		} else if (go.tag == "Obstacle") m_scnRace.SendMessage("msgCollidEntered");
		else if (go.tag == "CheckPoint") {
			int n = int.Parse(go.name.Substring("CheckPoint".Length));
			isWrongWay = (n != m_nNextCheck);
			m_nNextCheck = isWrongWay ? n : n+1;
		} else if (go.tag == "LapLine" && m_nNextCheck == GameObject.FindGameObjectsWithTag("CheckPoint").Length) {
			GD.nCurrLaps++;
			m_nNextCheck = 0;
		}
	}
}
