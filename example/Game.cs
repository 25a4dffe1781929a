// The start: does the host's part in place of Unity. It lays out the scenes in code, in place of
// scene files, loads scene 0 and reads one command a line from standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
	/// <summary>
	/// Boots the loading scene, then feeds each line of standard input to Command until input ends
	/// or Engine.quit is set, which Application.Quit does.
	/// </summary>
	static void Main ()
	{
		Boot (0);
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null)
			Command (line);
	}

	/// <summary>Fills the build list once, then loads that scene and starts it.</summary>
	public static void Boot (int scene)
	{
		// The build list is static and Boot runs again in each test, so it is filled only on the
		// first call; the order fixes the indexes: loading 0, menu 1, level n at n + 1, so level3
		// is index 4.
		if (!Engine.scenes.Any ()) {
			Engine.AddScene ("loading", Loading);
			Engine.AddScene ("menu", Menu);
			for (int n = 1; n <= 10; n++)
				Engine.AddScene ("level" + n, Level);
		}
		// Cleared so that a Boot after a quit reads commands again.
		Engine.quit = false;
		// LoadLevel only records the index; EndFrame then lays the scene out and calls Start on
		// its behaviours, so the first command meets a started scene.
		Application.LoadLevel (scene);
		Engine.EndFrame ();
	}

	/// <summary>
	/// Click, key, press, hit, enter and exit set their input or send their message and then run
	/// one frame, whose end clears the mouse and key; frames and show return without that extra
	/// frame, and each failure prints one line and runs no frame.
	/// </summary>
	public static void Command (string line)
	{
		var w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		float x, y;
		// A blank or all-space line gives no words, so null, and is ignored without a frame.
		switch (w.FirstOrDefault ()) {
		case null:
			return;
		// A count of 0 or less runs no frame; a count that does not parse falls through to the
		// unknown-command line.
		case "frames" when w.Length == 2 && int.TryParse (w [1], out var n):
			for (int i = 0; i < n && !Engine.quit; i++)
				Engine.Frame ();
			return;
		case "show" when w.Length == 1:
			Engine.Show ();
			return;
		// Parsed with the invariant culture so "400.5" reads the same on any machine; x and y are
		// screen pixels.
		case "click" when w.Length == 3 && float.TryParse (w [1], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse (w [2], NumberStyles.Float, CultureInfo.InvariantCulture, out y):
			Input.mouseDown = true;
			Input.mousePosition = new Vector3 (x, y, 0);
			break;
		case "key" when w.Length == 2 && w [1] == "escape":
			Input.key = KeyCode.Escape;
			break;
		case "press" when w.Length == 2:
			if (!Engine.Press (w [1])) {
				Console.WriteLine ("no active button calls " + w [1]);
				return;
			}
			break;
		// The when clause covers all three words, so each needs exactly two names.
		case "hit" or "enter" or "exit" when w.Length == 3:
			var a = Named (w [1]);
			var b = Named (w [2]);
			// Named has already printed a line for each missing name, so both can print.
			if (a == null || b == null)
				return;
			Engine.Contact (w [0] == "hit" ? "OnCollisionEnter" : w [0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", a, b);
			break;
		default:
			Console.WriteLine ("unknown command: " + line);
			return;
		}
		Engine.Frame ();
	}

	/// <summary>
	/// Engine.Find gives the newest active match, so after two throws "ball(Clone)" names the later
	/// ball.
	/// </summary>
	static GameObject Named (string name)
	{
		var found = Engine.Find (name);
		if (found == null)
			Console.WriteLine ("no active object named " + name);
		return found;
	}

	static GameObject Make (string name, GameObject parent = null, string tag = "Untagged", float z = 0)
	{
		var made = new GameObject (name) { tag = tag };
		// The parent is set before the position, so z is a world depth; a child of glass at z 60
		// given z 60 sits at offset 0 and then moves with the group.
		made.transform.SetParent (parent?.transform);
		made.transform.position = new Vector3 (0, 0, z);
		return made;
	}

	static void Loading ()
	{
		Make ("loading").AddComponent<testLoadingPanel> ().load = Make ("slider").AddComponent<Slider> ();
	}

	static void Menu ()
	{
		var menu = Make ("menu").AddComponent<menuscript> ();
		menu.hud = Make ("hud");
		menu.levelspanel = Make ("levelspanel");
		menu.helppanel = Make ("helppanel");
		menu.settingpanel = Make ("settingpanel");
		menu.soundonbutton = Make ("soundonbutton", menu.settingpanel);
		menu.soundoffbutton = Make ("soundoffbutton", menu.settingpanel);
		menu.musiconbutton = Make ("musiconbutton", menu.settingpanel);
		menu.musicoffbutton = Make ("musicoffbutton", menu.settingpanel);
		menu.quitpanel = Make ("quitpanel");
		menu.mainaud = Make ("music").AddComponent<AudioSource> ();
		// levelscript's fields lock2 to lock10, each a lock over its level's button.
		var levels = menu.gameObject.AddComponent<levelscript> ();
		// Each lock must be a public field named lock2 to lock10, since GetField finds only public
		// fields and a null result would make SetValue throw.
		for (int n = 2; n <= 10; n++)
			typeof (levelscript).GetField ("lock" + n).SetValue (levels, Make ("lock" + n, menu.levelspanel));
		Background ();
	}

	/// <summary>One layout for all ten levels, along the player's track on +z.</summary>
	static void Level ()
	{
		var hud = Make ("hud");
		var gameover = Make ("gameover");
		var back = Make ("back");
		var adpanel = Make ("adpanel");
		// Inactive from the start, so Find cannot see them until a script shows them.
		back.SetActive (false);
		adpanel.SetActive (false);

		// guiscript updates before _Player, so the HUD never shows the count below 0.
		var gui = Make ("gui").AddComponent<guiscript> ();
		var player = Make ("player");
		gui.gameObject.AddComponent<Trans> ();
		gui.pausepanel = Make ("pausepanel");
		gui.hud2 = hud;
		gui.playerscript = player;
		gui.pausebutton = Make ("pausebutton", hud);
		gui.gameoverpanel = gameover;
		gui.back1 = back;
		gui.adpanel = adpanel;

		var ball = Make ("ball", tag: "ball");
		ball.AddComponent<Collider> ();
		ball.AddComponent<ThrowPlayerObj> ().force = 500;
		var admob = Make ("admob");
		// Removed from the scene list, they take no Update and Find misses them; only their
		// Instantiate copies, named with "(Clone)", take part. Components added to the ball
		// afterwards still belong to the prefab.
		Engine.Prefab (ball);
		Engine.Prefab (admob);

		// control1 updates before _Player, so the HUD shows a throw's count in the same frame.
		var control = player.AddComponent<control1> ();
		var _player = player.AddComponent<_Player> ();
		player.AddComponent<BoxCollider> ();
		control.sphere = ball.AddComponent<Rigidbody> ();
		control.instanite = Make ("spawn", player);
		// With the player at the origin, this world position becomes an offset of (0, 1, 1) that
		// moves with the player.
		control.instanite.transform.position = new Vector3 (0, 1, 1);
		_player.ballpanel = Make ("ballpanel");
		_player.ballcount = Make ("balls", hud).AddComponent<Text> ();
		_player.scorecount = Make ("score", hud).AddComponent<Text> ();
		_player.targetcount = Make ("target", hud).AddComponent<Text> ();
		_player.gameoverpanel1 = gameover;
		_player.back = back;
		_player.hud1 = hud;
		_player.adpanel = adpanel;
		_player.speed = 10;
		_player.levelcomplete = Make ("levelcomplete");
		_player.highglass1 = Make ("highglass1", z: 300);
		_player.smallglass1 = Make ("smallglass1", z: 400);
		_player.highglass2 = Make ("highglass2", z: 500);
		_player.admob = admob;
		var sounds = Make ("sounds").AddComponent<Sounds> ();
		// Sounds and _Player share the same sources and clips; each clip's name is what a played
		// sound prints.
		sounds.aud = _player.aud = Make ("sound", player).AddComponent<AudioSource> ();
		sounds.aud1 = _player.aud1 = Make ("music", player).AddComponent<AudioSource> ();
		sounds.psound = _player.psound = new AudioClip { name = "point" };
		sounds.gsound = _player.gsound = new AudioClip { name = "glass" };
		sounds.collidesound = _player.collidesound = new AudioClip { name = "crash" };

		var camera = Make ("Main Camera");
		camera.transform.position = new Vector3 (0, 3, -8);
		camera.AddComponent<Camera> ();
		camera.AddComponent<Rigidbody> ().useGravity = false;
		camera.AddComponent<camscript> ();

		// The glass group: children that ThrowPlayerObj frees by sibling index.
		var glass = Make ("glass", z: 60);
		foreach (var piece in new[] { "enemy1", "enemy2", "enemy3", "friend1", "friend2" })
			Glass (Make (piece, glass, piece.TrimEnd ('1', '2', '3'), 60));
		Glass (Make ("fglass", tag: "fglass", z: 40));
		Make ("destroyer", tag: "destroyer", z: -20).AddComponent<Collider> ();
		Make ("baller", tag: "baller", z: 20).AddComponent<BoxCollider> ();
		// 24 red (5 each) and 24 blue (10 each) reach 360, above the highest target of 350.
		for (int n = 1; n <= 24; n++) {
			// Red n sits at 20 + 10n and blue n 5 further on: red1 at 30, blue1 at 35, up to
			// blue24 at 265.
			Make ("red" + n, tag: "scorerred", z: 20 + 10 * n).AddComponent<BoxCollider> ();
			Make ("blue" + n, tag: "scorerblue", z: 25 + 10 * n).AddComponent<BoxCollider> ();
		}

		var button = Make ("button", z: 100).AddComponent<buttonscript> ();
		button.gameObject.AddComponent<Collider> ();
		button.leftdoor = Door ("leftdoor", 120);
		button.rightdoor = Door ("rightdoor", 120);
		button.colliderr = Make ("blocker", tag: "finishdoor", z: 120);
		button.colliderr.AddComponent<Collider> ();
		var button2 = Make ("button2", z: 200).AddComponent<button2script> ();
		button2.gameObject.AddComponent<Collider> ();
		button2.leftdoor1 = Door ("leftdoor2", 220);
		button2.rightdoor1 = Door ("rightdoor2", 220);
		button2.playerscript1 = player;
		button2.colliderr = Make ("blocker2", tag: "finishdoor", z: 220);
		button2.colliderr.AddComponent<Collider> ();
		button2.admob = admob;

		Make ("spinner", z: 150).AddComponent<rotation> ();
		Make ("tire", z: 250).AddComponent<tirerotation> ();
		Make ("ads").AddComponent<clicktoloadinterstitial> ();
		Background ();
	}

	/// <summary>Glass starts frozen, without gravity, until a ball frees it.</summary>
	static void Glass (GameObject piece)
	{
		piece.AddComponent<Collider> ();
		var body = piece.AddComponent<Rigidbody> ();
		body.useGravity = false;
		body.constraints = RigidbodyConstraints.FreezeAll;
	}

	static GameObject Door (string name, float z)
	{
		var door = Make (name, z: z);
		// Door animators start disabled; a hit on the door's button turns them on.
		door.AddComponent<Animator> ().enabled = false;
		return door;
	}

	static void Background ()
	{
		var background = Make ("background");
		// The starting colour, which BgColourSwipe changes over frames.
		background.AddComponent<Image> ().color = new Color (1f, 0.5f, 0f, 1f);
		background.AddComponent<BgColourSwipe> ();
	}
}
