using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The black screen on Singleton/FadeCanvas/Fade. fadeStart is "FadeIn" while it darkens, "FI_Fin"
/// when dark with no scene to load, "FadeOut" while it clears and empty when idle.
/// </summary>
public class FadeInOut : MonoBehaviour {

	public static string fadeStart = "FadeOut";
	static float fadeTime = 1.0f;
	static string nextScene;
	bool loading;
	UnityEngine.UI.Image image;

	void Awake() {
		image = GetComponent<UnityEngine.UI.Image>();
		fadeStart = "FadeOut";
	}

	public static void FadeIn(float time, string scene) {
		fadeStart = "FadeIn";
		fadeTime = time;
		nextScene = scene;
	}

	void Update() {
		Color c = image.color;
		if (fadeStart == "FadeIn") {
			c.a += Time.deltaTime / fadeTime;
			if (c.a >= 1) {
				c.a = 1;
				// The scene loads at the end of this frame and clears from the next one on, so
				// "FI_Fin" is never seen for a fade that loads a scene.
				if (loading) {
					loading = false;
					fadeStart = "FadeOut";
				} else if (!string.IsNullOrEmpty(nextScene)) {
					SceneManager.LoadScene(nextScene);
					loading = true;
				} else {
					fadeStart = "FI_Fin";
				}
			}
		} else if (fadeStart == "FadeOut") {
			c.a -= Time.deltaTime / fadeTime;
			if (c.a <= 0) {
				c.a = 0;
				fadeStart = string.Empty;
			}
		}
		image.color = c;
	}
}
