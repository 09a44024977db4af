using UnityEngine;

/// <summary>
/// The shop: whether a purchase is under way, and whether the starter pack was bought.
/// </summary>
public class ShopCharacter : MonoBehaviour
{
	public static ShopCharacter instance;

	public static ShopCharacter Instance
	{
		get { return instance; }
	}

	public bool buying;

	private void Awake()
	{
		instance = this;
	}

	public bool IsStarterPackUnlocked()
	{
		return GameData.LoadStarterPack();
	}
}
