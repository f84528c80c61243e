using UnityEngine;

/// <summary>
/// On Singleton/SystemManager: keeps the Singleton across scene loads and holds the app-wide state.
/// </summary>
public class SystemManager : MonoBehaviour {

	// Above 0 while the app is in the background.
	public static int pause;
	// Result screens since the last full-screen ad.
	public static int adcount;

	void Awake() {
		DontDestroyOnLoad(transform.parent.gameObject);
	}

	void OnApplicationPause(bool pauseStatus) {
		pause = pauseStatus ? 1 : 0;
	}
}
