/*
 * Tests for the Home menu and the Tutorial scene, driven through Play: each test sets the pad
 * count or keyboard flag, loads a scene, steps frames or presses buttons, then checks the
 * selector's panels and buttons, the loaded level and Settings. Engine state is shared, so each
 * test sets what it relies on first.
 */
using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void EachPadJoinsWithItsOwnButtonThenTutorialLoads() {
		Input.padCount = 4;
		Play.Load("Home");
		// Checks come one frame after the step that Load itself runs.
		Play.Frames(1);
		for (int i = 0; i < 4; i++) {
			Assert.True(Scenes.selector.pgs[i].GetComponent<s_MenuPg>().active);
			Assert.True(Scenes.selector.buttons[i].activeSelf);
		}
		// Each pad presses a different button in the same frame; the test expects the first and
		// third buttons hidden and the fourth still shown.
		Play.Press("Pad1_ButtonX", "Pad2_ButtonA", "Pad3_ButtonB", "Pad4_ButtonX");
		Assert.False(Scenes.selector.buttons[0].activeSelf);
		Assert.False(Scenes.selector.buttons[2].activeSelf);
		Assert.True(Scenes.selector.buttons[3].activeSelf);
		Assert.Equal("Home", Application.loadedLevelName);
		// Y on a joined pad starts the game, recording four pad players and no keyboard player.
		Play.Press("Pad4_ButtonY");
		Assert.Equal("Tutorial", Application.loadedLevelName);
		Assert.Equal(4, Settings.numPlayer);
		Assert.False(Settings.keyboardPlayer);
	}

	[Fact]
	public void ChangeInPadCountDropsEveryJoin() {
		Input.padCount = 2;
		Play.Load("Home");
		Play.Press("Pad1_ButtonX");
		Assert.False(Scenes.selector.buttons[0].activeSelf);
		// Changing the count and stepping a frame must show pad 1's button again, so its earlier
		// join no longer counts.
		Input.padCount = 3;
		Play.Frames(1);
		Assert.True(Scenes.selector.buttons[0].activeSelf);
		Assert.True(Scenes.selector.pgs[2].GetComponent<s_MenuPg>().active);
		Play.Press("Pad2_ButtonA", "Pad3_ButtonB");
		Assert.Equal("Home", Application.loadedLevelName);
		Play.Press("Pad1_ButtonX");
		Assert.Equal("Tutorial", Application.loadedLevelName);
		Assert.Equal(3, Settings.numPlayer);
	}

	[Fact]
	public void WithNoPadTheKeyboardPlaysAlone() {
		Input.padCount = 0;
		Play.Load("Home");
		Play.Frames(1);
		Assert.True(Settings.keyboardPlayer);
		Assert.True(Scenes.selector.pgs[0].GetComponent<s_MenuPg>().active);
		Assert.False(Scenes.selector.pgs[1].GetComponent<s_MenuPg>().active);
		Assert.True(Scenes.selector.buttons[0].activeSelf);
		// With no pad attached, the start button is expected to show the "arrow" sprite.
		Assert.Equal("arrow", Scenes.startButton.GetComponent<SpriteRenderer>().sprite.name);
		Play.Press("Pad1_ButtonX");
		Assert.Equal("Tutorial", Application.loadedLevelName);
		Assert.Equal(1, Settings.numPlayer);
	}

	[Fact]
	public void TutorialTakesAPressAfterAFifthOfASecondOrLeavesAfterThree() {
		Settings.keyboardPlayer = true;
		Play.Load("Tutorial");
		// A press five frames after loading is ignored; a press ten frames later leaves the scene.
		Play.Frames(5);
		Assert.True(Scenes.keyboardHint.activeSelf);
		Play.Press("Pad1_ButtonA");
		Assert.Equal("Tutorial", Application.loadedLevelName);
		Play.Frames(10);
		Play.Press("Pad1_ButtonA");
		Assert.Equal("MHE", Application.loadedLevelName);

		Settings.keyboardPlayer = false;
		Play.Load("Tutorial");
		Play.Frames(1);
		Assert.False(Scenes.keyboardHint.activeSelf);
		// Seconds turns time into whole frames by rounding seconds over deltaTime, so 2.9 s keeps
		// the scene and 0.2 s more passes three seconds.
		Play.Seconds(2.9f);
		Assert.Equal("Tutorial", Application.loadedLevelName);
		Play.Seconds(0.2f);
		Assert.Equal("MHE", Application.loadedLevelName);
	}
}
