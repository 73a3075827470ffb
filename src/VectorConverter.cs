/*
 * Json.NET converter that writes a Vector2 as [x, y] and reads it back from a two-number array.
 */
using System;

using UnityEngine;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class VectorConverter : JsonConverter
{
	public override bool CanConvert(Type objectType)
	{
		if (objectType == typeof(Vector2))
			return true;
		
		return false;
	}
	
	public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
	{
		JToken jt = JToken.Load(reader);
		if (jt.Type == JTokenType.Array)
		{
			JArray ja = (JArray)jt;
			// Integers are accepted too, so [1, 2] becomes (1, 2).
			if (((ja.Count == 2) && (ja[0].Type == JTokenType.Float || ja[0].Type == JTokenType.Integer)) && (ja[1].Type == JTokenType.Float || ja[1].Type == JTokenType.Integer))
				return new Vector2(ja[0].Value<float>(), ja[1].Value<float>());
		}

		// Any other shape, such as an object or an array of three, yields null.
		return null;
	}
	
	public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
	{
		Vector2 v = (Vector2)value;

		writer.WriteStartArray();
		writer.WriteValue(v.x);
		writer.WriteValue(v.y);
		writer.WriteEndArray();
	}
}
