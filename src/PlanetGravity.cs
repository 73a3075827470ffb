/*
 * Planet that scales its physics mass with volume and tweens a shader color intensity toward its
 * active state. It plays impact sounds on collisions with the player and fades a looping audio
 * source in or out with activation. musicId tracks the current volume tween so a new fade can
 * cancel the previous one.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent (typeof (Rigidbody))]
public class PlanetGravity : Planet
{
	public AudioClip impactSound;
	private int musicId;
	private float planetSoundFactor = 0.25f;
	private float _colorIntensity;

	void Start()
	{
		adjustValues();
		
		updateMaterial();

		// Audio starts muted; setActive(true) fades it in later.
		if (audio != null)
			audio.volume = 0.0f;

		_colorIntensity = 0.0f;
	}

	void Update()
	{
	}
	
	void OnCollisionEnter (Collision collision)
	{
		if ((impactSound != null) && (collision.collider.tag.Equals("Player")))
		{
			float minVelocity = 4.0f;
			float maxVelocity = 15.0f;
			
			float currentVelocity = collision.relativeVelocity.magnitude;
			currentVelocity = Mathf.Min(maxVelocity, currentVelocity);
			
			// Speed is clamped to 4..15 and mapped onto 0..1, so a speed of 9.5 gives a volume of
			// (9.5 − 4) / 11 = 0.5.
			float diffVelocity = Mathf.Max(0, currentVelocity - minVelocity);
			
			float volume = diffVelocity / (maxVelocity - minVelocity);
			
			AudioSource.PlayClipAtPoint(impactSound, transform.position, GameModel.Instance.effectVolume * volume);
		}
	}

	public void turnOffSound()
	{
		if (audio != null)
		{
			LeanTween.cancel(gameObject, musicId);

			// Fades from the current volume to silence in 0.1 s.
			LTDescr descr = LeanTween.value(gameObject, adjustVolume, audio.volume, 0.0f, 0.1f);
			musicId = descr.uniqueId;
		}
	}

	private void adjustVolume(float value)
	{
		if (audio != null)
		{
			audio.volume = value;
		}
	}
	
	public override void setActive(bool isActive)
	{
		base.setActive(isActive);


		updateMaterial();
		
		if(isActive)
		{
			if (audio != null)
			{
				audio.volume = 0.0f;
				audio.Play();

				LeanTween.cancel(gameObject, musicId);
				// Restarts from silence, then rises to a quarter of the effect volume over 0.6 s
				// after a 0.2 s wait.
				LTDescr descr = LeanTween.value(gameObject, adjustVolume, audio.volume, (GameModel.Instance.effectVolume * planetSoundFactor), 0.6f).setDelay(0.2f);
				musicId = descr.uniqueId;
			}
		}
		else
		{
			turnOffSound();
		}
	}
	
	protected override void adjustValues()
	{
		transform.localScale = new Vector3(size, size, size);
		
		if(size > 0)
		{
			// Size 2 gives 8.377581 × 8 ≈ 67.02; unlike the base class, this override leaves the
			// collider radius alone.
			rigidbody.mass = 8.377581f * (size*size*size);	
		}
		else
		{
			// A non-positive size is clamped to 0, with a small mass kept.
			rigidbody.mass = 0.01f;
			size = 0;
		}
	}
	
	private void updateMaterial()
	{
		float timeInSeconds = 0.1f;
		if(planetIsActive)
		{
			// Tweens from the stored intensity so a toggle in mid-fade continues smoothly.
			LeanTween.value(gameObject, changeColor, _colorIntensity, 1.0f, timeInSeconds);
		}
		else
		{
			LeanTween.value(gameObject, changeColor, _colorIntensity, 0.0f, timeInSeconds);
		}
	}

	private void changeColor(float colorIntensity)
	{
		// Writes to the shared material, so every renderer using it changes; the cached value
		// seeds the next tween.
		transform.renderer.sharedMaterial.SetFloat("_colorIntensity", colorIntensity);
		_colorIntensity = colorIntensity;
	}
}
