/*
 * Shows an edge-of-screen arrow for a target that has left the main camera's view. Every
 * FixedUpdate checks the target's screen position against the screen edges and fades the arrow in
 * when the target is off screen, or out when it is on screen. It then pins the arrow to the
 * matching edge of the interface camera's world rectangle, turned toward that side. When the
 * target is destroyed, the arrow fades out once and stops updating.
 */
using UnityEngine;

public class Indicator : MonoBehaviour
{
	public Camera cameraToUse;

	[SerializeField]
	private tk2dSprite sprite;

	[SerializeField]
	private GameObject spriteContainer;

	public Transform target;

	public Vector3 offset;

	private Vector3 pos;

	private Vector3 borderPos;

	/// <summary>
	/// World positions of the screen's corners, computed once in Start.
	/// </summary>
	private Vector3 defaultMinPosition;

	private Vector3 defaultMaxPosition;

	private bool isLeftOut;

	private bool isRightOut;

	private bool isTopOut;

	private bool isBottomOut;

	private Quaternion leftOutRotation;

	private Quaternion rightOutRotation;

	private Quaternion topOutRotation;

	private Quaternion bottomOutRotation;

	private Rect screenBounds;

	private Vector2 targetScreenPosition;

	private bool visible = true;

	private Color visibleColor = new Color(1f, 1f, 1f, 1f);

	private Color hiddenColor = new Color(1f, 1f, 1f, 0f);

	/// <summary>
	/// Makes the fade after the target is gone start only once.
	/// </summary>
	private bool targetActive = true;

	private void Start()
	{
		// Starts fully transparent until the first visibility change.
		updateSpriteColor(0f);
		leftOutRotation = Quaternion.Euler(0f, 0f, 90f);
		rightOutRotation = Quaternion.Euler(0f, 0f, 270f);
		topOutRotation = Quaternion.Euler(0f, 0f, 0f);
		bottomOutRotation = Quaternion.Euler(0f, 0f, 180f);
		screenBounds = new Rect(0f, 0f, Screen.width, Screen.height);
		defaultMinPosition = cameraToUse.ScreenToWorldPoint(new Vector3(0f, 0f, 0f));
		defaultMaxPosition = cameraToUse.ScreenToWorldPoint(new Vector3(screenBounds.width, screenBounds.height, 0f));
	}

	private void FixedUpdate()
	{
		if (target == null)
		{
			if (targetActive)
			{
				targetActive = false;
				LeanTween.value(gameObject, updateSpriteColor, sprite.color.a, 0f, 0.3f);
			}
		}
		else
		{
			updateVisibility();
			updatePosition();
		}
	}

	public void usePlanetMode()
	{
		sprite.spriteId = sprite.GetSpriteIdByName("pointer-planet");
	}

	public void useCoinMode()
	{
		sprite.spriteId = sprite.GetSpriteIdByName("pointer-fragment");
	}

	private void updateVisibility()
	{
		bool targetVisible = isVisible();
		// Acts only on a change. It cancels any running fade, then fades to 0 over 0.3 s when the
		// target comes on screen, or up to 1 over 0.05 s when it leaves.
		if (targetVisible != visible)
		{
			visible = targetVisible;
			LeanTween.cancel(gameObject);
			if (visible)
			{
				LeanTween.value(gameObject, updateSpriteColor, sprite.color.a, 0f, 0.3f);
			}
			else
			{
				LeanTween.value(gameObject, updateSpriteColor, sprite.color.a, 1f, 0.05f);
			}
		}
	}

	private void updateSpriteColor(float value)
	{
		// 0 gives transparent white and 1 gives opaque white.
		sprite.color = Color.Lerp(hiddenColor, visibleColor, value);
	}

	private void updatePosition()
	{
		// The target's screen position from the main camera is turned into world space through the
		// interface camera.
		pos = cameraToUse.ScreenToWorldPoint(targetScreenPosition);
		pos.z = 0f;
		// borderPos starts at the minimum corner, so the bottom and left edges need no extra
		// assignment.
		borderPos = defaultMinPosition;
		if (isTopOut || isBottomOut)
		{
			if (isTopOut)
			{
				borderPos.y = defaultMaxPosition.y;
				spriteContainer.transform.localRotation = topOutRotation;
			}
			else
			{
				spriteContainer.transform.localRotation = bottomOutRotation;
			}
			pos.y = borderPos.y;
		}
		// Only the axes that are out get clamped, so the arrow slides along the edge with the
		// target. At a corner the arrow points halfway between the two edge directions.
		if (isLeftOut || isRightOut)
		{
			if (isRightOut)
			{
				borderPos.x = defaultMaxPosition.x;
				if (isTopOut)
				{
					spriteContainer.transform.localRotation = Quaternion.Lerp(topOutRotation, rightOutRotation, 0.5f);
				}
				else if (isBottomOut)
				{
					spriteContainer.transform.localRotation = Quaternion.Lerp(bottomOutRotation, rightOutRotation, 0.5f);
				}
				else
				{
					spriteContainer.transform.localRotation = rightOutRotation;
				}
			}
			else if (isTopOut)
			{
				spriteContainer.transform.localRotation = Quaternion.Lerp(topOutRotation, leftOutRotation, 0.5f);
			}
			else if (isBottomOut)
			{
				spriteContainer.transform.localRotation = Quaternion.Lerp(bottomOutRotation, leftOutRotation, 0.5f);
			}
			else
			{
				spriteContainer.transform.localRotation = leftOutRotation;
			}
			pos.x = borderPos.x;
		}
		gameObject.transform.position = pos + offset;
	}

	private bool isVisible()
	{
		// Uses Camera.main, not cameraToUse, and fills the four out flags that updatePosition
		// reads.
		targetScreenPosition = Camera.main.WorldToScreenPoint(target.position);
		isLeftOut = targetScreenPosition.x < 0f;
		isRightOut = targetScreenPosition.x > Screen.width;
		isBottomOut = targetScreenPosition.y < 0f;
		isTopOut = targetScreenPosition.y > Screen.height;
		return !(isLeftOut || isRightOut || isBottomOut || isTopOut);
	}
}
