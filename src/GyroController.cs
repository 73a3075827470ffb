using UnityEngine;

public class GyroController : MonoBehaviour
{
	private const float lowPassFilterFactor = 0.2f;

	private readonly Quaternion baseIdentity = Quaternion.Euler(90f, 0f, 0f);

	private Quaternion cameraBase = Quaternion.identity;

	private Quaternion calibration = Quaternion.identity;

	private Quaternion baseOrientation = Quaternion.Euler(90f, 0f, 0f);

	private Quaternion baseOrientationRotationFix = Quaternion.identity;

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
		LeanTween.value(base.gameObject, setNewFadeValue, 0f, 1f, fadeInTime).setEase(LeanTweenType.easeInOutSine);
	}

	protected void Update()
	{
		gyroAttitude = Input.gyro.attitude;
		gyroRotationRate = Input.gyro.rotationRate;
		handleAndroidRotation();
	}

	private void handleRotation()
	{
		base.transform.rotation = Quaternion.Slerp(base.transform.rotation, cameraBase * (ConvertRotation(referanceRotation * gyroAttitude) * Quaternion.identity), fadeIn);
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
			Vector3 vector = gyroAttitude * -Vector3.forward;
			vector.z = 0f;
			if (vector == Vector3.zero)
			{
				calibration = Quaternion.identity;
				return;
			}
			calibration = Quaternion.FromToRotation(baseOrientationRotationFix * Vector3.up, vector);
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
			Vector3 forward = base.transform.forward;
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
			cameraBase = base.transform.rotation;
		}
	}

	private static Quaternion ConvertRotation(Quaternion q)
	{
		return new Quaternion(q.x, q.y, 0f - q.z, 0f - q.w);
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
		float y = base.transform.rotation.eulerAngles.y - gyroRotationRate.y * 57.29578f * Time.deltaTime;
		Quaternion quaternion = cameraBase * (ConvertRotation(referanceRotation * gyroAttitude) * Quaternion.identity);
		quaternion = Quaternion.Euler(quaternion.eulerAngles.x, y, quaternion.eulerAngles.z);
		base.transform.rotation = Quaternion.Slerp(base.transform.rotation, quaternion, fadeIn);
	}
}
