// Stand-in for Easy Save 2 (ES2, ES2Settings, ES2Writer, ES2Reader): saves and loads values and arrays
// under tags ("file.dat?tag=x"), to a PlayerPrefs key or to a file in Application.persistentDataPath
// as the settings say. A file holds a JSON object of tag -> value (JSON text); with `encrypt` each
// value is AES-encrypted with a key derived from encryptionPassword. SaveRaw/LoadRaw keep bytes as
// the whole file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Numerics;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

/// <summary>
/// Each tagged write (ES2.Save, ES2Writer.Save, or Delete with a tag) reads the file's whole tag
/// table through ES2Store.ReadEntries, changes it and rewrites the whole file. Reads throw
/// FileNotFoundException when the file is missing and KeyNotFoundException when the tag is. A null
/// ES2Settings falls back to a file location without encryption. Encrypted entries carry a marker
/// prefix, so Decode decrypts only entries that have it, while SaveRaw and LoadRaw encrypt the
/// whole byte array instead.
/// </summary>
public class ES2Settings
{
	public enum SaveLocation { File, PlayerPrefs }

	public SaveLocation saveLocation = SaveLocation.File;
	public bool encrypt;
	public string encryptionPassword = "";
}

public static class ES2
{
	public static void Save<T>(T value, string path, ES2Settings settings)
	{
		ES2Store.Split(path, out string file, out string tag);
		settings = settings ?? new ES2Settings();
		Dictionary<string, string> entries = ES2Store.ReadEntries(file, settings) ?? new Dictionary<string, string>();
		entries[tag] = ES2Store.Encode(value, settings);
		ES2Store.WriteEntries(file, settings, entries);
	}

	public static T Load<T>(string path, ES2Settings settings)
	{
		ES2Store.Split(path, out string file, out string tag);
		settings = settings ?? new ES2Settings();
		Dictionary<string, string> entries = ES2Store.ReadEntries(file, settings);
		if (entries == null) throw new FileNotFoundException("ES2: no saved data at " + file);
		if (!entries.TryGetValue(tag, out string entry)) throw new KeyNotFoundException("ES2: no tag '" + tag + "' in " + file);
		return ES2Store.Decode<T>(entry, settings);
	}

	/// <summary>With a tag: the file holds that tag. Without: the file exists.</summary>
	public static bool Exists(string path, ES2Settings settings)
	{
		ES2Store.Split(path, out string file, out string tag);
		settings = settings ?? new ES2Settings();
		if (!ES2Store.HasTag(path)) return ES2Store.FileExists(file, settings);
		Dictionary<string, string> entries = ES2Store.ReadEntries(file, settings);
		return entries != null && entries.ContainsKey(tag);
	}

	/// <summary>With a tag: removes that tag from the file. Without: deletes the file.</summary>
	public static void Delete(string path, ES2Settings settings)
	{
		ES2Store.Split(path, out string file, out string tag);
		settings = settings ?? new ES2Settings();
		if (!ES2Store.HasTag(path))
		{
			ES2Store.DeleteFile(file, settings);
			return;
		}
		Dictionary<string, string> entries = ES2Store.ReadEntries(file, settings);
		if (entries != null && entries.Remove(tag)) ES2Store.WriteEntries(file, settings, entries);
	}

	public static void SaveRaw(byte[] bytes, string path, ES2Settings settings)
	{
		ES2Store.Split(path, out string file, out _);
		settings = settings ?? new ES2Settings();
		if (settings.encrypt) bytes = ES2Store.Encrypt(bytes, settings.encryptionPassword);
		ES2Store.WriteBytes(file, settings, bytes);
	}

	public static byte[] LoadRaw(string path, ES2Settings settings)
	{
		ES2Store.Split(path, out string file, out _);
		settings = settings ?? new ES2Settings();
		byte[] bytes = ES2Store.ReadBytes(file, settings);
		if (bytes == null) throw new FileNotFoundException("ES2: no saved data at " + file);
		return settings.encrypt ? ES2Store.Decrypt(bytes, settings.encryptionPassword) : bytes;
	}
}

/// <summary>Collects tagged values and writes them to one file with Save.</summary>
public sealed class ES2Writer : IDisposable
{
	readonly string file;
	readonly ES2Settings settings;
	readonly Dictionary<string, string> entries = new Dictionary<string, string>();

	ES2Writer(string file, ES2Settings settings) { this.file = file; this.settings = settings; }

	public static ES2Writer Create(string path, ES2Settings settings)
	{
		ES2Store.Split(path, out string file, out _);
		return new ES2Writer(file, settings ?? new ES2Settings());
	}

	public void Write<T>(T value, string tag) { entries[tag] = ES2Store.Encode(value, settings); }
	public void Write<T>(T[] value, string tag) { entries[tag] = ES2Store.Encode(value, settings); }

	/// <summary>Writes the file. keepOtherTags: tags already in the file that this writer did not
	/// write stay; otherwise the file holds only this writer's tags.</summary>
	public void Save(bool keepOtherTags)
	{
		Dictionary<string, string> all = keepOtherTags
			? ES2Store.ReadEntries(file, settings) ?? new Dictionary<string, string>()
			: new Dictionary<string, string>();
		foreach (KeyValuePair<string, string> e in entries) all[e.Key] = e.Value;
		ES2Store.WriteEntries(file, settings, all);
		entries.Clear();
	}

	public void Dispose() { }
}

/// <summary>Reads tagged values from one file.</summary>
public sealed class ES2Reader : IDisposable
{
	readonly ES2Settings settings;
	readonly Dictionary<string, string> entries;

	ES2Reader(ES2Settings settings, Dictionary<string, string> entries) { this.settings = settings; this.entries = entries; }

	public static ES2Reader Create(string path, ES2Settings settings)
	{
		ES2Store.Split(path, out string file, out _);
		settings = settings ?? new ES2Settings();
		Dictionary<string, string> entries = ES2Store.ReadEntries(file, settings);
		if (entries == null) throw new FileNotFoundException("ES2: no saved data at " + file);
		return new ES2Reader(settings, entries);
	}

	public T Read<T>(string tag) => ES2Store.Decode<T>(Entry(tag), settings);
	public T[] ReadArray<T>(string tag) => ES2Store.Decode<T[]>(Entry(tag), settings);
	public string[] GetTags() => new List<string>(entries.Keys).ToArray();

	string Entry(string tag)
	{
		if (!entries.TryGetValue(tag, out string entry)) throw new KeyNotFoundException("ES2: no tag '" + tag + "'");
		return entry;
	}

	public void Dispose() { }
}

internal static class ES2Store
{
	const string EncryptedMark = "aes:";
	static readonly JsonSerializerOptions json = new JsonSerializerOptions
	{
		NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
		Converters = { new BigIntegerConverter() },
	};
	static readonly Dictionary<string, byte[]> keys = new Dictionary<string, byte[]>();

	/// <summary>"file.dat?tag=x" -> file "file.dat", tag "x"; no tag gives "".</summary>
	internal static void Split(string path, out string file, out string tag)
	{
		int q = path.IndexOf('?');
		file = q < 0 ? path : path.Substring(0, q);
		tag = "";
		if (q < 0) return;
		foreach (string part in path.Substring(q + 1).Split('&'))
			if (part.StartsWith("tag=", StringComparison.Ordinal)) tag = part.Substring(4);
	}

	internal static bool HasTag(string path) => path.IndexOf("?tag=", StringComparison.Ordinal) >= 0 || path.IndexOf("&tag=", StringComparison.Ordinal) >= 0;

	internal static string Encode<T>(T value, ES2Settings settings)
	{
		string text = JsonSerializer.Serialize(value, json);
		if (!settings.encrypt) return text;
		return EncryptedMark + Convert.ToBase64String(Encrypt(Encoding.UTF8.GetBytes(text), settings.encryptionPassword));
	}

	internal static T Decode<T>(string entry, ES2Settings settings)
	{
		if (entry.StartsWith(EncryptedMark, StringComparison.Ordinal))
			entry = Encoding.UTF8.GetString(Decrypt(Convert.FromBase64String(entry.Substring(EncryptedMark.Length)), settings.encryptionPassword));
		return JsonSerializer.Deserialize<T>(entry, json);
	}

	// ---- where a file lives ----

	static string FilePath(string file) => Path.Combine(Application.persistentDataPath, file);

	internal static bool FileExists(string file, ES2Settings settings) =>
		settings.saveLocation == ES2Settings.SaveLocation.PlayerPrefs ? PlayerPrefs.HasKey(file) : File.Exists(FilePath(file));

	internal static void DeleteFile(string file, ES2Settings settings)
	{
		if (settings.saveLocation == ES2Settings.SaveLocation.PlayerPrefs) PlayerPrefs.DeleteKey(file);
		else if (File.Exists(FilePath(file))) File.Delete(FilePath(file));
	}

	internal static byte[] ReadBytes(string file, ES2Settings settings)
	{
		if (settings.saveLocation == ES2Settings.SaveLocation.PlayerPrefs)
			return PlayerPrefs.HasKey(file) ? Convert.FromBase64String(PlayerPrefs.GetString(file)) : null;
		string p = FilePath(file);
		return File.Exists(p) ? File.ReadAllBytes(p) : null;
	}

	internal static void WriteBytes(string file, ES2Settings settings, byte[] bytes)
	{
		if (settings.saveLocation == ES2Settings.SaveLocation.PlayerPrefs)
		{
			PlayerPrefs.SetString(file, Convert.ToBase64String(bytes));
			return;
		}
		string p = FilePath(file);
		Directory.CreateDirectory(Path.GetDirectoryName(p));
		File.WriteAllBytes(p, bytes);
	}

	/// <summary>The file's tag -> value table, or null when there is no such file.</summary>
	internal static Dictionary<string, string> ReadEntries(string file, ES2Settings settings)
	{
		byte[] bytes = ReadBytes(file, settings);
		if (bytes == null) return null;
		return JsonSerializer.Deserialize<Dictionary<string, string>>(bytes) ?? new Dictionary<string, string>();
	}

	internal static void WriteEntries(string file, ES2Settings settings, Dictionary<string, string> entries)
	{
		WriteBytes(file, settings, JsonSerializer.SerializeToUtf8Bytes(entries));
	}

	// ---- encryption: AES-CBC, key from the password by PBKDF2, a fresh IV in front of each value ----

	static byte[] Key(string password)
	{
		password = password ?? "";
		lock (keys)
		{
			if (!keys.TryGetValue(password, out byte[] key))
			{
				key = Rfc2898DeriveBytes.Pbkdf2(password, Encoding.UTF8.GetBytes("ES2 stand-in salt"), 10000, HashAlgorithmName.SHA256, 32);
				keys[password] = key;
			}
			return key;
		}
	}

	internal static byte[] Encrypt(byte[] plain, string password)
	{
		using (Aes aes = Aes.Create())
		{
			aes.Key = Key(password);
			aes.GenerateIV();
			byte[] body = aes.EncryptCbc(plain, aes.IV);
			byte[] result = new byte[aes.IV.Length + body.Length];
			Buffer.BlockCopy(aes.IV, 0, result, 0, aes.IV.Length);
			Buffer.BlockCopy(body, 0, result, aes.IV.Length, body.Length);
			return result;
		}
	}

	internal static byte[] Decrypt(byte[] data, string password)
	{
		using (Aes aes = Aes.Create())
		{
			aes.Key = Key(password);
			byte[] iv = new byte[16];
			Buffer.BlockCopy(data, 0, iv, 0, 16);
			return aes.DecryptCbc(new ReadOnlySpan<byte>(data, 16, data.Length - 16), iv);
		}
	}

	/// <summary>BigInteger as its decimal text.</summary>
	sealed class BigIntegerConverter : JsonConverter<BigInteger>
	{
		public override BigInteger Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) =>
			BigInteger.Parse(reader.TokenType == JsonTokenType.String ? reader.GetString() : Encoding.UTF8.GetString(reader.ValueSpan),
				System.Globalization.CultureInfo.InvariantCulture);

		public override void Write(Utf8JsonWriter writer, BigInteger value, JsonSerializerOptions options) =>
			writer.WriteStringValue(value.ToString(System.Globalization.CultureInfo.InvariantCulture));
	}
}
