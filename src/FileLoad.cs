using UnityEngine;

/// <summary>
/// On Singleton/SystemManager: the tables in Resources. res, the cheer thresholds; dist, the result
/// backgrounds by distance; rank, each rank's name with the hit count and best score it needs.
/// </summary>
public class FileLoad : MonoBehaviour {

	public FileData res, dist, rank;
	public bool loadAllFinish;

	void Start() {
		if (!loadAllFinish) {
			LoadFile();
		}
	}

	public void LoadFile() {
		res = new FileData(Resources.Load<TextAsset>("res").text);
		dist = new FileData(Resources.Load<TextAsset>("dist").text);
		rank = new FileData(Resources.Load<TextAsset>("rank").text);
		loadAllFinish = true;
	}
}
