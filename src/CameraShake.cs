using UnityEngine;

/// <summary>
/// Shakes the camera around its resting position for a while, then puts it back.
/// </summary>
public class CameraShake : MonoBehaviour {

	Vector3 restPos;
	float time, rangeX, rangeY;

	void Awake() {
		restPos = transform.position;
	}

	void Update() {
		if (time <= 0) {
			return;
		}
		time -= Time.deltaTime;
		transform.position = restPos;
		if (time > 0) {
			transform.position += new Vector3(Random.Range(-rangeX, rangeX), Random.Range(-rangeY, rangeY), 0);
		}
	}

	public void ShakeStart(float t, float x, float y) {
		time = t;
		rangeX = x;
		rangeY = y;
	}
}
