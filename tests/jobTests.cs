/*
 * Each test starts from a fresh host. The constructor empties PlayerPrefs, the played-sound list
 * and the registered assets, then calls gameHost.start, so the splash scene is pending and the
 * first command's frame builds it. Tests act only through gameHost.command strings or direct calls
 * on bikeController. They read results back through name lookups, component fields, PlayerPrefs
 * and AudioSource.played. That state is static and shared between tests, so the assembly attribute
 * turns off parallel runs. Most tests open with wait 2 to get past the splash into the game scene.
 */
using System.Collections.Generic;
using System.Linq;
using DigitalRuby.AdvancedPolygonCollider;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// One test a job, then the rules they rest on: the scripts in the scenes the example builds,
// driven by the example's commands
public class jobTests
{
	public jobTests ()
	{
		// Clearing the assets makes the next Load reread managerVarsContainer from its JSON, which
		// undoes the edits that tests make to vars.
		PlayerPrefs.DeleteAll ();
		AudioSource.played.Clear ();
		Resources.assets.Clear ();
		gameHost.start ();
	}

	/// <summary>
	/// Each command runs at least one frame, even one that only presses a pedal.
	/// </summary>
	static void run (params string[] commands)
	{
		foreach (string command in commands)
			gameHost.command (command);
	}

	/// <summary>
	/// Resources.Load caches the instance, so later calls return the same settings object and edits
	/// to it take effect.
	/// </summary>
	static managerVars vars { get { return Resources.Load<managerVars> ("managerVarsContainer"); } }
	static string[] sounds { get { return AudioSource.played.Select (clip => clip.name).ToArray (); } }
	/// <summary>
	/// Matches by name among active objects only, so it gives null for hidden, destroyed or prefab
	/// objects; tests use this to assert absence.
	/// </summary>
	static GameObject find (string name) { return GameObject.Find (name); }
	static string text (string name) { return find (name).GetComponent<Text> ().text; }
	static bikeController bike { get { return find ("bikeController").GetComponent<bikeController> (); } }
	/// <summary>
	/// Throws KeyNotFoundException if no offset has been set for _MainTex on that layer.
	/// </summary>
	static Vector2 offset (string layer) { return find (layer).GetComponent<Renderer> ().material.offsets ["_MainTex"]; }

	static float groundXPosition (GameObject piece)
	{
		// Instantiate gives a copy its original's name, so a spawned piece maps back to the
		// groundItem whose prefab has that name.
		return vars.grounds.First (ground => ground.groundPrefab.name == piece.name).groundXPosition;
	}

	[Fact]
	public void splashShowsItsImageThenLoadsGame ()
	{
		PlayerPrefs.SetInt ("firstMenuState", 3);
		// 30 frames, too few to leave the splash. The further 0.6 s (36 frames) brings the game
		// scene in.
		run ("wait 0.5");
		Assert.Equal (0, PlayerPrefs.GetInt ("firstMenuState"));
		Assert.Equal ("splashImage", find ("splashImage").GetComponent<Image> ().sprite.name);
		Assert.Null (find ("bikeBody"));
		run ("wait 0.6");
		Assert.NotNull (find ("bikeBody"));
	}

	[Fact]
	public void splashTurnsTransparentAndLoadsGameAtOnceWhenOff ()
	{
		vars.splashActive = false;
		// Wraps the splash builder to keep the Image before the scene is replaced. After the game
		// loads, find can no longer reach it because load destroys every object.
		System.Action build = SceneManager.builders ["splash"];
		Image image = null;
		SceneManager.builders ["splash"] = () => { build (); image = find ("splashImage").GetComponent<Image> (); };
		// Runs exactly one frame: it loads splash, and the game is expected to exist by the end of
		// that same frame.
		run ("wait 0");
		Assert.Equal (0, image.color.a);
		Assert.NotNull (find ("bikeBody"));
	}

	[Fact]
	public void bikeTakesTheSelectedSpritesAndWaitsForThePedal ()
	{
		// Item 1 is the second bike, whose sprites are named bike2Body and bike2Wheel.
		PlayerPrefs.SetInt ("selectedItem", 1);
		PlayerPrefs.SetInt ("totalStars", 7);
		run ("wait 2");
		Assert.Equal ("bike2Body", find ("bikeBody").GetComponent<SpriteRenderer> ().sprite.name);
		Assert.Equal ("bike2Wheel", find ("frontWheel").GetComponent<SpriteRenderer> ().sprite.name);
		Assert.Equal ("bike2Wheel", find ("backWheel").GetComponent<SpriteRenderer> ().sprite.name);
		Assert.Equal (RigidbodyConstraints2D.FreezePositionX, find ("bikeBody").GetComponent<Rigidbody2D> ().constraints);
		Assert.Equal ("7", text ("totalStars"));
	}

	[Fact]
	public void pedalsDriveOnTheGroundAndFlipInTheAir ()
	{
		run ("wait 2", "brake down");
		Rigidbody2D body = find ("bikeBody").GetComponent<Rigidbody2D> ();
		Assert.Equal (RigidbodyConstraints2D.None, body.constraints);
		Assert.Null (find ("gameHints"));
		// wait 0.1 rounds to 6 frames. With the frame run by brake down, that makes the 7 frames
		// the next assertion counts.
		run ("wait 0.1");
		Assert.Equal (35f, bike.currentRotPos, 3); // 7 frames of 1/60 s at 300 degrees a second
		Assert.Equal (300, body.angularVelocity);
		// The back wheel touches the object named ground, and the pedal is held for 72 frames.
		run ("brake up", "accelerate down", "hit backWheel ground", "wait 1.2");
		AudioSource motor = bike.motorSpeaker;
		ParticleSystem dirt = find ("bikeDirt").GetComponent<ParticleSystem> ();
		Assert.True (dirt.isPlaying);
		Assert.True (motor.pitch >= 3);
		Assert.True (find ("backWheel").GetComponent<Rigidbody2D> ().angularVelocity < 0);
		run ("accelerate up");
		Assert.False (dirt.isPlaying);
		Assert.Equal (0, body.angularVelocity);
		run ("wait 1");
		Assert.True (motor.pitch <= 1);
	}

	[Fact]
	public void landingOnANewPieceScoresOnce ()
	{
		PlayerPrefs.SetInt ("bestScore", 5);
		run ("wait 2", "accelerate down", "hit backWheel ground", "hit frontWheel ground");
		GameObject ground = bike.backWheelColl.coll;
		Assert.Equal ("1", text ("inGameScore"));
		Assert.Equal (new [] { "score" }, sounds);
		Assert.Equal ("oldGround", ground.tag);
		Assert.EndsWith ("Active", ground.GetComponent<SpriteRenderer> ().sprite.name);
		// 18 frames later the touched ground is expected to switch to its passive sprite, while
		// the score and the saved best of 5 stay unchanged.
		run ("wait 0.3");
		Assert.EndsWith ("Passive", ground.GetComponent<SpriteRenderer> ().sprite.name);
		Assert.Equal ("1", text ("inGameScore"));
		Assert.Equal (5, PlayerPrefs.GetInt ("bestScore"));
		Assert.Null (find ("starAnimation"));
	}

	[Fact]
	public void flipEarnsStarsAtTheLanding ()
	{
		PlayerPrefs.SetInt ("totalStars", 3);
		// The pedal is held for 42 frames in the air before both wheels land.
		run ("wait 2", "accelerate down", "wait 0.7", "hit backWheel ground", "hit frontWheel ground");
		Assert.Equal ("4", text ("totalStars"));
		Assert.Equal (new [] { "score", "coin" }, sounds);
		GameObject star = find ("starAnimation");
		// Child 1 is flipText, following the order in which start built the star prefab.
		Assert.Equal ("+1", star.transform.GetChild (1).GetComponent<TextMesh> ().text);
		float y = star.transform.position.y;
		run ("wait 1.5");
		Assert.True (star.transform.position.y > y);
		Assert.True (star.transform.GetChild (1).GetComponent<TextMesh> ().color.a < 1);
		run ("wait 1");
		// Uses the stub's == operator, which counts a destroyed object as null.
		Assert.True (star == null);
	}

	[Fact]
	public void updateStarsWritesOrAddsWithTheRightText ()
	{
		run ("wait 2");
		PlayerPrefs.SetInt ("totalStars", 5);
		// write and a zero update must leave the count and the sounds untouched and spawn no star.
		// Only the update by 2 adds to the count and plays coin.
		bike.updateStars ("write", 3);
		bike.updateStars ("update", 0);
		Assert.Equal ("5", text ("totalStars"));
		Assert.Equal (5, PlayerPrefs.GetInt ("totalStars"));
		Assert.Empty (sounds);
		Assert.Null (find ("starAnimation"));
		bike.updateStars ("update", 2);
		Assert.Equal ("7", text ("totalStars"));
		Assert.Equal (new [] { "coin" }, sounds);
		Assert.Equal ("Flips! +2", find ("flipText").GetComponent<TextMesh> ().text);
	}

	[Fact]
	public void bodyOnTheGroundCrashesOnce ()
	{
		PlayerPrefs.SetInt ("bestScore", 4);
		// 12 frames after the body hits the ground, the crash is expected to have played exactly
		// once.
		run ("wait 2", "accelerate down", "hit bikeBody ground", "wait 0.2");
		Assert.False (bike.motorSpeaker.isPlaying);
		Assert.Equal (new [] { "crash" }, sounds);
		Assert.All (find ("bikeBody").GetComponents<WheelJoint2D> (), joint => Assert.False (joint.enabled));
		TextMesh deathText = find ("deathText").GetComponent<TextMesh> ();
		Assert.Contains (deathText.text, vars.deathTexts);
		cameraFollow camera = Camera.main.GetComponent<cameraFollow> ();
		Assert.True (camera.shakeCamera);
		Assert.Equal ("4", text ("bestScore"));
		run ("wait 1");
		Assert.False (camera.shakeCamera);
		Assert.Equal (1, deathText.color.a);
		run ("wait 1.2");
		Assert.True (deathText.color.a < 1);
		// Still only one crash sound, though the body stayed in contact over the later frames.
		Assert.Equal (new [] { "crash" }, sounds);
	}

	[Fact]
	public void fallInTheWaterCrashesWithASplash ()
	{
		// water resolves by name to the background layer object built in buildGame.
		run ("wait 2", "enter bikeBody water", "wait 0.2");
		Assert.Equal (new [] { "crash", "waterSplash" }, sounds);
		Assert.NotNull (find ("gameOverPanel"));
	}

	[Fact]
	public void restartKeepsStarsAndBestScore ()
	{
		run ("wait 2", "accelerate down", "wait 0.7", "hit backWheel ground", "hit frontWheel ground", "hit bikeBody ground", "wait 0.2");
		GameObject oldBody = find ("bikeBody");
		run ("restart");
		// True because the scene was rebuilt and the old object is destroyed, not because the
		// reference changed.
		Assert.True (oldBody == null);
		Assert.Equal ("0", text ("inGameScore"));
		Assert.Equal ("1", text ("totalStars"));
		Assert.Equal (1, PlayerPrefs.GetInt ("bestScore"));
		Assert.NotNull (find ("gameHints"));
	}

	[Fact]
	public void cameraKeepsItsDistanceFromTheBike ()
	{
		run ("wait 2", "accelerate down");
		Transform camera = Camera.main.transform, body = find ("bikeBody").transform;
		float distance = camera.position.x - body.position.x;
		run ("accelerate up", "wait 0.5");
		Assert.True (body.position.x < -1);
		Assert.Equal (distance, camera.position.x - body.position.x, 3);
	}

	[Fact]
	public void groundsSpawnInARowAndAreReplaced ()
	{
		run ("wait 2");
		List<GameObject> pieces = GameObject.FindGameObjectsWithTag ("spawnGrounds").ToList ();
		Assert.Equal (2, pieces [0].transform.position.x);
		for (int i = 0; i < 3; i++)
		{
			// spawnGrounds resolves by tag to the first active piece in creation order, so each
			// round removes the oldest piece.
			run ("enter destroyTrigger spawnGrounds", "wait 0.1");
			Assert.True (pieces [i] == null);
			Assert.Equal (3, GameObject.FindGameObjectsWithTag ("spawnGrounds").Length);
			// FindGameObjectsWithTag follows creation order, so Last gives the newest piece.
			pieces.Add (GameObject.FindGameObjectsWithTag ("spawnGrounds").Last ());
		}
		for (int i = 1; i < pieces.Count; i++)
			Assert.Equal (pieces [i - 1].transform.position.x + groundXPosition (pieces [i - 1]), pieces [i].transform.position.x, 3);
		// For a ground4 piece the sprite and collider sit one level lower, on the parts inside
		// groundParts.
		Transform ground = pieces [5].transform.GetChild (0), part = ground.tag == "ground4" ? ground.GetChild (0) : ground;
		Assert.EndsWith ("Passive", part.GetComponent<SpriteRenderer> ().sprite.name);
		Assert.NotNull (part.GetComponent<AdvancedPolygonCollider> ());
	}

	[Fact]
	public void ground4GetsItsCollidersOnItsChildren ()
	{
		// Leaves only the fourth groundItem, so every spawned piece is a ground4. The constructor
		// restores the settings for the next test.
		vars.grounds = new [] { vars.grounds [3] };
		run ("wait 2");
		Transform ground = GameObject.FindGameObjectWithTag ("spawnGrounds").transform.GetChild (0);
		Assert.Null (ground.GetComponent<AdvancedPolygonCollider> ());
		foreach (Transform part in ground)
		{
			Assert.NotNull (part.GetComponent<AdvancedPolygonCollider> ());
			Assert.Equal ("ground4Passive", part.GetComponent<SpriteRenderer> ().sprite.name);
		}
	}

	[Fact]
	public void backgroundTakesOneThemeAndScrolls ()
	{
		run ("wait 2");
		Texture water = find ("water").GetComponent<Renderer> ().material.textures ["_MainTex"];
		themeItem theme = vars.themes.Single (t => t.waterTexture == water);
		Assert.Equal (theme.cloudsTexture, find ("clouds").GetComponent<Renderer> ().material.textures ["_MainTex"]);
		Assert.Equal (theme.mainBackground, find ("mainBackground").GetComponent<Renderer> ().material.textures ["_MainTex"]);
		Assert.Equal (theme.groundSprite, find ("groundSprite").GetComponent<SpriteRenderer> ().sprite);
		float before = offset ("water").x;
		run ("wait 0.5");
		Assert.True (offset ("water").x > before);
		// The far layer's offset follows the camera: a camera at x 10 gives 10 × 0.01 + 0.25 =
		// 0.35.
		Assert.Equal (Camera.main.transform.position.x * 0.01f + 0.25f, offset ("backBgSecond").x, 3);
	}
}
