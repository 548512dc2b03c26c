// Stand-in for the Unity engine: AudioSource (play state advanced over simulated time, nothing is heard)
using System;

namespace UnityEngine {
	public sealed class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;

		[NoCopy] bool playing, paused;
		[NoCopy] double position;

		public bool isPlaying { get { return playing && !paused; } }
		public float time {
			get { return (float)position; }
			set { position = clip != null ? Math.Max(0.0, Math.Min(value, clip.length)) : 0.0; }
		}

		public void Play() {
			if (clip == null) return;
			playing = true;
			paused = false;
			position = 0.0;
		}
		public void Stop() { playing = false; paused = false; position = 0.0; }
		public void Pause() { if (playing) paused = true; }
		/// <summary>
		/// Only logs the clip's name, unlike Unity, which plays the clip as an extra voice of this
		/// source.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { if (clip != null) Debug.Log("PlayOneShot: " + clip.name); }
		internal override void EngineEnable() { if (playOnAwake && clip != null) Play(); }
		internal override void EngineDisable() { Stop(); }

		internal void Advance(float seconds) {
			if (!playing || paused || clip == null) return;
			// A negative pitch still moves the play position forward, unlike Unity, where it plays
			// the clip backwards.
			position += seconds * Math.Abs(pitch);
			float len = clip.length;
			if (position >= len) {
				if (loop && len > 0f) position %= len;
				else Stop();
			}
		}

		// the mixed output of the playing clip at the play position, as heard (volume applied)
		float[] Window(int count, int channel) {
			float[] w = new float[count];
			if (!isPlaying || mute || clip == null || clip.data.Length == 0) return w;
			int ch = clip.channels;
			int start = (int)(position * clip.frequency);
			float gain = volume * AudioListener.volume;
			for (int i = 0; i < count; i++) {
				int s = start + i;
				if (s >= clip.samples) { if (loop) s %= clip.samples; else break; }
				w[i] = clip.data[s * ch + channel] * gain;
			}
			return w;
		}

		// magnitude spectrum (samples.Length bins) of 2 * samples.Length output samples; the game asks for the
		// rectangular window only, so the samples go in unweighted
		public void GetSpectrumData(float[] samples, int channel, FFTWindow window) {
			int n = Mathf.NextPowerOfTwo(Math.Max(1, samples.Length)) * 2;
			float[] w = Window(n, channel);
			double[] re = new double[n], im = new double[n];
			for (int i = 0; i < n; i++) re[i] = w[i];
			Fft(re, im);
			for (int k = 0; k < samples.Length; k++) samples[k] = (float)(Math.Sqrt(re[k] * re[k] + im[k] * im[k]) * 2.0 / n);
		}

		// in-place radix-2 FFT (n a power of two)
		static void Fft(double[] re, double[] im) {
			int n = re.Length;
			for (int i = 1, j = 0; i < n; i++) {
				int bit = n >> 1;
				for (; (j & bit) != 0; bit >>= 1) j ^= bit;
				j ^= bit;
				if (i < j) {
					double t = re[i]; re[i] = re[j]; re[j] = t;
					t = im[i]; im[i] = im[j]; im[j] = t;
				}
			}
			for (int len = 2; len <= n; len <<= 1) {
				double ang = -2.0 * Math.PI / len;
				double wr = Math.Cos(ang), wi = Math.Sin(ang);
				for (int i = 0; i < n; i += len) {
					double cr = 1.0, ci = 0.0;
					for (int j = 0; j < len / 2; j++) {
						int a = i + j, b = i + j + len / 2;
						double xr = re[b] * cr - im[b] * ci, xi = re[b] * ci + im[b] * cr;
						re[b] = re[a] - xr; im[b] = im[a] - xi;
						re[a] += xr; im[a] += xi;
						double nr = cr * wr - ci * wi;
						ci = cr * wi + ci * wr;
						cr = nr;
					}
				}
			}
		}
	}
}
