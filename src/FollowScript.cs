/*
 * Shifts this object along x by however far the touching object moved since the last contact
 * frame, and destroys it on touching a "death"-tagged object.
 */
using UnityEngine;

public class FollowScript : MonoBehaviour {

	float prevX;

	void Start () {
		prevX = 0;
	}
	
	void Update () {
	}

	void OnCollisionStay2D(Collision2D col){
		if (prevX != 0) {
			Vector3 pos = transform.position;
			float dis = col.transform.position.x - prevX;
			pos.x += dis;
			transform.position = pos;
		}
		prevX = col.transform.position.x;
	}

	void OnCollisionEnter2D(Collision2D col) {
		prevX = 0;
		if (col.gameObject.tag == "death") {
			Destroy (this.gameObject);
		}
	}

}
