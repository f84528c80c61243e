/*
 * Draws on the "Particle" sorting layer and toggles the system each time play is set: one request
 * plays, the next stops.
 */
using UnityEngine;

public class ParticleScript : MonoBehaviour {

	public bool play;
	bool playing;

	void Start () {
		GetComponent<Renderer>().sortingLayerName = "Particle";
	}

	void Update () {
		if (play) {
			if (playing == false) {
				GetComponent<ParticleSystem>().Play();
				playing = true;
			}else {
				GetComponent<ParticleSystem>().Stop();
				playing = false;
			}
			play = false;
		}
	}
}
