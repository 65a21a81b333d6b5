/*
 * Runs the shop UI for two categories, "Hoop" and "Ball", chosen through item. Enabling the shop
 * fades in shop music, mutes the game's audio source and shows the selection screen after 0.5 s.
 * Public button handlers wait 0.1 s and act only if clickable is still true, which a swipe on
 * SelectionScreen clears. Purchases spend gems, set an unlock flag, save and refresh materials.
 * Selecting stores itemNum as the chosen hoop or ball, swaps it in and saves.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ShopMenu : MonoBehaviour
{

    public Text[] itemDescription;

    public Text[] gemValue;

    public string item;

    public int itemNum;

    public int itemCost;

    public BoxCollider[] scrollCollider;

    public GameObject hoopItems;

    public Animator hoopAnim;

    public GameObject ballItems;

    public Animator ballAnim;

    public GameObject selectScreen;

    public GameObject purchaseBox;

    public GameObject insufficentGems;

    public GameObject selectBox;

    public GameObject selectButton;

    public GameObject gemButton;

    public GameObject changeButton;

    public GameObject dialogueBox;

    public GameObject backButton2;

    public Menu menuScript;

    public AudioSource shopMusic;
    public AudioSource aud2;
    public AudioClip gemDrop;

    public ScaleTowardsMiddle scaleScript,placeHolderScript;

    public Image border;

    public bool clickable;

    private void OnEnable()
    {
        border.color = Color.white;
        Invoke("TurnOnCosmetics", 0.5F);
        selectButton.SetActive(false);
        gemButton.SetActive(false);
        changeButton.SetActive(true);
        

        // "D2" pads to two digits: 7 shows as "07", while 123 stays "123".
        GameManager.instance.gemText.text = SaveLoad.instance.gems.ToString("D2");
        if (!GameManager.instance.noMusic)
        {
            StartCoroutine(ShopVolume(true));
            GameManager.instance.aud.enabled = false;
        }
    }
    public void ShopMusic(bool toggle)
    {
        if (!GameManager.instance.noMusic)
        {
            StartCoroutine(ShopVolume(toggle));
            if (!GameManager.instance.noSound)
            {
                // Game audio is switched on when the shop music fades out, and off when it fades
                // in, unless sound is muted.
                GameManager.instance.aud.enabled = !toggle;
            }
        }
    }

    /// <summary>
    /// Steps of 0.05 every 0.05 s take about a second to go from 0 to full volume, or back down.
    /// </summary>
    IEnumerator ShopVolume(bool toggle)
    {
        if (toggle)
        {
            shopMusic.Play();
            while (shopMusic.volume < 1)
            {
                shopMusic.volume += 0.05f;
                yield return new WaitForSeconds(0.05f);
            }
            
        }
        if (!toggle)
        {
            while (shopMusic.volume > 0)
            {
                shopMusic.volume -= 0.05f;
                yield return new WaitForSeconds(0.05f);
            }
            shopMusic.Stop();
        }
            
        
    }
    void TurnOnCosmetics()
    {
        selectButton.SetActive(false);
        gemButton.SetActive(false);
        changeButton.SetActive(true);
        selectScreen.SetActive(true);
        
    }
    public void TurnOnSelected()
    {
        Invoke("Selected", 0.1f);
    }
    /// <summary>
    /// Hides the selection screen and slides in the panel for the current category by setting "Out"
    /// to false.
    /// </summary>
    void Selected() {
        if (clickable)
        {
            backButton2.SetActive(true);
            selectScreen.SetActive(false);
            changeButton.SetActive(false);
            switch (item)
            {
                case ("Hoop"):

                    hoopItems.SetActive(true);
                    hoopAnim.SetBool("Out", false);

                    break;
                case ("Ball"):
                    ballItems.SetActive(true);
                    ballAnim.SetBool("Out", false);
                    break;
            }
        }
    }

    public void Close()
    {
        menuScript.uiItemCam.SetActive(false);

        gameObject.SetActive(false);
        
    }
    
    public void UpdateItemDescription(string des)
    {
        foreach(Text text in itemDescription)
        {
            text.text = des;
        }
       
    }
    /// <summary>
    /// Opens the purchase box and records itemCost, which PurchaseItem later checks against the gem
    /// count.
    /// </summary>
    public void UpdateGemValue(int val)
    {
        purchaseBox.SetActive(true);
        gemValue[0].text = "Gems x " + val;
        gemValue[1].text = "Pay "+val+" Gems?";
        itemCost = val;

    }
    public void TogglePurchase(bool val)
    {
        purchaseBox.SetActive(val);
    }
    public void ToggleSelect(bool val)
    {
        selectBox.SetActive(val);

    }

    public void SelectItem()
    {
        Invoke("ItemSelect", 0.1f);
    }
    void ItemSelect()
    {
        if (clickable)
        {
            backButton2.SetActive(false);
            switch (item)
            {
                case ("Hoop"):

                    SaveLoad.instance.selectedHoop = itemNum;
                    SaveLoad.instance.SwapHoop();
                    SaveLoad.instance.Save();
                    hoopAnim.SetBool("Out", true);
                    // The selection screen comes back at 0.5 s, while the panel's out animation
                    // still plays. The item panels turn off at 1 s.
                    Invoke("TurnOffItems", 1);
                    Invoke("TurnOnCosmetics", 0.5F);
                    break;
                case ("Ball"):
                    SaveLoad.instance.selectedBall = itemNum;
                    SaveLoad.instance.SwapBall();
                    SaveLoad.instance.Save();
                    ballAnim.SetBool("Out", true);
                    Invoke("TurnOffItems", 1);
                    Invoke("TurnOnCosmetics", 0.5F);

                    break;
            }
        }
    }
    public void BackButton2()
    {
        switch (item)
        {
            case ("Hoop"):
                hoopAnim.SetBool("Out", true);
                Invoke("TurnOffItems", 1);
                Invoke("TurnOnCosmetics", 0.5F);
                break;
            case ("Ball"):
                ballAnim.SetBool("Out", true);
                Invoke("TurnOffItems", 1);
                Invoke("TurnOnCosmetics", 0.5F);
                break;
        }
    }
    public void TurnOffItems()
    {
        hoopItems.SetActive(false);
        ballItems.SetActive(false);
        // Refreshes the gem display after the item panels close.
        GameManager.instance.gemText.text = SaveLoad.instance.gems.ToString("D2");

    }

    public void TurnOnPurchase()
    {
        Invoke("PurchaseBox", 0.1f);
    }
    /// <summary>
    /// The scroll colliders stay off while the dialogue is open. Only a successful purchase turns
    /// them back on.
    /// </summary>
    void PurchaseBox()
    {
        if (clickable)
        {
            ToggleCollider(false);
            dialogueBox.SetActive(true);
        }
    }



    public void PurchaseItem()
    {


        // A cost equal to the gem count is allowed and leaves 0 gems.
        if (SaveLoad.instance.gems >= itemCost)
        {
            

            switch (item)
            {
                case ("Hoop"):
                    SaveLoad.instance.AddGem(-itemCost);
                    SaveLoad.instance.hoopUnlocks[itemNum] = true;
                    SaveLoad.instance.Save();
                    purchaseBox.SetActive(false);
                    selectBox.SetActive(true);
                    ToggleCollider(true);
                    if (!GameManager.instance.noSound)
                    {
                        aud2.clip = gemDrop;
                        aud2.Play();
                    }
                    break;
                case ("Ball"):
                    SaveLoad.instance.AddGem(-itemCost);
                    SaveLoad.instance.ballUnlocks[itemNum] = true;
                    SaveLoad.instance.Save();
                    purchaseBox.SetActive(false);
                    selectBox.SetActive(true);
                    ToggleCollider(true);
                    if (!GameManager.instance.noSound)
                    {
                        aud2.clip = gemDrop;
                        aud2.Play();
                    }
                    break;
            }
            // The placeholder is refreshed once and then cleared. Later purchases refresh only
            // scaleScript.
            if (placeHolderScript != null)
            {
                placeHolderScript.UpdateMaterial();
                placeHolderScript = null;
            }
            scaleScript.UpdateMaterial();
        }
        else
        {
            // When gems are short, this box shows and the scroll colliders stay disabled.
            insufficentGems.SetActive(true);
        }



    }
    public void ToggleCollider(bool val)
    {
        foreach(BoxCollider col in scrollCollider)
        {
            col.enabled = val;
        }
    }
    public void TurnOff()
    {
        purchaseBox.SetActive(false);
        selectBox.SetActive(false);
    }
}
