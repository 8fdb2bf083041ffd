using UnityEngine;

// This script move background terxtures with different speed to give more depth for player 
// If you dont want to use parallax just delete scrollTextures Function
// You can choose tile texture according to your game background theme with this script.

public class tileTextures : MonoBehaviour {

	public float waterSpeed; // Water till speed (x)
	public float cloudsSpeed; // Cloud till speed (x)
	public float windSpeed; // Wind till speed (x,y)
	public float backBgFirstSpeed; // Back Bg Far speed (x)
	public float backBgSecondSpeed; // Back Bh Near speed (x)

	public Renderer waterTexture; // Renderer of Water
	public Renderer cloudsTexture; // Renderer of Clouds
	public Renderer windTexture; // Renderer of Wind
	public Renderer backBgFirstTexture; // Renderer of BackBg first
	public Renderer backBgSecondTexture; // Renderer of BackBg second
	public Renderer mainBackground; // Main background
	public GameObject groundSprite; // Main ground spite

	public managerVars			vars; // Local script settings (language, bikes, god mode etc.)

	void OnEnable()
	{
		vars = Resources.Load<managerVars>("managerVarsContainer");
	}
	// Initialize
	void Start () 
	{	
		waterSpeed = .8f; 
		cloudsSpeed = .1f; 
		windSpeed = .4f;
		backBgFirstSpeed = .02f;
		backBgSecondSpeed = .01f;
		waterTexture = GameObject.Find ("water").GetComponent<Renderer> ();
		cloudsTexture = GameObject.Find ("clouds").GetComponent<Renderer> ();
		windTexture = GameObject.Find ("wind").GetComponent<Renderer> ();
		backBgFirstTexture = GameObject.Find ("backBgFirst").GetComponent<Renderer> ();
		backBgSecondTexture = GameObject.Find ("backBgSecond").GetComponent<Renderer> ();

		changeTextures ();
	}

	void Update ()
	{
		// Small trick to move slower if u substract horizontal move from Time.time 
		scrollTextures (waterSpeed, waterTexture);
		scrollTextures (cloudsSpeed, cloudsTexture);
		scrollWind (windSpeed, windTexture);
		scrollBackBgFirst (backBgFirstSpeed, backBgFirstTexture);
		scrollBackBgSecond (backBgSecondSpeed, backBgSecondTexture);
	}

	void scrollTextures (float scrollSpeed, Renderer rend) // Move textures on X Asix
	{	
		// Example: after 10 s the water offset is 10 × 0.8 = 8, so the texture must wrap (repeat)
		// for the scroll to loop.
		float newOffSet = Time.time * scrollSpeed;
		rend.material.SetTextureOffset("_MainTex", new Vector2(newOffSet,0));
	}

	void scrollWind (float scrollSpeed, Renderer rend) // Move textures on X and Y axis
	{	
		float newOffSet = Time.time * scrollSpeed;
		// Wind moves twice as fast on X as on Y: a 0.4 speed after 5 s gives offset (4, 2).
		rend.material.SetTextureOffset("_MainTex", new Vector2(newOffSet * 2,newOffSet));
	}

	void scrollBackBgFirst (float scrollSpeed, Renderer rend) // Move textures on X axis with the camera
	{	
		float newOffSet = Camera.main.transform.position.x * scrollSpeed;
		// The far layer uses 0.02 and the near one 0.01 per camera unit; the tiny Y offset is
		// applied the same way to both.
		rend.material.SetTextureOffset("_MainTex", new Vector2(newOffSet,- 0.001f));
	}

	void scrollBackBgSecond (float scrollSpeed, Renderer rend) // Move textures on X axis with the camera
	{	
		float newOffSet = Camera.main.transform.position.x * scrollSpeed;
		// The extra 0.25 shifts the second layer a quarter of a tile so it does not line up with
		// the first.
		rend.material.SetTextureOffset("_MainTex", new Vector2(newOffSet + 0.25f,- 0.001f));
	}

	// Change textures with game Theme GameObject
	void changeTextures ()
	{
		int random = UnityEngine.Random.Range(0,vars.themes.Count); // Random theme

		windTexture.material.SetTexture ("_MainTex", vars.themes [random].windTexture);
		waterTexture.material.SetTexture ("_MainTex", vars.themes [random].waterTexture);
		backBgFirstTexture.material.SetTexture ("_MainTex", vars.themes [random].firtBackground);
		backBgSecondTexture.material.SetTexture ("_MainTex", vars.themes [random].secondBackground);
		cloudsTexture.material.SetTexture ("_MainTex", vars.themes [random].cloudsTexture);
		mainBackground.material.SetTexture ("_MainTex", vars.themes [random].mainBackground);
		groundSprite.GetComponent<SpriteRenderer> ().sprite = vars.themes [random].groundSprite;
	}
}
