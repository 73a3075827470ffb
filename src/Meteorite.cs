/*
 * Moves a pooled meteorite under the pull of the black holes that the GameController reports.
 * Their forces are summed each physics step and applied with a single AddForce. When its lifetime
 * runs out, or blackHoleVanish runs, the meteorite is marked for deletion and gets a
 * RecycleMeteorite component.
 */
using UnityEngine;
using System.Collections.Generic;

public class Meteorite : MonoBehaviour
{
	public float lifeTime;
	public float gravityConstant = 0.981f;
	public float _blackHoleMultiplier = 3;

	private bool willBeDeleted;
	private List<BlackHole> _blackHoles;
	private Vector3 force;

    private void Start() {
        GameObject controllerObject = GameObject.Find("GameController");
        // With no GameController the list is empty, so FixedUpdate adds no pull.
        GameController gameController = controllerObject != null ? controllerObject.GetComponent<GameController>() : null;
        if (gameController != null) {
            _blackHoles = gameController.getBlackHoles();
        } else {
            _blackHoles = new List<BlackHole>();
        }
    }

    public void reset() {
        // Undoes what blackHoleVanish changes, so a recycled meteorite can fly again.
        collider.enabled = true;
        rigidbody.velocity = Vector3.zero;
        rigidbody.constraints = RigidbodyConstraints.FreezePositionZ;
        willBeDeleted = false;
    }

    private void FixedUpdate() {
        // Once deletion is pending, no more forces are applied and vanish is not called again.
        if (willBeDeleted) return;

        // The force is rebuilt from zero on each step.
        force = Vector3.zero;

        for (int i = 0; i < _blackHoles.Count; i++) {
            applyBlackHoleForce(_blackHoles[i]);
        }

        applyForce();

        // Inside FixedUpdate, Time.deltaTime is the fixed timestep.
        lifeTime -= Time.deltaTime;
        
        if (lifeTime < 0) {
            willBeDeleted = true;
            vanish();
        }
        
    }

	public void setLifeTime (float time) {
		lifeTime = time;
	}

	void vanish() {
	    gameObject.AddComponent<RecycleMeteorite>();
	}

    private void applyBlackHoleForce(BlackHole blackHole) {
        float distance = Vector3.Distance(blackHole.transform.position, transform.position);
        // A black hole pulls only within twice its radius.
        if (distance < blackHole.getRadius()*2) {
            addForceForDistance(blackHole.gameObject, distance);
        }
    }

    private void addForceForDistance(GameObject obj, float distance) {
        Vector3 directionVector = (obj.transform.position - transform.position).normalized;
        // Inverse-square pull toward the hole. For example, G 0.981 with masses 2 and 10,
        // multiplier 3 and distance 2 gives 0.981·2·10·3/4 ≈ 14.7.
        Vector3 bh_force = gravityConstant * rigidbody.mass * obj.rigidbody.mass * _blackHoleMultiplier * directionVector / (distance * distance);
        
        force += bh_force;
    }

    private void applyForce() {
        rigidbody.AddForce(force);
    }

    private void blackHoleVanish(Transform blackHole) {
        // Freezes the meteorite, tweens it onto the black hole over 0.1 s and hands it off for
        // recycling.
        willBeDeleted = true;
        rigidbody.velocity = Vector3.zero;
        // FreezePosition stops physics from moving it, so only the tween sets its position.
        rigidbody.constraints = RigidbodyConstraints.FreezePosition;

        LeanTween.move(gameObject, blackHole.position, 0.1f);
        vanish();
    }
}
