/*
 * Each physics step sets _colorIntensity to 1 on the shared material.
 */
using UnityEngine;

public class PlanetEditor : MonoBehaviour {

	void FixedUpdate () {
		transform.renderer.sharedMaterial.SetFloat("_colorIntensity", 1f);
	}
}
