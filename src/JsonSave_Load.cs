using System.IO;
using UnityEngine;

/// <summary>
/// What is kept from one start to the next.
/// </summary>
[System.Serializable]
public class SaveData {
	public int score;
	public int rank = 1;
	public int tsukkomiCount;
	public bool setUp;
	public bool editON;
	public string[] editQuote = { "", "", "", "", "" };
}

/// <summary>
/// On Singleton/SaveLoadManager: the save data, loaded at start and written as JSON when asked, and
/// the round's score on its way from the swing to the result.
/// </summary>
public class JsonSave_Load : MonoBehaviour {

	public SaveData data;
	public int nowscore;
	public int prev_HiScore;
	public bool newflg;
	// Set to ask for a save.
	public bool saveflg;
	public string commaScore;
	public int res_EnemyNum;

	string FilePath {
		get { return Path.Combine(Application.persistentDataPath, "save.json"); }
	}

	void Awake() {
		data = File.Exists(FilePath) ? JsonUtility.FromJson<SaveData>(File.ReadAllText(FilePath)) : new SaveData();
	}

	void Update() {
		if (saveflg) {
			Save();
			saveflg = false;
		}
	}

	public void Save() {
		// Once saved, the game is set up: the tutorial no longer opens by itself.
		data.setUp = true;
		File.WriteAllText(FilePath, JsonUtility.ToJson(data));
	}
}
