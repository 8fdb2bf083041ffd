using UnityEngine;
using UnityEngine.UI;

// Game hints and game over panel

public class UI : MonoBehaviour {

	public GameObject			gameHints; // Hints shown until the first pedal
	public GameObject			gameOverPanel; // Game over panel
	public Text					bestScore; // Best score text of the game over panel

	public void hideGameHints ()
	{
		gameHints.SetActive (false);
	}

	public void gameOver ()
	{
		gameOverPanel.SetActive (true);
		bestScore.text = PlayerPrefs.GetInt ("bestScore").ToString ();
	}
}
