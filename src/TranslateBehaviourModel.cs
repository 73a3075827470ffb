using UnityEngine;
using Newtonsoft.Json;

public class TranslateBehaviourModel : BehaviourModel {
    [JsonConverter(typeof(PositionConverter))]
    public Vector2 destinationPosition;

    public TranslateBehaviourModel() {
        _type = BehaviourType.translate;
    }
}
