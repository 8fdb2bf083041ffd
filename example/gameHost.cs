// The host's part, played here in place of Unity and its scenes: builds the scenes "splash" and
// "game" and the prefabs as the scripts expect them, loads "splash", runs frames of 1/60 s and turns
// typed commands into the player's presses and the physics' contacts.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Drives the engine stub from standard input. start registers the scene builders and the prefabs,
/// and command turns one typed line into a call on the scripts followed by at least one frame.
/// </summary>
public static class gameHost
{
	const float frame = 1 / 60f;
	static int heard; // Sounds printed so far

	static void Main ()
	{
		start ();
		string line;
		// Reads until the end of input. A failing command is reported and the next line is read,
		// so one bad line does not end the run.
		while ((line = System.Console.ReadLine ()) != null)
		{
			try
			{
				command (line);
			}
			catch (System.Exception e) // As Unity, report a script's error and go on
			{
				// Script methods are reached through reflection, which wraps their exceptions, so
				// the inner exception carries the script's own message.
				System.Console.WriteLine ("error: " + (e.InnerException ?? e).Message);
			}
		}
	}

	// Registers the scenes and the prefabs, and loads "splash" on the first frame
	public static void start ()
	{
		// These actions run only when SceneManager loads a scene, which happens inside the next
		// frame.
		SceneManager.builders ["splash"] = buildSplash;
		SceneManager.builders ["game"] = buildGame;
		// Ground pieces first: the star and death text scripts load the settings, which name them
		for (int n = 1; n <= 4; n++)
			Resources.add (groundPiece (n));
		// Children are added in this order so that starImg is child 0 and flipText is child 1; the
		// tests read the flip text by that index.
		GameObject star = new GameObject ("starAnimation");
		star.AddComponent<starAnimation> ();
		child ("starImg", "Untagged", star).AddComponent<SpriteRenderer> ();
		child ("flipText", "Untagged", star).AddComponent<TextMesh> ();
		// Resources.add takes the prefab and all its children out of the scene list, so they are
		// neither found nor updated until copied.
		Resources.add (star);
		GameObject death = new GameObject ("deathTextAnimation");
		death.AddComponent<deathTextAnim> ();
		child ("deathText", "Untagged", death).AddComponent<TextMesh> ();
		Resources.add (death);
		// Only marks splash as pending. Nothing is built until the first command runs a frame.
		SceneManager.LoadScene ("splash");
	}

	// Runs one command, and at least one frame
	public static void command (string line)
	{
		// An empty or blank line yields no words, so the switch gets null and falls through to the
		// help text.
		string[] words = line.Split (' ', System.StringSplitOptions.RemoveEmptyEntries);
		// This is null while the splash scene is up, so pedal and restart commands then throw, and
		// Main reports the error.
		bikeController bike = GameObject.Find ("bikeController")?.GetComponent<bikeController> ();
		int frames = 1;
		switch (words.FirstOrDefault ())
		{
			case "accelerate":
				// Any second word other than down counts as up. A missing second word throws.
				if (words [1] == "down") bike.acleratingDown (); else bike.acleratingUp ();
				break;
			case "brake":
				if (words [1] == "down") bike.breakingDown (); else bike.breakingUp ();
				break;
			case "restart":
				bike.restart ();
				break;
			case "hit":
				// Each component of the first object that declares the method receives the
				// contact. The second object becomes the collision's other object.
				find (words [1]).SendMessage ("OnCollisionEnter2D", new Collision2D { gameObject = find (words [2]) });
				break;
			case "leave":
				find (words [1]).SendMessage ("OnCollisionExit2D", null);
				break;
			case "enter":
				find (words [1]).SendMessage ("OnTriggerEnter2D", new Collider2D { gameObject = find (words [2]) });
				break;
			case "exit":
				find (words [1]).SendMessage ("OnTriggerExit2D", null);
				break;
			case "wait":
				// Seconds become whole frames: wait 0.5 gives 30 frames, wait 0.7 gives 42, and
				// wait 0 still runs one. The invariant culture keeps the decimal separator a dot.
				frames = System.Math.Max (1, (int)System.Math.Round (float.Parse (words [1], CultureInfo.InvariantCulture) / frame));
				break;
			case "show":
				break;
			default:
				System.Console.WriteLine ("commands: accelerate down|up, brake down|up, restart, hit A B, leave A, enter A B, exit A, wait SECONDS, show");
				break;
		}
		for (; frames > 0; frames--)
		{
			SceneManager.runFrame (frame);
			// heard counts the clips already printed, so each played clip is printed once, in the
			// order played.
			for (; heard < AudioSource.played.Count; heard++)
				System.Console.WriteLine ("sound: " + AudioSource.played [heard].name);
		}
		// show runs after the frames, so it reports the state that the command's frames left.
		if (words.FirstOrDefault () == "show")
			show ();
	}

	// By tag, else by name
	static GameObject find (string name)
	{
		// A word that is an active object's tag finds that object before any object of that name.
		// For example, spawnGrounds gives a tagged ground piece rather than the object named
		// spawnGrounds.
		return GameObject.FindGameObjectWithTag (name) ?? GameObject.Find (name);
	}

	// Every active object: name, tag, x, angle, and the text, sprite, textures or spin it holds
	static void show ()
	{
		// Only objects active in the hierarchy are listed, in creation order. Prefabs held by
		// Resources are not in this list.
		foreach (GameObject o in SceneManager.objects.Where (o => o.activeInHierarchy))
		{
			Material material = o.GetComponent<Renderer> ()?.material;
			string[] holds = {
				o.GetComponent<Text> ()?.text, o.GetComponent<TextMesh> ()?.text,
				o.GetComponent<Image> ()?.sprite?.name, o.GetComponent<SpriteRenderer> ()?.sprite?.name,
				material == null ? null : string.Join (" ", material.textures.Select (t => t.Value.name + " offset " + material.offsets.GetValueOrDefault (t.Key).x.ToString ("0.##"))),
				o.GetComponent<Rigidbody2D> () is Rigidbody2D body ? "spin " + body.angularVelocity : null };
			// Positions keep at most two decimals and angles none. Empty holdings are left out.
			System.Console.WriteLine (string.Join (" | ", new [] { o.name, o.tag, "x " + o.transform.position.x.ToString ("0.##"),
				"angle " + o.transform.rotation.eulerAngles.z.ToString ("0") }.Concat (holds.Where (h => !string.IsNullOrEmpty (h)))));
		}
	}

	static void buildSplash ()
	{
		GameObject image = new GameObject ("splashImage");
		image.AddComponent<Image> ();
		new GameObject ("splashScreen").AddComponent<splashScreen> ().splashImage = image;
	}

	static void buildGame ()
	{
		// The body and the wheels carry their names as tags, which is how find resolves commands
		// such as hit backWheel ground.
		GameObject body = new GameObject ("bikeBody") { tag = "bikeBody" };
		body.transform.position = new Vector3 (0, 1, 0);
		body.AddComponent<Rigidbody2D> ();
		body.AddComponent<SpriteRenderer> ();
		body.AddComponent<colliderConroller> ();
		body.AddComponent<WheelJoint2D> ();
		body.AddComponent<WheelJoint2D> ();
		child ("bikeDirt", "Untagged", body).AddComponent<ParticleSystem> ();
		foreach (string wheel in new [] { "backWheel", "frontWheel" })
		{
			GameObject part = new GameObject (wheel) { tag = wheel };
			// The back wheel sits at x -0.6 and the front wheel at 0.6, both half a unit below the
			// body's y of 1.
			part.transform.position = new Vector3 (wheel == "backWheel" ? -0.6f : 0.6f, 0.5f, 0);
			part.AddComponent<Rigidbody2D> ();
			part.AddComponent<SpriteRenderer> ();
			part.AddComponent<colliderConroller> ();
		}

		GameObject controller = new GameObject ("bikeController");
		bikeController bike = controller.AddComponent<bikeController> ();
		bike.speaker1 = controller.AddComponent<AudioSource> ();
		bike.speaker2 = controller.AddComponent<AudioSource> ();
		bike.motorSpeaker = controller.AddComponent<AudioSource> ();
		bike.motorSpeaker.isPlaying = true; // The motor plays from the start
		// These loads find the prefabs registered in start, so start must run before this scene is
		// built.
		bike.starAnimation = Resources.Load<GameObject> ("starAnimation");
		bike.deathTextAnimation = Resources.Load<GameObject> ("deathTextAnimation");

		GameObject camera = new GameObject ("Main Camera") { tag = "MainCamera" };
		camera.transform.position = new Vector3 (3, 0, -4);
		camera.AddComponent<Camera> ();
		camera.AddComponent<cameraFollow> ();
		UI ui = camera.AddComponent<UI> ();
		tileTextures tiles = camera.AddComponent<tileTextures> ();
		foreach (string layer in new [] { "water", "clouds", "wind", "backBgFirst", "backBgSecond" })
			new GameObject (layer).AddComponent<Renderer> ();
		tiles.mainBackground = new GameObject ("mainBackground").AddComponent<Renderer> ();
		tiles.groundSprite = new GameObject ("groundSprite");
		tiles.groundSprite.AddComponent<SpriteRenderer> ();

		new GameObject ("spawnGrounds").AddComponent<spawnGrounds> ();
		new GameObject ("destroyTrigger").AddComponent<colliderConroller> ();
		new GameObject ("inGameScore").AddComponent<Text> ().text = "0";
		new GameObject ("totalStars").AddComponent<Text> ();
		ui.gameHints = new GameObject ("gameHints");
		// The panel starts inactive. Its child bestScore is then inactive in the hierarchy too, so
		// neither is found by name until the panel is shown.
		ui.gameOverPanel = new GameObject ("gameOverPanel") { activeSelf = false };
		ui.bestScore = child ("bestScore", "Untagged", ui.gameOverPanel).AddComponent<Text> ();
	}

	// A ground piece: its root tagged spawnGrounds, its ground tagged groundN; ground4's holds two parts
	static GameObject groundPiece (int n)
	{
		GameObject piece = new GameObject ("groundPiece" + n) { tag = "spawnGrounds" };
		// Piece 4's ground is a holder named groundParts, tagged ground4 like its two parts. The
		// parts sit at local x -1.5 and 1.5, for i = 0 and 1.
		GameObject ground = child (n == 4 ? "groundParts" : "ground", "ground" + n, piece);
		ground.AddComponent<SpriteRenderer> ();
		for (int i = 0; n == 4 && i < 2; i++)
		{
			GameObject part = child ("ground", "ground4", ground);
			part.transform.localPosition = new Vector3 (i * 3 - 1.5f, 0, 0);
			part.AddComponent<SpriteRenderer> ();
		}
		return piece;
	}

	static GameObject child (string name, string tag, GameObject parent)
	{
		GameObject made = new GameObject (name) { tag = tag };
		made.transform.parent = parent.transform;
		return made;
	}
}
