/*
 * Turns horizontal drags into snapping between pages placed every pageWidth along x, with the
 * object's local x set to minus the page offset. Drag start records the start position, drag
 * updates pass on only x offsets, and drag end picks a page for showPage, which clamps it, tweens
 * there and fires the will and did callbacks. currentPage stays -1 until a showPage tween
 * completes.
 */
using UnityEngine;
using System;

public class PagedDragHandler : DragHandler
{
	public Action dragEndCallback;
	public Action dragStartCallback;
	public Action<int> willMoveToPageCallback;
	public Action<int> didMoveToPageCallback;
	
	public int numberOfPages = 1;
	public float pageWidth;
	public float pageChangeThreshold;
	public float pageScrollThreshold;
	
	int targetPage;
	int currentPage = -1;
	LeanTweenType showPageEasing = LeanTweenType.easeOutBack;
	Vector3 lastDelta;
	
	public int getCurrentPage()
	{
		return currentPage;
	}
	
	public int getTargetPage()
	{
		return targetPage;
	}
	
	protected override void handleIsDragging ()
	{
		if (!draggingEnabled)
			return;
		
		// Zeroing delta and lastDelta here means performDragging sends nothing until x actually
		// changes.
		delta = Vector3.zero;  
		lastDelta = delta;
		
		startPosition = currentPosition;
		dragging = true;
		
		initialPosition = transform.localPosition;
		
		if (dragStartCallback != null)
			dragStartCallback();
	}
	
	protected override void performDragging ()
	{
		if (performDraggingAction != null)
		{
			delta.y = 0.0f;
			delta.z = 0.0f;
			
			// Only a change of x since the last call sends a new position.
			if (lastDelta.x != delta.x)
			{
				performDraggingAction(initialPosition + delta);
			}
			
			lastDelta = delta;
		}
	}
	
	protected override void handleDragEnd ()
	{
		if (dragging)
		{
			// Nearest page to the released position, e.g. pageWidth 10, three pages and local x
			// -14 give 14, diffs 14, 4 and 6, so page 1.
			int page = pageForPosition(-transform.localPosition.x);
			
			// A drag longer than pageChangeThreshold but shorter than one pageWidth overrides that
			// and steps one page from currentPage; showPage clamps results out of range.
			if (Mathf.Abs(delta.x) > pageChangeThreshold && Mathf.Abs(delta.x) < pageWidth)
			{
				if (delta.x > 0)
					page = currentPage - 1;
				else
					page = currentPage + 1;
			}
			
			showPage(page, 0.5f);
			
			if (dragEndCallback != null)
				dragEndCallback();
		}
		
		base.handleDragEnd ();
	}
	
	public float positionForPage(int page)
	{
		// Pages out of range map to the first or last page; with numberOfPages 0 the result is 0.
		page = Mathf.Min(numberOfPages - 1, page);
		page = Mathf.Max(0, page);
		
		return page * pageWidth;
	}
	
	int pageForPosition(float position)
	{
		float minDiff = float.PositiveInfinity;
		int page = 0;
		
		for (int i = 0; i < numberOfPages; i++)
		{
			float curPos = positionForPage(i);
			float diff = Mathf.Abs(position - curPos);
			
			// Strict comparison keeps the lower page on a tie.
			if (diff < minDiff)
			{
				minDiff = diff;
				page = i;
			}
		}
		
		return page;
	}
	
	void willMoveToTargetPage()
	{
		if (targetPage == currentPage)
			return;
		
		if (willMoveToPageCallback != null)
			willMoveToPageCallback(targetPage);
	}
	
	void didMoveToTargetPage()
	{
		currentPage = targetPage;
		
		if (didMoveToPageCallback != null)
			didMoveToPageCallback(currentPage);
	}
	
	public void showPageInstant(int page)
	{
		page = Mathf.Max(0, page);
		page = Mathf.Min(numberOfPages - 1, page);
		targetPage = page;
		
		// Unlike showPage, this fires no callbacks and leaves currentPage unchanged.
		gameObject.transform.setLocalX(-positionForPage(targetPage));
	}
	
	public void showPage(int page, float duration = 0.5f)
	{
		page = Mathf.Max(0, page);
		page = Mathf.Min(numberOfPages - 1, page);
		targetPage = page;
		
		willMoveToTargetPage();
		
		LeanTween.cancel(gameObject);
		LeanTween.moveX(gameObject, -positionForPage(targetPage), duration).setEase(showPageEasing).setOnComplete(didMoveToTargetPage);
	}
}
