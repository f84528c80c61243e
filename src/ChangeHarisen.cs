using UnityEngine;

/// <summary>
/// On Singleton/HarisenDB: the harisen of each rank.
/// </summary>
public class ChangeHarisen : MonoBehaviour {

	// Shows the rank's harisen on the object's SpriteRenderer, or on its Image for the UI harisen.
	public GameObject HarisenChange(GameObject obj, int rank) {
		Sprite sprite = Resources.Load<Sprite>("Harisen/harisen_" + rank);
		SpriteRenderer sr = obj.GetComponent<SpriteRenderer>();
		if (sr != null) {
			sr.sprite = sprite;
		} else {
			obj.GetComponent<UnityEngine.UI.Image>().sprite = sprite;
		}
		return obj;
	}
}
