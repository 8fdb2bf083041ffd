using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Splash Settings

public class splashScreen : MonoBehaviour {

	public managerVars vars;
	public GameObject splashImage;

	void OnEnable()
	{
		vars = Resources.Load<managerVars>("managerVarsContainer");
	}

	// Use this for initialization
	void Start () {

		// Setting first menu state int to 0 so menu opens for the first time
		PlayerPrefs.SetInt ("firstMenuState", 0);

		// Open Splash Screen if activated from managerVarsContainer
		if (vars.splashActive)
		{
			splashImage.GetComponent<Image> ().sprite = vars.splashImage;
			StartCoroutine (changeScene (vars.splashScreenTimer)); // Start coroutine - change scene after wait ... second
		}
		else
		{
			// The image is made transparent so nothing flashes before the game scene loads.
			splashImage.GetComponent<Image> ().color = new Color32(0,0,0,0); // Transparent image
			SceneManager.LoadScene ("game");
		}

	}

	IEnumerator changeScene (float time) // Change scene after wait ...
	{
		yield return new WaitForSeconds(time);
		SceneManager.LoadScene ("game"); // Load Game Scene
	}

}
