/*
 * Drives the enemy on the result screen from reaction_name: Start loads the sprite for
 * save.res_EnemyNum, picks the landing spot and sets scale. Land spawns a tinted landing effect,
 * shakes the camera, plays an impact sound and sets CheerSE's flag; LandFinish places the result
 * sprite named after the reaction at the landing spot.
 */
using System.Collections.Generic;
using UnityEngine;

public class Re_EnemyScript : SE_Inheritance {

	public GameObject lan_eff,e_res;
	CameraShake shake;
	JsonSave_Load save;
	CheerSE cheer;
	public string reaction_name;
	Color landColor;
	Vector3 landPos;
	static Dictionary<string,int> bg;

	// Use this for initialization
	void Start () {
		GameObject camera = GameObject.Find ("Main Camera");
		shake = camera.GetComponent<CameraShake> ();
		cheer = GameObject.Find ("CheerSE").GetComponent<CheerSE> ();
		save = GameObject.Find("Singleton/SaveLoadManager").GetComponent<JsonSave_Load>();
		// Sprite path is "Enemy/enemy_" followed by the saved enemy number, loaded from Resources.
		Sprite r_Sprite = Resources.Load<Sprite>("Enemy/enemy_"+ save.res_EnemyNum);
		GetComponent<SpriteRenderer>().sprite = r_Sprite;

		// Computed once here, so reaction_name has to be set before Start runs.
		landPos = EnemyLandPos (reaction_name);

		// Negative x scale mirrors the sprite: fantasy2 uses 0.8, deep sea and fighter keep their
		// scale, every other reaction uses 1.2.
		if (reaction_name == "result_BG_fantasy2") {
			transform.localScale = new Vector3 (-0.8f, 0.8f, 1.0f);
		} else if (reaction_name != "result_BG_deep_sea" && reaction_name != "result_BG_fighter") {
			transform.localScale = new Vector3 (-1.2f, 1.2f, 1.0f);
		}
	}

	//敵機が画面に到達した瞬間、カメラを揺らしたり衝撃音を出す。
	public void Land() {
		// Fighter and deep sea get no landing effect; the tint depends on the reaction, with a
		// fallback color for unlisted ones.
		if (reaction_name != "result_BG_fighter" && reaction_name != "result_BG_deep_sea") {
			if (reaction_name == "result_BG_america") {
				landColor = new Color (148f / 255f, 220f / 255f, 1f, 1.0f);
			}else if (reaction_name == "result_BG_jungle") {
				landColor = new Color (120f / 255f, 158f / 255f, 113f / 255f, 1.0f);
			}else if (reaction_name == "result_BG_ground" ||  reaction_name == "result_BG_arctic" || reaction_name == "result_BG_conveyor_belt"
				|| reaction_name == "result_BG_fantasy2" || reaction_name == "result_BG_moon" || reaction_name == "result_BG_russia"
				|| reaction_name == "result_BG_taiwan") {
				landColor = new Color (255f / 255f, 255f / 255f, 255f / 255f, 1.0f);
			} else {
				landColor = new Color (193f / 255f, 152f / 255f, 115f / 255f, 1.0f);
			}
			GameObject eff = GameObject.Instantiate (lan_eff, new Vector3 (-20f, 0, 0), new Quaternion (0, 0, 0, 0));
			eff.GetComponent<SpriteRenderer> ().color = landColor;
		}

		// Deep sea gets no shake or sound but still cheers; america and jungle play sound 9,
		// others sound 1.
		if (reaction_name != "result_BG_deep_sea") {
			shake.ShakeStart (0.2f, 0.7f, 1.5f);

			if (reaction_name != "result_BG_america" && reaction_name != "result_BG_jungle") {
				PlaySE (1);
			}else {
				PlaySE (9);
			}
		}
		// CheerSE then plays its crowd sound 1.2 seconds later.
		cheer.cheerflg = true;
	}

	public void LandFinish() {
		GameObject res = Instantiate (e_res, landPos, e_res.transform.rotation);
		Sprite r_Sprite = Resources.Load<Sprite>("e_result/"+reaction_name);
		res.GetComponent<SpriteRenderer>().sprite = r_Sprite;
	}

	/// <summary>
	/// Unlisted reactions leave pos at Vector3.zero, so the result sprite appears at the origin.
	/// </summary>
	Vector3 EnemyLandPos (string reaction) {
		Vector3 pos = Vector3.zero;
		switch (reaction) {
		case "result_BG_ground":
			pos = new Vector3 (-0.98f, -2.23f, 0);
			break;
		case "result_BG_sandy_beach":
			pos = new Vector3 (-0.53f, -2.23f, 0);
			break;
		case "result_BG_taiwan":
			pos = new Vector3 (-0.32f, -2.4f, 0);
			break;
		case "result_BG_russia":
			pos = new Vector3 (-0.43f, -2.38f, 0);
			break;
		case "result_BG_fighter":
			pos = new Vector3 (-0.735f, -0.24f, 0);
			break;
		case "result_BG_america":
			pos = new Vector3 (-0.715f, -2.51f, 0);
			break;
		case "result_BG_jungle":
			pos = new Vector3 (-0.815f, -2.79f, 0f);
			break;
		case "result_BG_deep_sea":
			pos = new Vector3 (-1.01f, -2.845f, 0f);
			break;
		case "result_BG_conveyor_belt":
			pos = new Vector3 (-0.23f, -2.08f, 0f);
			break;
		case "result_BG_arctic":
			pos = new Vector3 (-1.01f, -2.47f, 0f);
			break;
		case "result_BG_moon":
			pos = new Vector3 (-0.43f, -2.36f, 0f);
			break;
		case "result_BG_meteorite":
			pos = new Vector3 (-0.43f, -1.72f, 0f);
			break;
		case "result_BG_fantasy":
			pos = new Vector3 (-0.92f, -2.315f, 0f);
			break;
		case "result_BG_fantasy2":
			pos = new Vector3 (-1.31f, -2.73f, 0f);
			break;
		case "result_BG_mars":
			pos = new Vector3 (-0.4f, -2.36f, 0f);
			break;
		}
		return pos;
	}
}
