/*
 * Builds the Home, Tutorial and MHE scenes for the stub engine. Register maps each name to a
 * builder, and when Application.LoadLevel takes effect, Engine.Step clears every object and runs
 * that builder. A builder creates objects, which join the scene as they are constructed unless
 * they are made as prefabs. It adds components, sets the public fields the game scripts read, and
 * keeps what the host and tests inspect in the static fields.
 */
using System.Reflection;
using UnityEngine;

/// <summary>
/// The three scenes, built as their scene files would be: named objects, tags, layers and the
/// public fields wired, from the real classes. Missing art is a blank placeholder: an empty Sprite,
/// an AudioClip with a length.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Each field holds what the latest build of its scene made; after another scene loads, it
	/// still points at objects no longer in the scene.
	/// </summary>
	public static GameModeSelector selector;
	public static GameObject startButton;
	public static GameObject keyboardHint;
	public static s_PgController pg;
	public static s_LevelGenerator generator;
	public static s_alertEye[] eyes;
	public static s_EndGameHandler endGameHandler;

	/// <summary>
	/// Must run before the first LoadLevel, since Engine.Step looks the name up when the load takes
	/// effect; registering a name again replaces its builder.
	/// </summary>
	public static void Register() {
		Engine.RegisterScene("Home", Home);
		Engine.RegisterScene("Tutorial", Tutorial);
		Engine.RegisterScene("MHE", MHE);
	}

	static void Home() {
		selector = new GameObject("GameModeSelector").AddComponent<GameModeSelector>();
		selector.pgs = new GameObject[4];
		selector.buttons = new GameObject[4];
		// Index i belongs to player i + 1; Program.Show reads the avatar's Animator bool active
		// and the button's activeSelf by this index.
		for (int i = 0; i < 4; i++) {
			selector.pgs[i] = new GameObject("MenuPg" + (i + 1));
			selector.pgs[i].AddComponent<Animator>();
			selector.pgs[i].AddComponent<s_MenuPg>().player = i + 1;
			selector.buttons[i] = new GameObject("JoinButton" + (i + 1));
			selector.buttons[i].AddComponent<SpriteRenderer>().sprite = new Sprite { name = "join" };
		}
		startButton = new GameObject("StartButton");
		startButton.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "start" };
		startButton.AddComponent<s_startButtonChange>().arrowSprite = new Sprite { name = "arrow" };
	}

	static void Tutorial() {
		new GameObject("TimerTutorial").AddComponent<TimerTutorial>();
		keyboardHint = new GameObject("KeyboardHint");
		keyboardHint.AddComponent<SpriteRenderer>();
		keyboardHint.AddComponent<s_keyboardPlayer>();
	}

	static void MHE() {
		GameObject avatar = new GameObject("Pg") { tag = "Player", layer = 8 };
		avatar.AddComponent<SpriteRenderer>().bounds.size = new Vector3(1f, 1f, 0f);
		avatar.AddComponent<BoxCollider2D>();
		// A jump of jumpForce 550 lifts it about 1.3 tiles: over one tile, not two.
		Rigidbody2D body = avatar.AddComponent<Rigidbody2D>();
		// Gravity here is 9.81 × 5 = 49.05 units/s², so each 0.02 s frame takes about 0.98 off the
		// vertical velocity.
		body.gravityScale = 5f;
		avatar.AddComponent<Animator>();
		pg = avatar.AddComponent<s_PgController>();
		pg.onChangeSound = Sound("ChangeSound", 0.3f);
		pg.onJumpSound = Sound("JumpSound", 0.3f);
		pg.onDeadSound = Sound("DeadSound", 1f);
		GameObject inGameScore = new GameObject("InGameScore");
		pg.inGameScoreLabel = inGameScore.AddComponent<TextMesh>();
		pg.uniqueAlarm = new GameObject("UniqueAlarm");
		pg.uniqueAlarm.AddComponent<SpriteRenderer>();
		// As a prefab it never runs itself; its copies, named DeadEye(Clone), fall under gravity
		// scale 1 and, having a body, have their trigger overlaps found.
		pg.deadEye = new GameObject("DeadEye", true);
		pg.deadEye.AddComponent<Animator>();
		pg.deadEye.AddComponent<s_DeadEye>();
		pg.deadEye.AddComponent<BoxCollider2D>().isTrigger = true;
		pg.deadEye.AddComponent<Rigidbody2D>();

		GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		camera.AddComponent<s_FollowingCamera>().player = avatar.transform;

		generator = new GameObject("LevelGenerator").AddComponent<s_LevelGenerator>();
		generator.player = avatar;
		// Every public field of s_LevelGenerator whose name ends in Tile gets a prefab made from
		// that name, so a new field of that kind needs no change here.
		foreach (FieldInfo field in typeof(s_LevelGenerator).GetFields()) {
			if (field.Name.EndsWith("Tile")) {
				field.SetValue(generator, Tile(field.Name));
			}
		}

		new GameObject("Background").AddComponent<Animator>().gameObject.AddComponent<s_CenterBg>();
		new GameObject("Sun").AddComponent<Animator>().gameObject.AddComponent<s_CenterSun>();
		// Eye i belongs to player i + 1; Program.Show counts an eye as dimmed while its material
		// alpha is below 1.
		eyes = new s_alertEye[4];
		for (int i = 0; i < 4; i++) {
			GameObject eye = new GameObject("Eye" + (i + 1));
			eye.AddComponent<SpriteRenderer>();
			eyes[i] = eye.AddComponent<s_alertEye>();
			eyes[i].player = i + 1;
		}

		// The labels come before the handler, so that they start, and find the avatar, before it
		// hides them.
		GameObject total = Label("TotalScore", 0, null);
		GameObject[] playerLabels = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			playerLabels[i] = Label("Player" + (i + 1) + "Score", i + 1, new GameObject("Stone" + (i + 1)));
		}
		GameObject music = new GameObject("Music");
		music.AddComponent<AudioSource>();
		music.AddComponent<s_MusicPlayer>().toLoop = new AudioClip(60f);
		endGameHandler = new GameObject("EndGameHandler").AddComponent<s_EndGameHandler>();
		endGameHandler.credits = new GameObject("Credits");
		endGameHandler.endGame = new GameObject("EndScreen");
		endGameHandler.endGameSound = Sound("EndGameSound", 2f);
		endGameHandler.musicHandler = music;
		endGameHandler.inGameScoreLabel = inGameScore;
		endGameHandler.totalScoreLabel = total;
		endGameHandler.playerScoreLabel = playerLabels;
		pg.endGameHandler = endGameHandler.gameObject;

		// Lava has no Rigidbody2D, so Physics2D.Step finds its overlaps only from the moving
		// bodies' side and tells both; as a trigger it stops nothing. Its box spans y -8 to -6.
		GameObject lava = new GameObject("Lava");
		lava.transform.position = new Vector3(0f, -7f, 0f);
		BoxCollider2D lavaBox = lava.AddComponent<BoxCollider2D>();
		lavaBox.size = new Vector2(1000000f, 2f);
		lavaBox.isTrigger = true;
		lava.AddComponent<s_Destroyer>().onDead2Sound = Sound("Dead2Sound", 1f);
	}

	static AudioSource Sound(string name, float length) {
		AudioSource source = new GameObject(name).AddComponent<AudioSource>();
		source.clip = new AudioClip(length);
		return source;
	}

	/// <summary>
	/// A tile prefab whose colour its field's name gives; grey ones keep the tag "grey" and layer 0.
	/// </summary>
	static GameObject Tile(string name) {
		GameObject tile = new GameObject(name, true) { tag = "grey" };
		// Worked: middleGreenTile contains Green, so color is 1; wallMiddleTile holds no colour
		// word and keeps 4, grey. The match is case-sensitive, and were two words present, the
		// later one in the list would win.
		int color = 4;
		string[] colors = { "Blue", "Green", "Red", "Yellow" };
		for (int i = 0; i < 4; i++) {
			if (name.Contains(colors[i])) {
				color = i;
			}
		}
		tile.AddComponent<s_PreFabTile>().color = color;
		tile.AddComponent<Animator>();
		tile.AddComponent<SpriteRenderer>().bounds.size = new Vector3(1f, 1f, 0f);
		tile.AddComponent<BoxCollider2D>();
		return tile;
	}

	static GameObject Label(string name, int player, GameObject stone) {
		GameObject label = new GameObject(name);
		label.AddComponent<TextMesh>();
		s_PlayerScoreLabel script = label.AddComponent<s_PlayerScoreLabel>();
		script.player = player;
		script.stone = stone;
		return label;
	}
}
