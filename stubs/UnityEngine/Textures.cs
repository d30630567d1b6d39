// Stand-in for Unity's Texture, Texture2D, Sprite, FilterMode and TextureFormat: a texture is an array
// of pixels (rows from the bottom, as Unity's); EncodeToPNG writes a real PNG file; nothing is rendered
// or decoded, so ReadPixels reads a black screen and LoadImage keeps the pixels.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public enum FilterMode { Point, Bilinear }

	public enum TextureFormat { ARGB32, RGB24 }

	public class Texture : Object
	{
		protected int texWidth, texHeight;
		public FilterMode filterMode = FilterMode.Bilinear;

		public int width => texWidth;
		public int height => texHeight;
	}

	public class Texture2D : Texture
	{
		Color[] pixels;
		readonly TextureFormat format;

		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			this.format = format;
			texWidth = Math.Max(0, width);
			texHeight = Math.Max(0, height);
			pixels = new Color[texWidth * texHeight];
		}

		public Color[] GetPixels() => (Color[])pixels.Clone();

		public void SetPixels(Color[] colors) => pixels = (Color[])colors.Clone();

		/// <summary>Uploads to the graphics card in Unity; nothing to do here.</summary>
		public void Apply() { }

		/// <summary>Copies screen pixels into the texture at (destX, destY). Nothing is rendered, so the
		/// screen is black.</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			int w = (int)source.width, h = (int)source.height;
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++)
				{
					int tx = destX + x, ty = destY + y;
					if (tx >= 0 && ty >= 0 && tx < texWidth && ty < texHeight)
						pixels[ty * texWidth + tx] = Color.black;
				}
		}

		// ---- PNG ----

		static readonly byte[] Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };

		public byte[] EncodeToPNG()
		{
			bool alpha = format != TextureFormat.RGB24;
			int channels = alpha ? 4 : 3;
			var raw = new MemoryStream();
			for (int row = 0; row < texHeight; row++)
			{
				raw.WriteByte(0);	// filter: none
				int y = texHeight - 1 - row;	// PNG rows run from the top
				for (int x = 0; x < texWidth; x++)
				{
					Color32 c = pixels[y * texWidth + x];
					raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b);
					if (alpha) raw.WriteByte(c.a);
				}
			}
			var packed = new MemoryStream();
			using (var z = new ZLibStream(packed, CompressionLevel.Optimal, true)) raw.WriteTo(z);

			var png = new MemoryStream();
			png.Write(Signature, 0, Signature.Length);
			var header = new byte[13];
			WriteInt(header, 0, texWidth);
			WriteInt(header, 4, texHeight);
			header[8] = 8;	// bit depth
			header[9] = (byte)(channels == 4 ? 6 : 2);	// colour type RGBA / RGB
			WriteChunk(png, "IHDR", header);
			WriteChunk(png, "IDAT", packed.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		/// <summary>Nothing is decoded: true for any bytes, texture unchanged.</summary>
		public bool LoadImage(byte[] data) => data != null && data.Length > 0;

		static void WriteChunk(Stream s, string type, byte[] body)
		{
			var len = new byte[4];
			WriteInt(len, 0, body.Length);
			s.Write(len, 0, 4);
			byte[] typeBytes = Encoding.ASCII.GetBytes(type);
			s.Write(typeBytes, 0, 4);
			s.Write(body, 0, body.Length);
			uint crc = Crc(Crc(0xFFFFFFFFu, typeBytes), body) ^ 0xFFFFFFFFu;
			var c = new byte[4];
			WriteInt(c, 0, (int)crc);
			s.Write(c, 0, 4);
		}

		static uint[] crcTable;
		static uint Crc(uint crc, byte[] bytes)
		{
			if (crcTable == null)
			{
				var t = new uint[256];
				for (uint n = 0; n < 256; n++)
				{
					uint c = n;
					for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					t[n] = c;
				}
				crcTable = t;
			}
			foreach (byte b in bytes) crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
			return crc;
		}

		static void WriteInt(byte[] b, int at, int v)
		{
			b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
		}
	}

	public class Sprite : Object
	{
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new Sprite();
	}
}
