/*
 * Keeps the home button at zero scale until showHomeButton scales it in; both calls return the
 * base class tween.
 */
using UnityEngine;

public class SettingsInterfaceManager : InterfaceManager {

	[SerializeField]
	private GameObject homeButton;

	private void Start () {
		homeButton.transform.localScale = Vector3.zero;
	}

	public LTDescr showHomeButton()
	{
		return scaleInButton(homeButton);
	}

	public LTDescr hideHomeButton()
	{
		return scaleOutButton(homeButton);
	}
}
