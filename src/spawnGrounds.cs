using UnityEngine;
using DigitalRuby.AdvancedPolygonCollider;

// Spawn ground needed prefabs, and close colliders for performance

public class spawnGrounds : MonoBehaviour {

	public GameObject				lastGround; // Keep last spawned ground
	public GameObject				startGround; // Play-landscape begining ground
	public int						randomGround; // Randome ground
	/// <summary>
	/// Counted by tag every frame, so spawned prefabs must be tagged "spawnGrounds" or spawning
	/// never stops.
	/// </summary>
	public int						spawnedGroundsCount; // Count spawned grounds no over the 3
	public int						lastRandom; // Keep last spawned object size

	public colliderConroller		destroyTrigger; // Destory trigger, destroy last object before spawning new

	public managerVars				vars; // Local script settings (language, bikes, god mode etc.)



	void OnEnable()
	{
		vars = Resources.Load<managerVars>("managerVarsContainer");	
	}

	void Start () 
	{
		lastGround = null; // Last ground
		destroyTrigger = GameObject.Find ("destroyTrigger").GetComponent<colliderConroller>(); // Find destory trigger
	}

	void Update ()
	{
		spawnedGroundsCount = GameObject.FindGameObjectsWithTag ("spawnGrounds").Length; // Count spawned grounds and keep it under

		// Spawn grounds once count is under the 3
		if (spawnedGroundsCount < 3)
		{
			spawnGround ();
		}

		// destory trigger
		if (destroyTrigger.trig != null)
		{
			Destroy (destroyTrigger.trig.gameObject);
		}
	}

	// Spawn ground if spawned ground count less 3
	void spawnGround ()
	{
		randomGround = UnityEngine.Random.Range(0,vars.grounds.Length);

		// Next ground - placed after the last spawned ground
		if (lastGround != null)
		{
			// The offset uses the previous ground's groundXPosition, since the spacing depends on
			// the size of the piece being followed.
			lastGround = Instantiate (vars.grounds[randomGround].groundPrefab, new Vector3 (lastGround.transform.position.x + vars.grounds[lastRandom].groundXPosition, 0, 0), Quaternion.identity) as GameObject;
			lastRandom = randomGround;

			foreach (Transform ground in lastGround.transform)
			{
				otoCollider (ground);
			}
		}
		else
		{
			// First spawned ground - x position 2.0f
			lastGround = Instantiate (vars.grounds[randomGround].groundPrefab, new Vector3 (2.0f, 0, 0), Quaternion.identity) as GameObject;
			lastRandom = randomGround;

			foreach (Transform ground in lastGround.transform)
			{
				otoCollider (ground);
			}
		}

	}

	/// <summary>
	/// Colliders are added at runtime after the passive sprite is set, so the polygon fits that
	/// sprite. ground4 pieces get them on each child instead of on themselves.
	/// </summary>
	void otoCollider (Transform ground)
	{
		// Add advanced polygon collider to active ground's child
		if (ground.tag == "ground1")
		{
			ground.GetComponent<SpriteRenderer>().sprite = vars.ground1SpritePassive;
		}
		else if (ground.tag == "ground2")
		{
			ground.GetComponent<SpriteRenderer>().sprite = vars.ground2SpritePassive;
		}
		else if (ground.tag == "ground3")
		{
			ground.GetComponent<SpriteRenderer>().sprite = vars.ground3SpritePassive;
		}
		else if (ground.tag == "ground4")
		{
			foreach (Transform groundCh in ground.transform)
			{
				groundCh.GetComponent<SpriteRenderer>().sprite = vars.ground4SpritePassive;
				groundCh.gameObject.AddComponent<AdvancedPolygonCollider> ();	
			}
		}

		if (ground.tag != "ground4")
		{
			ground.gameObject.AddComponent<AdvancedPolygonCollider> ();	
		}
	}
}
