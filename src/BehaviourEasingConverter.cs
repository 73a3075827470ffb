/*
 * Maps a boolean easing flag to and from JSON strings: reading gives true only for the exact
 * string "ease", and writing emits "ease" for true and "linear" for false.
 */
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Converters;
using System;

public class BehaviourEasingConverter : JsonConverter {

    public override bool CanConvert (Type objectType)
    {
        return objectType == typeof(bool);
    }

    public override object ReadJson (JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        JToken obj = JToken.Load(reader);

        if (obj.Type == JTokenType.String) {
            string value = obj.Value<string>();
            // The comparison is ordinal and case-sensitive, so "Ease" and "linear" both read as
            // false.
            return value.Equals("ease");
        }

        // Any non-string token, such as a JSON boolean, yields null.
        return null;
    }

    public override void WriteJson (JsonWriter writer, object value, JsonSerializer serializer)
    {
        var valueBool = (bool)value;
        if (valueBool == true) {
            writer.WriteValue("ease");
        } else {
            writer.WriteValue("linear");
        }
    }
}
