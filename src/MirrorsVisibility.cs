/*
 * Every frame, shows all children while camera 0 or 2 is selected and hides them for other
 * cameras.
 */
using UnityEngine;

public class MirrorsVisibility : MonoBehaviour
{

	// Update is called once per frame
	void Update ()
	{
		foreach (Transform child in transform) {
			if (GameController.selectedCamera == 2 || GameController.selectedCamera == 0) {
				child.gameObject.SetActive(true);
			} else {
				child.gameObject.SetActive(false);
			}
		}
	}
}
