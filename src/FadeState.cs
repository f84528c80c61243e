using UnityEngine;

/// <summary>
/// A canvas that fades in when setup is set to 1; once it is shown, a tap fades it out again.
/// </summary>
public class FadeState : MonoBehaviour {

	public int setup;
	float speed = 2.0f;
	CanvasGroup group;

	void Start() {
		group = GetComponent<CanvasGroup>();
	}

	void Update() {
		switch (setup) {
		case 1:
			group.alpha = Mathf.Clamp(group.alpha + speed * Time.deltaTime, 0, 1);
			if (group.alpha >= 1) {
				setup = 2;
			}
			break;
		case 2:
			if (Input.GetButtonDown("Fire1")) {
				setup = 3;
			}
			break;
		case 3:
			group.alpha = Mathf.Clamp(group.alpha - speed * Time.deltaTime, 0, 1);
			if (group.alpha <= 0) {
				setup = 0;
			}
			break;
		}
	}
}
