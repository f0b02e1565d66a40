using UnityEngine;

/// <summary>
/// MsgElement
/// <para> A message that Scene.Update sends to its target once the delay (seconds) has run out. </para>
/// </summary>
[System.Serializable]
public class MsgElement {
	public float delay;
	public GameObject target;
	public string message;
	public object param;
	
	public MsgElement(float _delay, GameObject _target, string _message, object _param) {
		delay = _delay;
		target = _target;
		message = _message;
		param = _param;
	}
}
