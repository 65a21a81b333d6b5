/*
 * When enabled, hides every ball model and then shows only the one at SaveLoad's selectedBall
 * index.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class LivesCosmetic : MonoBehaviour
{
    public GameObject[] balls;

    void OnEnable()
    {
        foreach(GameObject n in balls)
        {
            n.SetActive (false);
        }
        balls [SaveLoad.instance.selectedBall].SetActive (true);
    }
}
