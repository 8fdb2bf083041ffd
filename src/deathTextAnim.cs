using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

// Classifications
// 1. Fade out the player death text

public class deathTextAnim : MonoBehaviour {

	public float				alpha; // Color alpha
	public GameObject			deathText; // Text gameobject
	public bool					startAnim; // Fade text condition
	public managerVars			vars; // Manager Vars

	void OnEnable()
	{
		vars = Resources.Load<managerVars>("managerVarsContainer");
	}

	void Start () 
	{
		alpha = 1; 
		startAnim = false;
		deathText = gameObject.transform.GetChild (0).gameObject;
		StartCoroutine (alphaAnimation ());
	}

	/// <summary>
	/// Alpha keeps falling below zero; this object is never destroyed here.
	/// </summary>
	void Update ()
	{
		if (startAnim == true)
		{
			alpha -= Time.deltaTime * 2;
			deathText.GetComponent<TextMesh> ().color = new Color (vars.deathTextColor.r, vars.deathTextColor.g, vars.deathTextColor.b, alpha); 
		}
	}

	/// <summary>
	/// Text stays fully visible for 2 s, then fades out in about 0.5 s.
	/// </summary>
	IEnumerator alphaAnimation() // Wait to fade
	{
		yield return new WaitForSeconds (2); // Wait to fade
		startAnim = true;
	}
}
