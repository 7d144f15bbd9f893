/*
 * Drives the brake light. While GameController.isBraking holds, the second child is shown and one
 * material slot on the bus mesh uses the brake material. Otherwise the child is hidden and the
 * slot goes back to the rear-lamp material. The swap is redone every frame.
 */
using UnityEngine;

public class ParkLambScript : MonoBehaviour
{
	public MeshRenderer busMesh;
	GameObject parkLamb;
	int materialIndex;

	// Use this for initialization
	void Start ()
	{
		parkLamb = transform.GetChild(1).gameObject;

		// Sets the material slot for each bus model; any other selection leaves the slot at 0.
		switch (GarageController.selectedBus) {
			case 0:
				materialIndex = 8;
				break;
			case 1:
				materialIndex = 6;
				break;
			case 2:
				materialIndex = 4;
				break;     	
			case 3:
				materialIndex = 2;
				break;   			
			case 4:
				materialIndex = 4;
				break;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		Material[] materials = busMesh.sharedMaterials;
		if (GameController.isBraking) {
			parkLamb.SetActive(true);
			materials [materialIndex] = Resources.Load<Material>("Materials/BrakeMaterial");
		} else {
			parkLamb.SetActive(false);
			materials [materialIndex] = Resources.Load<Material>("Materials/BackLamb");
		}
		busMesh.materials = materials;
	}
}
