using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DigitalRuby.AdvancedPolygonCollider;

// Play star effect when collected
public class starAnimation : MonoBehaviour {

	public GameObject			starImg; // Star img
	public GameObject			flipText; // Star Text
	public float				alpha; // Change star alpha

	public bool					starAnim; // Change star alpha

	public managerVars			vars; // Local script settings (language, bikes, god mode etc.)

	void OnEnable()
	{
		vars = Resources.Load<managerVars>("managerVarsContainer");
	}

	void Start () 
	{
		starImg = gameObject.transform.GetChild (0).gameObject;
		flipText = gameObject.transform.GetChild (1).gameObject;
		alpha = 1;
		starAnim = false;
		starImg.GetComponent<SpriteRenderer> ().sprite = vars.starImg;
		StartCoroutine (startAnima ());
	}

	void Update () 
	{
		if (starAnim == true)
		{
			alpha -= Time.deltaTime * 2;
			starImg.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, alpha); // Change coin alpha
			flipText.GetComponent<TextMesh> ().color = new Color (vars.newCoinTextColor.r, vars.newCoinTextColor.g, vars.newCoinTextColor.b, alpha); // Change text alpha

			// Start moving to right
			transform.position = Vector2.MoveTowards (transform.position, new Vector2 
				(transform.position.x + 2, transform.position.y + 2), 3 * Time.deltaTime);
			// Destroy gameobject
			Destroy (gameObject, 1f);

		}
	}

	IEnumerator startAnima ()
	{
		yield return new WaitForSeconds(1f);
		starAnim = true;
	}
}
