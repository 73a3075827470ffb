/*
 * Converts PlanetMode values to and from JSON strings, using PlanetModeHelper for the text form in
 * both directions.
 */
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Converters;
using System;

public class PlanetModeConverter : JsonConverter {

    public override bool CanConvert (Type objectType)
    {
        return objectType == typeof(PlanetMode);
    }

    public override object ReadJson (JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        JToken obj = JToken.Load(reader);
        
        if (obj.Type == JTokenType.String) {
            PlanetMode mode = PlanetModeHelper.generateTypeFromString(obj.Value<string>());
            return mode;
        }
        
        // Non-string tokens never reach the helper and produce null.
        return null;
    }

    public override void WriteJson (JsonWriter writer, object value, JsonSerializer serializer)
    {
        var planetMode = (PlanetMode)value;

        writer.WriteValue(PlanetModeHelper.generateStringFromType(planetMode));
    }
}
