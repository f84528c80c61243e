/*
 * Fills the menu's rank, hit count and best score texts from the save data at start, and exposes
 * Save, which calls the save manager's Save.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuScript : MonoBehaviour {
	public UnityEngine.UI.Text rank;
	public UnityEngine.UI.Text tsukkomiCount;
	public UnityEngine.UI.Text bestScore;

	JsonSave_Load save;
	FileLoad fileLoad;

	void Start() {
		save = GameObject.Find("Singleton/SaveLoadManager").GetComponent<JsonSave_Load>();
		fileLoad = GameObject.Find("Singleton/SystemManager").GetComponent<FileLoad>();

		// save.data.rank is 1-based, so row rank - 1 of the rank table holds its name.
		rank.text = fileLoad.rank.filedata [save.data.rank - 1, 0];
		tsukkomiCount.text = save.data.tsukkomiCount + " ツッコミ";
		bestScore.text = bestScoreCount ();
	}

	/// <summary>
	/// Takes the last three digits per pass and divides by 1000, joining groups with commas:
	/// 1234567 gives "1,234,567 Km" and 0 gives "0 Km".
	/// </summary>
	string bestScoreCount() {
		string txt = null;
		string txtPush;

		int score = save.data.score;
		if (score == 0) {
			txt = "0";
		}
		while (score != 0) {
			if (txt != null) {
				txt = "," + txt;
			}
			txtPush = score.ToString ();
			if (3 < txtPush.Length) {
				txtPush = txtPush.Substring ((txtPush.Length - 3), 3);
			}
			txt = txtPush + txt;
			score /= 1000;
		}
		txt += " Km";

		return txt;
	}

	public void Save() {
		save.Save ();
	}
}
