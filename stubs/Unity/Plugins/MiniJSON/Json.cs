// Stand-in for the MiniJSON plugin: hands on to System.Text.Json. Objects come back as
// Dictionary<string, object>, arrays as List<object>, whole numbers as long, fractions as double;
// text that is not JSON gives null.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			if(json == null) return null;
			try {
				using(JsonDocument document = JsonDocument.Parse(json)) {
					return Convert(document.RootElement);
				}
			}
			catch(JsonException) {
				return null;
			}
		}

		static object Convert(JsonElement e)
		{
			switch(e.ValueKind) {
			case JsonValueKind.Object:
				Dictionary<string, object> map = new Dictionary<string, object>();
				foreach(JsonProperty p in e.EnumerateObject()) map[p.Name] = Convert(p.Value);
				return map;
			case JsonValueKind.Array:
				List<object> list = new List<object>();
				foreach(JsonElement item in e.EnumerateArray()) list.Add(Convert(item));
				return list;
			case JsonValueKind.String:
				return e.GetString();
			case JsonValueKind.Number:
				return e.TryGetInt64(out long whole) ? (object)whole : e.GetDouble();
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
			MemoryStream stream = new MemoryStream();
			using(Utf8JsonWriter writer = new Utf8JsonWriter(stream)) {
				Write(writer, obj);
			}
			return Encoding.UTF8.GetString(stream.ToArray());
		}

		static void Write(Utf8JsonWriter w, object value)
		{
			switch(value) {
			case null:
				w.WriteNullValue();
				break;
			case string s:
				w.WriteStringValue(s);
				break;
			case bool b:
				w.WriteBooleanValue(b);
				break;
			case IDictionary map:
				w.WriteStartObject();
				foreach(DictionaryEntry entry in map) {
					w.WritePropertyName(entry.Key.ToString());
					Write(w, entry.Value);
				}
				w.WriteEndObject();
				break;
			case IEnumerable list:
				w.WriteStartArray();
				foreach(object item in list) Write(w, item);
				w.WriteEndArray();
				break;
			case float f:
				w.WriteRawValue(f.ToString("R", CultureInfo.InvariantCulture));
				break;
			case double d:
				w.WriteRawValue(d.ToString("R", CultureInfo.InvariantCulture));
				break;
			case char c:
				w.WriteStringValue(c.ToString());
				break;
			default:
				// Any other value is written as its raw invariant text, where MiniJSON writes
				// non-numeric objects as the quoted string of their ToString.
				w.WriteRawValue(System.Convert.ToString(value, CultureInfo.InvariantCulture));
				break;
			}
		}
	}
}
