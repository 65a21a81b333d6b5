/*
 * When enabled, shows the high-score view with letter entry if the current score beats the stored
 * best for the current court, and the plain score view otherwise. SaveLetters saves the initials
 * only under that same condition.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {

	public GameObject scoreText;
	public GameObject highScoreText;
	public GameObject letters;

	public HighScoreLetters letterScript;

	void OnEnable() {
		if (GameManager.instance.score > SaveLoad.instance.highScores[GameManager.instance.courtNum]) {
			scoreText.SetActive (false);
			highScoreText.SetActive (true);
			letters.SetActive (true);
		} else {
			scoreText.SetActive (true);
			highScoreText.SetActive (false);
			letters.SetActive (false);
		}
	}

	public void SaveLetters() {
		if (GameManager.instance.score > SaveLoad.instance.highScores[GameManager.instance.courtNum]) {
			letterScript.SaveLetters ();
		}
	}
}
