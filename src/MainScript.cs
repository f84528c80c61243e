/*
 * Runs the game scene in two modes. In mode 0, game() turns pointer press, drag and release into a
 * signed frame value and a rate-limited power that Update uses to scrub the player animation, and
 * once enemy.hit turns nonzero AttackHit scores the drag into save.nowscore. When FadeState
 * reports "FI_Fin", HuttobiSwitch clears the arena and enters mode 1, where huttobi scrolls the
 * background, may spawn fire and loads the Result scene after two seconds.
 */
using UnityEngine;
using UnityEngine.Experimental.Director;

public class MainScript : LoadScene {

	public GameObject camera,player,BG,BG_ground,spectator1,spectator2,Enemy,sc_BG,harisen,hari_Eff,skip_button;

	public GameObject fire,hukidashi; 
	GameObject huki_instantiate;
	public GameObject serihu;
	public UnityEngine.UI.Image tarminal;
	public Sprite[] tarminalIllust = new Sprite[2];
	public GameObject tutorialCanvas;
	CanvasGroup tutorialGroup;
	public GameObject menuCanvas;
	CanvasGroup menuGroup;
	public GameObject helpButton;
	public GameObject menuButton;

	//ハリセンタップ用フラグ、マウス座標
	float powerStep = 0.8f;
	bool taphold;
	Vector3 tapStartPos;
	Vector3 tapCheckPos;
	Vector3 tapPrevPos;
	Vector3 tapEndPos;
	/// <summary>
	/// Point where the drag last held still or moved back; powermax is the power there, and
	/// HuttobiKeisan measures the release angle from it.
	/// </summary>
	Vector3 tapChargeMax;

	[SerializeField] EnemyScript enemy;
	JsonSave_Load save;
	ChangeHarisen changeHarisen;
	public GameObject UIHarisen;
	FileLoad sys;
	AdMob ad;

	CameraShake shake;
	Transform p_tran;
	Transform h_tran;

	Animator anim;
	int mode = 0;
	/// <summary>
	/// Seconds since mode 1 began; huttobi spawns fire from 0.5 and loads Result at 2.
	/// </summary>
	float count;

	float BGspeed = 5.0f;
	
	float f_Max = 1.7f;
	/// <summary>
	/// Grows while dragging right past the start and resets on any leftward step; HuttobiKeisan
	/// divides by it.
	/// </summary>
	float _time = 0;
	float _frame = 0;
	float prevframe = 0;
	float power = 0;
	float powermax = 0;

	bool startflg = false;
	bool hit;
	bool hari_flg = false;
	bool fire_flg = false;
	bool huttobiSE = false;

	void Start() {

		//マルチタッチ受け付けない。
		Input.multiTouchEnabled = false;

		ad = GameObject.Find ("Singleton/AdMobManager").GetComponent<AdMob> ();
		ad.BannerShow ();

		shake = camera.GetComponent<CameraShake> ();
		enemy = GameObject.Find("enemy").GetComponent<EnemyScript>();
		save = GameObject.Find("Singleton/SaveLoadManager").GetComponent<JsonSave_Load>();
		changeHarisen = GameObject.Find ("Singleton/HarisenDB").GetComponent<ChangeHarisen> ();
		sys = GameObject.Find("Singleton/SystemManager").GetComponent<FileLoad>();

		save.prev_HiScore = save.data.score;

		//リザルトから戻ってきた時にハリセンが変わる
		harisen = changeHarisen.HarisenChange(harisen,save.data.rank);
		UIHarisen = changeHarisen.HarisenChange(UIHarisen,save.data.rank);

		p_tran = player.GetComponent<Transform>();
		h_tran = hari_Eff.GetComponent<Transform>();


		anim = player.GetComponent<Animator>();
		anim.Stop();

		mode = 0;

		f_Max = 1.7f;

		//もしゲーム画面から始まっていたらconstがロードしてないので、
		//ゲーム画面からロードの必要がある機能のために裏でロードさせる。
		//FileLoadがNullじゃないので、タイトルからゲーム画面に来てるなら
		//このif文に入らない
		if (!sys.loadAllFinish) {
			sys.LoadFile ();
		}

		tutorialGroup = tutorialCanvas.GetComponent<CanvasGroup> ();
		menuGroup = menuCanvas.GetComponent<CanvasGroup> ();

		tarminal.sprite = tarminalIllust [0];

		if (!save.data.setUp) {
			//チュートリアル開始
			FadeState fd = tutorialCanvas.GetComponent<FadeState> ();
			fd.setup = 1;
		}
	}

	void Update() {
		//一時停止時には、アニメーションを初期化する。
		if (SystemManager.pause > 0) {
			AnimatorStateInfo anistate = anim.GetCurrentAnimatorStateInfo (1);
			int hash = anistate.shortNameHash;
			anim.Play (hash, 0, 0);
		} else {
			HuttobiSwitch();

			switch (mode) {
			case 0:
				//_timeの遅れ調整
				if(startflg == false) {
					startflg = true;
					anim.enabled = false;
					anim.enabled = true;
				}
				game ();
				switch (enemy.hit) {
				case 0:
					AnimatorStateInfo anistate = anim.GetCurrentAnimatorStateInfo (1);
					int hash = anistate.shortNameHash;
					float animinum = power;
					if (animinum < 0)
						animinum *= -1;

					// Normalized time is |power| / f_Max: power 0.85 with f_Max 1.7 shows the clip
					// at its midpoint.
					anim.Play (hash, 0, animinum / f_Max);
					break;

				case 2:
					if (huttobiSE == false) {
						PlaySE (2);
						huttobiSE = true;
					}
					break;
				}

				break;

			case 1:
				BGspeed = huttobi (BGspeed);

				break;

			}
		}
	}

	/// <summary>
	/// Runs each frame in mode 1 and returns the new scroll speed. From count 2 it requests the
	/// Result scene on every call; from 0.5 it spawns fire once if nowscore meets the
	/// second-to-last threshold row, after which speed grows 1.5 per second.
	/// </summary>
	float huttobi(float speed) {
		if (count >= 2.0f) {
			loadlvlname = "Result";
			SceneLoad (0.35f);
		}

		if (count >= 0.5f && !fire_flg) {
			//一定以上絶賛&&まだ火は着いてない状態
			if (save.nowscore >= int.Parse (sys.res.filedata [sys.res.filedata.GetLength (0) - 2, 0])) {
				Vector3 pos = new Vector3 (-1.82f, -1.6f, 0);
				Quaternion rot = Quaternion.Euler (0, 0, -45);
				transform.rotation = rot;
				GameObject.Instantiate (fire, pos, rot);
				fire_flg = true;
			}
		}

		// Repeat wraps into [0,1): speed 5 at Time.time 1.1 gives offset 0.5.
		float move = Mathf.Repeat (Time.time * speed, 1);
		Vector2 offset = new Vector2 (0.0f, move);
		Renderer r = sc_BG.GetComponent<Renderer> ();
		r.sharedMaterial.SetTextureOffset ("_MainTex", offset);
		count = Timecount (count);
		if (fire_flg == true) {
			speed += 1.5f * Time.deltaTime;
		}
		return speed;
	}

	public void HuttobiSkip() {
		count = 2.5f;
	}

	//背景スクロールフェーズ移行の判定
	void HuttobiSwitch() {
		// Runs the teardown on the frame FadeState reports "FI_Fin"; it destroys huki_instantiate,
		// which SerihuDisplay creates at the hit.
		bool switchF = FadeState ("FI_Fin");
		if (switchF) {
			player.SetActive(false);
			BG.SetActive(false);
			BG_ground.SetActive(false);
			Destroy(spectator1.gameObject);
			Destroy(spectator2.gameObject);
			Destroy(huki_instantiate.gameObject);
			serihu.SetActive(false);
			skip_button.SetActive(true);

			enemy.hit = 3;

			shake.ShakeStart (2.5f, 0.1f, 0.2f);

			loadlvlname = string.Empty;

			mode = 1;
			count = 0;
			LocalFadeOut ();
			ad.BannerHide ();
		} 
	}

	/// <summary>
	/// Once enemy.hit is nonzero it calls AttackHit a single time, guarded by hit; before that it
	/// turns press, drag and release into _frame, power, powermax, tapChargeMax and _time.
	/// </summary>
	void game() {
		if (enemy.hit > 0) {
			if (hit == false) {
				hit = AttackHit ();
			}
		} else {
			if (Input.GetButtonDown ("Fire1")) {
				if (FadeInOut.fadeStart == "FadeOut") {
					GameObject obj = GameObject.Find("Singleton/FadeCanvas/Fade");
					obj.GetComponent<UnityEngine.UI.Image>().color = new Color(0f, 0f, 0f, 0f);
					FadeInOut.fadeStart = string.Empty;
				}
				tapStartPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				_frame = 0;
				power = 0;
				prevframe = 0;
				tapEndPos = Vector3.zero;
				taphold = true;
				hari_flg = false;
			}
			if (Input.GetButtonUp("Fire1")) {
				EndPos();
			}
			bool ClickFlag = MouseClickCheck(taphold);

			if (tutorialGroup.alpha > 0 || menuGroup.alpha > 0) {
				ClickFlag = false;
			}

			Vector3 tapNowPos = Vector3.zero;

			if(ClickFlag) {
				tapNowPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				tapNowPos = PosCheck(tapNowPos);

				// _time rises 10 per second only while the pointer is right of the start and not
				// moving left.
				if (tapNowPos.x - tapPrevPos.x >= 0 && tapNowPos.x > tapStartPos.x) {
					_time += 10.0f * Time.deltaTime;
				}
				if (tapNowPos.x - tapPrevPos.x < 0) {
					_time = 0;
				}

			}

			if(tapEndPos != Vector3.zero && ClickFlag == false) {
				tapNowPos = tapEndPos;
			}

			if (tapPrevPos == Vector3.zero && taphold) {
				tapPrevPos = tapNowPos;	
			}

			// A jump of more than 0.8 left in one frame spawns the effect once per press.
			if (tapPrevPos.x - tapNowPos.x < -0.8f && tapPrevPos != Vector3.zero && hari_flg == false) {
				Instantiate (hari_Eff, h_tran.transform.position - p_tran.transform.position, h_tran.transform.rotation);
				hari_flg = true;
			}

			// When the pointer holds still or moves left, that point and power become the charge
			// point; a charge point at or right of the start falls back to the start with powermax
			// 0.
			if (tapPrevPos.x - tapNowPos.x > -0.01f && tapPrevPos != Vector3.zero && enemy.hit == 0) {
				if (ClickFlag) {
					tapChargeMax = tapNowPos;
					powermax = power;
				}
				if (tapStartPos.x <= tapChargeMax.x) {
					tapChargeMax = tapStartPos;
					powermax = 0;
				}
			}

			if (tapPrevPos != Vector3.zero && taphold == true) {
				tapPrevPos = tapNowPos;
			}
			//アニメーションをきちんと見せるために必要らしい・・・
			float checkPos = tapNowPos.x - tapStartPos.x;
			// Past f_Max + 0.1 left of start (1.8 with f_Max 1.7), the start moves with the drag
			// beyond the last in-range point, so the offset stays near the limit.
			if (checkPos > -f_Max + -0.1f) {
				tapCheckPos = tapNowPos;
			}
			if (checkPos < -f_Max + -0.1f && ClickFlag == true) {
				Vector3 subPos = tapNowPos - tapCheckPos;
				tapStartPos += subPos;
			}

			_frame = SetAnimationFrame (_frame, ClickFlag, tapNowPos, f_Max);

			//アニメーションの折り返しのため
			if (_frame < 0) _frame *= -1;
			if (_frame < 0) powerStep *= -1;
			// Power may rise by at most powerStep per frame; larger jumps are stepped, so a fast
			// flick cannot skip the animation, and it is capped at f_Max.
			if (prevframe - _frame > -powerStep) {
				prevframe = _frame;
			}

			// With prevframe 0 and _frame 1.7, power goes 0.8, then 1.6, then takes _frame 1.7 on
			// the third frame.
			if(prevframe - _frame < -powerStep) {
				power += powerStep;
				if(power > f_Max) power = f_Max;
				prevframe = power;
			}else {
				power = _frame;
			}
		}
	}

	/// <summary>
	/// Takes the screen-clamped release point unless the tutorial or menu is visible; while the
	/// enemy is unhit it also ends the hold, stops effect spawns and zeroes tapPrevPos for the next
	/// press.
	/// </summary>
	void EndPos() {
		if (tutorialGroup.alpha <= 0 && menuGroup.alpha <= 0) {
			
			tapEndPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			tapEndPos = PosCheck (tapEndPos);
		}
		if (enemy.hit == 0) {
			taphold = false;
			hari_flg = true;
			tapPrevPos = Vector3.zero;
		}
	}

	bool MouseClickCheck (bool a) {
		var ClickFlag = false;
		if (a) {
			ClickFlag = true;
		}else {
			ClickFlag = false;
		}
		return ClickFlag;
	}


	//ゲーム内のタップ座標をワールド座標onlyに
	Vector3 PosCheck (Vector3 pos) {
		Vector2 c_corner = Camera.main.ViewportToWorldPoint (new Vector2 (0.0f, 0.0f));
		Vector2 c_corner2 = Camera.main.ViewportToWorldPoint (new Vector2 (1.0f, 1.0f));
		pos.x = Mathf.Clamp (pos.x, c_corner.x, c_corner2.x);
		pos.y = Mathf.Clamp (pos.y, c_corner.y, c_corner2.y);
		return pos;
	}

	/// <summary>
	/// Picks the frame source: a pending release right of start, else the live drag, else a decay
	/// toward 0 at max per second while unhit (1.7 to 0 in one second). A release is dropped once
	/// its frame equals last frame's _frame.
	/// </summary>
	float SetAnimationFrame(float _f,bool clickflg,Vector3 tapNowPos,float max) {
		if (tapEndPos != Vector3.zero && tapEndPos.x > tapStartPos.x) {
			_f = FrameCyousei (tapEndPos.x, tapStartPos.x, _f, max);
			if(_f == _frame) {
				tapEndPos = Vector3.zero;
			}
		}
		else if (clickflg) {
			_f = FrameCyousei (tapNowPos.x, tapStartPos.x, _f, max);
		}
		else if (_f > 0 && enemy.hit == 0) {
			_f -=  max * Time.deltaTime;
			if (_f < 0)
				_f = 0;
		}
		else if (_f < 0 && enemy.hit == 0) {
			_f +=  max * Time.deltaTime;
			if (_f > 0)
				_f = 0;
		}

		return _f;
	}

	/// <summary>
	/// Returns x1 - x2 clamped to [-max, max], setting the animation direction from its sign first;
	/// start 0, pointer 2.5 and max 1.7 give 1.7.
	/// </summary>
	float FrameCyousei(float x1,float x2,float _f,float max) {
		_f = x1 - x2;
		CheckDirection (_f);
		if (_f >= max) {
			_f = max;
		}
		if (_f <= -max) {
			_f = -max;
		}
		return _f;
	}

	float Angle(float endposY, float startposY,float endposX,float startposX) {
		float angle = Mathf.Atan2 ((endposY - startposY), (endposX - startposX));
		float angleDegree = (angle * 180) / Mathf.PI;
		return angleDegree;
	}

	//セリフ表示
	void SerihuDisplay(){
		int filterNum = enemy.filterSerihu.Length;

		//乱数
		float rnd = Random.value;

		//エディットした文章の文字列
		string editTxt = string.Empty;

		//filterSerihu格納用の乱数
		int rndNum = 0;

		//確率に当たって、かつ、Editを利用状態の場合
		if (rnd < 0.35f && save.data.editON) {
			//エディットした文章で表示
			while(editTxt == string.Empty) {
				rndNum = Random.Range (0, save.data.editQuote.Length);
				if (save.data.editQuote [rndNum] != string.Empty) { 
					editTxt = save.data.editQuote [rndNum];
				} else {
					continue;
				}
			}			
		} else {
			rndNum= Random.Range(0,filterNum);
			editTxt = enemy.filterSerihu[rndNum];			
		}
		serihu.SetActive(true);
		serihu.GetComponent<UnityEngine.UI.Text>().text  = editTxt;
		huki_instantiate = Instantiate(hukidashi,transform.position + new Vector3(0, 2.85f, 0), transform.rotation);
	}

	/// <summary>
	/// Runs once at the hit: removes the help, menu and tutorial UI, finishes the release through
	/// EndPos, scores into save.nowscore, counts the hit up to 999999 and shows a quote; returning
	/// true stops game() calling it again.
	/// </summary>
	bool AttackHit() {

		//不必要になった表現を殺す。
		Destroy(helpButton.gameObject);
		Destroy(menuButton.gameObject);
		Destroy(tutorialCanvas.gameObject);
		Destroy(menuCanvas.gameObject);

		EndPos();
		shake.ShakeStart(0.15f, 0.5f, 1.2f);
		//遊重力計算式
		save.nowscore = HuttobiKeisan(powermax,power,f_Max,tapEndPos,tapChargeMax,_time);

		save.data.tsukkomiCount++;

		if (save.data.tsukkomiCount > 999999) {
			save.data.tsukkomiCount = 999999;
		}

		//セリフ表示
		SerihuDisplay();

		return true;
	}

	/// <summary>
	/// Accuracy is (p_start + p_finish) / (2 * frame_max) * 10000, quartered with a spread base of
	/// 0.5 when there was no charge. Half the angle's distance from 45 degrees, at least 1, divides
	/// it, then timecount / 10; near-full powers within 8 degrees earn x10, then a random factor
	/// from brank/2 to brank. Results under 1 become 200; the cap is 99999999.
	/// </summary>
	int HuttobiKeisan(float p_start,float p_finish,float frame_max,Vector3 EndPos,Vector3 ChargeMaxPos,float timecount){
		int huttobi = 0;
		float huttobitemp = 0;

		float brank_max = 0;
		float brank = 0;
		float brank_min = 0;
		float i_Max = frame_max * 2.0f;

		// Example with frame_max 1.7, both powers 1.7, angle 45 and timecount 1: accuracy 10000,
		// divided by 0.1 to 100000, x10 to 1000000, then x0.85 to x1.7.
		float deltaPos = p_start + p_finish;
		float accuracy = deltaPos / i_Max * 100;

		accuracy *= 100;

		if (p_start == 0f) {
			accuracy /= 4;
			brank = 0.5f;
		} else {
			brank = deltaPos / 2.0f;
		}
		brank_min = brank / 2.0f;
		brank_max = brank;

		//角度計算
		float angle = Angle (EndPos.y, ChargeMaxPos.y, EndPos.x, ChargeMaxPos.x);
		float vec =  Mathf.Abs (angle - 45f);
		float tennkeisia = vec * 0.5f;
		if (tennkeisia < 1f)
			tennkeisia = 1f;

		//精度計算
		float accu = accuracy / tennkeisia; 
		if (accuracy < tennkeisia)
			accu = 1f;
		
		
		// A near-zero drag time is raised to 0.1 so the division below stays finite.
		if (timecount < 0.009f) {
			timecount = 0.1f;
		}
		accu /= (timecount / 10f);
		if (p_finish >= frame_max - 0.3f && p_start >= frame_max - 0.15f && vec < 8f) {
			accu *= 10;
		}
		accu *= Random.Range(brank_min,brank_max);
		huttobitemp = accu;

		if (huttobitemp < 1) {
			huttobitemp = 200.0f;
		}
		huttobi = (int)huttobitemp;
		if (huttobitemp >= 100000000) huttobi = 99999999;
		return huttobi;
	}

	//方向に応じてアニメーションの向きを切り替える。
	void CheckDirection(float _f) {
		if (_f > 0.0f) {
			anim.SetBool ("switch", true);
		} else if (_f < 0.0f) {
			anim.SetBool ("switch", false);
		}
	}

	float Timecount(float co) {
		co += Time.deltaTime;
		return co;
	}
}
