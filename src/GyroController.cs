/*
 * Turns this object to follow the device gyroscope. Start enables the gyro and builds a reference
 * rotation from the current horizontal attitude and the object's heading. It then tweens fadeIn
 * from 0 to 1 over 1.5 s. Every Update slerps toward the gyro-driven target by fadeIn, so control
 * eases in instead of snapping.
 */
using UnityEngine;

public class GyroController : MonoBehaviour
{
	private const float lowPassFilterFactor = 0.2f;

	private readonly Quaternion baseIdentity = Quaternion.Euler(90f, 0f, 0f);

	private Quaternion cameraBase = Quaternion.identity;

	private Quaternion calibration = Quaternion.identity;

	private Quaternion baseOrientation = Quaternion.Euler(90f, 0f, 0f);

	private Quaternion baseOrientationRotationFix = Quaternion.identity;

	/// <summary>
	/// Inverse base orientation times inverse calibration. It is put in front of every attitude
	/// reading so the pose at start becomes the neutral pose.
	/// </summary>
	private Quaternion referanceRotation = Quaternion.identity;

	private float fadeIn;

	private float fadeInTime = 1.5f;

	private Quaternion gyroAttitude;

	private Vector3 gyroRotationRate;

	protected void Start()
	{
		Input.gyro.enabled = true;
		gyroAttitude = Input.gyro.attitude;
		AttachGyro();
		LeanTween.value(gameObject, setNewFadeValue, 0f, 1f, fadeInTime).setEase(LeanTweenType.easeInOutSine);
	}

	protected void Update()
	{
		gyroAttitude = Input.gyro.attitude;
		gyroRotationRate = Input.gyro.rotationRate;
		handleAndroidRotation();
	}

	private void handleRotation()
	{
		// Follows the attitude on all three axes, with no yaw integration.
		transform.rotation = Quaternion.Slerp(transform.rotation, cameraBase * (ConvertRotation(referanceRotation * gyroAttitude) * Quaternion.identity), fadeIn);
	}

	private void setNewFadeValue(float newFadeValue)
	{
		fadeIn = newFadeValue;
	}

	private void AttachGyro()
	{
		ResetBaseOrientation();
		UpdateCalibration(onlyHorizontal: true);
		UpdateCameraBaseRotation(onlyHorizontal: true);
		RecalculateReferenceRotation();
	}

	private void UpdateCalibration(bool onlyHorizontal)
	{
		if (onlyHorizontal)
		{
			// Projects the device's backward vector onto the XY plane. If nothing is left,
			// FromToRotation has no direction to use, so identity is used.
			Vector3 forward = gyroAttitude * -Vector3.forward;
			forward.z = 0f;
			if (forward == Vector3.zero)
			{
				calibration = Quaternion.identity;
				return;
			}
			calibration = Quaternion.FromToRotation(baseOrientationRotationFix * Vector3.up, forward);
		}
		else
		{
			calibration = gyroAttitude;
		}
	}

	private void UpdateCameraBaseRotation(bool onlyHorizontal)
	{
		if (onlyHorizontal)
		{
			// Flattening forward keeps only the heading about the vertical axis.
			Vector3 forward = transform.forward;
			forward.y = 0f;
			if (forward == Vector3.zero)
			{
				cameraBase = Quaternion.identity;
			}
			else
			{
				cameraBase = Quaternion.FromToRotation(Vector3.forward, forward);
			}
		}
		else
		{
			cameraBase = transform.rotation;
		}
	}

	private static Quaternion ConvertRotation(Quaternion q)
	{
		// Negating z and w gives the same rotation as negating x and y. It maps the attitude into
		// the axes used by the transform.
		return new Quaternion(q.x, q.y, -q.z, -q.w);
	}

	private void ResetBaseOrientation()
	{
		baseOrientationRotationFix = Quaternion.identity;
		baseOrientation = baseOrientationRotationFix * baseIdentity;
	}

	private void RecalculateReferenceRotation()
	{
		referanceRotation = Quaternion.Inverse(baseOrientation) * Quaternion.Inverse(calibration);
	}

	private void handleAndroidRotation()
	{
		// Yaw is integrated from the rotation rate rather than read from the attitude. At 0.5
		// rad/s and 0.02 s per frame, it turns about 0.57° per frame. Pitch and roll still come
		// from the attitude.
		float y = transform.rotation.eulerAngles.y - gyroRotationRate.y * Mathf.Rad2Deg * Time.deltaTime;
		Quaternion rotation = cameraBase * (ConvertRotation(referanceRotation * gyroAttitude) * Quaternion.identity);
		rotation = Quaternion.Euler(rotation.eulerAngles.x, y, rotation.eulerAngles.z);
		// At fadeIn 0 the rotation does not change; at 1 it snaps to the target.
		transform.rotation = Quaternion.Slerp(transform.rotation, rotation, fadeIn);
	}
}
