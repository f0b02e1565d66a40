using UnityEngine;

/// <summary>
/// Util
/// <para> Sounds and easing. </para>
/// </summary>
public class Util {
	// Plays Sounds/_name on a new object, returned; a sound that doesn't loop removes it when done.
	public static GameObject PlaySound(string _name, bool _loop = false, float _volume = 1) {
		GameObject go = new GameObject(_name);
		AudioSource src = go.AddComponent(typeof(AudioSource)) as AudioSource;
		src.clip = Resources.Load("Sounds/" + _name, typeof(AudioClip)) as AudioClip;
		src.loop = _loop;
		src.volume = _volume;
		src.Play();
		if (!_loop) Object.Destroy(go, src.clip.length);
		return go;
	}
	
	// Eases 0..1 in and out.
	public static float Smooth(float _t) { return _t*_t*(3 - 2*_t); }
}
