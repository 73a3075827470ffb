/*
 * Calls adjustValues on this object's components every physics step.
 */
using UnityEngine;

public class PlanetGravityEditor : MonoBehaviour {

	void FixedUpdate () {
        SendMessage("adjustValues");
	}
}
