using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;

/// <summary>
/// The example host, playing Unity's part: `Example PADS &lt; presses`. PADS pads are connected
/// (0: the keyboard alone, whose keys arrive as Pad1's buttons); each line of standard input is
/// `SECONDS [BUTTON ...]`, buttons down for one frame at that time. It runs one frame each 0.02 s
/// of real time until the last line's time, and prints what a player would see as it changes.
/// </summary>
public static class Program {
	static readonly Dictionary<string, string> shown = new Dictionary<string, string>();
	static readonly string[] colorNames = { "white", "blue", "green", "red", "yellow" };

	public static void Main(string[] args) {
		Input.padCount = args.Length > 0 ? int.Parse(args[0]) : 0;
		List<(float time, string[] buttons)> presses = new List<(float, string[])>();
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length > 0) {
				presses.Add((float.Parse(words[0], CultureInfo.InvariantCulture), words[1..]));
			}
		}
		Scenes.Register();
		Application.LoadLevel("Home");
		float end = presses.Count > 0 ? presses[presses.Count - 1].time : 0f;
		Stopwatch clock = Stopwatch.StartNew();
		int next = 0;
		for (int frame = 0; Time.time <= end; frame++) {
			while (next < presses.Count && presses[next].time <= Time.time + 0.0001f) {
				Input.Press(presses[next++].buttons);
			}
			Engine.Step();
			Show(frame);
			int wait = (int)((frame + 1) * Time.deltaTime * 1000 - clock.ElapsedMilliseconds);
			if (wait > 0) {
				Thread.Sleep(wait);
			}
		}
	}

	static void Show(int frame) {
		// A scene is shown from the end of its first frame on, once its objects have started.
		if (shown.GetValueOrDefault("scene") != Application.loadedLevelName) {
			shown.Clear();
			See("scene", Application.loadedLevelName);
		} else if (Application.loadedLevelName == "Home") {
			string avatars = "", buttons = "";
			for (int i = 0; i < 4; i++) {
				avatars += Scenes.selector.pgs[i].GetComponent<Animator>().GetBool("active") ? " " + (i + 1) : "";
				buttons += Scenes.selector.buttons[i].activeSelf ? " " + (i + 1) : "";
			}
			See("menu avatars active", avatars);
			See("join buttons shown", buttons);
			See("start button", Scenes.startButton.GetComponent<SpriteRenderer>().sprite.name);
		} else if (Application.loadedLevelName == "Tutorial") {
			See("keyboard hint", Scenes.keyboardHint.activeSelf ? "shown" : "hidden");
		} else if (Application.loadedLevelName == "MHE") {
			s_PgController pg = Scenes.pg;
			See("avatar colour", colorNames[pg.player]);
			string dimmed = "";
			for (int i = 0; i < 4; i++) {
				dimmed += Scenes.eyes[i].renderer.material.color.a < 1f ? " " + (i + 1) : "";
			}
			See("dimmed eyes", dimmed);
			See("alarm banner", pg.uniqueAlarm.activeSelf ? "shown" : "hidden");
			Color sky = GameObject.Find("Main Camera").GetComponent<Camera>().backgroundColor;
			See("camera colour", string.Format(CultureInfo.InvariantCulture, "{0:0.00} {1:0.00} {2:0.00}", sky.r, sky.g, sky.b));
			s_EndGameHandler end = Scenes.endGameHandler;
			See("end screen", end.endGame.activeSelf ? "shown" : "hidden");
			See("total", Text(end.totalScoreLabel));
			for (int i = 0; i < 4; i++) {
				See("player " + (i + 1) + " score", Text(end.playerScoreLabel[i]));
			}
			See("credits", end.credits.activeSelf ? "shown" : "hidden");
			if (frame % 50 == 0 && pg.gameObject.activeSelf) {
				int ahead = 0;
				foreach (string tag in new[] { "grey", "blue", "green", "red", "yellow" }) {
					foreach (GameObject tile in GameObject.FindGameObjectsWithTag(tag)) {
						ahead += tile.transform.position.x > pg.transform.position.x ? 1 : 0;
					}
				}
				Print("avatar", string.Format(CultureInfo.InvariantCulture, "x {0:0.0} y {1:0.00} speed {2:0.0} {3}, score {4}, {5} tiles ahead",
					pg.transform.position.x, pg.transform.position.y, pg.speed, pg.isGrounded ? "grounded" : "in the air", pg.inGameScoreLabel.text, ahead));
			}
		}
	}

	/// <summary>
	/// A label's text while it shows, else nothing.
	/// </summary>
	static string Text(GameObject label) {
		string text = label.GetComponent<TextMesh>().text;
		return label.activeSelf && text != "" ? text : null;
	}

	static void See(string what, string value) {
		if (value != null && (!shown.TryGetValue(what, out string before) || before != value)) {
			shown[what] = value;
			Print(what, value.Trim() == "" ? "none" : value.Trim());
		}
	}

	static void Print(string what, string value) {
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0,6:0.00}  {1}: {2}", Time.time, what, value));
	}
}
