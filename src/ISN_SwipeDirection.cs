/// <summary>
/// The swipe directions, numbered as the native iOS plugin sends them (UIKit's direction flags).
/// </summary>
public enum ISN_SwipeDirection {
	Right = 1,
	Left = 2,
	Up = 4,
	Down = 8
}
