// Stand-in for the Unity engine's assets and loading: Texture, Texture2D, Sprite, Shader, Material, Font, AudioClip, TextAsset, Resources and WWW.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum FilterMode
	{
		Point = 0
	}

	public enum TextAnchor
	{
		LowerCenter = 7
	}

	public class Texture : Object
	{
		internal int textureWidth, textureHeight;

		public FilterMode filterMode { get; set; }
		public virtual int width { get { return textureWidth; } }
		public virtual int height { get { return textureHeight; } }
	}

	public sealed class Texture2D : Texture
	{
		internal byte[] png;

		public Texture2D(int width, int height) { textureWidth = width; textureHeight = height; }

		// Reads the size of a PNG or JPEG image; anything else gives Unity's 8x8 placeholder.
		internal static Texture2D FromImage(byte[] data)
		{
			// Only the size is read from the header and no pixels are decoded, while Unity decodes
			// the whole image.
			Texture2D texture = new Texture2D(8, 8);
			if (data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G') {
				texture = new Texture2D(BigEndian(data, 16, 4), BigEndian(data, 20, 4));
				texture.png = data;
			} else if (data.Length > 4 && data[0] == 0xFF && data[1] == 0xD8) {
				for (int i = 2; i + 9 < data.Length && data[i] == 0xFF; i += 2 + BigEndian(data, i + 2, 2)) {
					int marker = data[i + 1];
					if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC) {
						texture = new Texture2D(BigEndian(data, i + 7, 2), BigEndian(data, i + 5, 2));
						break;
					}
				}
			}
			return texture;
		}

		private static int BigEndian(byte[] data, int start, int count)
		{
			int value = 0;
			for (int i = 0; i < count; i++) value = (value << 8) | data[start + i];
			return value;
		}

		// The downloaded PNG as it came, else a blank (transparent) image of the texture's size.
		public byte[] EncodeToPNG()
		{
			if (png != null) return (byte[])png.Clone();
			// This stub keeps no pixels, so a texture created with a size always encodes as a
			// blank image, while Unity encodes the texture's current pixels.
			int w = Math.Max(1, width), h = Math.Max(1, height);
			MemoryStream pixels = new MemoryStream();
			using (ZLibStream zlib = new ZLibStream(pixels, CompressionLevel.Optimal, true)) {
				byte[] row = new byte[1 + w * 4];
				for (int y = 0; y < h; y++) zlib.Write(row, 0, row.Length);
			}
			MemoryStream file = new MemoryStream();
			file.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
			byte[] header = new byte[13];
			Put(header, 0, w);
			Put(header, 4, h);
			header[8] = 8;
			header[9] = 6;
			Chunk(file, "IHDR", header);
			Chunk(file, "IDAT", pixels.ToArray());
			Chunk(file, "IEND", new byte[0]);
			return file.ToArray();
		}

		private static void Put(byte[] data, int start, int value)
		{
			for (int i = 0; i < 4; i++) data[start + i] = (byte)(value >> (24 - 8 * i));
		}

		private static void Chunk(Stream file, string type, byte[] data)
		{
			byte[] chunk = new byte[12 + data.Length];
			Put(chunk, 0, data.Length);
			Encoding.ASCII.GetBytes(type, 0, 4, chunk, 4);
			Array.Copy(data, 0, chunk, 8, data.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++) {
				crc ^= chunk[i];
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			Put(chunk, 8 + data.Length, (int)~crc);
			file.Write(chunk, 0, chunk.Length);
		}
	}

	public sealed class Sprite : Object
	{
		internal Texture2D texture;
		internal Rect rect;
		internal Vector2 pivot;

		private Sprite() { }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect, pivot = pivot }; }
	}

	public sealed class Shader : Object
	{
		private Shader() { }
	}

	public class Material : Object
	{
		internal readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		private Material() { }

		public void SetFloat(string name, float value) { floats[name] = value; }
	}

	public sealed class Font : Object
	{
		public Font() { }
	}

	public sealed class AudioClip : Object
	{
		public AudioClip() { }
	}

	public class TextAsset : Object
	{
		private readonly string content;

		internal TextAsset(string content) { this.content = content; }

		public string text { get { return content; } }
	}

	public static class Resources
	{
		// Loads "<ResourcesFolder>/<path>.<ext>": text files as TextAsset, PNG/JPEG as Texture2D, fonts as Font, sounds as AudioClip.
		public static Object Load(string path)
		{
			Object loaded;
			if (EngineHost.resources.TryGetValue(path, out loaded)) return loaded;
			string folder = Path.GetDirectoryName(Path.Combine(EngineHost.ResourcesFolder, path)), name = Path.GetFileName(path);
			if (!Directory.Exists(folder)) return null;
			string[] files = Directory.GetFiles(folder, name + ".*");
			Array.Sort(files, StringComparer.Ordinal);
			foreach (string file in files) {
				if (Path.GetFileNameWithoutExtension(file) != name) continue;
				switch (Path.GetExtension(file).ToLowerInvariant()) {
				case ".txt": case ".xml": case ".bytes": case ".json": case ".csv": case ".html": case ".htm": case ".yaml": case ".fnt":
					loaded = new TextAsset(File.ReadAllText(file));
					break;
				case ".png": case ".jpg": case ".jpeg":
					loaded = Texture2D.FromImage(File.ReadAllBytes(file));
					break;
				case ".ttf": case ".otf":
					// Fonts and sounds come back as empty objects with no glyphs or samples,
					// unlike the imported assets Unity returns.
					loaded = new Font();
					break;
				case ".wav": case ".mp3": case ".ogg":
					loaded = new AudioClip();
					break;
				}
				// A file with any other extension leaves loaded null and is passed over, so such a
				// resource gives null here, while Unity loads every imported asset type.
				if (loaded == null) continue;
				loaded.name = name;
				EngineHost.resources[path] = loaded;
				return loaded;
			}
			return null;
		}

		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
	}

	public class WWW : IDisposable
	{
		private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		private readonly CancellationTokenSource cancel = new CancellationTokenSource();
		private readonly Task<byte[]> download;
		private string failure;
		private Texture2D image;

		public WWW(string url) { download = Fetch(url); }

		private async Task<byte[]> Fetch(string url)
		{
			try {
				using (HttpResponseMessage response = await client.GetAsync(url, cancel.Token).ConfigureAwait(false)) {
					if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
					return await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
				}
			} catch (Exception e) {
				failure = e.Message;
				return new byte[0];
			}
		}

		public bool isDone { get { return download.IsCompleted; } }
		public string error { get { return isDone ? failure : null; } }

		public string text {
			get {
				if (!isDone) return string.Empty;
				byte[] data = download.Result;
				int start = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(data, start, data.Length - start);
			}
		}

		public Texture2D texture {
			get {
				if (!isDone || failure != null) return null;
				if (image == null) image = Texture2D.FromImage(download.Result);
				return image;
			}
		}

		public void Dispose() { cancel.Cancel(); }
	}
}
