/*
 * Copies the inspector-set alpha into the shared material's _Alpha property at startup.
 */
using UnityEngine;

public class backgroundStars : MonoBehaviour {
	[SerializeField]
	private float _starsAlpha;

	// Use this for initialization
	void Start () {
		transform.renderer.sharedMaterial.SetFloat("_Alpha" , _starsAlpha);
	}
}
