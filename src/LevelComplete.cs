/*
 * Level-over panel. UpdatePlayButton shows the saved restore count; below 1 it dims the button and
 * the count to half opacity and disables the button, otherwise both are fully opaque and the
 * button is enabled. ChangeText sets the title.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelComplete : MonoBehaviour {

	public Text title;
	public Text restoresText;
	public GameObject rewardAd;
	public GameObject nextLevel;
	public Image playButton;

	public void UpdatePlayButton() {
		restoresText.text = SaveLoad.instance.restores.ToString ();
		if (SaveLoad.instance.restores < 1) {
			playButton.color = new Color (1, 1, 1, 0.5f);
			restoresText.color = new Color (1, 1, 1, 0.5f);
			playButton.GetComponent<Button> ().enabled = false;
		} else {
			playButton.color = new Color (1, 1, 1, 1);
			restoresText.color = new Color (1, 1, 1, 1);
			playButton.GetComponent<Button> ().enabled = true;
		}
	}

	public void ChangeText(string tex) {
		title.text = tex;
	}
}
