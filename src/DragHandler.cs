using UnityEngine;
using System;

public class DragHandler : MonoBehaviour
{
	public bool draggingEnabled = true;
	public bool dragging;
	public Vector3 delta;
	public Vector3 startPosition;
	public Vector3 currentPosition;
	public Vector3 initialPosition;
	public float maxDragDistance;
	public Action<Vector3> performDraggingAction;

	protected Vector3 pressPoint;
	Vector3 pressPosition;
	bool pressed;
	const float dragThreshold = 0.2f;

	void Update()
	{
		Camera cam = Camera.main;
		if (cam == null)
			return;

		Vector3 screen;
		bool began, held;
		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			screen = touch.position;
			began = touch.phase == TouchPhase.Began;
			held = touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled;
		}
		else
		{
			screen = Input.mousePosition;
			began = Input.GetMouseButtonDown(0);
			held = began || Input.GetMouseButton(0);
		}

		Vector3 world = cam.ScreenToWorldPoint(screen);
		Vector3 position = world - cam.transform.position;

		if (began)
		{
			pressed = true;
			pressPoint = world;
			pressPosition = position;
		}

		if (!pressed)
			return;

		if (!held)
		{
			pressed = false;
			handleDragEnd();
		}
		else if (dragging)
		{
			currentPosition = position;
			delta = currentPosition - startPosition;
			if (maxDragDistance > 0 && delta.magnitude > maxDragDistance)
				delta = delta.normalized * maxDragDistance;
			performDragging();
		}
		else if (Vector3.Distance(position, pressPosition) > dragThreshold)
		{
			currentPosition = position;
			handleIsDragging();
		}
	}

	public void setDraggingEnabled(bool enabled)
	{
		draggingEnabled = enabled;
	}

	public bool isDragging()
	{
		return dragging;
	}

	protected virtual void handleIsDragging()
	{
		if (!draggingEnabled)
			return;

		dragging = true;
		startPosition = currentPosition;
		delta = Vector3.zero;
		initialPosition = transform.position;
	}

	protected virtual void performDragging()
	{
		if (performDraggingAction != null)
			performDraggingAction(initialPosition - delta);
	}

	protected virtual void handleDragEnd()
	{
		dragging = false;
	}
}
