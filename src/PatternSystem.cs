using UnityEngine;

/// <summary>
/// The level pattern system; its loading is complete once it has started.
/// </summary>
public class PatternSystem : MonoBehaviour
{
	public static PatternSystem instance;

	private bool loadingComplete;

	private void Awake()
	{
		instance = this;
	}

	private void Start()
	{
		loadingComplete = true;
	}

	public bool GetLoadingComplete()
	{
		return loadingComplete;
	}
}
