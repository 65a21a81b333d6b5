/*
 * Fills one row per score text from saved data. Names change only when the saved name is not
 * empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderBoard : MonoBehaviour {

	public Text[] scores;
	public Text[] names;

	public void Reset() {
		for (int i = 0; i < scores.Length; i++) {
			if (SaveLoad.instance.playerNames [i] != string.Empty) {
				names [i].text = SaveLoad.instance.playerNames [i] + " :";
			}
			scores [i].text = SaveLoad.instance.highScores [i].ToString();
		}
	}
}
