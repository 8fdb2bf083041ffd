using UnityEngine;

// This script detects collision enter and exit use this in until script

public class colliderConroller : MonoBehaviour {

	public GameObject coll;
	public GameObject trig;

	void Start () {}

	void Update () {}

	/// <summary>
	/// Holds only the most recent contact; leaving any collider clears it even if another is still
	/// touching.
	/// </summary>
	void OnCollisionEnter2D (Collision2D coll2)
	{
		coll = coll2.gameObject;
	}

	void OnCollisionExit2D (Collision2D coll2)
	{
		coll = null;
	}

	void OnTriggerEnter2D (Collider2D trig2)
	{
		trig = trig2.gameObject;
	}

	void OnTriggerExit2D (Collider2D trig2)
	{
		trig = null;
	}

}
