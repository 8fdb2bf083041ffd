using UnityEngine;
using System.Collections.Generic;

// Game settings, loaded by the scripts from Resources/managerVarsContainer

public class managerVars : ScriptableObject {

	// Splash
	public bool					splashActive; // Show splash image before the game
	public Sprite				splashImage; // Splash image
	public float				splashScreenTimer; // Splash time in seconds

	// Bikes, grounds and themes
	public bikeItem[]			bikes; // Selectable bikes
	public groundItem[]			grounds; // Ground prefabs to spawn
	public List<themeItem>		themes; // Background themes

	// Ground sprites
	public Sprite				ground1SpriteActive;
	public Sprite				ground2SpriteActive;
	public Sprite				ground3SpriteActive;
	public Sprite				ground4SpriteActive;
	public Sprite				ground1SpritePassive;
	public Sprite				ground2SpritePassive;
	public Sprite				ground3SpritePassive;
	public Sprite				ground4SpritePassive;

	// Stars
	public Sprite				starImg; // Star image of the star animation
	public string				newCoinText; // Text of one new star
	public string				newCoinSecondText; // Text of two or more new stars
	public Color				newCoinTextColor;

	// Death texts
	public string[]				deathTexts; // One is shown at random
	public Color				deathTextColor;

	// Sounds
	public AudioClip			scoreSound;
	public AudioClip			coinSound;
	public AudioClip			crashSound;
	public AudioClip			waterSplashSound;
}

[System.Serializable]
public class bikeItem {
	public Sprite				bikeBodySprite;
	public Sprite				bikeWhellSprite;
}

[System.Serializable]
public class groundItem {
	public GameObject			groundPrefab;
	public float				groundXPosition; // Distance to the next ground
}

[System.Serializable]
public class themeItem {
	public Texture				windTexture;
	public Texture				waterTexture;
	public Texture				firtBackground;
	public Texture				secondBackground;
	public Texture				cloudsTexture;
	public Texture				mainBackground;
	public Sprite				groundSprite;
}
