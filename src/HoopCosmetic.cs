/*
 * Holds an array of hoop style objects assigned in the Inspector.
 */
using UnityEngine;

public class HoopCosmetic : MonoBehaviour {

	public GameObject[] hoopStyles;
}
