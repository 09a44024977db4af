using UnityEngine;

/// <summary>
/// Holds the bought no-ads and coins x2 flags, read back from GameData when it wakes.
/// </summary>
public class GameController : MonoBehaviour
{
	public static GameController instace;

	public bool noAds;
	public bool coinsx2;

	private void Awake()
	{
		instace = this;
		noAds = GameData.LoadNoAds();
		coinsx2 = GameData.LoadCoinsx2();
		
	}
}
