using UnityEngine;

/// <summary>
/// The game state that the game scene's scripts read. The driving code that sets it is not part of
/// this project.
/// </summary>
public class GameController : MonoBehaviour
{
	public static bool isControlButtonHeld;
	public static bool isFarOpen;
	public static bool isBraking;
	public static bool isHorning;
	public static bool isTransmissionR;
	public static int gameMessageCode;
	public static int selectedCamera;
	public static float speedFactor;
}
