/*
 * Toggles the planet's active state when a touch begins near it. It plays a matching sound and
 * squashes the planet briefly.
 */
using UnityEngine;


[RequireComponent (typeof (PlanetGravity))]
public class PlanetButton : MonoBehaviour 
{
	PlanetGravity planetGravityScript;
	public AudioClip activateSound;
	public AudioClip deactivateSound;

	void Start () 
	{
		planetGravityScript = GetComponent<PlanetGravity>();
	}
	
	// Update is called once per frame
	void Update()
	{
		// When the time scale is below 1, taps are ignored.
		if(Time.timeScale < 1)
		{
			return;
		}
		
		handleTouches();
	}

	void handleTouches()
	{
		for (int index = 0; index < Input.touchCount; index++)
		{
			Touch myTouch = Input.GetTouch(index);
			
			switch (myTouch.phase)
			{
				case TouchPhase.Began:
					checkScreenPosition(myTouch.position);
					break;
			}
		}
	}
	
	void handleMouseInputs()
	{
		if(Input.GetMouseButtonDown(0))
		{
			checkScreenPosition(Input.mousePosition);
		}
	}
	
	void checkScreenPosition(Vector3 pos)
	{
		// Setting z to the camera's negated z projects the touch onto the world plane z = 0 when
		// the camera sits on the z axis.
		pos.z = -Camera.main.transform.position.z;
		pos = Camera.main.ScreenToWorldPoint(pos);
		
		// A tap counts when it lands within size + 2 world units of the planet's center.
		if(Vector3.Distance(pos, transform.position) < planetGravityScript.size+2)
		{
			onMouseUp();
		}
	}

	void onMouseUp()
	{
		// The new state decides which clip plays; a missing clip plays nothing.
		planetGravityScript.setActive(!planetGravityScript.isActive());
		
		if(planetGravityScript.isActive())
		{
			if(activateSound != null)
			{
				AudioSource.PlayClipAtPoint(activateSound, transform.position, GameModel.Instance.effectVolume);
			}
		}
		else
		{
			if(deactivateSound != null)
			{
				AudioSource.PlayClipAtPoint(deactivateSound, transform.position, GameModel.Instance.effectVolume);
			}
		}
		// Size 5 shrinks to 4 over 0.08 s, then bounceBack returns it to 5 over 0.04 s.
		float newScale = (planetGravityScript.size * (0.8f));
		LeanTween.scale(gameObject, new Vector3(newScale, newScale, newScale), 0.08f).setOnComplete(bounceBack).setEase(LeanTweenType.easeInOutBounce);
	}

	void bounceBack()
	{
		float newScale = planetGravityScript.size;
		LeanTween.scale(gameObject, new Vector3(newScale, newScale, newScale), 0.04f).setEase(LeanTweenType.easeInOutBounce);
	}
}
