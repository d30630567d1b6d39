// Stand-in for Unity's Texture, Texture2D, Sprite, FilterMode and TextureFormat: a texture is an array
// of pixels (rows from the bottom, as Unity's); PNG files are encoded and decoded for real (8-bit RGB
// and RGBA); nothing is rendered, so ReadPixels reads a black screen.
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

		Texture2D() : this(2, 2, TextureFormat.ARGB32, false) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			this.format = format;
			Resize(width, height);
		}

		void Resize(int w, int h)
		{
			texWidth = Math.Max(0, w);
			texHeight = Math.Max(0, h);
			pixels = new Color[texWidth * texHeight];
		}

		public Color[] GetPixels() => (Color[])pixels.Clone();

		public void SetPixels(Color[] colors)
		{
			if (colors == null || colors.Length != pixels.Length)
				throw new ArgumentException("SetPixels needs width * height colors.");
			Array.Copy(colors, pixels, pixels.Length);
		}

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

		/// <summary>Replaces size and pixels with the decoded PNG (8-bit RGB or RGBA, not interlaced);
		/// false, texture unchanged, for anything else.</summary>
		public bool LoadImage(byte[] data)
		{
			try
			{
				return DecodePng(data);
			}
			catch (Exception)
			{
				return false;
			}
		}

		bool DecodePng(byte[] data)
		{
			if (data == null || data.Length < 8) return false;
			for (int i = 0; i < 8; i++) if (data[i] != Signature[i]) return false;
			int w = 0, h = 0, channels = 0;
			var idat = new MemoryStream();
			for (int pos = 8; pos + 8 <= data.Length; )
			{
				int len = ReadInt(data, pos);
				string type = Encoding.ASCII.GetString(data, pos + 4, 4);
				int body = pos + 8;
				if (type == "IHDR")
				{
					w = ReadInt(data, body);
					h = ReadInt(data, body + 4);
					byte depth = data[body + 8], colourType = data[body + 9], interlace = data[body + 12];
					if (depth != 8 || interlace != 0) return false;
					if (colourType == 2) channels = 3;
					else if (colourType == 6) channels = 4;
					else return false;
				}
				else if (type == "IDAT") idat.Write(data, body, len);
				else if (type == "IEND") break;
				pos = body + len + 4;
			}
			if (channels == 0 || w <= 0 || h <= 0) return false;

			idat.Position = 0;
			var raw = new MemoryStream();
			using (var z = new ZLibStream(idat, CompressionMode.Decompress)) z.CopyTo(raw);
			byte[] bytes = raw.ToArray();
			int stride = w * channels;
			if (bytes.Length < h * (stride + 1)) return false;

			var decoded = new Color[w * h];
			var prev = new byte[stride];
			var cur = new byte[stride];
			for (int row = 0; row < h; row++)
			{
				int filter = bytes[row * (stride + 1)];
				Array.Copy(bytes, row * (stride + 1) + 1, cur, 0, stride);
				Unfilter(filter, cur, prev, channels);
				int y = h - 1 - row;
				for (int x = 0; x < w; x++)
				{
					int p = x * channels;
					byte a = channels == 4 ? cur[p + 3] : (byte)255;
					decoded[y * w + x] = new Color32(cur[p], cur[p + 1], cur[p + 2], a);
				}
				byte[] t = prev; prev = cur; cur = t;
			}
			texWidth = w;
			texHeight = h;
			pixels = decoded;
			return true;
		}

		static void Unfilter(int filter, byte[] cur, byte[] prev, int bpp)
		{
			for (int i = 0; i < cur.Length; i++)
			{
				int left = i >= bpp ? cur[i - bpp] : 0, up = prev[i], upLeft = i >= bpp ? prev[i - bpp] : 0;
				int add;
				switch (filter)
				{
					case 0: add = 0; break;
					case 1: add = left; break;
					case 2: add = up; break;
					case 3: add = (left + up) / 2; break;
					case 4: add = Paeth(left, up, upLeft); break;
					default: throw new InvalidDataException("Unknown PNG filter.");
				}
				cur[i] = (byte)(cur[i] + add);
			}
		}

		static int Paeth(int a, int b, int c)
		{
			int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
			if (pa <= pb && pa <= pc) return a;
			return pb <= pc ? b : c;
		}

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

		static int ReadInt(byte[] b, int at) => b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3];
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit };
		}
	}
}
