public enum BehaviourType : uint
{
	translate,
	rotate,
	wait
}
