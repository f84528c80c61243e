using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps its state in statics: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests : IDisposable {
	// Pulled back fully down-left, then swung up-right at 45 degrees.
	const string FullSwing = "drag 600 300 570 270 540 240 510 210 478 178 478 178 520 220 560 260 600 300 640 340 680 380 722 422";
	/// <summary>
	/// A new folder per test; Application.persistentDataPath reads GAME_DATA_DIR on each use, so
	/// save.json always lands here.
	/// </summary>
	readonly string dataDir = Directory.CreateTempSubdirectory().FullName;
	readonly StringWriter output = new StringWriter();
	/// <summary>
	/// Kept so Dispose can put the real console back after the capture.
	/// </summary>
	readonly TextWriter console = Console.Out;

	public GameTests() {
		// Set before Program.Start so any save the game reads or writes at start uses this test's
		// folder.
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
		// Debug.Log, and through it the sound and particle lines, writes to Console.Out, so this
		// writer collects the whole log for the asserts.
		Console.SetOut(output);
		// Static fields survive from one test to the next, so they are reset here.
		SystemManager.pause = 0;
		SystemManager.adcount = 0;
		Program.Start(1);
	}

	public void Dispose() {
		Console.SetOut(console);
		Directory.Delete(dataDir, true);
	}

	static void Run(params string[] lines) {
		foreach (string line in lines) Program.Run(line);
	}

	static T Find<T>(string path) => GameObject.Find(path).GetComponent<T>();
	static JsonSave_Load Save => Find<JsonSave_Load>("Singleton/SaveLoadManager");
	static float Alpha(string canvas) => Find<CanvasGroup>(canvas).alpha;
	static string Text(string name) => Find<Text>(name).text;
	static string Sprite(string name) => Find<SpriteRenderer>(name).sprite.name;
	/// <summary>
	/// For example, Km("1,234") gives the rich-text distance line with 1,234 in yellow and Km in
	/// white.
	/// </summary>
	static string Km(string digits) => "<color=yellow>" + digits + "</color> <color=white>Km</color>";

	// From the title to Main, with the first play's tutorial closed.
	static void ToMain() => Run("click start", "wait 2", "tap 100 100", "wait 1");

	/// <summary>
	/// One whole play: title to Main, a swing, the fly-off skipped and time for Result to finish
	/// counting.
	/// </summary>
	static void Round(string swing = FullSwing) {
		ToMain();
		Run(swing, "wait 3", "click skip", "wait 5");
	}

	/// <summary>
	/// JsonUtility includes fields, so every SaveData field is written, and the restart makes the
	/// game read this file.
	/// </summary>
	void Restart(SaveData data) {
		File.WriteAllText(Path.Combine(dataDir, "save.json"), JsonUtility.ToJson(data));
		Program.Start(1);
	}

	// Straight to Result with this round's distance.
	static void ResultOf(int score, params string[] then) {
		Save.nowscore = score;
		SceneManager.LoadScene("Result");
		Run(then.Length > 0 ? then : new[] { "wait 4" });
	}

	[Fact]
	public void Title_LogoFades_StruckButtonSwings_StartGoesToMain() {
		Assert.Equal(0, Alpha("Logo"));
		Run("tap 640 216");
		Assert.NotEqual(Vector3.zero, GameObject.Find("Main Camera").transform.position);
		string log = output.ToString();
		// Splitting on a phrase gives one more part than it has occurrences, so "sound swing_hit"
		// logged twice gives 3 parts and a count of 2.
		Assert.Equal(2, log.Split("sound swing_hit").Length - 1);
		Assert.Contains("+ hit_effect(Clone)", log);
		Assert.Equal("character", GameObject.Find("swing_hit_effect(Clone)").transform.parent.gameObject.name);
		Run("click start", "wait 2");
		Assert.NotNull(GameObject.Find("GameManager"));
	}

	[Fact]
	public void FirstPlay_TutorialBlocksSwing_UntilATapClosesIt() {
		Run("click start", "wait 2");
		Assert.Equal(1, Alpha("TutorialCanvas"));
		Run(FullSwing, "wait 1");
		// The swing during the tutorial leaves the enemy unhit.
		Assert.Equal(0, Find<EnemyScript>("enemy").hit);
		Run("tap 100 100", "wait 1");
		Assert.Equal(0, Alpha("TutorialCanvas"));
		Run("click help", "wait 1");
		Assert.Equal(1, Alpha("TutorialCanvas"));
	}

	[Fact]
	public void Menu_ShowsSavedRankCountAndBest_BlocksSwing_AndSaves() {
		Restart(new SaveData { score = 1234567, rank = 2, tsukkomiCount = 5, setUp = true });
		Run("click start", "wait 2", "click menu", "wait 1");
		Assert.Equal(new[] { "前座", "5 ツッコミ", "1,234,567 Km" }, new[] { Text("rank"), Text("tsukkomiCount"), Text("bestScore") });
		// Changed only in memory, so finding it in the file shows that the save button wrote it.
		Save.data.editON = true;
		Run("click save");
		Assert.Contains("\"editON\":true", File.ReadAllText(Path.Combine(dataDir, "save.json")));
		Run(FullSwing, "wait 1");
		Assert.Equal(0, Find<EnemyScript>("enemy").hit);
	}

	[Fact]
	public void Swing_ThatReachesTheEnemy_ScoresCountsAndSpeaks() {
		ToMain();
		// This short drag has no pull-back and leaves the enemy unhit; only the full swing below
		// lands.
		Run("drag 600 300 640 340 670 370", "wait 1");
		Assert.Equal(0, Find<EnemyScript>("enemy").hit);
		// Starting at 999999 and still at 999999 after the hit shows the count does not go past
		// that value.
		Save.data.tsukkomiCount = 999999;
		Run(FullSwing);
		Assert.Equal(1, Find<EnemyScript>("enemy").hit);
		Assert.InRange(Save.nowscore, 1000000, 99999999);
		Assert.Equal(999999, Save.data.tsukkomiCount);
		Assert.Contains(Text("serihu"), Find<EnemyScript>("enemy").filterSerihu);
		Assert.Null(GameObject.Find("HelpButton") ?? GameObject.Find("MenuButton") ?? GameObject.Find("TutorialCanvas"));
	}

	[Fact]
	public void Score_RewardsPullBackAndAngle_AndNeverFallsBelow200() {
		// Restarts the program before each swing, so each score comes from a fresh Main scene.
		int Score(string swing) {
			Program.Start(1);
			ToMain();
			Run(swing);
			return Save.nowscore;
		}
		int full = Score(FullSwing);
		// No pull-back: a quarter of the accuracy and a lower random range.
		Assert.InRange(Score("drag 600 300 640 340 680 380 722 422"), 1, full / 100);
		// Ten degrees off 45 loses the bonus as well as accuracy.
		Assert.InRange(Score("drag 600 300 570 270 540 240 510 210 478 178 478 178 520 237 560 294 600 351 640 408 680 465 722 522"), 1, full / 20);
		// A slow, steep swing.
		string hold = string.Concat(Enumerable.Repeat(" 636 700", 600));
		Assert.Equal(200, Score("drag 600 700" + hold + " 680 300 722 50"));
	}

	[Fact]
	public void FlyOff_DarkThenScrollingSkyAndFire_SkipGoesToResult() {
		ToMain();
		Run(FullSwing, "wait 2");
		string log = output.ToString();
		// IndexOf gives -1 for a missing line, so this fails unless the blown_away sound is logged
		// and comes before the banner is hidden.
		Assert.InRange(log.IndexOf("sound blown_away"), 0, log.IndexOf("ad banner hidden"));
		Run("wait 0.6");
		Assert.NotEqual(0, Find<Renderer>("sky").sharedMaterial.textureOffset.y);
		Assert.NotNull(GameObject.Find("fire(Clone)"));
		Assert.Null(GameObject.Find("player"));
		Run("click skip", "wait 1");
		Assert.NotNull(GameObject.Find("ResultManager"));
	}

	[Fact]
	public void Result_CountsUpLandsCheersAndRetries() {
		Round();
		int score = Save.nowscore;
		// On the first play the best equals this round's score, so NewRecord shows and the
		// previous best reads 0.
		Assert.Equal(score, Save.data.score);
		Assert.True(GameObject.Find("NewRecord").activeSelf);
		Assert.Equal(Km(score.ToString("N0")), Text("distance"));
		Assert.Equal(Km("0"), Text("previous_best"));
		string log = output.ToString();
		Assert.Contains("sound landing", log);
		Assert.Contains("+ whip(Clone)", log);
		Assert.Contains("sound cheer4", log);
		Assert.Equal("result_BG_meteorite", Sprite("enemy_result(Clone)"));
		Run("click retry", "wait 1");
		Assert.NotNull(GameObject.Find("GameManager"));
	}

	[Fact]
	public void Result_SkipEndsTheCountAndPauseStopsIt() {
		// After 0.3 seconds the count is paused. Three more seconds pass with no landing sound and
		// the skip button still there.
		ResultOf(0, "wait 0.3", "pause", "wait 3");
		Assert.NotNull(GameObject.Find("SkipButton"));
		Assert.DoesNotContain("sound landing", output.ToString());
		Run("resume", "click skip", "wait 0.3");
		Assert.Contains("sound landing", output.ToString());
		// With a score of 0 the skipped count ends at 0 Km.
		Assert.Equal(Km("0"), Text("distance"));
	}

	/// <summary>
	/// 999 and 1000 sit on either side of the boundary between the ground and the beach.
	/// </summary>
	[Theory]
	[InlineData(999, "result_BG_ground", null)]
	[InlineData(1000, "result_BG_sandy_beach", null)]
	[InlineData(150000, "result_BG_deep_sea", "particles bubble_eff on")]
	[InlineData(2500000, "result_BG_meteorite", "meteorite_effect")]
	public void Result_BackgroundByDistance_WithItsEffect(int score, string background, string effect) {
		ResultOf(score);
		Assert.Equal(background, Sprite("BG"));
		// The meteorite effect is checked as an object in the scene. Every other effect is checked
		// by its line in the log.
		if (effect == "meteorite_effect") Assert.NotNull(GameObject.Find(effect));
		else if (effect != null) Assert.Contains(effect, output.ToString());
	}

	[Fact]
	public void RankUp_ByCountAndScore_ShowsStarAndNewHarisen_HoldsInputUntilShown() {
		Restart(new SaveData { rank = 1, tsukkomiCount = 100, setUp = true });
		// Rank 1 with 100 hits and a 5,000,000 score moves to rank 5. After 1.5 seconds the rank
		// is saved but the star is not yet shown.
		ResultOf(5000000, "wait 1.5");
		Assert.Equal(5, Save.data.rank);
		Assert.Null(GameObject.Find("star(Clone)"));
		// A retry click while the rank-up is showing is refused, and the log says so.
		Run("click retry");
		Assert.Contains("no retry button", output.ToString());
		Run("wait 1.5");
		Assert.NotNull(GameObject.Find("star(Clone)"));
		Assert.Equal("harisen_5", Sprite("ButtonCanvas/harisen"));
		// The same save with a 999 score leaves the rank at 1.
		Restart(new SaveData { rank = 1, tsukkomiCount = 100, setUp = true });
		ResultOf(999);
		Assert.Equal(1, Save.data.rank);
	}

	[Fact]
	public void Harisen_OfTheRank_OnMainAndResult() {
		Restart(new SaveData { rank = 3, setUp = true });
		Run("click start", "wait 2");
		Assert.Equal("harisen_3", Sprite("player/harisen"));
		Assert.Equal("harisen_3", Find<Image>("UIHarisen").sprite.name);
		ResultOf(999);
		Assert.Equal("harisen_3", Sprite("ButtonCanvas/harisen"));
	}

	[Fact]
	public void Ads_BannerHiddenForTheFlyOff_FullScreenOnEveryFifthResult() {
		// With the count starting at 3, the second Result here is the fifth. Only that one shows
		// the full-screen ad, and the count then goes back to 0.
		SystemManager.adcount = 3;
		Round();
		string log = output.ToString();
		// The last word of each banner line, in log order: shown, hidden for the fly-off, then
		// shown again.
		Assert.Equal(new[] { "shown", "hidden", "shown" }, log.Split('\n').Where(l => l.Contains("ad banner")).Select(l => l.Split(' ').Last()));
		Assert.DoesNotContain("ad interstitial shown", log);
		Run("click retry", "wait 1");
		ResultOf(999);
		Assert.Contains("ad interstitial shown", output.ToString());
		Assert.Equal(0, SystemManager.adcount);
	}

	[Fact]
	public void Pause_HoldsTheSwingPoseAtItsFirstFrame() {
		ToMain();
		Run("pause", "drag 600 300 640 340 670 370");
		// While paused, the swing pose stays at normalized time 0.
		Assert.Equal(0, Find<Animator>("player").GetCurrentAnimatorStateInfo(0).normalizedTime);
		Run("resume", "drag 600 300 640 340 670 370");
		Assert.NotEqual(0, Find<Animator>("player").GetCurrentAnimatorStateInfo(0).normalizedTime);
	}

	[Fact]
	public void Belt_ItemsWrapOrGo_CakeRidesAlong_ParticleToggles() {
		ResultOf(250000);
		Run("wait 1");
		// After one second the wrapping item has crossed to negative x, while the cake is still
		// right of 2.5.
		Assert.True(GameObject.Find("belt_item_wrap").transform.position.x < 0);
		Assert.True(GameObject.Find("cake").transform.position.x > 2.5f);
		foreach (string item in new[] { "belt_item_wrap", "belt_item" }) {
			Transform cake = GameObject.Find("cake").transform, under = GameObject.Find(item).transform;
			// Puts the cake half a unit right of the item. After 0.5 seconds it must still be 0.4
			// to 0.6 ahead, so it moved with the belt.
			cake.position = new Vector3(under.position.x + 0.5f, cake.position.y, 0);
			Run("wait 0.5");
			Assert.InRange(cake.position.x - under.position.x, 0.4f, 0.6f);
		}
		Run("wait 6");
		// Six seconds later the plain item and the cake are gone rather than wrapped.
		Assert.Null(GameObject.Find("belt_item") ?? GameObject.Find("cake"));
		ResultOf(150000);
		// Setting play by hand leads, 0.1 seconds later, to the bubble particles being switched
		// off.
		Find<ParticleScript>("bubble_eff").play = true;
		Run("wait 0.1");
		Assert.Contains("particles bubble_eff off", output.ToString());
	}

	[Fact]
	public void SaveData_KeptFromOneStartToTheNext() {
		Round();
		int first = Save.data.score;
		// Restarts without clearing the data folder, so the first start's save is read again.
		Program.Start(2);
		Run("click start", "wait 2");
		// The tutorial stays hidden on the second start, and the count of 1 comes from the first
		// round's hit.
		Assert.Equal(0, Alpha("TutorialCanvas"));
		Assert.Equal(1, Save.data.tsukkomiCount);
		// A swing with no pull-back, so the previous best shown on Result is the first round's
		// score.
		Run("drag 600 300 640 340 680 380 722 422", "wait 3", "click skip", "wait 5");
		Assert.Equal(Km(first.ToString("N0")), Text("previous_best"));
	}
}
