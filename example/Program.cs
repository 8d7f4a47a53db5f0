// The start: it does the engine host's part on the UnityEngine stand-in (stubs/UnityEngine) and no
// more. It lists the scenes in build order, creates their objects with the game's components and the
// Inspector values that they need (art and sound as named blank placeholders), turns standard input
// into mouse and touch input and runs the frames.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {
	public static readonly (string name, Action create)[] Scenes = {
		("splash", Splash), ("title", Title), ("TutorialHub", Hub), ("1", Level), ("2", Boss), ("3", BallGame)
	};

	public static GameObject Make(string name, float x, float y, float width, float height, Transform parent = null) {
		GameObject made = new GameObject(name);
		made.transform.position = new Vector3(x, y, 0);
		made.transform.localScale = new Vector3(width, height, 1);
		made.transform.parent = parent;
		return made;
	}

	static Texture Art(string name) => new Texture { name = name };

	static void Splash() {
		Make("splash", 0, 0, 800, 600).AddComponent<pelmevanScreen>().introSound = new AudioClip { name = "intro" };
	}

	static void Title() {
		GameObject title = Make("title", 0, 0, 800, 600);
		title.AddComponent<TouchScreenContinue>();
		title.AddComponent<MainMenu>();
	}

	// The bouncing hero stays at x 0; the level or the map is dragged under it.
	static void Player() {
		spriteAnimate hero = Make("player", 0, 100, 20, 20).AddComponent<spriteAnimate>();
		hero.maxScreen = 100;
		hero.minScreen = -300;
		hero.jumpUp = new AudioClip { name = "jumpUp" };
	}

	static void LevelGui(int currentLevel) {
		Gui gui = Make("GuiEmpty", 0, 0, 0, 0).AddComponent<Gui>();
		gui.CurrentLevel = currentLevel;
		gui.RTexture = Art("restart");
		gui.btnMenue = Art("Menu");
		gui.btnReplay = Art("Replay");
		gui.btnContinue = Art("Continue");
		gui.bloodX = Art("blood");
		gui.bgMenu = Art("menu background");
	}

	// The map's x for the saved progress puts the entry of the next level under the hero.
	static void Hub() {
		GameObject map = Make("map", 0, 0, 0, 0);
		map.AddComponent<scrollMovement>().overworld = true;
		map.AddComponent<Overworld>();
		int[] entryX = { 0, 220, 450 };
		for (int i = 0; i < entryX.Length; i++)
			Make("entry " + (i + 1), entryX[i], -100, 60, 40, map.transform).AddComponent<loadLevelColision>().loadLevel = i + 1;
		Player();
	}

	// Slots 100 apart on the level; pads keep the hero bouncing, the pickups and hazards sit in its path.
	static void Level() {
		Transform level = Make("level", 0, 0, 0, 0).AddComponent<scrollMovement>().transform;
		foreach (int x in new[] { 0, 100, 200, 300, 400 }) Make("pad", x, -100, 60, 40, level).AddComponent<jumpColision>();
		Make("blood", 100, 0, 16, 16, level).AddComponent<bloodglass>();
		Make("blood", 300, 0, 16, 16, level).AddComponent<bloodglass>();
		Make("arrow", 300, 50, 16, 16, level).AddComponent<arrowAnimations>();
		Make("lava", 200, 0, 40, 16, level).AddComponent<lava>();
		Make("mosquito", 400, 0, 16, 16, level).AddComponent<Moskitoanim>();
		Make("spikes", 500, -100, 60, 40, level).AddComponent<SpikeHazard>();
		Make("spring", 600, -100, 60, 40, level).AddComponent<spring>();
		Player();
		LevelGui(1);
	}

	// The boss walks on the level between two low spikes; the hero bounces on a pad at the boss's height.
	static void Boss() {
		Transform level = Make("level", 0, 0, 0, 0).AddComponent<scrollMovement>().transform;
		Make("spikes", -100, -120, 20, 12, level).AddComponent<SpikeHazard>();
		Make("spikes", 100, -120, 20, 12, level).AddComponent<SpikeHazard>();
		boss1 boss = Make("boss1", 0, -100, 30, 30, level).AddComponent<boss1>();
		boss.Hat = Art("Hat");
		boss.Hit = Art("Hit");
		boss.Squish1 = Art("Squish1");
		Make("pad", 0, -100, 60, 40).AddComponent<jumpColision>();
		Player();
		LevelGui(2);
	}

	static void BallGame() {
		GameObject ui = Make("EmptyUI", 0, 0, 0, 0);
		ScoreKeeper keeper = ui.AddComponent<ScoreKeeper>();
		keeper.targetGuiScore = ui.AddComponent<GUIText>();
		GameObject ball = Make("BallColider", 0, 0, 20, 20);
		moveTouchfromnet touch = Make("table", 0, 0, 400, 300).AddComponent<moveTouchfromnet>();
		touch.transform.position = new Vector3(0, 0, 10);
		touch.targetItem = ball;
		touch.horizontalLimit = 150;
		touch.verticalLimit = 100;
		Make("collectible", 60, 0, 10, 10).AddComponent<Collect>();
		Make("collectible", -60, 0, 10, 10).AddComponent<Collect>();
		Make("collectible", 0, 60, 10, 10).AddComponent<Collect>();
	}

	static string Show(float value) => value.ToString("0.##", CultureInfo.InvariantCulture);

	public static void Mouse(float x, float y, bool down, bool up) {
		Input.mousePosition = new Vector3(x, y, 0);
		Input.mouseDown = down;
		Input.mouseUp = up;
		Engine.Frame();
	}

	static void Main() {
		Engine.Start(Scenes);
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			float[] n = word.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
			switch (word.FirstOrDefault()) {
			case "wait": for (int i = 0; i < n[0]; i++) Engine.Frame(); break;
			case "down": Mouse(n[0], n[1], true, false); break;
			case "move": Mouse(n[0], n[1], false, false); break;
			case "up": Mouse(n[0], n[1], false, true); break;
			case "click": Mouse(n[0], n[1], true, false); Mouse(n[0], n[1], false, true); break;
			case "touch":
				Input.touches = new[] { new Touch { position = new Vector2(n[0], n[1]), deltaPosition = new Vector2(n[2], n[3]) } };
				Engine.Frame();
				break;
			case "show":
				Console.WriteLine("scene " + Application.loadedLevel + " \"" + Application.loadedLevelName + "\" at " + Show(Time.time) + " s");
				foreach (GameObject o in Engine.objects) {
					Material material = o.transform.renderer.material;
					Vector2 offset = material.GetTextureOffset("_MainTex");
					GUIText text = o.GetComponent<GUIText>();
					Console.WriteLine("  " + o.name + " at " + Show(o.transform.position.x) + ", " + Show(o.transform.position.y)
						+ (material.mainTexture != null ? " texture " + material.mainTexture.name : "")
						+ (material.GetTextureScale("_MainTex").x != 0 ? " frame offset " + Show(offset.x) + ", " + Show(offset.y) : "")
						+ (text != null ? " text \"" + text.text + "\"" : ""));
				}
				foreach (var control in GUI.drawn)
					Console.WriteLine("  GUI " + control.kind + " " + control.content + " at " + control.rect.x + ", " + control.rect.y
						+ " size " + control.rect.width + " x " + control.rect.height);
				break;
			case null: break;
			default: Console.WriteLine("unknown command: " + line); break;
			}
		}
	}
}
