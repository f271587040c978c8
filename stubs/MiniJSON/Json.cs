// Stand-in for MiniJSON (the single-file JSON reader/writer for Unity), which is not served on NuGet.
// It hands the work to the BCL's System.Text.Json and gives back what MiniJSON gives: objects as
// Dictionary<string,object>, arrays as List<object>, whole numbers as long, other numbers as double,
// bool, string and null; null for text that is not JSON.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			if (json == null)
				return null;
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(json))
					return ToObject(doc.RootElement);
			}
			catch (JsonException)
			{
				return null;
			}
		}

		static object ToObject(JsonElement e)
		{
			switch (e.ValueKind)
			{
			case JsonValueKind.Object:
				var dict = new Dictionary<string, object>();
				foreach (JsonProperty p in e.EnumerateObject())
					dict[p.Name] = ToObject(p.Value);
				return dict;
			case JsonValueKind.Array:
				var list = new List<object>();
				foreach (JsonElement item in e.EnumerateArray())
					list.Add(ToObject(item));
				return list;
			case JsonValueKind.String:
				return e.GetString();
			case JsonValueKind.Number:
				long whole;
				if (e.GetRawText().IndexOfAny(new[] { '.', 'e', 'E' }) < 0 && e.TryGetInt64(out whole))
					return whole;
				return e.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
			}
		}

		public static string Serialize(object obj)
		{
			var stream = new MemoryStream();
			using (var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
				Write(writer, obj);
			return Encoding.UTF8.GetString(stream.ToArray());
		}

		static void Write(Utf8JsonWriter w, object value)
		{
			if (value == null)
				w.WriteNullValue();
			else if (value is string || value is char)
				w.WriteStringValue(value.ToString());
			else if (value is bool)
				w.WriteBooleanValue((bool)value);
			else if (value is IDictionary)
			{
				w.WriteStartObject();
				foreach (DictionaryEntry entry in (IDictionary)value)
				{
					w.WritePropertyName(entry.Key.ToString());
					Write(w, entry.Value);
				}
				w.WriteEndObject();
			}
			else if (value is IList)
			{
				w.WriteStartArray();
				foreach (object item in (IList)value)
					Write(w, item);
				w.WriteEndArray();
			}
			else if (value is float)
				w.WriteNumberValue((float)value);
			else if (value is double)
				w.WriteNumberValue((double)value);
			else if (value is decimal)
				w.WriteNumberValue((decimal)value);
			else if (value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint || value is long)
				w.WriteNumberValue(Convert.ToInt64(value, CultureInfo.InvariantCulture));
			else if (value is ulong)
				w.WriteNumberValue((ulong)value);
			else
				w.WriteStringValue(value.ToString());
		}
	}
}
