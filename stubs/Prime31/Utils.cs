// Stand-in for Prime31's core utilities: logObject logs, and JsonExtensions parses JSON into
// Dictionary<string,object> / List<object> / string / long / double / bool / null, as Prime31's parser does.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace Prime31
{
	public static class Utils
	{
		/// <summary>
		/// Only obj's ToString is logged here, so a dictionary or list shows its type name, unlike
		/// Prime31, which prints their contents.
		/// </summary>
		public static void logObject(object obj)
		{
			Debug.Log(obj);
		}
	}

	public static class JsonExtensions
	{
		public static Dictionary<string, object> dictionaryFromJson(this string json)
		{
			using (JsonDocument document = JsonDocument.Parse(json))
				return ToObject(document.RootElement) as Dictionary<string, object>;
		}

		static object ToObject(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					var dictionary = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject())
						dictionary[p.Name] = ToObject(p.Value);
					return dictionary;
				case JsonValueKind.Array:
					var list = new List<object>();
					foreach (JsonElement item in e.EnumerateArray())
						list.Add(ToObject(item));
					return list;
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.TryGetInt64(out long l) ? (object)l : e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}
}
