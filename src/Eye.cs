/*
 * Moves the pupil toward a point: the offset is set to maxDistance length in world space,
 * converted to local space, and lerped halfway each call.
 */
using UnityEngine;

public class Eye : MonoBehaviour {

	public GameObject pupil;
	public float maxDistance = 0.06f;
	
	
	public void lookTo(Vector3 position)
	{
		Vector3 lookAt = position - this.transform.position;

		lookAt = lookAt.normalized*maxDistance;
		lookAt = transform.InverseTransformDirection(lookAt);
		pupil.transform.localPosition = Vector3.Lerp(pupil.transform.localPosition, lookAt, 0.5f);		
	}
	
}
