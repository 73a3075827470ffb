using UnityEngine;

public class SettingsController : MonoBehaviour
{
	public SettingsSlider effectSlider;
	public SettingsSlider musicSlider;
	public SettingsInterfaceManager interfaceManager;

	void Start()
	{
		effectSlider.callbackAction = setEffectVolume;
		musicSlider.callbackAction = setMusicVolume;
		effectSlider.setValue(GameModel.Instance.effectVolume);
		musicSlider.setValue(GameModel.Instance.musicVolume);
		interfaceManager.showHomeButton();
		NotificationCenter.defaultCenter.postNotification("NOTIFICATION_SCENE_LOADED", null);
	}

	private void setEffectVolume(float value)
	{
		GameModel.Instance.effectVolume = value;
		GameModel.Instance.saveSettings();
	}

	private void setMusicVolume(float value)
	{
		GameModel.Instance.musicVolume = value;
		GameModel.Instance.saveSettings();
		NotificationCenter.defaultCenter.postNotification("NOTIFICATION_ADJUSTED_MUSIC_VOLUME", null);
	}

	public void backToMenu()
	{
		Game.loadScene("MenuScene");
	}
}
