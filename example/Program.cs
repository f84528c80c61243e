// The start: builds Title, Main and Result as the editor's scenes would, and plays the player's
// part from typed commands (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {
	/// <summary>
	/// Emptied by Common at each scene load, so "click" reaches only buttons of the scene now
	/// loaded. A name set twice keeps the later button.
	/// </summary>
	static readonly Dictionary<string, (GameObject button, Action onClick)> buttons = new Dictionary<string, (GameObject, Action)>();
	static readonly AudioClip[] clips = new[] { "swing_hit", "landing", "blown_away", "se3", "cheer0", "cheer1", "cheer2", "cheer3", "cheer4", "landing_soft", "deep_sea" }
		.Select(n => new AudioClip { name = n }).ToArray();
	// The player's hands, and what the scene's clips move with the pose: set each frame.
	static Action hands;
	/// <summary>
	/// True from the press to the release of a tap or drag; the finger follows the mouse only while
	/// this holds.
	/// </summary>
	static bool held;

	public static void Main(string[] args) {
		// A seed given as the first argument replays the same random run. It must be an integer,
		// or int.Parse throws.
		Start(args.Length > 0 ? int.Parse(args[0]) : Environment.TickCount);
		string line;
		while ((line = Console.ReadLine()) != null) {
			Run(line);
		}
	}

	public static void Start(int seed) {
		Engine.Reset();
		UnityEngine.Random.InitState(seed);
		Engine.scenes["Title"] = Title;
		Engine.scenes["Main"] = MainScene;
		Engine.scenes["Result"] = Result;
		SceneManager.LoadScene("Title");
		Frame();
		Frame();
	}

	public static void Run(string line) {
		// Only words that parse as numbers in the invariant culture go into n, and the others are
		// dropped. "drag 1 x 2 3 4" gives n = 1, 2, 3, 4 and counts as a drag.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float[] n = words.Skip(1).Where(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out _))
			.Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
		switch (words.FirstOrDefault()) {
		case null:
			break;
		// A tap is a drag with only its first point: a press frame, no moves, then a release
		// frame. A wrong count of numbers falls through to the usage line.
		case "tap" when n.Length == 2:
		case "drag" when n.Length >= 2 && n.Length % 2 == 0:
			Input.mousePosition = new Vector3(n[0], n[1], 0);
			// buttonDown lasts one frame, while held keeps the finger under the mouse through the
			// moves.
			Input.buttonDown = held = true;
			Frame();
			for (int i = 2; i < n.Length; i += 2) {
				Input.mousePosition = new Vector3(n[i], n[i + 1], 0);
				Frame();
			}
			Input.buttonUp = true;
			// Cleared before the release frame, so in that frame hands already parks the finger
			// away and it touches nothing.
			held = false;
			Frame();
			break;
		case "click" when words.Length == 2:
			// These are what a real click would need: the button belongs to this scene, is active,
			// sits under no faded-out canvas, and an EventSystem exists. The tests look for the
			// "no ... button" line.
			if (buttons.TryGetValue(words[1], out var b) && b.button.activeInHierarchy && Visible(b.button.transform) && GameObject.Find("EventSystem") != null) {
				b.onClick();
				Frame();
			} else {
				Console.WriteLine("no " + words[1] + " button to click");
			}
			break;
		case "wait" when n.Length == 1:
			// S * 60 frames at 1/60 s each, rounded up: "wait 2" runs 120, "wait 0.01" runs 1 and
			// "wait 0" runs none.
			for (int i = 0; i < n[0] * 60; i++) {
				Frame();
			}
			break;
		case "pause":
		case "resume":
			// Sends true for pause and false for resume.
			Engine.Broadcast("OnApplicationPause", words[0] == "pause");
			Frame();
			break;
		case "show":
			Show();
			break;
		default:
			Console.WriteLine("commands: tap X Y | drag X Y X Y ... | click start|help|menu|save|skip|retry | wait S | pause | resume | show");
			break;
		}
	}

	static void Frame() {
		// The hands move before the engine's frame, so that frame sees the finger and harisen
		// where this input puts them.
		hands?.Invoke();
		Engine.Frame();
	}

	static void Show() {
		foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy && Visible(o.transform))) {
			string text = o.GetComponent<Text>()?.text;
			Sprite sprite = o.GetComponent<SpriteRenderer>()?.sprite ?? o.GetComponent<Image>()?.sprite;
			CanvasGroup group = o.GetComponent<CanvasGroup>();
			Renderer r = o.GetComponent<Renderer>();
			if (!string.IsNullOrEmpty(text)) Console.WriteLine("  text " + o.name + ": " + text);
			if (sprite != null) Console.WriteLine("  sprite " + o.name + ": " + sprite.name + " at " + o.transform.position);
			if (group != null && group.alpha > 0) Console.WriteLine("  canvas " + o.name + ": alpha " + group.alpha.ToString("0.00"));
			if (r != null && r.sharedMaterial.textureOffset.y != 0) Console.WriteLine("  scrolling " + o.name + ": " + r.sharedMaterial.textureOffset.y.ToString("0.00"));
		}
		Console.WriteLine("  fade: " + GameObject.Find("Singleton/FadeCanvas/Fade").GetComponent<Image>().color.a.ToString("0.00"));
	}

	// Nothing under a canvas that is faded out shows.
	static bool Visible(Transform t) {
		// Without a CanvasGroup the test is null <= 0, which is false, so only an alpha of 0 or
		// less hides. The walk ends at the root, whose parent is null.
		return t == null || !(t.GetComponent<CanvasGroup>()?.alpha <= 0) && Visible(t.parent);
	}

	static GameObject Obj(string name, float x = 0, float y = 0, GameObject parent = null, bool active = true) {
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, 0);
		if (parent != null) o.transform.parent = parent.transform;
		o.SetActive(active);
		return o;
	}

	// Blank art: a sprite named after what it shows. Prefabs are not live in the scene.
	static GameObject Art(string name, float x = 0, float y = 0, GameObject parent = null, bool prefab = false) {
		// For a prefab, x, y and parent are ignored, so callers place it afterwards, as MainScene
		// does for swing_effect.
		GameObject o = prefab ? new GameObject(name, false) : Obj(name, x, y, parent);
		o.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
		return o;
	}

	static T Sound<T>(GameObject o) where T : SE_Inheritance, new() {
		o.AddComponent<AudioSource>();
		T script = o.AddComponent<T>();
		script.se = clips;
		return script;
	}

	static void Box(GameObject o, float width, float height, bool trigger) {
		BoxCollider2D box = o.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
	}

	static Text Label(string name, GameObject parent = null, bool active = true) {
		return Obj(name, 0, 0, parent, active).AddComponent<Text>();
	}

	static GameObject Canvas(string name) {
		GameObject o = Obj(name);
		// Starts hidden at alpha 0. The help and menu buttons bring theirs in by setting
		// FadeState.setup to 1.
		o.AddComponent<CanvasGroup>().alpha = 0;
		o.AddComponent<FadeState>();
		return o;
	}

	static LoadScene SceneButton(string name, string scene, GameObject parent = null) {
		LoadScene load = Obj(name, 0, 0, parent).AddComponent<LoadScene>();
		load.loadlvlname = scene;
		return load;
	}

	// What every scene holds: the Singleton (built once, then kept), the camera and the EventSystem.
	static GameObject Common() {
		// The last scene's buttons and hands are dropped here, before the new scene adds its own,
		// so none act on objects left behind.
		buttons.Clear();
		hands = null;
		// Built only when none is found, so a Singleton already there is reused with its state.
		if (GameObject.Find("Singleton") == null) {
			GameObject s = Obj("Singleton");
			Obj("SaveLoadManager", 0, 0, s).AddComponent<JsonSave_Load>();
			GameObject sys = Obj("SystemManager", 0, 0, s);
			sys.AddComponent<SystemManager>();
			sys.AddComponent<FileLoad>();
			Obj("HarisenDB", 0, 0, s).AddComponent<ChangeHarisen>();
			Obj("AdMobManager", 0, 0, s).AddComponent<AdMob>();
			GameObject fade = Obj("Fade", 0, 0, Obj("FadeCanvas", 0, 0, s));
			fade.AddComponent<Image>().color = new Color(0, 0, 0, 1);
			fade.AddComponent<FadeInOut>();
		}
		GameObject camera = Obj("Main Camera", 0, 0);
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraShake>();
		Obj("EventSystem");
		return camera;
	}

	static void Title() {
		Common();
		GameObject logo = Obj("Logo");
		CanvasGroup logoGroup = logo.AddComponent<CanvasGroup>();
		// Whatever parameter is set, the logo ends at alpha 0.
		logo.AddComponent<Animator>().clips = p => logoGroup.alpha = 0;
		Obj("TitleMain").AddComponent<Title_main>().logo_canvas = logo;

		GameObject character = Art("character", -4, -2);
		Sound<UI_PCSwing>(character).hit = Art("swing_hit_effect", prefab: true);
		// Any parameter set on the character makes it swing.
		character.AddComponent<Animator>().clips = p => character.SendMessage("Swing");
		GameObject huttobi = Art("huttobi_button", 0, -2);
		Box(huttobi, 3, 1, true);
		Button_huttobi bh = Sound<Button_huttobi>(huttobi);
		bh.obj = character;
		bh.hit = Art("hit_effect", prefab: true);

		// The player's finger: touches what is under the mouse while it is pressed.
		GameObject finger = Obj("finger", 0, -100);
		Box(finger, 0.2f, 0.2f, false);
		// Parked at y -100, far from every collider, while nothing is held. With the camera at the
		// origin, "tap 640 216" maps to viewport (0.5, 0.3) and world (0, -2), where the huttobi
		// button sits.
		hands = () => finger.transform.position = held ? Camera.main.ScreenToWorldPoint(Input.mousePosition) : new Vector3(0, -100, 0);

		LoadScene start = SceneButton("StartButton", "Main");
		buttons["start"] = (start.gameObject, () => start.SceneLoad(1.0f));
	}

	static void MainScene() {
		MainScript m = Sound<MainScript>(Obj("GameManager", 3, -1));
		m.camera = Common();
		m.player = Art("player", -3, -2);
		Animator pose = m.player.AddComponent<Animator>();
		m.harisen = Art("harisen", -3, -2, m.player);
		Box(m.harisen, 1, 1, false);
		m.UIHarisen = Obj("UIHarisen");
		m.UIHarisen.AddComponent<Image>();
		m.hari_Eff = Art("swing_effect", prefab: true);
		m.hari_Eff.transform.position = new Vector3(-2, -1, 0);
		m.BG = Art("stage");
		m.BG_ground = Art("stage_ground", 0, -4);
		m.spectator1 = Art("spectator1", -6, -4);
		m.spectator2 = Art("spectator2", 6, -4);
		m.sc_BG = Obj("sky");
		m.sc_BG.AddComponent<Renderer>();
		m.fire = Art("fire", prefab: true);
		m.hukidashi = Art("speech_bubble", prefab: true);
		m.serihu = Label("serihu", active: false).gameObject;
		m.tarminal = Obj("terminal").AddComponent<Image>();
		m.tarminalIllust = new[] { new Sprite { name = "terminal_0" }, new Sprite { name = "terminal_1" } };
		m.tutorialCanvas = Canvas("TutorialCanvas");
		m.menuCanvas = Canvas("MenuCanvas");
		MenuScript menu = m.menuCanvas.AddComponent<MenuScript>();
		menu.rank = Label("rank", m.menuCanvas);
		menu.tsukkomiCount = Label("tsukkomiCount", m.menuCanvas);
		menu.bestScore = Label("bestScore", m.menuCanvas);
		m.helpButton = Obj("HelpButton");
		m.menuButton = Obj("MenuButton");
		m.skip_button = Obj("SkipButton", active: false);

		GameObject enemy = Art("enemy", 3, -2);
		// The harisen (1 by 1) at the player, x -3, and the enemy (1.5 by 3) at x 3 are 6 apart,
		// far beyond their 1.25 half-widths together, so they meet only when the swing pose
		// carries the harisen onto the enemy.
		Box(enemy, 1.5f, 3, true);
		// The tests expect serihu to show one of these after a hit.
		enemy.AddComponent<EnemyScript>().filterSerihu = new[] { "なんでやねん！", "痛いがな！", "もうええわ！" };

		// The swing pose carries the harisen onto the enemy at the end of a forward swing.
		hands = () => m.harisen.transform.position = pose.GetBool("switch") && pose.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.95f
			? enemy.transform.position : m.player.transform.position;
		buttons["help"] = (m.helpButton, () => m.tutorialCanvas.GetComponent<FadeState>().setup = 1);
		buttons["menu"] = (m.menuButton, () => m.menuCanvas.GetComponent<FadeState>().setup = 1);
		buttons["save"] = (Obj("SaveButton", 0, 0, m.menuCanvas), menu.Save);
		buttons["skip"] = (m.skip_button, m.HuttobiSkip);
	}

	static void Result() {
		ResultScript r = Sound<ResultScript>(Obj("ResultManager"));
		Common();
		Sound<CheerSE>(Obj("CheerSE"));
		r.BG = Art("BG");
		Box(r.BG, 17, 10, true);
		r.BG.AddComponent<Res_BG_Script>().whip = Art("whip", prefab: true);

		r.enemy = Art("enemy", -1, 3);
		Re_EnemyScript enemy = Sound<Re_EnemyScript>(r.enemy);
		enemy.lan_eff = Art("landing_dust", prefab: true);
		enemy.e_res = Art("enemy_result", prefab: true);
		enemy.e_res.tag = "result";
		Box(enemy.e_res, 1, 1, false);
		r.enemy.AddComponent<Animator>().clips = p => {
			enemy.Land();
			enemy.LandFinish();
		};

		r.btn_canvas = Obj("ButtonCanvas");
		CanvasGroup group = r.btn_canvas.AddComponent<CanvasGroup>();
		// The whole button canvas, with Buttons and the retry inside it, stays at alpha 0 until
		// its Animator sets a parameter, so it cannot be clicked before then.
		group.alpha = 0;
		r.btn_canvas.AddComponent<Animator>().clips = p => group.alpha = 1;
		RankUPScript rank = r.btn_canvas.AddComponent<RankUPScript>();
		rank.star = Art("star", prefab: true);
		// Found after Common built this scene's EventSystem, so this Find must stay below the
		// Common call.
		rank.eventSystem = GameObject.Find("EventSystem");
		rank.harisen = r.harisen = Art("harisen", 2, -3, r.btn_canvas);
		r.canvas_anim_pc = Obj("Buttons", 0, 0, r.btn_canvas, false);
		LoadScene retry = SceneButton("RetryButton", "Main", r.canvas_anim_pc);

		r._new = Label("NewRecord", active: false).gameObject;
		r._new.GetComponent<Text>().text = "NEW RECORD";
		r.skip = Obj("SkipButton");
		r.dist_text = Label("distance");
		r.prev_dist_text = Label("previous_best");
		r.inseki_Eff = Art("meteorite_effect", 0, 3, null, false);
		r.inseki_Eff.SetActive(false);
		r.deepsea_Eff = Obj("deep_sea_effect", active: false);
		GameObject bubble = Obj("bubble_eff", 0, 0, r.deepsea_Eff);
		bubble.AddComponent<Renderer>();
		bubble.AddComponent<ParticleSystem>();
		bubble.AddComponent<ParticleScript>();

		// The belt: one item wraps back at the right edge, the other is removed there with the cake
		// riding on it.
		r.belt = Obj("belt", active: false);
		foreach ((string name, float x, bool wrap) in new[] { ("belt_item_wrap", 4.5f, true), ("belt_item", 1.5f, false) }) {
			GameObject item = Art(name, x, -2.7f, r.belt);
			Box(item, 1, 1, false);
			item.AddComponent<Re_EnemySPScript>().mode = wrap;
		}
		GameObject edge = Obj("belt_edge", 7, -2.7f, r.belt);
		edge.tag = "death";
		Box(edge, 1, 3, false);
		r.cake = Art("cake", 2, -1.9f);
		r.cake.SetActive(false);
		Box(r.cake, 0.8f, 0.8f, false);
		r.cake.AddComponent<FollowScript>();

		buttons["skip"] = (r.skip, r.SkipCount);
		buttons["retry"] = (retry.gameObject, () => retry.SceneLoad(0.5f));
	}
}
