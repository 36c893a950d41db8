// Stand-in for the Unity engine's audio and microphone: written for this build, not Unity's code.
// Nothing is played: a source keeps its clip and settings and reports playing until stopped.
// The microphone records a silent clip of the asked length.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public int samples { get; private set; }
		public int frequency { get; private set; }

		public float length
		{
			get { return frequency == 0 ? 0f : (float)samples / frequency; }
		}

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1f;
		[NonSerialized] bool m_Playing;

		/// <summary>The clips played, in order, as the speaker would have heard them.</summary>
		[NonSerialized] public readonly System.Collections.Generic.List<AudioClip> played = new System.Collections.Generic.List<AudioClip>();

		public bool isPlaying
		{
			get { return m_Playing; }
		}

		public void Play()
		{
			m_Playing = true;
			played.Add(clip);
		}

		public void PlayOneShot(AudioClip clip)
		{
			played.Add(clip);
		}

		/// <summary>Nothing is played, so every band is silent.</summary>
		public void GetSpectrumData(float[] samples, int channel, FFTWindow window)
		{
			Array.Clear(samples, 0, samples.Length);
		}

		public void Stop()
		{
			m_Playing = false;
		}
	}

	public enum FFTWindow
	{
		Blackman
	}

	public static class Microphone
	{
		static AudioClip s_Recording;

		public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
		{
			s_Recording = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
			return s_Recording;
		}

		public static void End(string deviceName)
		{
			s_Recording = null;
		}

		public static bool IsRecording(string deviceName)
		{
			return s_Recording != null;
		}
	}
}
