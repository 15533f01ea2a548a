/*
 * xUnit tests that run the MHE game through the stub engine. Each starts a game with Play for a
 * number of players, moves time on by frames or seconds and presses pad buttons. It then checks
 * the avatar, the Settings statics, the generated tiles, the labels and the audio, reached through
 * Scenes' static fields and the names given there.
 */
using System;
using UnityEngine;
using Xunit;

public class GameTests {
	static s_PgController Pg { get { return Scenes.pg; } }

	[Fact]
	public void AvatarLandsOnThePlatformRunsAndJumpsOnlyWhenGrounded() {
		Play.Game(1);
		Play.Land();
		// Resting flush on a ground tile centred at y -4.5, with both boxes 1 unit tall, puts the
		// avatar's centre at -4.5 + 0.5 + 0.5 = -3.5.
		Assert.Equal(-3.5f, Pg.transform.position.y, 3);
		Assert.True(Pg.transform.position.x < 8.5f);
		Assert.Equal(1, Settings.playerAlive);
		float x = Pg.transform.position.x;
		Play.Frames(1);
		Assert.Equal(x + Pg.speed * Time.deltaTime, Pg.transform.position.x, 3);
		Assert.Equal(Pg.transform.position.x + 5f, GameObject.Find("Main Camera").transform.position.x, 3);

		Play.Press("Pad1_ButtonJump");
		float rising = Pg.rigidbody2D.velocity.y;
		Assert.False(Pg.isGrounded);
		Assert.True(rising > 0f);
		// Pressed again in the air it gets no new lift: the velocity only drops, gravity having
		// taken about 0.98 off during the frame.
		Play.Press("Pad1_ButtonJump");
		Assert.True(Pg.rigidbody2D.velocity.y < rising);
	}

	[Fact]
	public void SpeedUpStepGrowsWithEliminations() {
		Play.Game(3);
		Play.Fly();
		Settings.playerAlive = 2;
		// Putting lastUpdate further back than secondsForSpeedup makes the speed-up due on the
		// next frame; the second frame shows that one lapse gives one step.
		Pg.lastUpdate = DateTime.Now.AddSeconds(-Pg.secondsForSpeedup - 1);
		Play.Frames(1);
		Assert.Equal(20.2f, Pg.speed, 4);
		Play.Frames(1);
		Assert.Equal(20.2f, Pg.speed, 4);
	}

	[Fact]
	public void CourseStartsFlatKeepsElevenTilesAheadAndColoursTilesForLivingPlayers() {
		Play.Game(2);
		Play.Fly();
		Play.Frames(60);
		float last = float.MinValue;
		int flat = 0, coloured = 0;
		foreach (GameObject tile in Play.Tiles()) {
			Vector3 at = tile.transform.position;
			last = Math.Max(last, at.x);
			// A ground tile at y -4.5 up to x 8 counts as part of the flat start, which must hold
			// 15 tiles.
			flat += at.x <= 8f && tile.name == "groundTile(Clone)" && at.y == -4.5f ? 1 : 0;
			int color = tile.GetComponent<s_PreFabTile>().color;
			if (color < 4 && tile.tag != "Untagged") {
				coloured++;
				// With two players only colours 0 and 1 appear, tagged blue and green on layers 10
				// and 11.
				Assert.True(color < 2);
				Assert.Equal(color == 0 ? "blue" : "green", tile.tag);
				Assert.Equal(10 + color, tile.layer);
			}
		}
		Assert.Equal(15, flat);
		Assert.True(coloured > 0);
		Assert.True(last - Pg.transform.position.x >= 10.5f);

		// After a second the score passes 50, and the choice reaches Section7 with its middle tiles.
		Pg.speed = 400f;
		System.Threading.Thread.Sleep(1000);
		Play.Frames(60);
		Assert.Contains(Play.Tiles(), tile => tile.name.StartsWith("ground") && tile.name.Contains("Middle"));
	}

	[Fact]
	public void SectionChoiceStopsWideningAtSectionsNumberType() {
		// Set before the game starts and put back to 9 in finally, so later tests see the usual
		// value even if starting fails.
		Section.sectionsNumberType = 2;
		try {
			Play.Game(2);
			Play.Fly();
			Play.Frames(60);
		} finally {
			Section.sectionsNumberType = 9;
		}
		Assert.All(Play.Tiles(), tile => Assert.Contains(tile.name, new[] { "groundTile(Clone)", "fallSxTile(Clone)", "fallDxTile(Clone)" }));
	}

	[Fact]
	public void CourseAtScoreZeroHoldsSection3GreyWall() {
		Play.Game(2);
		Play.Fly();
		Play.Frames(60);
		Assert.Contains(Play.Tiles(), tile => tile.name == "wallTopTile(Clone)" && tile.transform.position.y == -3.5f);
	}

	[Fact]
	public void CurrentPadSwitchesColourAndTheAvatarPassesItsOwnColour() {
		Play.Game(2);
		Play.Land();
		// Neither press changes the colour: it is still 1, and only Pad1_ButtonA then sets it to
		// 2.
		Play.Press("Pad2_ButtonA");
		Play.Press("Pad1_ButtonY");
		Assert.Equal(1, Pg.player);
		Play.Press("Pad1_ButtonA");
		Assert.Equal(2, Pg.player);
		Color sky = GameObject.Find("Main Camera").GetComponent<Camera>().backgroundColor;
		Assert.Equal((0.73f, 1f, 0.45f), (sky.r, sky.g, sky.b));
		Assert.Equal(2f, GameObject.Find("Background").GetComponent<Animator>().GetFloat("player"));
		Assert.Equal(2f, GameObject.Find("Sun").GetComponent<Animator>().GetFloat("player"));

		float wall = Play.Place(Scenes.generator.middleGreenTile, 3f).transform.position.x;
		Play.Frames(12);
		Assert.True(Pg.transform.position.x > wall + 1f);
		Assert.Equal(2, Settings.playerAlive);
		Play.Press("Pad2_ButtonX");
		Assert.Equal(1, Pg.player);
	}

	[Fact]
	public void DeathDimsTheEyeAndHandsControlToTheLowestLivingPlayer() {
		Play.Game(3);
		Play.Land();
		// Colour 2 meets a grey wall: player 2 dies, control goes to player 1, and eye 2 is dimmed
		// to alpha 0.4 while eye 1 stays at 1.
		Play.Press("Pad1_ButtonA");
		Play.Place(Scenes.generator.wallMiddleTile, 3f);
		Play.Frames(10);
		Assert.True(Settings.pTwoDead);
		Assert.Equal(1, Pg.player);
		Assert.True(GameObject.Find("DeadSound").GetComponent<AudioSource>().isPlaying);
		Assert.Equal(2, GameObject.Find("DeadEye(Clone)").GetComponent<Animator>().GetInteger("deadPlayer"));
		Assert.Equal(0.4f, Scenes.eyes[1].renderer.material.color.a);
		Assert.Equal(1f, Scenes.eyes[0].renderer.material.color.a);
		Assert.False(Pg.uniqueAlarm.activeSelf);

		Play.FallIntoLava();
		Assert.True(Settings.pOneDead);
		Assert.Equal(3, Pg.player);
		// With only player 3 alive, its ButtonA sets colour 2, a dead player's, and the alarm
		// banner shows.
		Play.Press("Pad3_ButtonA");
		Assert.True(Pg.uniqueAlarm.activeSelf);
		Assert.Equal(2, Pg.player);
		Play.Fly();
		Play.Seconds(1f);
		Assert.Null(GameObject.Find("DeadEye(Clone)"));
	}

	[Fact]
	public void TwoFallsKillBothPlayersInTurnAndEndTheGame() {
		Play.Game(2);
		Play.Land();
		Play.FallIntoLava();
		Assert.True(Settings.pOneDead);
		Assert.False(Settings.pTwoDead);
		Assert.Equal(2, Pg.player);
		Play.FallIntoLava();
		Assert.True(Settings.pTwoDead);
		Assert.Equal(0, Settings.playerAlive);
		Play.Seconds(1.6f);
		Assert.True(Scenes.endGameHandler.endGame.activeSelf);
	}

	[Fact]
	public void ScoreLabelsShowTheTotalAndEachPlayersShareAndTheFactorDoubles() {
		Play.Game(2);
		Play.Fly();
		Pg.speed = 25f;
		// At speed 25 a score step is 5; after Pad1_ButtonA it is 10, and the shares shown are 5
		// for each of the two players, blank for the others.
		Assert.Equal(5, Play.NextScore());
		Play.Press("Pad1_ButtonA");
		Assert.Equal(10, Play.NextScore());
		s_EndGameHandler end = Scenes.endGameHandler;
		end.totalScoreLabel.SetActive(true);
		for (int i = 0; i < 4; i++) {
			end.playerScoreLabel[i].SetActive(true);
		}
		Play.Frames(1);
		Assert.Equal("10", Pg.inGameScoreLabel.text);
		Assert.Equal("10", end.totalScoreLabel.GetComponent<TextMesh>().text);
		string[] shares = { "5", "5", "", "" };
		for (int i = 0; i < 4; i++) {
			Assert.Equal(shares[i], end.playerScoreLabel[i].GetComponent<TextMesh>().text);
		}

		// One step is taken after the death before the total is read; the step after that must add
		// exactly 10.
		Pg.ManageDeath(Pg.player);
		Play.NextScore();
		long total = Pg.getScore()[0];
		Assert.Equal(total + 10, Play.NextScore());
	}

	[Fact]
	public void LastDeathLeadsToTheEndScreenThenCreditsThenHome() {
		Play.Game(1);
		Play.Land();
		AudioSource music = Scenes.endGameHandler.musicHandler.GetComponent<AudioSource>();
		Play.FallIntoLava();
		Assert.False(Pg.gameObject.activeSelf);
		// The end screen appears between 1.4 and 1.6 s after the last death, with the music
		// already below 0.4; the credits follow between 4.4 and 4.6 s.
		Play.Seconds(1.4f);
		Assert.False(Scenes.endGameHandler.endGame.activeSelf);
		Assert.True(music.volume < 0.4f);
		Play.Seconds(0.2f);
		s_EndGameHandler end = Scenes.endGameHandler;
		Assert.True(end.endGame.activeSelf);
		Assert.True(end.endGameSound.isPlaying);
		Assert.Equal(Pg.getScore()[0].ToString(), end.totalScoreLabel.GetComponent<TextMesh>().text);
		Assert.True(end.playerScoreLabel[0].activeSelf);
		Assert.False(end.playerScoreLabel[1].activeSelf);
		float faded = music.volume;
		Play.Seconds(2.8f);
		Assert.True(music.volume > faded);
		Assert.False(end.credits.activeSelf);
		Play.Seconds(0.2f);
		Assert.True(end.credits.activeSelf);
		Assert.False(end.totalScoreLabel.activeSelf);
		Play.Seconds(0.3f);
		Play.Press("Pad1_ButtonX");
		Assert.Equal("Home", Application.loadedLevelName);
	}

	[Fact]
	public void MusicLoopsAfterWhatPlaysFirstAndFadesBetweenATenthAndFull() {
		Play.Game(2);
		Play.Fly();
		AudioSource music = Scenes.endGameHandler.musicHandler.GetComponent<AudioSource>();
		s_MusicPlayer player = music.GetComponent<s_MusicPlayer>();
		AudioClip intro = new AudioClip(0.5f);
		music.clip = intro;
		music.loop = false;
		// A 0.5 s intro that does not loop: still playing at 0.4 s, and by 0.6 s the player has
		// swapped in toLoop with loop set.
		music.Play();
		Play.Seconds(0.4f);
		Assert.Same(intro, music.clip);
		Play.Seconds(0.2f);
		Assert.Same(player.toLoop, music.clip);
		Assert.True(music.loop && music.isPlaying);

		player.StartFadeOut();
		Play.Seconds(1f);
		// Fading out halves the volume in one second and leaves it at about a tenth after two;
		// fading in brings it to full within two seconds, up to 1.01.
		Assert.Equal(0.5f, music.volume, 1);
		Play.Seconds(1f);
		Assert.InRange(music.volume, 0.09f, 0.1f);
		player.StartFadeIn();
		Play.Seconds(2f);
		Assert.InRange(music.volume, 1f, 1.01f);
	}

	[Fact]
	public void RandomAliveColorPassesDeadSlotsOnCyclically() {
		UnityEngine.Random.seed = 1;
		Settings.numPlayer = 4;
		Settings.setNotPlaying();
		Settings.playerAlive = 0;
		// With playerAlive 0 the result is 4; otherwise draws stay within 0 to 3, and with players
		// three and four dead only 0 and 1 come back.
		Assert.Equal(4, Settings.getRandomAliveColor());
		Settings.playerAlive = 1;
		bool[] seen = new bool[5];
		for (int i = 0; i < 100; i++) {
			seen[Settings.getRandomAliveColor()] = true;
		}
		Assert.Equal(new[] { true, true, true, true, false }, seen);

		Settings.playerAlive = 2;
		Settings.pThreeDead = true;
		Settings.pFourDead = true;
		seen = new bool[5];
		for (int i = 0; i < 100; i++) {
			seen[Settings.getRandomAliveColor()] = true;
		}
		Assert.Equal(new[] { true, true, false, false, false }, seen);
	}
}
