/*
 * Forces identity world rotation every frame, cancelling any parent rotation.
 */
using UnityEngine;

public class EyeReflection : MonoBehaviour {
	 
	private Quaternion rotation = Quaternion.Euler(Vector3.zero);
	
	void Update () {
		transform.rotation = rotation;
	}	
}
