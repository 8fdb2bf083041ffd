using UnityEngine;
using System.Collections;

// Script classifications
// 1. Camera follow xDistance variable (base)
// 2. Shake camera when bike crashed

public class cameraFollow : MonoBehaviour {

	public GameObject				bikePos; // Bike position
	public float					xDistance; // Camera X position - of dist from bike
	public bool						shakeCamera; // True if bike crashed
	public bool						cameraActive; // if false stop Update funcitons
	public Vector3					originalPos; // Camera original

	// Initialize


	void Start () {
		bikePos = GameObject.FindGameObjectWithTag ("bikeBody"); // Find bike gameobject
		xDistance = transform.position.x - bikePos.transform.position.x; // Find x dist from bike
		shakeCamera = false; // Disable cam shake at beginning
		cameraActive = true; // Disable camera Update function if cameraActive = False
	}

	void Update () 
	{
		if (cameraActive == true) // For shake - if cameraActive false dont run functions
		{
			if (shakeCamera == false) // Follow the bike
			{
				transform.position = new Vector3 (bikePos.transform.position.x + xDistance, transform.position.y, -4);
				originalPos = transform.position;
			}
			else // Calculate Shake
			{
				// Only X jitters, scaled by frame time; a new stopShake coroutine starts every
				// shaking frame, and the first to finish ends the shake after 1 s.
				transform.position = new Vector3 (transform.position.x + Random.insideUnitSphere.x * (Time.deltaTime * 2f), transform.position.y, transform.position.z);
				StartCoroutine (stopShake ());
			}
		}
	}

	IEnumerator stopShake()
	{
		yield return new WaitForSeconds(1); // Shake time

		shakeCamera = false; // Off shaking
		transform.position = originalPos; // Camera orginal position
		cameraActive = false;  // Stop Shake Update function (Run just once)
	}
}
