/*
 * Reads and writes a Vector2 as a JSON object with numeric "x" and "y" properties.
 */
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Converters;
using System;

public class PositionConverter : JsonConverter {

    public override bool CanConvert (Type objectType)
    {
        return objectType == typeof(Vector2);
    }

    public override object ReadJson (JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        JToken obj = JToken.Load(reader);
        
        if (obj.Type == JTokenType.Object) {
            // Integer and float values both convert, so {"x": 1, "y": 2.5} gives (1, 2.5). Any
            // other properties are ignored.
            Vector2 vector = new Vector2((float)obj["x"], (float)obj["y"]);
            return vector;
        }

        // Any other token, such as an array, gives null.
        return null;
    }

    public override void WriteJson (JsonWriter writer, object value, JsonSerializer serializer)
    {
        var valueVect = (Vector2)value;
        writer.WriteStartObject();

        writer.WritePropertyName("x");
        writer.WriteValue(valueVect.x);
        
        writer.WritePropertyName("y");
        writer.WriteValue(valueVect.y);

        writer.WriteEndObject();
    }
}
