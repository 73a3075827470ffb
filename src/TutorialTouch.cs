/*
 * Loops a touch hint. The center sprite shrinks and brightens like a press, and a first Vectrosity
 * circle grows and fades. After a pause the center springs back while a second circle grows and
 * fades. Each circle is a line drawn relative to its GameObject, so scaling that object scales the
 * ring. The second circle's finished scale tween calls resetAnimation to restart the cycle, while
 * hide stops the loop and shrinks everything out before removing the lines.
 */
using UnityEngine;
using Vectrosity;

public class TutorialTouch : MonoBehaviour
{
	//sprite stuff
	[SerializeField] private GameObject _center;
	[SerializeField] private GameObject _circle1;
	[SerializeField] private GameObject _circle2;

	[SerializeField] private Material _circleMaterial;
	private Material _circle1Material;
	private Material _circle2Material;

	private Vector3 _originalSizeCenter;

	[SerializeField] private float _firstCircleStartRadius = 0.5f;
	[SerializeField] private float _lineMaxRadius = 2.5f;
	[SerializeField] private float _lineTime = 3;
	[SerializeField] private float _lineThickness = 5;

	//durations for whole animation
	[SerializeField] private float _centerSizeIncreaseRatio = 1.2f;
	[SerializeField] private float _centerSizeIncreaseTime = 0.2f;
	[SerializeField] private float _centerStayDownTime = 2;

	//circle alpha settings
	[SerializeField] private float _circleMaxAlpha = 0.5f;
	[SerializeField] private float _centerMinAlpha = 0.4f;
	[SerializeField] private float _centerMaxAlpha = 0.8f;

	//Vectrosity
	VectorLine _firstCircle;
	VectorLine _secondCircle;

	float currentAlpha1;
	float currentAlpha2;
	float currentCenterAlpha;

	void Start()
	{
		_originalSizeCenter = _center.transform.localScale;

		// Each circle gets its own copy of the material so its alpha can fade separately.
		_circle1Material = new Material(_circleMaterial);
		_circle2Material = new Material(_circleMaterial);

		initCircle(ref _firstCircle, _circle1, _circle1Material, _firstCircleStartRadius);
		// The second ring starts smaller and grows further: 0.5 / 1.2 ≈ 0.42 times 2.5 × 1.2 = 3
		// ends at 1.25, the same final radius as the first ring's 0.5 × 2.5.
		initCircle(ref _secondCircle, _circle2, _circle2Material, _firstCircleStartRadius / _centerSizeIncreaseRatio);

		setCenterAlpha(_centerMinAlpha);
		startAnimation();
	}

	void OnDestroy()
	{
		removeLine(_firstCircle);
		removeLine(_secondCircle);
	}

	private void hide()
	{
		LeanTween.cancel(gameObject);
		LeanTween.cancel(_center);
		LeanTween.cancel(_circle1);
		LeanTween.cancel(_circle2);
		
		// Shrinks out in stagger: the second circle first, the first circle after 0.1 s and the
		// center after 0.2 s.
		LeanTween.scale(_center, Vector3.zero, 0.2f).setEase(LeanTweenType.easeInBack).setDelay(0.2f);
		LeanTween.scale(_circle1, Vector3.zero, 0.2f).setEase(LeanTweenType.easeInBack).setDelay(0.1f);
		LeanTween.scale(_circle2, Vector3.zero, 0.2f).setEase(LeanTweenType.easeInBack);

		// Fades start from the last alpha written, so they continue from wherever the loop
		// stopped; the center fades last and its completion removes the lines.
		LeanTween.value(gameObject, setAlpha2, currentAlpha2, 0, 0.1f).setDelay(0.1f);
		LeanTween.value(gameObject, setAlpha1, currentAlpha1, 0, 0.1f).setDelay(0.2f);
		LeanTween.value(gameObject, setCenterAlpha, currentCenterAlpha, 0, 0.1f).setDelay(0.3f).setOnComplete(onHidden);
	}

	private void onHidden()
	{
		removeLine(_firstCircle);
		removeLine(_secondCircle);
	}

	private void initCircle(ref VectorLine line, GameObject parent, Material material, float radius)
	{
		float thickness = _lineThickness;
		// Forty points approximate the circle; ref lets this assign the caller's field.
		line = new VectorLine("Circle", new Vector3[40], material, thickness, LineType.Continuous);
		line.MakeCircle(Vector3.zero, Vector3.forward, radius);
		line.joins = Joins.Weld;
		line.Draw3DAuto();
		// Drawing relative to the parent lets the parent's scale tweens resize the ring.
		line.drawTransform = parent.transform;
	}

	private void removeLine(VectorLine line)
	{
		VectorLine.Destroy(ref line);
	}

	private void startAnimation()
	{
		// Press phase: the center shrinks by the ratio and brightens over _centerSizeIncreaseTime.
		LeanTween.scale(_center, _originalSizeCenter / _centerSizeIncreaseRatio, _centerSizeIncreaseTime).setEase(LeanTweenType.easeInOutQuad);
		LeanTween.value(gameObject, setCenterAlpha, _centerMinAlpha, _centerMaxAlpha, _centerSizeIncreaseTime);

		LeanTween.scale(_circle1, Vector3.one * _lineMaxRadius, _lineTime);
		LeanTween.value(gameObject, setAlpha1, _circleMaxAlpha, 0, _lineTime);

		// With default values the release starts at 0.2 + 2 = 2.2 s and this tween ends at 5.2 s,
		// restarting the loop; the first circle finished at 3 s.
		LeanTween.scale(_circle2, Vector3.one * _lineMaxRadius * _centerSizeIncreaseRatio, _lineTime).setDelay(_centerSizeIncreaseTime + _centerStayDownTime).setOnComplete(resetAnimation);
		LeanTween.value(gameObject, setAlpha2, _circleMaxAlpha, 0, _lineTime).setDelay(_centerSizeIncreaseTime + _centerStayDownTime);

		// Release takes half the press time, 0.1 s by default.
		LeanTween.scale(_center, _originalSizeCenter, _centerSizeIncreaseTime / 2f).setEase(LeanTweenType.easeOutQuad).setDelay(_centerSizeIncreaseTime + _centerStayDownTime);
		LeanTween.value(gameObject, setCenterAlpha, _centerMaxAlpha, _centerMinAlpha, _centerSizeIncreaseTime / 2f).setDelay(_centerSizeIncreaseTime + _centerStayDownTime);
	}

	private void resetAnimation()
	{
		// Scales go back to one before the next grow, and cancelling this object's tweens stops
		// leftover alpha tweens before new ones start.
		_circle1.transform.localScale = Vector3.one;
		_circle2.transform.localScale = Vector3.one;

		LeanTween.cancel(gameObject);
		startAnimation();
	}

	private void setAlpha1(float value)
	{
		currentAlpha1 = value;
		_circle1Material.SetFloat("_Alpha", value);
	}

	private void setAlpha2(float value)
	{
		currentAlpha2 = value;
		_circle2Material.SetFloat("_Alpha", value);
	}

	private void setCenterAlpha(float value)
	{
		currentCenterAlpha = value;
		// Center alpha goes on the shared material, so other renderers using it change too.
		_center.renderer.sharedMaterial.SetFloat("_Alpha", value);
	}
}
