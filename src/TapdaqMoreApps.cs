/*
 * Registers its scene's more-apps button with TapdaqController, shows the icon, and opens
 * more-apps on click.
 */
using UnityEngine;
using Tapdaq;

public class TapdaqMoreApps : MonoBehaviour
{
	[SerializeField] private GameObject moreAppsButton;
	[SerializeField] private GameObject icon;

	void Start()
	{
		TapdaqController.MoreAppsButton = moreAppsButton;
		icon.SetActive(true);
	}

	public void OnClick()
	{
		TapdaqController.ShowMoreApps();
	}
}
