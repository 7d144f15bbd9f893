/// <summary>
/// While the steering wheel is held, DashCamRotate ignores swipes.
/// </summary>
public class SteeringWheel
{
	public static bool wheelBeingHeld;
}
