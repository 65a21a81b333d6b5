/*
 * Holds the player's progress and settings on one component. Save copies them into a SaveData, and
 * XmlSerializer writes it to save.xml in the persistent data folder, replacing the whole file;
 * AddGem saves after every change. Load reads that file back and falls back to current values if
 * it is missing or unreadable. It then reapplies the sound toggles, level tiles and hoop and ball
 * skins. The same component also signs in to Google Play Games, reports leaderboard scores and
 * shows ads.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using GooglePlayGames;

public class SaveLoad : MonoBehaviour
{
    /// <summary>
    /// Holds the first SaveLoad to run Awake. Later copies destroy their own objects.
    /// </summary>
    public static SaveLoad instance = null;

    public HoopCosmetic hoopScript;
    public GPGManager gpgScript;
    public Menu menuScript;

    // Number of hoop and ball items in the shop; the first of each is unlocked.
    public int hoopCount;
    public int ballCount;

    public int gems;
    public List<bool> levelsUnlocked = new List<bool> { true, false, false, false };
    public int[] highScores = new int[4];
    public string[] playerNames = { "", "", "", "" };
    public float[] letterPositions = new float[3];
    public int restores;
    public bool firstLaunch;
    public List<bool> stagesCompleted = new List<bool>(new bool[12]);
    public bool[] hoopUnlocks;
    public bool[] ballUnlocks;
    public int selectedHoop;
    public int selectedBall;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);

        // hoopCount and ballCount must be at least 1, or writing index 0 throws.
        hoopUnlocks = new bool[hoopCount];
        hoopUnlocks[0] = true;
        ballUnlocks = new bool[ballCount];
        ballUnlocks[0] = true;
    }

    void Start()
    {
        PlayGamesPlatform.Activate();
        SignIn();
    }

    public void SignIn()
    {
        // The buttons are updated for both outcomes. The failure notice is shown only when sign-in
        // fails.
        Social.localUser.Authenticate(success =>
        {
            gpgScript.GPGButtons(success);
            if (!success)
            {
                gpgScript.SignInFailed();
            }
        });
    }

    string FilePath()
    {
        return Path.Combine(Application.persistentDataPath, "save.xml");
    }

    public void Save()
    {
        // Lists and arrays are assigned by reference, not copied. The music and sound flags come
        // from GameManager rather than this component.
        SaveData data = new SaveData();
        data.gems = gems;
        data.levelsUnlocked = levelsUnlocked;
        data.highScores = highScores;
        data.playerNames = playerNames;
        data.letterPositions = letterPositions;
        data.restores = restores;
        data.firstLaunch = firstLaunch;
        data.stagesCompleted = stagesCompleted;
        data.hoopUnlocks = hoopUnlocks;
        data.ballUnlocks = ballUnlocks;
        data.selectedHoop = selectedHoop;
        data.selectedBall = selectedBall;
        data.noMusic = GameManager.instance.noMusic;
        data.noSound = GameManager.instance.noSound;

        using (FileStream file = File.Create(FilePath()))
        {
            new XmlSerializer(typeof(SaveData)).Serialize(file, data);
        }
    }

    public void Load()
    {
        SaveData data = null;
        // A missing or unreadable save starts from the defaults.
        try
        {
            using (FileStream file = File.OpenRead(FilePath()))
            {
                data = (SaveData)new XmlSerializer(typeof(SaveData)).Deserialize(file);
            }
        }
        catch (Exception e)
        {
            Debug.Log("No save loaded: " + e.Message);
        }

        // With no data, every field keeps its current value, so the level tiles and skins below
        // still get applied.
        if (data != null)
        {
            gems = data.gems;
            // Loaded arrays replace the ones sized in Awake, so their lengths come from the file,
            // not from hoopCount or ballCount.
            levelsUnlocked = data.levelsUnlocked;
            highScores = data.highScores;
            playerNames = data.playerNames;
            letterPositions = data.letterPositions;
            restores = data.restores;
            firstLaunch = data.firstLaunch;
            stagesCompleted = data.stagesCompleted;
            hoopUnlocks = data.hoopUnlocks;
            ballUnlocks = data.ballUnlocks;
            selectedHoop = data.selectedHoop;
            selectedBall = data.selectedBall;

            // The toggles flip from GameManager's defaults (off); false keeps them from saving.
            if (data.noMusic)
            {
                GameManager.instance.NoMusic(false);
            }
            if (data.noSound)
            {
                GameManager.instance.NoSound(false);
            }
        }

        // Completed stage i unlocks tile i + 1; for example, stage 0 unlocks tile 1.
        for (int i = 0; i < stagesCompleted.Count; i++)
        {
            if (stagesCompleted[i])
            {
                menuScript.LevelTile(i + 1);
            }
        }

        SwapHoop();
        SwapBall();
    }

    public void AddGem(int amount)
    {
        gems += amount;
        // "D2" pads to two digits: 5 shows as "05", while 123 stays "123".
        GameManager.instance.gemText.text = gems.ToString("D2");
        Save();
    }

    public void unlockCourt(int court, int price)
    {
        levelsUnlocked[court] = true;
        // The negated price passes through AddGem, which updates the gem text and saves.
        AddGem(-price);
        GameManager.instance.UnlockLevel();
    }

    public void SwapHoop()
    {
        for (int i = 0; i < hoopScript.hoopStyles.Length; i++)
        {
            hoopScript.hoopStyles[i].SetActive(i == selectedHoop);
        }
    }

    public void SwapBall()
    {
        Ball ball = GameManager.instance.basketBall;
        // The game ball's skin list is only discovered when it is empty.
        if (ball.balls.Count == 0)
        {
            ball.DiscoverBalls();
        }
        ShowBall(ball.balls);
        ShowBall(GameManager.instance.menuBall.GetComponent<BallMenu>().balls);
    }

    void ShowBall(List<GameObject> skins)
    {
        for (int i = 0; i < skins.Count; i++)
        {
            skins[i].SetActive(i == selectedBall);
        }
    }

    public void AddScoreToLeaderboard(string id, int score)
    {
        if (Social.localUser.authenticated)
        {
            // Nothing is sent unless the user is signed in, and the callback ignores the result.
            Social.ReportScore(score, id, success => { });
        }
    }

    public void PlaySponserdMessage()
    {
        Advertisement.Show();
    }
}

/// <summary>
/// XmlSerializer writes these public fields and needs the implicit parameterless constructor.
/// </summary>
public class SaveData
{
    public int gems;
    public List<bool> levelsUnlocked;
    public int[] highScores;
    public string[] playerNames;
    public float[] letterPositions;
    public int restores;
    public bool firstLaunch;
    public List<bool> stagesCompleted;
    public bool[] hoopUnlocks;
    public bool[] ballUnlocks;
    public int selectedHoop;
    public int selectedBall;
    public bool noMusic;
    public bool noSound;
}
