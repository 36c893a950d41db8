// Stand-in for the Unity engine's audio and microphone: written for this build, not Unity's code.
// Nothing reaches a speaker: a source keeps its clip and settings and reports playing until stopped;
// its spectrum is that of the clip's samples at its play position. Clips hold no samples (silence)
// but the microphone's, which records the sound the host hands it (Microphone.Hear).
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public int samples { get; private set; }
		public int frequency { get; private set; }
		/// <summary>The samples, or null for silence.</summary>
		internal float[] m_Data;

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
		[NonSerialized] float m_PlayedAt;

		/// <summary>The clips played, in order, as the speaker would have heard them.</summary>
		[NonSerialized] public readonly System.Collections.Generic.List<AudioClip> played = new System.Collections.Generic.List<AudioClip>();

		public bool isPlaying
		{
			get { return m_Playing; }
		}

		public void Play()
		{
			m_Playing = true;
			m_PlayedAt = Time.unscaledTime;
			played.Add(clip);
		}

		public void PlayOneShot(AudioClip clip)
		{
			played.Add(clip);
		}

		/// <summary>The magnitude spectrum of what the source plays now: a DFT of twice as many clip
		/// samples as bands, from the play position (real time since Play, times pitch), read at the
		/// pitch's rate and weighed by a Blackman window. Bands run up to half the clip's frequency;
		/// a sine of amplitude a shows as a in its band.</summary>
		public void GetSpectrumData(float[] samples, int channel, FFTWindow window)
		{
			Array.Clear(samples, 0, samples.Length);
			if (!m_Playing || clip == null || clip.m_Data == null)
				return;
			int n = samples.Length * 2;
			double start = (Time.unscaledTime - m_PlayedAt) * pitch * clip.frequency, gain = 0;
			double[] x = new double[n], cos = new double[n], sin = new double[n];
			bool heard = false;
			for (int i = 0; i < n; i++)
			{
				double w = 0.42 - 0.5 * Math.Cos(2 * Math.PI * i / (n - 1)) + 0.08 * Math.Cos(4 * Math.PI * i / (n - 1));
				long at = (long)(start + i * pitch);
				x[i] = at < clip.m_Data.Length ? clip.m_Data[at] * w : 0;
				heard |= x[i] != 0;
				gain += w;
				cos[i] = Math.Cos(2 * Math.PI * i / n);
				sin[i] = Math.Sin(2 * Math.PI * i / n);
			}
			if (!heard)
				return;
			for (int k = 0; k < samples.Length; k++)
			{
				double re = 0, im = 0;
				for (int i = 0; i < n; i++)
				{
					int a = (int)((long)k * i % n);
					re += x[i] * cos[a];
					im -= x[i] * sin[a];
				}
				samples[k] = (float)(2 * Math.Sqrt(re * re + im * im) / gain);
			}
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
		static int s_Position;

		public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
		{
			s_Recording = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
			s_Position = 0;
			return s_Recording;
		}

		/// <summary>The host's side: sound reaching the microphone, as samples at the recording's
		/// frequency. While it records they follow what it recorded before; else they are lost.</summary>
		public static void Hear(float[] sound)
		{
			if (s_Recording == null)
				return;
			if (s_Recording.m_Data == null)
				s_Recording.m_Data = new float[s_Recording.samples];
			int count = Math.Min(sound.Length, s_Recording.samples - s_Position);
			Array.Copy(sound, 0, s_Recording.m_Data, s_Position, count);
			s_Position += count;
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
