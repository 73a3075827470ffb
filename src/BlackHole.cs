using UnityEngine;

public class BlackHole : MonoBehaviour
{
	public BlackHoleItemModel model = new BlackHoleItemModel();
	public float size = 1f;

	private bool editorMode;
	private int soundId = -1;
	private float soundFactor = 0.5f;

	public void scaleBlackHole()
	{
		size = model.size;
		transform.localScale = new Vector3(size, size, size);
	}

	public float getRadius()
	{
		return 2.9f * size;
	}

	public void setEditorMode(bool mode)
	{
		editorMode = mode;
	}

	public void turnOnSound(float fade)
	{
		if (!audio.isPlaying)
		{
			audio.volume = 0f;
			audio.Play();
		}
		fadeSound(GameModel.Instance.effectVolume * soundFactor, fade);
	}

	public void turnOffSound(float fade)
	{
		fadeSound(0f, fade);
	}

	private void fadeSound(float volume, float fade)
	{
		if (soundId >= 0)
			LeanTween.cancel(gameObject, soundId);
		soundId = LeanTween.value(gameObject, adjustVolume, audio.volume, volume, fade).uniqueId;
	}

	private void adjustVolume(float value)
	{
		audio.volume = value;
	}

	void OnTriggerEnter(Collider other)
	{
		if (editorMode)
			return;

		GameObject obj = other.gameObject;
		if (obj.CompareTag("Player"))
		{
			obj.SendMessage("blackHoleEnd");
			if (obj.GetComponent<BlackHoleVanish>() == null)
				obj.AddComponent<BlackHoleVanish>();
		}
		else if (obj.GetComponent<Meteorite>() != null)
		{
			obj.SendMessage("blackHoleVanish", transform);
		}
	}
}
