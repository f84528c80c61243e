/*
 * When EventSystemFalse gets two different ranks it disables the event system; once this canvas
 * group is fully visible, Update spawns a star, swaps harisen for the current rank and re-enables
 * the event system, once per such call.
 */
using UnityEngine;

public class RankUPScript : MonoBehaviour {
	CanvasGroup btCanvas;
	public GameObject star;
	public GameObject eventSystem;
	public GameObject harisen;
	ChangeHarisen changeHarisen;
	JsonSave_Load save;
	bool ins = true;

	void Start() {
		save = GameObject.Find("Singleton/SaveLoadManager").GetComponent<JsonSave_Load>();
		changeHarisen = GameObject.Find ("Singleton/HarisenDB").GetComponent<ChangeHarisen> ();
		btCanvas = GetComponent<CanvasGroup>();
	}

	void Update() {
		if (btCanvas.alpha >= 1 && ins == false) {
			GameObject.Instantiate (star, new Vector3(2.0f,-3.9f,-10.0f), transform.rotation);
			harisen = changeHarisen.HarisenChange(harisen,save.data.rank);
			eventSystem.SetActive (true);
			ins = true;
		}
	}

	public void EventSystemFalse(int prev,int now) {
		if (prev != now) {
			eventSystem.SetActive (false);
			ins = false;
		}
	}
}
