/*
 * Slides right at 0.595 units per second during the conveyor belt reaction; on hitting a "death"
 * object it returns to a fixed start with its box collider enabled when mode is set, else is
 * destroyed.
 */
using UnityEngine;

public class Re_EnemySPScript : MonoBehaviour {

	public bool mode;
	Re_EnemyScript enm;

	// Use this for initialization
	void Start () {
		enm = GameObject.Find("enemy").GetComponent<Re_EnemyScript>();
	}
	
	// Update is called once per frame
	void Update () {
		if (enm.reaction_name == "result_BG_conveyor_belt") {
			transform.Translate (0.595f * Time.deltaTime , 0 ,0);
		}
	}

	void OnCollisionEnter2D(Collision2D col){
		if (col.gameObject.tag == "death") {
			if (mode) {
				transform.position = new Vector3 (-6f, -2.7f, 0);
				GetComponent<BoxCollider2D>().enabled = true;
			}else {
				Destroy (gameObject);
			}
		}
	}
}
