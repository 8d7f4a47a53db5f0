/*
 * Runs the game's components on Engine's frame loop and checks what they leave behind: positions,
 * flags, textures, saved ints, the loaded scene and the console output. xUnit builds a new
 * instance for each test, so the constructor's Engine.Start clears the objects, coroutines,
 * contacts and pending load left by the test before. PlayerPrefs is static and Engine.Start does
 * not touch it, so a saved int can carry into the next test. The helpers build square boxes
 * through Program.Make, press and drag the mouse through Program.Mouse, which runs one frame per
 * call, and set touches for one frame.
 */
using System.IO;
using UnityEngine;
using Xunit;

// One test for each job of shared/JOBS.md, then the rules that the jobs rest on. Each test starts an
// empty scene of its own on the stand-in's frame loop, or the example's scenes where a job loads one.
public class JobTests {
	/// <summary>
	/// Console output goes here from the constructor on; Assert.Empty on it means nothing at all
	/// was printed, so tests that use it start no scenes, since a scene load prints a line.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public JobTests() {
		System.Console.SetOut(output);
		// With no scenes nothing is loaded, and Application.loadedLevel keeps whatever value the
		// previous test left.
		Engine.Start();
	}

	/// <summary>
	/// Two default boxes of side 20 overlap only when their centres are less than 20 apart on both
	/// x and y: the span is 20 + 20 and Within compares against half of it. For example, (0,10)
	/// touches (0,0), but (0,10) and (0,-10) do not touch.
	/// </summary>
	static GameObject Make(string name, float x, float y, float size = 20) => Program.Make(name, x, y, size, size);
	static T Add<T>(string name, float x, float y, float size = 20) where T : Component, new() => Make(name, x, y, size).AddComponent<T>();

	/// <summary>
	/// Each frame adds 1/60 s to Time.time, so 60 frames make one second.
	/// </summary>
	static void Frames(int count) {
		for (int i = 0; i < count; i++) Engine.Frame();
	}

	/// <summary>
	/// Takes four frames at y 300, mid-screen: press at from, move to the midpoint, move to to,
	/// then release. Drag(400, 150) is a 250 pixel stroke to the left.
	/// </summary>
	static void Drag(float from, float to) {
		Program.Mouse(from, 300, true, false);
		Program.Mouse((from + to) / 2, 300, false, false);
		Program.Mouse(to, 300, false, false);
		Program.Mouse(to, 300, false, true);
	}

	/// <summary>
	/// Engine.Frame empties Input.touches at its end, so the fingers count for this one frame.
	/// </summary>
	static void Touch(params Touch[] fingers) {
		Input.touches = fingers;
		Engine.Frame();
	}

	static Touch Finger(float x, float y, float dx, float dy) =>
		new Touch { position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy) };

	[Fact]
	public void SplashCrossFadesToSpinPlaysTheIntroAtFrame50AndLoadsIndex1AtFrame270() {
		// The splash scene loads at frame 0, so Frames(49) ends at frame 49, the next frame is 50,
		// and after 219 more frames the frame that switches to level 1 is 270.
		Engine.Start(Program.Scenes);
		GameObject splash = GameObject.Find("splash");
		Frames(49);
		Assert.True(splash.transform.animation.IsPlaying("Spin"));
		Assert.DoesNotContain("intro", output.ToString());
		Engine.Frame();
		Assert.Contains("sound intro plays", output.ToString());
		Frames(219);
		Assert.Equal(0, Application.loadedLevel);
		Engine.Frame();
		Assert.Equal(1, Application.loadedLevel);
		// Splitting on the line gives one more piece than it has matches, so 2 means the intro
		// played exactly once.
		Assert.Equal(2, output.ToString().Split("sound intro plays").Length);
	}

	[Fact]
	public void TitleClickSavesProgressZeroAndLoadsTutorialHub() {
		Engine.Start(Program.Scenes);
		// The load only takes effect at the end of the first of the three frames, which then start
		// the title.
		Application.LoadLevel(1);
		PlayerPrefs.SetInt("Currentlevel", 3);
		Frames(3);
		Assert.Equal("title", Application.loadedLevelName);
		// That single frame both saves and loads, because the load waits for the end of the frame.
		Program.Mouse(400, 300, true, false);
		Assert.Equal(0, PlayerPrefs.GetInt("Currentlevel"));
		Assert.Equal("TutorialHub", Application.loadedLevelName);
	}

	/// <summary>
	/// Progress 1 gives -220, which carries entry 2 of Program.Hub, at x 220 on the map, to x 0
	/// under the hero. Progress 5 leaves the map at its starting 33.
	/// </summary>
	[Theory]
	[InlineData(0, 0)]
	[InlineData(1, -220)]
	[InlineData(2, -450)]
	[InlineData(3, -620)]
	[InlineData(4, -775)]
	[InlineData(5, 33)]
	public void MapStartsAtTheXOfSavedProgress(int progress, float x) {
		PlayerPrefs.SetInt("Currentlevel", progress);
		scrollMovement map = Add<scrollMovement>("map", 33, 0);
		map.overworld = true;
		Engine.Frame();
		Assert.Equal(x, map.transform.position.x);
	}

	[Fact]
	public void LevelEntryLoadsTheSceneOfItsNumberOnlyWhenThePlayerTouchesIt() {
		// Scenes with a null create build nothing, so loading "1" just empties the object list.
		Engine.Start(("hub", null), ("1", null));
		Add<loadLevelColision>("entry", 0, 0);
		// The rock overlaps the entry, 10 apart. The player at -10 touches the entry but not the
		// rock, which is 20 away.
		Make("rock", 0, 10);
		Engine.Frame();
		Assert.Equal("hub", Application.loadedLevelName);
		Make("player", 0, -10);
		Engine.Frame();
		Assert.Equal("1", Application.loadedLevelName);
	}

	[Fact]
	public void DragMovesTheLevelWithWhatRidesOnItButNotWhileStoppedOrDead() {
		// The level sits at y 500, away from every other box. The pad, as its child, keeps an
		// offset of 100, so the level moving to -100 brings the pad to 0, right under the player
		// added next.
		scrollMovement level = Add<scrollMovement>("level", 0, 500);
		GameObject pad = Make("pad", 100, 0);
		pad.transform.parent = level.transform;
		pad.AddComponent<jumpColision>();
		Drag(400, 150);
		Assert.Equal(-100, level.transform.position.x);
		Assert.Equal(0, pad.transform.position.x);
		Add<spriteAnimate>("player", 0, 10);
		Engine.Frame();
		Drag(400, 150);
		Assert.Equal(-100, level.transform.position.x);
		Frames(60);
		Drag(150, 400);
		Assert.Equal(0, level.transform.position.x);
		// This goes through Engine.Call directly, the same way a game script's SendMessage would.
		level.gameObject.SendMessage("Die");
		Drag(400, 150);
		Assert.Equal(0, level.transform.position.x);
	}

	[Fact]
	public void HeroFallsThenJumpsAfterATenthOfASecondAndTurnsDownAtMaxScreen() {
		spriteAnimate hero = Add<spriteAnimate>("player", 0, 0);
		hero.maxScreen = 10;
		hero.jumpUp = new AudioClip { name = "jumpUp" };
		Engine.Frame();
		Assert.Equal(-3.5f, hero.transform.position.y);
		// The jump arrives after frame 1. A tenth of a second is six frames, so frames 2 to 6
		// still fall and the assertion after frame 7 expects the rise.
		hero.gameObject.SendMessage("Jump");
		Frames(5);
		Assert.True(hero.Down);
		Engine.Frame();
		Assert.False(hero.Down);
		Assert.Contains("sound jumpUp plays", output.ToString());
		Frames(10);
		Assert.Equal(10.5f, hero.transform.position.y);
		Assert.True(hero.Down);
	}

	[Fact]
	public void JumpWhileRisingMakesTheHeroFall() {
		spriteAnimate hero = Add<spriteAnimate>("player", 0, 0);
		hero.maxScreen = 1000;
		hero.Down = false;
		hero.gameObject.SendMessage("Jump");
		Frames(6);
		Assert.True(hero.Down);
	}

	[Fact]
	public void EndLevelMakesTheHeroRisePastMaxScreenForGood() {
		spriteAnimate hero = Add<spriteAnimate>("player", 0, 0);
		hero.gameObject.SendMessage("EndLevel");
		Frames(10);
		Assert.False(hero.Down);
		Assert.Equal(35, hero.transform.position.y);
	}

	[Fact]
	public void FallCounterResetsAt55UnlessTheHeroIsDeadBelowMinScreen() {
		spriteAnimate alive = Add<spriteAnimate>("player", 0, 0);
		alive.minScreen = -1000;
		spriteAnimate fallen = Add<spriteAnimate>("player", 100, 0);
		// The two heroes are 100 apart, so they never touch. After 56 frames the live one's
		// counter has reset at 55 and counted once more, while the fallen one has counted all 56.
		Frames(56);
		Assert.False(alive.dead);
		Assert.Equal(1, alive.fallCounter);
		Assert.True(fallen.dead);
		Assert.Equal(56, fallen.fallCounter);
	}

	[Fact]
	public void JumpPadSendsJumpToThePlayerAndStopToTheLevel() {
		scrollMovement level = Add<scrollMovement>("level", 0, 500);
		Add<jumpColision>("pad", 0, 0);
		// The hero starts 20 above the pad, just out of contact. The first frame's fall of 3.5
		// leaves 16.5 between them, so contact comes in frame 1 and the rise is expected by frame
		// 7.
		spriteAnimate hero = Add<spriteAnimate>("player", 0, 20);
		Frames(7);
		Assert.True(level.stopped);
		Assert.False(hero.Down);
	}

	[Fact]
	public void SpringEndsTheLevelAndOpensTheEndMenuOneSecondLater() {
		spriteAnimate hero = Add<spriteAnimate>("player", 0, 10);
		Gui gui = Add<Gui>("GuiEmpty", 500, 500);
		Add<spring>("spring", 0, -5);
		// The hero at 10 and the spring at -5 are 15 apart, so they meet in frame 1. Frame 61 is
		// the first frame one full second after that contact.
		Engine.Frame();
		Assert.True(hero.End);
		Frames(59);
		Assert.False(gui.EndLevel);
		Engine.Frame();
		Assert.True(gui.EndLevel);
	}

	[Fact]
	public void BloodPickupCountsOnceAndTheEndMenuShowsTheCount() {
		Gui gui = Add<Gui>("GuiEmpty", 500, 500);
		Add<bloodglass>("blood", 0, 0);
		Make("player", 0, 5);
		Engine.Frame();
		Assert.Equal(1, gui.Blood);
		// Object.Destroy removes the object at the end of the frame, so by now Find no longer
		// returns it.
		Assert.Null(GameObject.Find("blood"));
		gui.gameObject.SendMessage("Menu");
		Frames(61);
		// GUI.drawn holds only the controls drawn in the latest frame's OnGUI.
		Assert.Contains(GUI.drawn, control => control.kind == "Label" && control.content == "1");
	}

	[Fact]
	public void SpikesKillThePlayerAndHitTheBoss() {
		// The level and the Gui sit 1000 apart and far from the hazards, so they touch nothing;
		// their flags can only change through the hazards' reactions.
		scrollMovement level = Add<scrollMovement>("level", 500, 500);
		Gui gui = Add<Gui>("GuiEmpty", -500, 500);
		Add<SpikeHazard>("spikes", 0, 0);
		Make("player", 0, 5);
		Add<SpikeHazard>("spikes", 100, 0);
		boss1 boss = Add<boss1>("boss1", 100, 0);
		Engine.Frame();
		Assert.True(level.dead);
		Assert.True(gui.RetryMenu);
		Assert.True(boss.stuned);
	}

	[Fact]
	public void MosquitoOpensTheRetryMenu() {
		Gui gui = Add<Gui>("GuiEmpty", 500, 500);
		Add<Moskitoanim>("mosquito", 0, 0);
		Make("player", 0, 5);
		Engine.Frame();
		Assert.True(gui.RetryMenu);
	}

	[Fact]
	public void LavaPrintsThatItKilledThePlayer() {
		Add<lava>("lava", 0, 0);
		Make("player", 0, 5);
		Engine.Frame();
		Assert.Contains("LAVA KILLED U", output.ToString());
	}

	[Fact]
	public void HazardsAndEntriesIgnoreAnythingButThePlayer() {
		scrollMovement level = Add<scrollMovement>("level", 500, 500);
		Gui gui = Add<Gui>("GuiEmpty", -500, 500);
		Add<SpikeHazard>("spikes", 0, 0);
		Add<Moskitoanim>("mosquito", 100, 0);
		Add<lava>("lava", 200, 0);
		Add<bloodglass>("blood", 300, 0);
		Add<spring>("spring", 400, 0);
		Add<jumpColision>("pad", 600, 0);
		Add<loadLevelColision>("entry", 700, 0);
		Add<boss1>("boss1", 800, 0);
		// A rock 5 above each box touches it in frame 1. The 61 frames also cover the spring's
		// one-second delay, and the empty output means no sound and no SendMessage error.
		for (int x = 0; x <= 800; x += 100) Make("rock", x, 5);
		Frames(61);
		Assert.False(level.dead || level.stopped || gui.RetryMenu || gui.EndLevel);
		Assert.NotNull(GameObject.Find("blood"));
		Assert.Empty(output.ToString());
	}

	[Fact]
	public void BossPatrolsBetweenMinus120And120FacingItsWay() {
		boss1 boss = Add<boss1>("boss1", 118, 0);
		Frames(3);
		Assert.Equal(119, boss.transform.position.x);
		// Overlap uses the absolute scale, so flipping the boss with a negative x scale does not
		// change its box.
		Assert.Equal(-1, boss.transform.localScale.x);
		Frames(240);
		Assert.Equal(-119, boss.transform.position.x);
		Assert.Equal(1, boss.transform.localScale.x);
	}

	[Theory]
	[InlineData(false, -1)]
	[InlineData(true, 1)]
	public void HitStunsTheBossFiveSecondsThenItTurnsRound(bool left, float x) {
		boss1 boss = Add<boss1>("boss1", 0, 0);
		boss.left = left;
		boss.Hit = new Texture { name = "Hit" };
		boss.Hat = new Texture { name = "Hat" };
		// The hit arrives before frame 1, so five seconds end at frame 300. After frame 301 the
		// boss has taken one step of 1 unit.
		boss.gameObject.SendMessage("hit");
		Frames(299);
		Assert.Equal(0, boss.transform.position.x);
		Assert.Same(boss.Hit, boss.renderer.material.mainTexture);
		Frames(2);
		Assert.False(boss.stuned);
		Assert.Same(boss.Hat, boss.renderer.material.mainTexture);
		Assert.Equal(x, boss.transform.position.x);
	}

	[Fact]
	public void BossNotStunnedKillsThePlayer() {
		scrollMovement level = Add<scrollMovement>("level", 500, 500);
		Gui gui = Add<Gui>("GuiEmpty", -500, 500);
		boss1 boss = Add<boss1>("boss1", 0, 0);
		Make("player", 0, 5);
		Engine.Frame();
		Assert.True(gui.RetryMenu);
		Assert.True(level.dead);
		Assert.Equal(3, boss.health);
	}

	[Fact]
	public void StunnedBossLosesHealthOnEachTouchAndDiesAtZero() {
		scrollMovement level = Add<scrollMovement>("level", 500, 500);
		Gui gui = Add<Gui>("GuiEmpty", -500, 500);
		boss1 boss = Add<boss1>("boss1", 0, 0);
		boss.Hit = new Texture { name = "Hit" };
		boss.Squish1 = new Texture { name = "Squish1" };
		spriteAnimate hero = Add<spriteAnimate>("player", 0, 100);
		hero.jumpSpeed = 0;
		boss.gameObject.SendMessage("hit");
		for (int touch = 1; touch <= 3; touch++) {
			// Each touch is a new contact: the hero is placed on the boss for one frame, then
			// moved 100 away. Collide sends OnCollisionEnter only for pairs that were not already
			// touching in the previous frame.
			hero.transform.position = new Vector3(0, 5, 0);
			Engine.Frame();
			Assert.Same(boss.Squish1, boss.renderer.material.mainTexture);
			Assert.Equal(touch == 3, boss.dead);
			hero.transform.position = new Vector3(0, 100, 0);
			Frames(60);
			if (touch < 3) Assert.Same(boss.Hit, boss.renderer.material.mainTexture);
		}
		Engine.Frame();
		Assert.Equal(0, boss.health);
		Assert.Same(boss.Squish1, boss.renderer.material.mainTexture);
		Assert.True(hero.End);
		Assert.True(level.dead);
		Assert.True(gui.EndLevel);
		Assert.False(gui.RetryMenu);
	}

	// The menus' buttons, clicked at their place on the screen (origin bottom left), in level "1".
	[Theory]
	[InlineData(null, 26, 574, 3)]
	[InlineData("Menu", 400, 354, 1)]
	[InlineData("Menu", 400, 314, 3)]
	[InlineData("Menu", 400, 274, 2)]
	[InlineData("retryMenu", 400, 314, 1)]
	[InlineData("retryMenu", 400, 274, 3)]
	public void LevelGuiButtonsLoadTheirLevel(string menu, float x, float y, int level) {
		// Index 3 is scene "1". GUI.Button measures y from the top as 600 minus the mouse y, so
		// (26, 574) presses GUI point (26, 26).
		Engine.Start(Program.Scenes);
		Application.LoadLevel("1");
		Engine.Frame();
		GameObject gui = GameObject.Find("GuiEmpty");
		if (menu != null) gui.SendMessage(menu);
		Frames(61);
		Assert.Equal(1, PlayerPrefs.GetInt("Currentlevel"));
		Program.Mouse(x, y, true, false);
		Assert.Equal(level, Application.loadedLevel);
		// A new GuiEmpty shows that the scene was rebuilt, even when the index stays 3.
		Assert.NotSame(gui, GameObject.Find("GuiEmpty"));
	}

	[Theory]
	[InlineData("Menu")]
	[InlineData("retryMenu")]
	public void RestartButtonIsHiddenWhileAMenuIsOpen(string menu) {
		// Any load would rebuild the empty "level" scene and lose this Gui, so finding the same
		// object proves no button fired.
		Engine.Start(("level", null));
		Gui gui = Add<Gui>("GuiEmpty", 500, 500);
		gui.gameObject.SendMessage(menu);
		Frames(61);
		Program.Mouse(26, 574, true, false);
		Assert.Same(gui.gameObject, GameObject.Find("GuiEmpty"));
	}

	[Fact]
	public void BallCollectsScoreThatEmptyUIShowsAndScoreKeeperReadsProgress() {
		Add<Gui>("GuiEmpty", 500, 500).CurrentLevel = 2;
		Engine.Frame();
		GameObject ui = Make("EmptyUI", -500, 500);
		ScoreKeeper keeper = ui.AddComponent<ScoreKeeper>();
		keeper.targetGuiScore = ui.AddComponent<GUIText>();
		Add<Collect>("collectible", 0, 0);
		// The rock and the ball both overlap the collectible, and the score reads 1.
		Make("rock", 0, -5);
		Make("BallColider", 0, 5);
		Frames(2);
		Assert.Equal(2, keeper.currentLevel);
		Assert.Equal("1", keeper.targetGuiScore.text);
		Assert.Null(GameObject.Find("collectible"));
		keeper.TakeHit();
		Assert.Equal(2, keeper.Health);
	}

	[Theory]
	[InlineData(3, "Well done Fullmarkes")]
	[InlineData(2, "Almost")]
	[InlineData(1, "Try Again")]
	[InlineData(0, "Better Luck Next Time")]
	public void GoalPrintsTheVerdictForTheScore(int score, string verdict) {
		GameObject ui = Make("EmptyUI", 0, 0);
		ScoreKeeper keeper = ui.AddComponent<ScoreKeeper>();
		keeper.targetGuiScore = ui.AddComponent<GUIText>();
		keeper.ScoreGot = score;
		Engine.Frame();
		// Nothing is printed before Goal; the verdict may appear during the frame that follows the
		// call.
		Assert.Empty(output.ToString());
		keeper.Goal();
		Engine.Frame();
		Assert.Equal(verdict, output.ToString().Trim());
	}

	[Fact]
	public void OneFingerOverAColliderPansTheTargetWithinItsLimits() {
		GameObject ball = Make("BallColider", 2, 1);
		moveTouchfromnet pan = Add<moveTouchfromnet>("table", 0, 0, 400);
		pan.targetItem = ball;
		pan.horizontalLimit = 10;
		// Screen point (500, 300) casts from world (100, 0), inside the table's 400-wide box. The
		// second, larger delta pushes x past horizontalLimit, so it stops at 10.
		Touch(Finger(500, 300, 600, -120));
		Assert.Equal(7, ball.transform.position.x, 3);
		Assert.Equal(0, ball.transform.position.y, 3);
		Touch(Finger(500, 300, 1200, -600));
		Assert.Equal(10, ball.transform.position.x);
		Assert.Equal(-2.5f, ball.transform.position.y);
	}

	[Fact]
	public void PanIgnoresTwoFingersMissedTouchesAndMaskedOrFarColliders() {
		GameObject ball = Make("BallColider", 0, 0);
		moveTouchfromnet pan = Add<moveTouchfromnet>("table", 0, 0, 400);
		pan.targetItem = ball;
		// Touches in order: two fingers; a point at world (-395, -295), off the table; two layers
		// the test expects to be outside the mask; and a table whose front face at z 59.5 is 69.5
		// from the ray's start at -10.
		Touch(Finger(500, 300, 600, 0), Finger(500, 300, 600, 0));
		Touch(Finger(5, 5, 600, 0));
		pan.gameObject.layer = 8;
		Touch(Finger(500, 300, 600, 0));
		pan.gameObject.layer = 2;
		Touch(Finger(500, 300, 600, 0));
		pan.gameObject.layer = 0;
		pan.transform.position = new Vector3(0, 0, 60);
		Touch(Finger(500, 300, 600, 0));
		Assert.Equal(0, ball.transform.position.x);
	}

	[Fact]
	public void SpriteSheetsStepOneTileEveryTenthOfASecondAndWrap() {
		// The boxes are 100 apart, so none of them touch. 150 frames are 2.5 s, or 25 tenths of a
		// second.
		MonoBehaviour[] sheets = {
			Add<Moskitoanim>("mosquito", 0, 0), Add<lava>("lava", 100, 0), Add<spring>("spring", 200, 0),
			Add<bloodglass>("blood", 300, 0), Add<boss1>("boss1", 400, 0), Add<spriteAnimate>("hero", 500, 0),
			Add<arrowAnimations>("arrow", 600, 0)
		};
		arrowAnimations arrow = (arrowAnimations)sheets[6];
		arrow.uvAnimationTileX = 7;
		arrow.uvAnimationTileY = 2;
		Frames(150);
		foreach (MonoBehaviour sheet in sheets) {
			bool grid = sheet == arrow;
			Vector2 scale = sheet.renderer.material.GetTextureScale("_MainTex");
			Vector2 offset = sheet.renderer.material.GetTextureOffset("_MainTex");
			// The expected offsets fit 25 steps: 25 mod 24 is 1, giving 1/24 for a 24-tile strip,
			// and 25 mod 7 is 4, giving 4/7 on the 7-by-2 grid.
			Assert.Equal(grid ? 1 / 7f : 1 / 24f, scale.x, 5);
			Assert.Equal(grid ? 0.5f : 1, scale.y, 5);
			Assert.Equal(grid ? 4 / 7f : 1 / 24f, offset.x, 5);
			Assert.Equal(0, offset.y, 5);
		}
	}
}
