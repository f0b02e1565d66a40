// Stand-in for Unity 4's AudioSource and AudioListener: play state only; a started clip is reported.
namespace UnityEngine {
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool ignoreListenerVolume;
		bool m_playing, m_paused;
		float m_start, m_pausedAt;

		public bool isPlaying { get { return m_playing && !m_paused && clip != null && (loop || Time.time - m_start < clip.length); } }
		public void Play() {
			if (!enabled || clip == null) return;
			if (m_paused) { m_paused = false; m_start += Time.time - m_pausedAt; return; }
			m_playing = true;
			m_start = Time.time;
			PlayerLoop.Report("sound " + clip.name);
		}
		/// <summary>
		/// The delay is ignored here; Unity starts the clip after that many samples.
		/// </summary>
		public void Play(ulong _delay) { Play(); }
		public void Pause() { if (isPlaying) { m_paused = true; m_pausedAt = Time.time; } }
	}

	public class AudioListener : Behaviour {
		public static float volume = 1;
	}
}
