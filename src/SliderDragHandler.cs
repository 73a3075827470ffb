using UnityEngine;

public class SliderDragHandler : DragHandler
{
	public Transform knob;

	protected override void handleIsDragging()
	{
		Vector3 offset = pressPoint - knob.position;
		if (Mathf.Abs(offset.x) > 1f || Mathf.Abs(offset.y) > 1f)
			return;

		base.handleIsDragging();
		initialPosition = knob.localPosition;
	}

	protected override void performDragging()
	{
		if (performDraggingAction != null)
			performDraggingAction(initialPosition + delta / transform.lossyScale.x);
	}
}
