/*
 * Drives the main menu. Button handlers slide panels in and out through Animator "On" bools and
 * share one dark overlay, while Update turns horizontal swipes into court changes or level starts.
 * The ready flag gates presses and swipes; a swipe or game start clears it. Closing a panel fades
 * the overlay and deactivates it one second later through TurnOffFade. Opening a panel cancels
 * that pending call, so a newly shown overlay is not hidden.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class Menu : MonoBehaviour
{
    /// <summary>
    /// Screen position of the last mouse press; Update compares the release position against it to
    /// detect swipes.
    /// </summary>
    Vector3 mousePos;
    public bool ready = true;
    public GameObject menuStuff;
    public GameObject gameStuff;
    public GameObject uiItemCam;
    public GameObject ball;
    public GameObject ballMenu;
    public GameObject gemsUi;
    public GameObject helpCards;
    public GameObject helpCards2;
    public GameObject rewardAd;
    public Animator leaderboard;
    public Animator settings;
    public Animator canvasAnim;
    public Animator levels;
    public Animator GPG;
    public Animator shop;
    public GameObject fadeDark;
    public GameObject message;
    public Text messageTitle;
    public Text messageInfo;
    public Image[] levelTiles;
    public Image[] connectTiles;
    public Transform[] longerRibbon;
    public CameraFollow camScript;
    public Sprite hexagonGold;
    public Sprite hexagon;
    public LevelManager levelScript;

    public Text[] notification;
    /// <summary>
    /// Per-badge counters, indexed in step with notification and longerRibbon.
    /// </summary>
    public int[] notificationNumbers;

    void OnEnable()
    {
        // Shows the menu ball whenever the menu is enabled; OnDisable hides it again.
        ballMenu.SetActive (true);
    }

    /// <summary>
    /// True opens the leaderboard and slides the main canvas away; false reverses both. Opening
    /// also resets the LeaderBoard component.
    /// </summary>
    public void LeaderboardPress(bool trigger)
    {
        if (ready == true) 
        {
            
            leaderboard.SetBool ("On", trigger);
            canvasAnim.SetBool ("Leave", trigger);
            if (trigger == true) {
            	// Stops a close that is still counting down, so the overlay shown below is not
            	// switched off one second later.
            	CancelInvoke("TurnOffFade");
            	fadeDark.SetActive (true);
                leaderboard.gameObject.GetComponent<LeaderBoard>().Reset();
                fadeDark.GetComponent<Animator>().SetBool("FadeOut", false);
            } else {
                // The overlay fades out now and is deactivated after one second, which leaves time
                // for the fade animation.
                Invoke("TurnOffFade", 1f);
                fadeDark.GetComponent<Animator>().SetBool("FadeOut", true);
            }
        }
    }
    public void SettingsPress(bool trigger)
    {
        if (ready == true) {
            settings.SetBool("On", trigger);
            if (trigger == true)
            {
                CancelInvoke("TurnOffFade");
                fadeDark.SetActive(true);
                fadeDark.GetComponent<Animator>().SetBool("FadeOut", false);
            }
            else
            {
                Invoke("TurnOffFade", 1f);
                fadeDark.GetComponent<Animator>().SetBool("FadeOut", true);
            }
        }
    }
    /// <summary>
    /// Opening widens the camera's target field of view by 10, shows the shop and the item camera,
    /// and turns this menu off after 0.5 s. Closing narrows it by 10, stops the shop music and lets
    /// ShopMenu.Close run after 1.5 s. Both paths then match the shop, gems, reward ad and canvas
    /// to trigger, and ZoomCamera applies the new target.
    /// </summary>
    public void ShopPress(bool trigger)
    {
        if (ready == true) {
            if (trigger == true)
            {
                camScript.targetFov+= 10;
                shop.gameObject.SetActive(true);
                uiItemCam.SetActive(true);
                Invoke("TurnOffMenu", 0.5f);
            }
            else
            {
                camScript.targetFov -= 10;
                // Brings back this menu, which TurnOffMenu deactivated when the shop opened; its
                // OnEnable then shows the menu ball again.
                gameObject.SetActive(true);
                shop.gameObject.GetComponent<ShopMenu>().ShopMusic(false);
                shop.gameObject.GetComponent<ShopMenu>().Invoke("Close", 1.5f);
            }
            shop.SetBool("On", trigger);
            gemsUi.SetActive(trigger);
            rewardAd.SetActive(trigger);
            canvasAnim.SetBool("Leave", trigger);
            camScript.ZoomCamera();
        }
    }
    public void TurnOffMenu()
    {
        gameObject.SetActive(false);
    }

    public void GPGPress(bool trigger)
    {
        if (ready == true) {
            GPG.SetBool("On", trigger);
            if (trigger == true)
            {
                CancelInvoke("TurnOffFade");
                fadeDark.SetActive(true);
                fadeDark.GetComponent<Animator>().SetBool("FadeOut", false);
            }
            else
            {
                Invoke("TurnOffFade", 1f);
                fadeDark.GetComponent<Animator>().SetBool("FadeOut", true);
            }
        }
    }


    ///LEVELS
    public void LevelsPress(bool trigger)
    {
        
        if (ready == true) {
            
            levels.SetBool("On", trigger);
            if (trigger == true)
            {
                CancelInvoke("TurnOffFade");
                fadeDark.SetActive(true);
                fadeDark.GetComponent<Animator>().SetBool("FadeOut", false);
            }
            else
            {
                Invoke("TurnOffFade", 1f);
                fadeDark.GetComponent<Animator>().SetBool("FadeOut", true);
            }

            // In high score mode, the main canvas also slides away with the levels panel.
            if (GameManager.instance.highScoreMode == true)
            {
                canvasAnim.SetBool ("Leave", trigger);
            }
        }
    }
    /// <summary>
    /// Help cards show the overlay without the fade animation or a scheduled hide; closing them
    /// leaves the overlay unchanged.
    /// </summary>
    public void HelpPress(bool trigger)
    {
        helpCards.SetActive(trigger);
        if (trigger == true)
        {
            CancelInvoke("TurnOffFade");
            fadeDark.SetActive(true);
        }
    }
    public void HelpPress2(bool trigger)
    {
        helpCards2.SetActive(trigger);
        if (trigger == true)
        {
            CancelInvoke("TurnOffFade");
            fadeDark.SetActive(true);
        }
    }
    /// <summary>
    /// Opening shows the overlay but lets clicks pass through it. Closing fades it out, and
    /// TurnOffFade restores click blocking as it deactivates the overlay.
    /// </summary>
    public void FadeDark(bool trigger)
    {
        if (trigger == true)
        {
            CancelInvoke("TurnOffFade");
            fadeDark.SetActive(true);
            fadeDark.GetComponent<Image>().raycastTarget = false;
        }
        else
        {
            Invoke("TurnOffFade", 1f);
            fadeDark.GetComponent<Animator>().SetBool("FadeOut", true);
        }
    }

    void TurnOffFade()
    {
        fadeDark.GetComponent<Image>().raycastTarget = true;
        fadeDark.SetActive(false);
    }

    /// Notifications
    public void TurnOffNotification(int not)
    {
        // Resets the count, puts the ribbon back at its local origin and hides the badge's parent
        // object.
        notificationNumbers [not] = 0;
        longerRibbon [not].localPosition = new Vector2 (0, 0);
        notification [not].transform.parent.gameObject.SetActive (false);
    }
    public void UpdateNotification(int not)
    {
        // Example: a count of 2 becomes 3, the badge's parent is shown and the text reads "3".
        notificationNumbers [not] ++;
        notification [not].transform.parent.gameObject.SetActive (true);
        notification [not].text = notificationNumbers [not].ToString();
    }

    /// <summary>
    /// Switches the message off, waits half a second and then shows it with the new texts, so the
    /// message object is re-enabled even if it was already visible.
    /// </summary>
    public IEnumerator TurnOnUnlockMessage(string title, string info)
    {
    	message.SetActive(false);
        yield return new WaitForSeconds(0.5f);
    	message.SetActive(true);
    	messageTitle.text = title;
    	messageInfo.text = info;
    }

    #region Level Selecting

    void Update ()
    {
        
        //Scroll levels
        if (Input.GetMouseButtonDown (0)) {
            mousePos = Input.mousePosition;
        }
        // Releases made while a UI element is selected are ignored, so button taps are not also
        // read as swipes or level taps.
        if (EventSystem.current.currentSelectedGameObject == null && Input.GetMouseButtonUp(0) && ready == true) {
            Vector3 mouseUp = Input.mousePosition;
            // A release more than 20 px to the left of the press moves to the next court; more
            // than 20 px to the right moves to the previous one. Example: press at x=500, release
            // at x=470 gives courtNum + 1.
            if (mouseUp.x < mousePos.x - 20) {
                GameManager.instance.courtNum ++;
                StartCoroutine (GameManager.instance.ChangeCourt (GameManager.instance.courtNum, 1, 0));
                ready = false;
            } else if (mouseUp.x > mousePos.x + 20) {
                GameManager.instance.courtNum --;
                StartCoroutine (GameManager.instance.ChangeCourt (GameManager.instance.courtNum, -1, 0));
                ready = false;
            } else if (ready == true && SaveLoad.instance.levelsUnlocked [GameManager.instance.courtNum] == true) 
            {
                // A release within 20 px counts as a tap and acts only on an unlocked court. If
                // firstLaunch is set, it starts the game in high score mode; otherwise it runs the
                // tutorial.
                if (SaveLoad.instance.firstLaunch == true) {
                    StartGame(true);
                }
                else {
                    levelScript.StartTutorial();
                }  
            }
        }
    }
    /// <summary>
    /// Gives tile num-1 the gold hexagon. If tile num exists, it also lights that tile and
    /// connector num-1 and makes the tile clickable. Example: num=3 golds tile 2 and opens tile 3
    /// with connector 2.
    /// </summary>
    public void LevelTile(int num)
    {
        if (levelTiles.Length > num) {
            levelTiles [num].color = Color.white;
            connectTiles [num - 1].color = Color.white;
            levelTiles [num].raycastTarget = true;

        }
        levelTiles [num - 1].GetComponent<Image> ().sprite = hexagonGold;
        levelTiles [num - 1].color = Color.white;
    }
    ///if highMode is true turn on high score level
    public void StartGame(bool highMode)
    {
        // Clears ready so swipes and menu presses are ignored once the game has started.
        ready = false;
        menuStuff.SetActive (false);
        gameStuff.SetActive (true);
        canvasAnim.SetBool ("Leave", true);
        ball.SetActive (true);
        // highScoreMode is only ever set here; a false argument keeps GameManager's current value.
        if (highMode == true) 
        {
            GameManager.instance.highScoreMode = true;
        }
        GameManager.instance.BeginGame();
    }
    #endregion
    void OnDisable()
    {
        // The null check keeps disabling from throwing when the menu ball reference is missing or
        // already destroyed.
        if (ballMenu != null) 
        {
            ballMenu.SetActive (false);
        }
        
    }
}
