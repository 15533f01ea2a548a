using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the scenes as the example host builds them. The engine's state is shared, so tests run
/// one at a time.
/// </summary>
static class Play {
	static Play() {
		Scenes.Register();
	}

	public static void Load(string scene) {
		Application.LoadLevel(scene);
		Engine.Step();
	}

	/// <summary>
	/// MHE with Settings as Home would leave them, after its first frame.
	/// </summary>
	public static void Game(int players) {
		UnityEngine.Random.seed = 1;
		Load("MHE");
		Settings.NumPlayer = players;
		Frames(1);
	}

	public static void Frames(int count) {
		for (int i = 0; i < count; i++) {
			Engine.Step();
		}
	}

	public static void Seconds(float seconds) {
		Frames((int)Math.Round(seconds / Time.deltaTime));
	}

	public static void Press(params string[] buttons) {
		Input.Press(buttons);
		Engine.Step();
	}

	public static void Land() {
		for (int i = 0; i < 60 && !Scenes.pg.isGrounded; i++) {
			Engine.Step();
		}
		Assert.True(Scenes.pg.isGrounded);
	}

	/// <summary>
	/// Lifts the avatar above the course and takes its gravity, so that it runs on touching nothing.
	/// </summary>
	public static void Fly() {
		Scenes.pg.rigidbody2D.gravityScale = 0f;
		Scenes.pg.rigidbody2D.velocity = new Vector2(0f, 0f);
		Scenes.pg.transform.position = new Vector3(0f, 10f, 0f);
	}

	/// <summary>
	/// After one frame, in which an avatar put back after a fall leaves the lava, puts it under the
	/// ground row and runs until it falls into the lava.
	/// </summary>
	public static void FallIntoLava() {
		int alive = Settings.playerAlive;
		Engine.Step();
		Scenes.pg.transform.position = new Vector3(Scenes.pg.transform.position.x, -5.6f, 0f);
		for (int i = 0; i < 30 && Settings.playerAlive == alive; i++) {
			Engine.Step();
		}
	}

	/// <summary>
	/// Runs frames in real time until the total score changes, and returns it.
	/// </summary>
	public static long NextScore() {
		long before = Scenes.pg.getScore()[0];
		for (int i = 0; i < 200 && Scenes.pg.getScore()[0] == before; i++) {
			Thread.Sleep(10);
			Engine.Step();
		}
		return Scenes.pg.getScore()[0];
	}

	public static GameObject Place(GameObject prefab, float ahead) {
		Vector3 at = Scenes.pg.transform.position;
		return (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3((float)Math.Round(at.x) + ahead, at.y, 0f), Quaternion.identity);
	}

	/// <summary>
	/// Every tile in the scene.
	/// </summary>
	public static List<GameObject> Tiles() {
		List<GameObject> tiles = new List<GameObject>();
		foreach (string tag in new[] { "grey", "blue", "green", "red", "yellow", "Untagged" }) {
			foreach (GameObject o in GameObject.FindGameObjectsWithTag(tag)) {
				if (o.GetComponent<s_PreFabTile>() != null) {
					tiles.Add(o);
				}
			}
		}
		return tiles;
	}
}
