// Stand-in for MyMiniJSON.JSON: jsonDecode reads JSON text with System.Text.Json into objects as
// Hashtable, arrays as ArrayList, numbers as double, strings, bools and null, and gives null for text
// that is not JSON; jsonEncode writes such values (and dictionaries, lists and numbers) back as text.
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace MyMiniJSON
{
	public static class JSON
	{
		public static object jsonDecode(string json)
		{
			if (json == null) return null;
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(json))
					return FromElement(doc.RootElement);
			}
			catch (JsonException)
			{
				return null;
			}
		}

		/// <summary>JSON text for the value, or null when it holds something JSON can't show.</summary>
		public static string jsonEncode(object json)
		{
			try
			{
				using (var stream = new MemoryStream())
				{
					using (var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
						Write(writer, json);
					return Encoding.UTF8.GetString(stream.ToArray());
				}
			}
			catch (ArgumentException)
			{
				return null;
			}
		}

		static object FromElement(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					var table = new Hashtable();
					foreach (JsonProperty p in e.EnumerateObject()) table[p.Name] = FromElement(p.Value);
					return table;
				case JsonValueKind.Array:
					var list = new ArrayList();
					foreach (JsonElement item in e.EnumerateArray()) list.Add(FromElement(item));
					return list;
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}

		static void Write(Utf8JsonWriter w, object value)
		{
			switch (value)
			{
				case null: w.WriteNullValue(); break;
				case string s: w.WriteStringValue(s); break;
				case bool b: w.WriteBooleanValue(b); break;
				case char c: w.WriteStringValue(c.ToString()); break;
				case IDictionary dict:
					w.WriteStartObject();
					foreach (DictionaryEntry entry in dict)
					{
						w.WritePropertyName(entry.Key.ToString());
						Write(w, entry.Value);
					}
					w.WriteEndObject();
					break;
				case IEnumerable items:
					w.WriteStartArray();
					foreach (object item in items) Write(w, item);
					w.WriteEndArray();
					break;
				case float f: w.WriteNumberValue(f); break;
				case double d: w.WriteNumberValue(d); break;
				case decimal m: w.WriteNumberValue(m); break;
				case Enum en: w.WriteStringValue(en.ToString()); break;
				case IConvertible n when IsInteger(n): w.WriteNumberValue(n.ToDecimal(null)); break;
				default: w.WriteStringValue(value.ToString()); break;
			}
		}

		static bool IsInteger(IConvertible n)
		{
			TypeCode t = n.GetTypeCode();
			return t >= TypeCode.SByte && t <= TypeCode.UInt64;
		}
	}
}
