/*
 * Turns the dash camera around its up axis with one-finger drags, resets it to a pitch chosen by
 * the selected bus on a double tap, and sets a shared message code from its rotation.
 */
using UnityEngine;

public class DashCamRotate : MonoBehaviour {
	public static string data;
	private Vector3 firstpoint;
	private Vector3 secondpoint;
	private float xAngle;
	private float yAngle;
	private float xAngTemp; 
	private float yAngTemp;
	private bool isDoubleTapped;
	public float speed = 1f;

	void Start () {
		
	}

	void Update () {
		// Drags are ignored while the wheel or a control button is held, or when time runs at any
		// scale other than 1.
		if (!SteeringWheel.wheelBeingHeld && !GameController.isControlButtonHeld && Time.timeScale == 1 && Input.touchCount > 0) {
			if (Input.GetTouch (0).phase == TouchPhase.Moved) {
				Vector2 deltaPos = Input.GetTouch (0).deltaPosition;
				transform.Rotate (Vector3.up, Time.deltaTime * deltaPos.x * speed);
			}
		}

		if (DoubleTap.doubleTapped) {
			// Cleared at once so that each double tap resets the camera only once.
			DoubleTap.doubleTapped = false;
			switch (GarageController.selectedBus) {
			case 0:
				transform.localRotation = Quaternion.Euler (8f, 0f, 0f);
				break;
			case 1:
				transform.localRotation = Quaternion.Euler (2.294f, 0f, 0f);
				break;
			case 2:
				transform.localRotation = Quaternion.Euler (0f, 0f, 0f);
				break;
			case 3:
				transform.localRotation = Quaternion.Euler (4f, 0f, 0f);
				break;
			case 4:
				transform.localRotation = Quaternion.Euler (5.77f, 0f, 0f);
				break;
			}
		}

		// Reads the quaternion's y component, which is 0 after any reset above because those
		// rotations have pitch only.
		if (transform.localRotation.y == 0) {
			GameController.gameMessageCode = -1;
		} else {
			GameController.gameMessageCode = 0;
		}
			
	}
}
