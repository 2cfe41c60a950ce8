// Stands in for JsonFx.Json (JsonReader, JsonWriter): hands on to System.Text.Json, fields included, names as declared.
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace JsonFx.Json
{
	public class JsonDeserializationException : Exception
	{
		public JsonDeserializationException(string message, Exception inner) : base(message, inner)
		{
		}
	}

	public static class JsonReader
	{
		public static T Deserialize<T>(string value)
		{
			try {
				return JsonSerializer.Deserialize<T>(value, JsonWriter.Options);
			} catch (JsonException e) {
				throw new JsonDeserializationException(e.Message, e);
			}
		}
	}

	public static class JsonWriter
	{
		internal static readonly JsonSerializerOptions Options = new JsonSerializerOptions {
			IncludeFields = true,
			NumberHandling = JsonNumberHandling.AllowReadingFromString
		};

		public static string Serialize(object value)
		{
			return JsonSerializer.Serialize(value, Options);
		}
	}
}
