/*
 * Shows and sells the unlock for the current court, priced by levelPrices indexed with
 * GameManager's courtNum, so the array needs an entry for each court number.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UnlockLevel : MonoBehaviour
{
    public int[] levelPrices;
    public Text priceText;
    public Text payText;
    public GameObject message;
    public Animator fadeDark;
    public Menu menuScript;

    private void OnEnable()
    {
        priceText.text = "Gems x " + levelPrices[GameManager.instance.courtNum].ToString();
        payText.text = "Pay " + levelPrices[GameManager.instance.courtNum].ToString() + " Gems?";
        // D2 pads single digits: 7 gems shows as 07.
        GameManager.instance.gemText.text = SaveLoad.instance.gems.ToString("D2");
    }
    public void BuyLevel()
    {
        int index = GameManager.instance.courtNum;
        if (SaveLoad.instance.gems >= levelPrices[index])
        {
            menuScript.StartCoroutine(menuScript.TurnOnUnlockMessage("Court Unlocked", "New levels available"));
            SaveLoad.instance.unlockCourt(index, levelPrices[index]);
        }
        else
        {
            // Short of gems, only the message object is shown.
            message.SetActive(true);
        }
    }
}
