/*
 * Checks that the native OnSwipeAction message, sent as numeric text, reaches OnSwipe listeners as
 * a direction, and that non-numeric text throws FormatException.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SwipeTests : GameTest
{
	[Fact]
	public void NativeSwipeMessageRaisesOnSwipeWithItsDirection()
	{
		List<ISN_SwipeDirection> swipes = new List<ISN_SwipeDirection>();
		Host.Create<ISN_GestureRecognizer>("ISN_GestureRecognizer").OnSwipe += swipes.Add;
		GameObject recognizer = GameObject.Find("ISN_GestureRecognizer");

		// Here 1 maps to Right and 8 maps to Down.
		recognizer.SendMessage("OnSwipeAction", "1");
		recognizer.SendMessage("OnSwipeAction", "8");

		Assert.Equal(new[] { ISN_SwipeDirection.Right, ISN_SwipeDirection.Down }, swipes);
		Assert.Throws<FormatException>(() => recognizer.SendMessage("OnSwipeAction", "up"));
	}
}
