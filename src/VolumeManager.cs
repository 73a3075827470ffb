/*
 * Persistent object that follows the audio listener that last announced itself. It mutes or
 * restores the global listener volume with a 0.6 second fade, and tmpVolume holds the volume to
 * restore while muted.
 */
using UnityEngine;

public class VolumeManager : MonoBehaviour {

	private float currentVolume;
	private float tmpVolume;

	private Transform target;

	private void Awake()
	{
		DontDestroyOnLoad(gameObject);

		currentVolume = tmpVolume = AudioListener.volume;
		NotificationCenter.defaultCenter.registerForNotification(gameObject, "NOTIFICATION_ADDED_AUDIOLISTENER", onAudioListenerAdded);
		NotificationCenter.defaultCenter.registerForNotification(gameObject, "NOTIFICATION_REMOVED_AUDIOLISTENER", onAudioListenerRemoved);
	}

	private void onAudioListenerAdded(GameObject sender = null)
	{
		if(sender != null)
		{
			setTarget(sender.transform);
		}
		else setTarget(null);
	}

	private void onAudioListenerRemoved(GameObject sender = null)
	{
		if(sender != null)
		{
			// Only the current target detaches, so removing another listener leaves the follow
			// intact.
			if(sender.transform == target)
			{
				setTarget(null);
			}
		}
	}

	private void FixedUpdate()
	{
		if(target != null)
		{
			// With no target, setTarget leaves the object at the origin.
			transform.position = target.position;
		}
	}

	public void setTarget(Transform target)
	{
		this.target = target;

		if(this.target == null)
		{
			transform.position = Vector3.zero;
		}
	}

	public void setAudioOn(bool on)
	{
		if(on) // restore volume
		{
			// The volume is already restored, so there is nothing to fade.
			if(currentVolume == tmpVolume) return;

			LeanTween.cancel(gameObject);
			// Estimated time keeps the fade running when Time.timeScale is zero.
			LeanTween.value(gameObject, updateAudio, currentVolume, tmpVolume, 0.6f).setUseEstimatedTime(true);
		}
		else  // set volume to 0
		{
			if(currentVolume == 0) return;

			// The listener volume, which BeatManager's fade-in may have changed, is saved here as
			// the value to restore.
			tmpVolume = AudioListener.volume;

			LeanTween.cancel(gameObject);
			LeanTween.value(gameObject, updateAudio, currentVolume, 0, 0.6f).setUseEstimatedTime(true);
		}
	}

	private void updateAudio(float value)
	{
		currentVolume = value;
		AudioListener.volume = currentVolume;
	}
}
