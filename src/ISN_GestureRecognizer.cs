/*
 * Turns numeric swipe codes that arrive as strings into ISN_SwipeDirection values and raises
 * OnSwipe with them, on an object kept alive across scene loads.
 */
using UnityEngine;

public class ISN_GestureRecognizer : SA.Common.Pattern.Singleton<ISN_GestureRecognizer>  {


	//Action Lists
	public event System.Action<ISN_SwipeDirection> OnSwipe = delegate {};



	//--------------------------------------
	// UNITY EVENTS
	//--------------------------------------

	void Awake() {
		DontDestroyOnLoad(gameObject);
	}

	

	//--------------------------------------
	// EVENTS
	//--------------------------------------


	private void OnSwipeAction(string data) {
		// Non-numeric text throws a FormatException here, and a null string converts to 0.
		int direction = System.Convert.ToInt32(data);
		OnSwipe((ISN_SwipeDirection) direction);
	}
	
}
