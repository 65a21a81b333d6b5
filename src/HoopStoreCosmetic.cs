/*
 * On enable, hides every hoop and shows only the saved selected one.
 */
using UnityEngine;

public class HoopStoreCosmetic : MonoBehaviour {

	public GameObject[] hoops;

	void OnEnable() {
		foreach (GameObject hoop in hoops) {
			hoop.SetActive (false);
		}
		hoops [SaveLoad.instance.selectedHoop].SetActive (true);
	}
}
