/*
 * Trigger zone on the -x, +z side that sets the static inside flag while a collider tagged Bus
 * overlaps it. Bus 0 gets a zone four times wider and nearer the centre.
 */
using UnityEngine;

public class Finish3 : MonoBehaviour
{

	public static bool inside;

	// Use this for initialization
	void Start ()
	{
		inside = false;
		if (GarageController.selectedBus == 0) {
			transform.localPosition = new Vector3(-11.5f, 0, 2);
			transform.localScale = new Vector3(4, 3, 2);
		} else {
			transform.localPosition = new Vector3(-13f, 0, 2);
			transform.localScale = new Vector3(1, 3, 2);
		}
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Bus") {
			inside = true;
		}
	}
	
	void OnTriggerExit (Collider other)
	{
		if (other.tag == "Bus") {
			inside = false;
		}
	}
}
