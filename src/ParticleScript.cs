using UnityEngine;

public class ParticleScript : MonoBehaviour {

	public bool play;
	bool animation;

	void Start () {
		GetComponent<Renderer>().sortingLayerName = "Particle";
	}

	/// <summary>
	/// Each set of play toggles the particle system between start and stop.
	/// </summary>
	void Update () {
		if (play) {
			if (animation == false) {
				GetComponent<ParticleSystem>().Play();
				animation = true;
			}else {
				GetComponent<ParticleSystem>().Stop();
				animation = false;
			}
			play = false;
		}
	}
}
