/*
 * Pauses the particle system at start, then pins it every frame at local position (0, 0, 35).
 */
using UnityEngine;

public class Emitter : MonoBehaviour {

	#region Unity Methods

	void Start ()
	{
		ParticleSystem p = GetComponent<ParticleSystem>();
		p.Pause();
	}

	void LateUpdate ()
	{
		// LateUpdate runs after Update, so this cancels any movement made earlier in the frame.
		transform.localPosition = new Vector3(0, 0, 35);	
	}

	#endregion
}
