/*
 * Writes BehaviourType values as their enum names in JSON and parses them back by name.
 */
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Converters;
using System;

public class BehaviourTypeConverter : JsonConverter {

    public override bool CanConvert (Type objectType)
    {
        return objectType == typeof(BehaviourType);
    }

    public override object ReadJson (JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        JToken obj = JToken.Load(reader);

        if (obj.Type == JTokenType.String) {
            // Enum.Parse is case-sensitive here and throws ArgumentException for a name that is
            // not a BehaviourType member; the parsed value is returned as a uint.
            uint value = (uint)Enum.Parse(typeof(BehaviourType), obj.Value<string>());
            return value;
        }
        
        // Non-string tokens produce null.
        return null;
    }

    public override void WriteJson (JsonWriter writer, object value, JsonSerializer serializer)
    {
        var valueEnum = (BehaviourType)value;
        writer.WriteValue(valueEnum.ToString());
    }
}
