using System;
using UnityEngine;

/// <summary>
/// Times the limited starter offer from when it is first shown; that time is kept in GameData, so
/// a restart does not renew the offer.
/// </summary>
public class TimerOfferController : MonoBehaviour
{
	[SerializeField]
	private float offerLengthInSeconds = 86400f;

	private void OnEnable()
	{
		if(GameData.LoadOfferStartTime() == null)
		{
			GameData.SaveOfferStartTime(DateTime.UtcNow);
			GameData.SaveToDisk();
		}
	}

	public bool OfferHasExpired()
	{
		DateTime? start = GameData.LoadOfferStartTime();
		return start != null && DateTime.UtcNow >= start.Value.AddSeconds(offerLengthInSeconds);
	}
}
