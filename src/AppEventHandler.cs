using UnityEngine;

/// <summary>
/// Receives the native plugin's messages; here, the store's transaction results.
/// </summary>
public class AppEventHandler : MonoBehaviour
{
	public static AppEventHandler Instance { get; private set; }

	public event System.Action<bool> OnTransactionFinished = (paid) => { };

	private void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// The plugin sends the product id and whether it was paid, as "id,True". A paid starter pack,
	/// limited offer or shop one, is saved before the handlers run.
	/// </summary>
	private void OnTransactionResult(string data)
	{
		string[] result = data.Split(',');
		bool paid = bool.Parse(result[1]);
		if(paid && (result[0] == "com.ws.free.motor.bike.packstarter" || result[0] == "com.ws.free.motor.bike.starterpackshop"))
		{
			GameData.SaveStarterPack(true);
			GameData.SaveToDisk();
			
		}
		OnTransactionFinished(paid);
	}
}
