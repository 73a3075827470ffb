/*
 * Reads a Color from a three-number JSON array [r, g, b] and writes it back the same way. Alpha is
 * not carried in either direction, so a translucent color comes back opaque after a round trip.
 */
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Converters;
using System;

public class ColorConverter : JsonConverter {

    public override bool CanConvert (Type objectType)
    {
        return objectType == typeof(Color);
    }

    public override object ReadJson (JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        JToken arr = JToken.Load(reader);
        
        if (arr.Type == JTokenType.Array) {
            JArray obj = (JArray) arr;
            // Only exactly three numeric elements are accepted, and integers count, so [1, 0, 0]
            // reads as red. Four-element arrays, strings and objects fall through to null.
            if (obj.Count == 3 && 
                ((obj[0].Type == JTokenType.Float || obj[0].Type == JTokenType.Integer) && 
                 (obj[1].Type == JTokenType.Float || obj[1].Type == JTokenType.Integer) && 
                 (obj[2].Type == JTokenType.Float || obj[2].Type == JTokenType.Integer))) {
                // The three-argument Color constructor sets alpha to 1.
                return new Color(obj[0].Value<float>(), obj[1].Value<float>(), obj[2].Value<float>());
            }
        }

        return null;
    }

    public override void WriteJson (JsonWriter writer, object value, JsonSerializer serializer)
    {
        var valueColor = (Color)value;
        // Only r, g and b are written.
        writer.WriteStartArray();
        writer.WriteValue(valueColor.r);
        writer.WriteValue(valueColor.g);
        writer.WriteValue(valueColor.b);
        writer.WriteEndArray();
    }
}
