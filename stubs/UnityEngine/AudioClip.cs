// Stand-in for the Unity engine: AudioClip (samples kept, interleaved floats)
using System;

namespace UnityEngine {
	public sealed class AudioClip : Object {
		internal float[] data = new float[0];
		int m_Samples, m_Channels = 1, m_Frequency = 44100;

		public float length { get { return m_Frequency > 0 ? (float)m_Samples / m_Frequency : 0f; } }
		public int samples { get { return m_Samples; } }
		public int channels { get { return m_Channels; } }
		public int frequency { get { return m_Frequency; } }

		// RIFF/WAVE with 16-bit PCM data (what the placeholder sounds are)
		internal static AudioClip FromWav(byte[] b) {
			AudioClip c = new AudioClip();
			if (b.Length < 12 || b[0] != 'R' || b[1] != 'I' || b[2] != 'F' || b[3] != 'F') return c;
			int pos = 12;
			while (pos + 8 <= b.Length) {
				string id = System.Text.Encoding.ASCII.GetString(b, pos, 4);
				int size = BitConverter.ToInt32(b, pos + 4);
				int body = pos + 8;
				if (id == "fmt ") {
					c.m_Channels = Math.Max(1, (int)BitConverter.ToInt16(b, body + 2));
					c.m_Frequency = BitConverter.ToInt32(b, body + 4);
				} else if (id == "data") {
					size = Math.Min(size, b.Length - body);
					c.data = new float[size / 2];
					for (int i = 0; i < c.data.Length; i++) c.data[i] = BitConverter.ToInt16(b, body + i * 2) / 32768f;
					c.m_Samples = c.data.Length / c.m_Channels;
				}
				pos = body + size + (size & 1);
			}
			return c;
		}
	}
}
