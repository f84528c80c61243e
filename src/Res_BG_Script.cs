/*
 * Spawns whip at a fixed point when a "result"-tagged collider enters, then disables that box
 * collider so it fires once.
 */
using UnityEngine;

public class Res_BG_Script : MonoBehaviour {
	public GameObject whip;
	void OnTriggerEnter2D (Collider2D col) {
		if (col.gameObject.tag == "result") {
			Instantiate(whip , new Vector3 (2.04f, -0.78f, 0) , transform.rotation);
			col.GetComponent<BoxCollider2D>().enabled = false;
		}
	}
}
