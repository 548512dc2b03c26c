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
		[NoCopy] double delay;

		public bool isPlaying { get { return playing && !paused; } }
		public float time {
			get { return (float)position; }
			set { position = clip != null ? Math.Max(0.0, Math.Min(value, clip.length)) : 0.0; }
		}
		public int timeSamples {
			get { return clip != null ? (int)(position * clip.frequency) : 0; }
			set { position = clip != null && clip.frequency > 0 ? (double)value / clip.frequency : 0.0; }
		}

		public void Play() { Play(0UL); }
		public void Play(ulong delay) {
			if (clip == null) return;
			playing = true;
			paused = false;
			position = 0.0;
			this.delay = clip.frequency > 0 ? (double)delay / clip.frequency : 0.0;
		}
		public void Stop() { playing = false; paused = false; position = 0.0; delay = 0.0; }
		public void Pause() { if (playing) paused = true; }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale) {
			if (clip == null) return;
			Debug.Log("PlayOneShot: " + clip.name);
		}
		internal override void EngineEnable() { if (playOnAwake && clip != null) Play(); }
		internal override void EngineDisable() { Stop(); }

		internal void Advance(float seconds) {
			if (!playing || paused || clip == null) return;
			double step = seconds * Math.Abs(pitch);
			if (delay > 0.0) {
				double d = Math.Min(delay, step);
				delay -= d;
				step -= d;
			}
			position += step;
			float len = clip.length;
			if (position >= len) {
				if (loop && len > 0f) position %= len;
				else Stop();
			}
		}

		// the mixed output of the playing clip at the play position, as heard (volume applied)
		float[] Window(int count, int channel) {
			float[] w = new float[count];
			if (!isPlaying || mute || clip == null || clip.data.Length == 0 || delay > 0.0) return w;
			int ch = clip.channels;
			int start = timeSamples;
			float gain = volume * AudioListener.volume;
			for (int i = 0; i < count; i++) {
				int s = start + i;
				if (s >= clip.samples) { if (loop) s %= clip.samples; else break; }
				float v = 0f;
				if (channel >= 0 && channel < ch) v = clip.data[s * ch + channel];
				else { for (int c = 0; c < ch; c++) v += clip.data[s * ch + c]; v /= ch; }
				w[i] = v * gain;
			}
			return w;
		}

		// magnitude spectrum (samples.Length bins) of 2 * samples.Length output samples
		public void GetSpectrumData(float[] samples, int channel, FFTWindow window) {
			int n = Mathf.NextPowerOfTwo(Math.Max(1, samples.Length)) * 2;
			float[] w = Window(n, channel);
			double[] re = new double[n], im = new double[n];
			for (int i = 0; i < n; i++) re[i] = w[i] * WindowWeight(window, i, n);
			Fft(re, im);
			for (int k = 0; k < samples.Length; k++) samples[k] = (float)(Math.Sqrt(re[k] * re[k] + im[k] * im[k]) * 2.0 / n);
		}

		static double WindowWeight(FFTWindow window, int i, int n) {
			double x = 2.0 * Math.PI * i / (n - 1);
			switch (window) {
				case FFTWindow.Triangle: return 1.0 - Math.Abs((i - (n - 1) / 2.0) / ((n - 1) / 2.0));
				case FFTWindow.Hamming: return 0.54 - 0.46 * Math.Cos(x);
				case FFTWindow.Hanning: return 0.5 - 0.5 * Math.Cos(x);
				case FFTWindow.Blackman: return 0.42 - 0.5 * Math.Cos(x) + 0.08 * Math.Cos(2 * x);
				case FFTWindow.BlackmanHarris: return 0.35875 - 0.48829 * Math.Cos(x) + 0.14128 * Math.Cos(2 * x) - 0.01168 * Math.Cos(3 * x);
				default: return 1.0;
			}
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
