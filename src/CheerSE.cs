/*
 * Plays a crowd sound after another script sets cheerflg: Update starts the delayed coroutine and
 * clears the flag, and the coroutine picks the clip from save.nowscore against the system file's
 * thresholds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CheerSE : SE_Inheritance {
	JsonSave_Load save;
	FileLoad sys;
	public bool cheerflg = false;

	// Use this for initialization
	void Start () {
		save = GameObject.Find("Singleton/SaveLoadManager").GetComponent<JsonSave_Load>();
		sys = GameObject.Find("Singleton/SystemManager").GetComponent<FileLoad>();
	}
	
	// Update is called once per frame
	void Update () {
		if (cheerflg) {
			StartCoroutine ("CheerSound");
			cheerflg = false;
		}
	}

	/// <summary>
	/// Starts at 4 and adds one per row whose column-0 threshold the score meets, so thresholds 100
	/// and 500 with score 300 give 5.
	/// </summary>
	int KanseiData(int score) {
		//if -> textfileの数
		int num = 4;
		for (int i = 0; i < sys.res.filedata.GetLength (0); i++) {
			if (score >= int.Parse (sys.res.filedata [i, 0])) {
				num++;
			}
		}
		return num;
	}

	IEnumerator CheerSound() {
		yield return new WaitForSeconds (1.2f);
		int kanseinum = KanseiData (save.nowscore);
		PlaySE (kanseinum);
	}
}
