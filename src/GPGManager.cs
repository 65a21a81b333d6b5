/*
 * Toggles two groups of UI objects in opposite directions, and shows a failure object when
 * SignInFailed is called.
 */
using UnityEngine;

public class GPGManager : MonoBehaviour {

	public GameObject signInFailed;
	public GameObject logIn;
	public GameObject signedInButton;
	public GameObject[] signedInButtons;

	public void GPGButtons(bool active) {
		signedInButton.SetActive (!active);

		foreach (GameObject button in signedInButtons) {
			button.SetActive (active);
		}
	}

	public void SignInFailed() {
		signInFailed.SetActive (true);
	}
}
