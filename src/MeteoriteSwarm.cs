/*
 * Spawns meteorites from a fixed pool at the swarm's position every meteoriteSpawnTime seconds.
 * The pool size comes from the lifetime and the spawn interval. meteoriteStates marks the free
 * slots: spawnMeteorite claims the first free one, and readyToRecycle frees a slot and deactivates
 * its object.
 */
using UnityEngine;

public class MeteoriteSwarm : MonoBehaviour 
{
	private float passedTime;
	private Object meteoriteResource;
	private float _massMultiplier; // just for fine tuning

	private GameObject[] meteorites;
	private bool[] meteoriteStates;
	
	public MeteoriteSwarmItemModel model = new MeteoriteSwarmItemModel();

    private void Start()
    {
        meteoriteResource = Resources.Load("Meteorite");
		passedTime = 0.0f;
		_massMultiplier = 5.0f;

		// A zero direction counts as unset, so meteorites aim at the main camera's x and y.
		if(model.meteoriteDirection.x == 0 && model.meteoriteDirection.y == 0) {
			Vector3 vec = Camera.main.transform.position - transform.position;
			model.meteoriteDirection = new Vector2(vec.x, vec.y);
		}

		// Enough meteorites for all that can be alive at once, plus one spare. For example, a 5 s
		// lifetime with a 2 s interval gives ceil(2.5) + 1 = 4.
		int numberOfMeteorites = (int)Mathf.Ceil(model.meteoriteLifeTime / model.meteoriteSpawnTime ) + 1;
		
		meteorites = new GameObject[numberOfMeteorites];
		meteoriteStates = new bool[numberOfMeteorites];
		
		for(int i = 0; i < numberOfMeteorites; i++) {
			GameObject meteorite = (GameObject) Instantiate(meteoriteResource);
			meteorite.transform.parent = transform;
			meteorite.SetActive(false);
			// true marks a slot as free.
			meteoriteStates[i] = true;
			meteorites[i] = meteorite;
		}
		spawnMeteorite();
    }

    private void FixedUpdate()
    {
		passedTime += Time.deltaTime;
		// passedTime goes back to zero rather than having the interval subtracted, so any time
		// past the interval is dropped.
		if (passedTime > model.meteoriteSpawnTime) {
			passedTime = 0.0f;
			spawnMeteorite();
		}
    }

	private void readyToRecycle (GameObject meteorite) {
		// Frees the slot that holds this object; an object that is not in the pool is still
		// deactivated.
		for (int i = 0; i < meteorites.Length; i++) {
			if(meteorite == meteorites[i]) {
				meteoriteStates[i] = true;
				break;
			}
		}
		meteorite.SetActive(false);
	}

	void spawnMeteorite() {
		GameObject freeObject = null;
		for(int i = 0; i < meteoriteStates.Length; i++){
			if(meteoriteStates[i]) {
				meteoriteStates[i] = false;
				freeObject = meteorites[i];
				break;
			}
		}
		
		// When every slot is in use, this spawn is skipped.
		if(freeObject == null) {
			return;
		} 
		
		freeObject.SetActive(true);
		Meteorite meteorite = freeObject.GetComponent<Meteorite>();
		// Reset before placement, so a recycled meteorite loses its old velocity and constraints.
		meteorite.reset();
		meteorite.setLifeTime(model.meteoriteLifeTime);		
		freeObject.transform.position = transform.position;
		freeObject.transform.localScale = new Vector3(model.meteoriteSize, model.meteoriteSize, model.meteoriteSize);
		// Mass grows with size: a size of 0.5 times 5 gives a mass of 2.5.
		freeObject.transform.rigidbody.mass = model.meteoriteSize * _massMultiplier;
		freeObject.transform.rigidbody.velocity = model.meteoriteDirection.normalized * model.meteoriteSpeed;
		
		// Each axis spins at a random rate within ±meteoriteRotation.
		float rotX = Random.Range(-model.meteoriteRotation, model.meteoriteRotation);
		float rotY = Random.Range(-model.meteoriteRotation, model.meteoriteRotation);
		float rotZ = Random.Range(-model.meteoriteRotation, model.meteoriteRotation);
		
		freeObject.transform.rigidbody.angularVelocity = new Vector3(rotX, rotY, rotZ);
		
		freeObject.AddComponent<ObjectAppear>();
	}
}
