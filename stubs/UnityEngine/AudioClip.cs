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

		public bool GetData(float[] data, int offsetSamples) {
			int start = offsetSamples * m_Channels;
			for (int i = 0; i < data.Length; i++) {
				int j = start + i;
				data[i] = this.data.Length > 0 ? this.data[((j % this.data.Length) + this.data.Length) % this.data.Length] : 0f;
			}
			return true;
		}
		public bool SetData(float[] data, int offsetSamples) {
			int start = offsetSamples * m_Channels;
			for (int i = 0; i < data.Length && start + i < this.data.Length; i++) this.data[start + i] = data[i];
			return true;
		}

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream) {
			AudioClip c = new AudioClip();
			c.name = name;
			c.m_Samples = lengthSamples;
			c.m_Channels = Math.Max(1, channels);
			c.m_Frequency = frequency;
			c.data = new float[lengthSamples * c.m_Channels];
			return c;
		}
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D) {
			return Create(name, lengthSamples, channels, frequency, _3D, false);
		}

		// RIFF/WAVE with 8/16/24/32-bit PCM or 32-bit float data
		internal static AudioClip FromWav(byte[] b) {
			AudioClip c = new AudioClip();
			if (b.Length < 12 || b[0] != 'R' || b[1] != 'I' || b[2] != 'F' || b[3] != 'F') return c;
			int format = 1, bits = 16, pos = 12;
			while (pos + 8 <= b.Length) {
				string id = System.Text.Encoding.ASCII.GetString(b, pos, 4);
				int size = BitConverter.ToInt32(b, pos + 4);
				int body = pos + 8;
				if (id == "fmt ") {
					format = BitConverter.ToInt16(b, body);
					c.m_Channels = Math.Max(1, (int)BitConverter.ToInt16(b, body + 2));
					c.m_Frequency = BitConverter.ToInt32(b, body + 4);
					bits = BitConverter.ToInt16(b, body + 14);
				} else if (id == "data") {
					size = Math.Min(size, b.Length - body);
					int bytesPer = Math.Max(1, bits / 8);
					int count = size / bytesPer;
					c.data = new float[count];
					for (int i = 0; i < count; i++) {
						int o = body + i * bytesPer;
						float v;
						if (format == 3 && bits == 32) v = BitConverter.ToSingle(b, o);
						else if (bits == 8) v = (b[o] - 128) / 128f;
						else if (bits == 16) v = BitConverter.ToInt16(b, o) / 32768f;
						else if (bits == 24) v = ((b[o] | (b[o + 1] << 8) | ((sbyte)b[o + 2] << 16))) / 8388608f;
						else v = BitConverter.ToInt32(b, o) / 2147483648f;
						c.data[i] = v;
					}
					c.m_Samples = count / c.m_Channels;
				}
				pos = body + size + (size & 1);
			}
			return c;
		}
	}
}
