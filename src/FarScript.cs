/*
 * Drives the front light. The first child is shown or hidden, and one material slot on the bus
 * mesh is swapped between a lit and an unlit material. Both follow GameController.isFarOpen every
 * frame.
 */
using UnityEngine;

public class FarScript : MonoBehaviour
{
	public MeshRenderer busMesh;
	GameObject far;
	int materialIndex;

	// Use this for initialization
	void Start ()
	{
		far = transform.GetChild(0).gameObject;

		// Sets the material slot for each bus model; any other selection leaves the slot at 0.
		switch (GarageController.selectedBus) {
			case 0:
				materialIndex = 7;
				break;
			case 1:
				materialIndex = 5;
				break;
			case 2:
				materialIndex = 3;
				break;     	
			case 3:
				materialIndex = 10;
				break;   			
			case 4:
				materialIndex = 3;
				break;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		Material[] materials = busMesh.sharedMaterials;
		if (GameController.isFarOpen) {
			far.SetActive(true);
			materials [materialIndex] = Resources.Load<Material>("Materials/FarMaterial");
		} else {
			far.SetActive(false);
			materials [materialIndex] = Resources.Load<Material>("Materials/FrontLamb");
		}
		busMesh.materials = materials;
	}
}
