using UnityEngine;

/// <summary>
/// Fades to black, then loads loadlvlname; with no scene name the screen stays dark ("FI_Fin").
/// The start and retry buttons call SceneLoad.
/// </summary>
public class LoadScene : SE_Inheritance {

	public string loadlvlname;

	// Callers may ask every frame: only the first call starts the fade.
	public void SceneLoad(float time) {
		if (FadeInOut.fadeStart != "FadeIn") {
			FadeInOut.FadeIn(time, loadlvlname);
		}
	}

	public bool FadeState(string state) {
		return FadeInOut.fadeStart == state;
	}

	public void LocalFadeOut() {
		FadeInOut.fadeStart = "FadeOut";
	}
}
