using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using UnityEngine.Analytics;

// Control bike with user inputs
// Bike physics settings and collider controls

public class bikeController : MonoBehaviour
{
	// Variables
	public GameObject					bikeBody;
	public GameObject					frontWheel;
	public GameObject					backWheel;
	public GameObject					bikePrefab;

	public GameObject					starAnimation;
	public GameObject					deathTextAnimation;

	public bool							gameStart;
	public bool							aclerateActive;
	public bool							breakActive;
	public bool							deathState;

	public colliderConroller			frontWheelColl;
	public colliderConroller			backWheelColl;
	public colliderConroller			bikeBodyColl;

	public Sprite				ground1Active;
	public Sprite				ground2Active;
	public Sprite				ground3Active;
	public Sprite				ground4Active;
	public Sprite				ground1Passive;
	public Sprite				ground2Passive;
	public Sprite				ground3Passive;
	public Sprite				ground4Passive;

	public WheelJoint2D[]		wheeljoints;

	// Play Scene Variables
	public int					score; 
	public int					selectedBikeIndex;
	public float				currentRotPos;
	public float				bikeTimer;

	public Vector3				bikeBodyRot;
	public managerVars			vars; // Local script settings (language, bikes, god mode etc.)

	public AudioSource			speaker1; // Base audio source
	public AudioSource			speaker2; // Rigidbody speaker
	public AudioSource			motorSpeaker; // Motor speaker

	void OnEnable()
	{
		vars = Resources.Load<managerVars>("managerVarsContainer");	
	}

	void Start ()
	{
		selectedBikeIndex = PlayerPrefs.GetInt("selectedItem");

		findGameObjects();
		startSettings ();
		updateStars ("write", 0);
		bikeTimer = 0.0f;
	}
	
	// Update is called once per frame
	void Update ()
	{	
		bikeBodyRot = bikeBody.transform.localEulerAngles;

		// Control bike with key down/up events
		if (gameStart)
		{

			// Same wheelcollider controll for front and back wheel
			if (aclerateActive) 
			{
				if (motorSpeaker.pitch < 3.0f) // Rise motor sound pitch
				{
					motorSpeaker.pitch += Time.deltaTime * 2;
				}
				// If back wheel and front wheels are on the terrain, give them torque else, lean the bike
				if (frontWheelColl.coll != null || backWheelColl.coll != null) // If wheel on the ground run wheels
				{	
					dirtParticle("play");
					backWheel.GetComponent<Rigidbody2D> ().AddTorque (-190 * Time.deltaTime);
					frontWheel.GetComponent<Rigidbody2D> ().AddTorque (-190 * Time.deltaTime);
				}
				else if (backWheelColl.coll == null && frontWheelColl.coll == null) // If wheels are not on the ground normalize the bike
				{
					// Airborne throttle counts flip progress: each tick of at least 0.01 s adds the degrees
					// spun in it at 300 a second to currentRotPos, turned into stars on the next landing.
					bikeTimer += Time.deltaTime;
					if (bikeTimer >= 0.01f)
					{
						currentRotPos += 300f * bikeTimer;
						bikeTimer = 0.0f;
					}
					// Forcing angular velocity every frame makes the airborne spin rate fixed
					// rather than built up from torque.
					bikeBody.GetComponent<Rigidbody2D> ().angularVelocity = 300.0f;
					bikeBody.GetComponent<Rigidbody2D> ().AddTorque (1);
				}
			}
			else if (breakActive)
			{
				if (motorSpeaker.pitch < 3.0f) // Rise motor sound pitch
				{
					motorSpeaker.pitch += Time.deltaTime * 2;
				}
				// If back wheel and front wheels are on the terrain, give them torque else, lean the bike
				if (backWheelColl.coll != null || frontWheelColl.coll != null) // If wheel on the ground run wheels
				{	
					dirtParticle("play");
					backWheel.GetComponent<Rigidbody2D> ().AddTorque (60 * Time.deltaTime);
					frontWheel.GetComponent<Rigidbody2D> ().AddTorque (60 * Time.deltaTime);
				}
				else if (backWheelColl.coll == null && frontWheelColl.coll == null)
				{
					bikeTimer += Time.deltaTime;
					if (bikeTimer >= 0.01f)
					{
						currentRotPos += 300f * bikeTimer;
						bikeTimer = 0.0f;
					}
					// Airborne braking also adds to currentRotPos, so braking flips earn stars the
					// same way as throttle flips.
					bikeBody.GetComponent<Rigidbody2D> ().AddTorque (-4);
					bikeBody.GetComponent<Rigidbody2D> ().angularVelocity = 300.0f;
				}
			}
			else
			{
				// Coasting in the air: a small backward push, plus extra torque and heavier
				// gravity only while the body angle is between 60 and 100 degrees.
				if (backWheelColl.coll == null && frontWheelColl.coll == null)
				{
					bikeBody.GetComponent<Rigidbody2D> ().AddForce (-transform.right * 1.8f);
					if (bikeBody.transform.rotation.eulerAngles.z >= 60)
					{
						if (bikeBody.transform.rotation.eulerAngles.z <= 100)
						{
							bikeBody.GetComponent<Rigidbody2D> ().AddTorque (-4);
							bikeBody.GetComponent<Rigidbody2D> ().angularVelocity = 300.0f;
							bikeBody.GetComponent<Rigidbody2D> ().gravityScale = 2;
						}
					}
				}

				// Zero torque adds nothing here; both wheels on the ground simply get no drive
				// force while coasting.
				if (backWheelColl.coll != null && frontWheelColl.coll != null)
				{
					backWheel.GetComponent<Rigidbody2D> ().AddTorque (0);
					frontWheel.GetComponent<Rigidbody2D> ().AddTorque (0);
				}
				if (motorSpeaker.pitch > 1.0f) // Fall motor sound pitch
				{
					motorSpeaker.pitch -= Time.deltaTime * 3;
				}
			}

			// Whenever both wheels are airborne, wheel spin is pinned to 0.5 and gravity to 1.5;
			// this runs after the branches above, so it replaces the gravity scale of 2 set there.
			if (backWheelColl.coll == null && frontWheelColl.coll == null)
			{
				backWheel.GetComponent<Rigidbody2D> ().angularVelocity = 0.5f;
				frontWheel.GetComponent<Rigidbody2D> ().angularVelocity = 0.5f;
				bikeBody.GetComponent<Rigidbody2D> ().gravityScale = 1.5f;
			}
		}

		// Cahnge fround sprite (bright & pastel) and increase point count 
		if (backWheelColl.coll != null && frontWheelColl.coll != null && gameStart == true)
		{
			StartCoroutine(changeGroundSprite(backWheelColl.coll));
		}

		// if bikebody collided with ground, active game over
		if (bikeBodyColl.coll != null)
		{
			gameStart = false;
			StartCoroutine (deathActions ()); // dirt, crash sound, image animations and base pos
		}

		if (bikeBodyColl.trig != null || frontWheelColl.trig != null ||backWheelColl.trig != null)
		{
			gameStart = false;
			StartCoroutine (deathActions ()); // dirt, crash sound, image animations and base pos
		}

		// Touching a trigger (water) freezes each touching part in place.
		if (bikeBodyColl.trig != null)
		{
			bikeBody.GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
			bikeBody.GetComponent<Rigidbody2D> ().angularVelocity = 0.0f;
		}	

		if (frontWheelColl.trig != null)
		{
			frontWheelColl.GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
			frontWheelColl.GetComponent<Rigidbody2D> ().angularVelocity = 0.0f;
		}

		if (backWheelColl.trig != null)
		{
			backWheel.GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
			backWheel.GetComponent<Rigidbody2D> ().angularVelocity = 0.0f;
		}

	}

	/// <summary>
	/// Needs objects tagged bikeBody, backWheel and frontWheel in the scene; wheeljoints is
	/// expected to hold at least two joints for deathActions.
	/// </summary>
	void findGameObjects()
	{
		bikeBody = GameObject.FindGameObjectWithTag ("bikeBody"); // Bike body
		wheeljoints = bikeBody.GetComponents<WheelJoint2D> ();
		backWheel = GameObject.FindGameObjectWithTag ("backWheel"); // Back Wheel
		frontWheel = GameObject.FindGameObjectWithTag ("frontWheel"); // Front Wheel

		bikeBodyColl = bikeBody.GetComponent<colliderConroller> ();
		frontWheelColl = frontWheel.GetComponent<colliderConroller> ();
		backWheelColl = backWheel.GetComponent<colliderConroller> ();
	}

	/// <summary>
	/// Freezing X position keeps the bike still until the first accelerate or brake press lifts the
	/// constraints.
	/// </summary>
	void startSettings()
	{

		//Change bike sprite to selected bike in Menu Scene
		bikeBody.GetComponent<SpriteRenderer>().sprite = vars.bikes[selectedBikeIndex].bikeBodySprite;
		frontWheel.GetComponent<SpriteRenderer>().sprite = vars.bikes[selectedBikeIndex].bikeWhellSprite;
		backWheel.GetComponent<SpriteRenderer>().sprite = vars.bikes[selectedBikeIndex].bikeWhellSprite;

		// Start rigidibody body constrains
		bikeBody.GetComponent<Rigidbody2D> ().constraints = RigidbodyConstraints2D.FreezePositionX;
		// Bool settings
		gameStart = false;
		aclerateActive = false;
		breakActive = false;
		score = 0;

		// True here means the death sequence has not run yet.
		deathState = true;
	}

	// Acleration controlls
	public void acleratingDown () 
	{
		if (gameStart == false)
		{
			// Activate bike controller
			bikeBody.GetComponent<Rigidbody2D> ().constraints = RigidbodyConstraints2D.None;

			// Acleration bool on, start game bool on
			aclerateActive = true;
			gameStart = true;

			Camera.main.GetComponent<UI>().hideGameHints();

		}
		else
		{
			// Acleration bool on
			aclerateActive = true;
		}
	}

	public void acleratingUp () 
	{	
		// Acleration bool off
		aclerateActive = false;
		dirtParticle ("stop");
		bikeBody.GetComponent<Rigidbody2D> ().angularVelocity = 0;
	}

	// Break controlls
	public void breakingDown () 
	{	
		if (gameStart == false)
		{
			// Activate bike controller and start game
			bikeBody.GetComponent<Rigidbody2D> ().constraints = RigidbodyConstraints2D.None;
			breakActive = true;
			gameStart = true;
			Camera.main.GetComponent<UI>().hideGameHints();
		}
		else
		{
			// Break active bool on
			breakActive = true;
		}
	}

	public void breakingUp () 
	{	
		breakActive = false;
		dirtParticle ("stop");
		bikeBody.GetComponent<Rigidbody2D> ().angularVelocity = 0;
	}

	// Restart function
	public void restart()
	{
		// Reload play scene
		SceneManager.LoadScene("game");
	}

	// Change ground active sprite to passive
	IEnumerator changeGroundSprite(GameObject ground)
	{

		// Which ground is active?
		// Check tag to change sprite

		if (ground.tag == "ground1")
		{	
			backWheelColl.coll.tag = "oldGround";
			updateScore(); // Add score
			updateStars ("update", Mathf.FloorToInt(currentRotPos/ 180)); // Update stars - new stars
			currentRotPos = 0.0f;
			ground.GetComponent<SpriteRenderer>().sprite = vars.ground1SpriteActive;
			yield return new WaitForSeconds(.1f);
			ground.GetComponent<SpriteRenderer>().sprite = vars.ground1SpritePassive;
		}
			
		else if (ground.tag == "ground2")
		{	
			backWheelColl.coll.tag = "oldGround";
			updateScore(); // Add score
			updateStars ("update", Mathf.FloorToInt(currentRotPos/ 180)); // Update stars - new stars
			currentRotPos = 0.0f;
			ground.GetComponent<SpriteRenderer>().sprite = vars.ground2SpriteActive;
			yield return new WaitForSeconds(.2f);
			ground.GetComponent<SpriteRenderer>().sprite = vars.ground2SpritePassive;
		}

		else if (ground.tag == "ground3")
		{	
			backWheelColl.coll.tag = "oldGround";
			updateScore(); // Add score
			updateStars ("update", Mathf.FloorToInt(currentRotPos/ 180)); // Update stars - new stars
			currentRotPos = 0.0f;
			ground.GetComponent<SpriteRenderer>().sprite = vars.ground3SpriteActive;
			yield return new WaitForSeconds(.2f);
			ground.GetComponent<SpriteRenderer>().sprite = vars.ground3SpritePassive;
		}

		else if (ground.tag == "ground4")
		{
			backWheelColl.coll.tag = "oldGround";
			updateScore(); // Add score
			updateStars ("update", Mathf.FloorToInt(currentRotPos/ 180)); // Update stars - new stars
			currentRotPos = 0.0f;
			ground.GetComponent<SpriteRenderer>().sprite = vars.ground4SpriteActive;
			yield return new WaitForSeconds(.2f);
			ground.GetComponent<SpriteRenderer>().sprite = vars.ground4SpritePassive;
		}
	}

	/// <summary>
	/// Best score is saved the moment it is beaten, not at game over.
	/// </summary>
	void updateScore()
	{
		score += 1;
		GameObject.Find ("inGameScore").GetComponent<Text>().text = score.ToString();
		if (score > PlayerPrefs.GetInt("bestScore"))
		{
			PlayerPrefs.SetInt("bestScore",score);
			PlayerPrefs.Save();
		}
		speaker1.PlayOneShot (vars.scoreSound);
	}

	void dirtParticle (string state)
	{
		if (state == "play")
		{
			// Start dirt particle
			if (!bikeBody.transform.FindChild ("bikeDirt").GetComponent<ParticleSystem> ().isPlaying)
				bikeBody.transform.FindChild ("bikeDirt").GetComponent<ParticleSystem> ().Play ();
		}
		else if (state == "stop")
		{
			bikeBody.transform.FindChild ("bikeDirt").GetComponent<ParticleSystem> ().Stop();
		}

	}

	/// <summary>
	/// "write" only shows the saved total; "update" with a count of zero does nothing, so landings
	/// without a flip make no animation or sound.
	/// </summary>
	public void updateStars (string state, int count)
	{
		// Write - Total Stars - Selected Bikes - at Start
		if (state == "write")
		{
			GameObject.Find ("totalStars").GetComponent<Text>().text = PlayerPrefs.GetInt ("totalStars")
				.ToString ();
		}
		// Update - Total Stars - Selected Bikes - in game
		else if (state == "update" && count != 0)
		{
			// Save total stars
			PlayerPrefs.SetInt ("totalStars",PlayerPrefs.GetInt ("totalStars") + count);
			PlayerPrefs.Save ();

			// Active new stars animation
			GameObject newObj;
			newObj = Instantiate (starAnimation,
				new Vector3 (bikeBody.transform.position.x + 1.0f,bikeBody.transform.position.y + 2.0f,-1),
				Quaternion.Euler (0, 0, 0)) as GameObject;

			// The star prefab is expected to have the text mesh as child 1 and the star image as
			// child 0.
			newObj.transform.GetChild (1).GetComponent<TextMesh> ().color = vars.newCoinTextColor;

			if (count >= 2)
			{
				newObj.transform.GetChild(1).GetComponent<TextMesh>().text = vars.newCoinSecondText + count;
			}		
			else
			{
				newObj.transform.GetChild (1).GetComponent<TextMesh> ().text = vars.newCoinText + count;
			}
			
			// Write total stars
			GameObject.Find ("totalStars").GetComponent<Text>().text = PlayerPrefs.GetInt ("totalStars")
				.ToString ();

			// Play coin sound
			speaker1.PlayOneShot (vars.coinSound);
		}
	}

	/// <summary>
	/// The 0.1 s delay lets trigger state settle before the water check picks the splash sound.
	/// </summary>
	IEnumerator deathActions()
	{	
		yield return new WaitForSeconds (.1f);

		// Do once
		if (deathState)
		{
			// Stop motor sound
			motorSpeaker.Stop ();
			// Crash sound and if fell the water, plunge sound
			speaker1.PlayOneShot (vars.crashSound);
			if (bikeBodyColl.trig != null)
			{
				speaker2.PlayOneShot (vars.waterSplashSound);
			}

			// Disabling both wheel joints lets the wheels fall off the body.
			wheeljoints[0].enabled = false;
			wheeljoints[1].enabled = false;

			// Active text animation and choose a random death text
			GameObject newObj;
			newObj = Instantiate (deathTextAnimation,
				new Vector3 (bikeBody.transform.position.x,bikeBody.transform.position.y + 2.0f,-1),
				Quaternion.Euler (0, 0, 0)) as GameObject;

			newObj.transform.GetChild (0).GetComponent<TextMesh> ().color = vars.deathTextColor;
			newObj.transform.GetChild (0).GetComponent<TextMesh> ().text = 
				vars.deathTexts[UnityEngine.Random.Range(0,vars.deathTexts.Length)]; // Choose a random txt

			// Shake Camera
			Camera.main.GetComponent<cameraFollow>().shakeCamera = true;

			// Game over
			Camera.main.GetComponent<UI> ().gameOver (); 

			deathState = false;
		}
	}
}
