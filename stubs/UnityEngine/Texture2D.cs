// Stand-in for the Unity engine: Texture2D (pixels kept; PNG size read from the header; EncodeToPNG writes a real PNG)
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine {
	public sealed class Texture2D : Texture {
		Color[] pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }
		/// <summary>
		/// Here format and mipmap are ignored and pixels are always kept as Color, whereas Unity
		/// stores the texture in the format it is given.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) {
			m_Width = Math.Max(0, width);
			m_Height = Math.Max(0, height);
			pixels = new Color[m_Width * m_Height];
		}

		public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < m_Width && y < m_Height) pixels[y * m_Width + x] = color; }

		// reads the (black, nothing is rendered) screen or active render texture
		public void ReadPixels(Rect source, int destX, int destY) {
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++) SetPixel(destX + x, destY + y, Color.black);
		}

		// the size from the PNG header
		internal static Texture2D FromPng(byte[] b) {
			int w = 0, h = 0;
			if (b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G') {
				w = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
				h = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
			}
			// Only the size is read: the pixels stay at the default Color, while a texture Unity
			// loads from a PNG holds the image.
			return new Texture2D(w, h);
		}

		public byte[] EncodeToPNG() {
			MemoryStream raw = new MemoryStream();
			for (int y = m_Height - 1; y >= 0; y--) {
				raw.WriteByte(0);
				for (int x = 0; x < m_Width; x++) {
					Color32 c = pixels[y * m_Width + x];
					raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); raw.WriteByte(c.a);
				}
			}
			MemoryStream z = new MemoryStream();
			using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Fastest, true)) raw.WriteTo(zs);
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 }, 0, 8);
			byte[] ihdr = new byte[13];
			Be(ihdr, 0, m_Width); Be(ihdr, 4, m_Height);
			ihdr[8] = 8; ihdr[9] = 6;
			Chunk(png, "IHDR", ihdr);
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Be(byte[] b, int o, int v) { b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v; }
		static void Chunk(Stream s, string type, byte[] data) {
			byte[] len = new byte[4];
			Be(len, 0, data.Length);
			s.Write(len, 0, 4);
			byte[] td = new byte[4 + data.Length];
			for (int i = 0; i < 4; i++) td[i] = (byte)type[i];
			Array.Copy(data, 0, td, 4, data.Length);
			s.Write(td, 0, td.Length);
			byte[] crc = new byte[4];
			Be(crc, 0, (int)Crc(td));
			s.Write(crc, 0, 4);
		}
		static uint Crc(byte[] d) {
			uint c = 0xFFFFFFFF;
			foreach (byte b in d) {
				c ^= b;
				for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
			}
			return c ^ 0xFFFFFFFF;
		}
	}
}
