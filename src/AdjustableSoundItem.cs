/*
 * Plays each non-null UI sound clip at this object's position, at the game's effect volume times
 * 0.8.
 */
using UnityEngine;

public class AdjustableSoundItem : tk2dUISoundItem {

	private float soundFactor = 0.8f;

	protected override void PlaySound(AudioClip source)
	{
		if(source != null)
		{
			AudioSource.PlayClipAtPoint(source, transform.position, GameModel.Instance.effectVolume * soundFactor);
		}
	}
}
