/*
 * Data classes for item behaviours read from JSON. Each behaviour carries a duration, an easing
 * flag, a start flag and the index of the behaviour that follows it, and each subclass constructor
 * fixes the read-only type.
 */
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Converters;

public class BehaviourModel {
    [JsonConverter(typeof(BehaviourTypeConverter))]
    public BehaviourType type {
        get { return _type; }
    }

    /// <summary>
    /// Set only by subclass constructors, because the public property has no setter.
    /// </summary>
    protected BehaviourType _type;

    public float duration;

    [JsonConverter(typeof(BehaviourEasingConverter))]
    [JsonProperty("easing")]
    public bool shouldEase;

    [JsonProperty("initialBehaviour")]
    public bool applyOnStart;
    
    [JsonIgnore]
    public BehaviourModel nextBehaviour;

    [JsonProperty("nextBehaviour")]
    public int nextBehaviourModelIndex = -1;
}

public class RotateBehaviourModel : BehaviourModel {
    [JsonConverter(typeof(PositionConverter))]
    public Vector2 centerOfRotation;
    public float angle;

    public RotateBehaviourModel() {
        _type = BehaviourType.rotate;
    }
}

public class WaitBehaviourModel : BehaviourModel {
    public WaitBehaviourModel() {
        _type = BehaviourType.wait;
    }
}
