// Stand-in for EasyTouch: the touch events that the game listens to; the example raises them.
using System;

public class Gesture
{
}

public class EasyTouch
{
	public static event Action<Gesture> On_TouchStart, On_TouchUp;

	public static void Touch(bool down) => (down ? On_TouchStart : On_TouchUp)?.Invoke(new Gesture());
}
