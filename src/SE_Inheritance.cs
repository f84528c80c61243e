using UnityEngine;

/// <summary>
/// Base of the scripts that play sound effects: se holds the clips set in the scene.
/// </summary>
public class SE_Inheritance : MonoBehaviour {

	public AudioClip[] se;
	AudioSource audioSource;

	protected virtual void Awake() {
		audioSource = GetComponent<AudioSource>();
	}

	public void PlaySE(int num) {
		audioSource.PlayOneShot(se[num]);
	}
}
