using System.Collections;
using UnityEngine;

/// <summary>
/// The comedian on stage. hit: 0 waiting, 1 struck by the harisen, 2 blown away a moment later;
/// then the screen fades to black and MainScript takes over at "FI_Fin" (and sets 3).
/// </summary>
public class EnemyScript : LoadScene {

	public int hit;
	// The lines he may say after the hit.
	public string[] filterSerihu;

	void OnTriggerEnter2D(Collider2D col) {
		if (hit == 0) {
			hit = 1;
			StartCoroutine("Huttobi");
		}
	}

	IEnumerator Huttobi() {
		yield return new WaitForSeconds(0.5f);
		hit = 2;
		yield return new WaitForSeconds(1.0f);
		loadlvlname = string.Empty;
		SceneLoad(0.5f);
	}
}
