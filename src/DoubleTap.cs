using UnityEngine;

/// <summary>
/// Raises doubleTapped when a touch begins as a second tap. DashCamRotate clears it.
/// </summary>
public class DoubleTap : MonoBehaviour
{
	public static bool doubleTapped;

	// Update is called once per frame
	void Update ()
	{
		if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began && Input.GetTouch(0).tapCount == 2) {
			doubleTapped = true;
		}
	}
}
