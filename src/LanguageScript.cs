/*
 * Marks the current language every frame. Each button's first child is hidden, the one at
 * langIndex is shown, and the flag sprite is updated.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageScript : MonoBehaviour
{

	public GameObject[] btns;
	public Image langBtn;

	// Update is called once per frame
	void Update ()
	{
		for (int i = 0; i < btns.Length; i++) {
			btns [i].transform.GetChild(0).gameObject.SetActive(false);
		}
		btns [SplashController.langIndex].transform.GetChild(0).gameObject.SetActive(true);
		langBtn.sprite = Resources.Load<Sprite>("Images/Flags/" + SplashController.langIndex);
	}
}
