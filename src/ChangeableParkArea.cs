/*
 * Moves this object between two configured local positions on a repeating countdown. It also keeps
 * a timer object turned toward the object tagged Bus, showing the seconds left as "00:ss". The
 * first move goes to the first position, and later moves alternate.
 */
using UnityEngine;

public class ChangeableParkArea : MonoBehaviour
{

	[Header ("First Pos")]
	public float firstX;
	[Header ("First Pos")]
	public float firstY;
	[Header ("First Pos")]
	public float firstZ;

	[Header ("Second Pos")]
	public float secondX;
	[Header ("Second Pos")]
	public float secondY;
	[Header ("Second Pos")]
	public float secondZ;

	[Header ("Time (second)")]
	public int time;
	float tempTime;
	bool isInFirstPos;
	public GameObject timer;

	// Use this for initialization
	void Start ()
	{
		isInFirstPos = true;
		tempTime = time;
	}

	// Update is called once per frame
	void Update ()
	{
		tempTime -= Time.deltaTime;
		// The cast truncates, so the move happens once tempTime drops below 1. With time = 10 the
		// label counts 00:10 down to 00:01, and with time = 0 the move fires every frame.
		if ((int)tempTime == 0) {
			if (isInFirstPos) {
				isInFirstPos = false;
				transform.localPosition = new Vector3(firstX, firstY, firstZ);
			} else {
				isInFirstPos = true;
				transform.localPosition = new Vector3(secondX, secondY, secondZ);
			}
			tempTime = time;
		}
		timer.transform.LookAt(GameObject.FindGameObjectWithTag("Bus").transform);
		string sec;
		if ((int)tempTime < 10) {
			sec = '0' + ((int)tempTime).ToString();
		} else {
			sec = ((int)tempTime).ToString();
		}
		timer.transform.GetChild(0).GetComponent<TextMesh>().text = "00:" + sec;
	}
}
