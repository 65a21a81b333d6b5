/*
 * Turns three scroll offsets into initials: each yValue divided by snapValue and rounded picks a
 * letter, e.g. 2 × snapValue gives C. The three letters are saved as the current court's player
 * name.
 */
using UnityEngine;

public class HighScoreLetters : MonoBehaviour {

	public ScrollingText letter1;
	public ScrollingText letter2;
	public ScrollingText letter3;

	public float snapValue;

	public string[] alphabet = {
		"A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z"
	};

	public void SaveLetters(){
		float let1 = letter1.yValue;
		float let2 = letter2.yValue;
		float let3 = letter3.yValue;
		string name = alphabet [ Mathf.RoundToInt ( let1 / snapValue)] + alphabet [Mathf.RoundToInt ( let2 / snapValue)] + alphabet [Mathf.RoundToInt( let3 / snapValue)];
		SaveLoad.instance.playerNames [GameManager.instance.courtNum] = name;
		print (name);
	}
}
