/*
 * Persistent singleton that runs the shooting rounds across several courts. Start loads saved data
 * through SaveLoad, picks the highest unlocked court, activates its ground and stage, and starts
 * the ambient sound. In play, AddScore raises score, draws tally sprites and moves shootLine and
 * the camera through NextPosition. TakeLife counts misses until the game-over or level-over UI
 * opens, and EndGame and Reset save the score and return to the menu. score, courtNum, lives and
 * the fields written on camScript are shared by nearly every method, and ChangeCourt is a
 * coroutine that slides one court in and the previous one out.
 */
using System.Collections;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class GameManager : MonoBehaviour
{
	// SINGLETON PATTERN

	public static GameManager instance = null;

	public int score;
	int count;

	/// <summary>
	/// Attempts left at the current shot position; TakeLife lowers it and ResetLives puts it back
	/// to 3.
	/// </summary>
	public int lives = 3;

	public Text scoreUi;
	public Text[] scoreText;
	public Text gemText;
	public GameObject lockedText;

	public GameObject menuUi;
	public GameObject gameUi;
	public GameObject gameOverUi;
	public GameObject levelOverUi;
	public GameObject startRibbon;
	public GameObject ribbonButtons;
	public GameObject gemsButton;
	public GameObject adButton;
	public GameObject gem;
	public GameObject[] stages;

	GameObject spawnedGem;

	public Ball basketBall;
	public GameObject[] courts;
	public int courtNum;
	public SpriteRenderer[] scoreCount;
	public Sprite[] tally;
	public GameObject[] livesObj;

	public Vector3[] drivewayPos;
	public Vector3[] court1Pos;
	public Vector3[] court2Pos;
	public Vector3[] stadiumPos;
	public Transform shootLine;

	public CameraFollow camScript;
	public GameObject menuBall;
	public Grayscale grayScript;
	Menu menuScript;
	public bool highScoreMode;

	public GameObject noMusicTick;
	public bool noMusic;

	public GameObject noSoundTick;
	public bool noSound;

	public GameObject confetti;
	/// <summary>
	/// Camera size that EndGame restores: 24 by default, 36 while court 3 is showing.
	/// </summary>
	int resetFov = 24;
	/// <summary>
	/// SpawnGem drops a gem when Random.Range(0, chance) returns 1, so the odds are 1 in chance.
	/// Each miss halves it while it is above 3, so 12 becomes 6 and then 3 and stays there; a spawn
	/// sets it to 24.
	/// </summary>
	int chance = 12;

	public GameObject wordsOfEncouragement;

	public LevelManager levelScript;

	public GameObject windParticle;

	public AudioClip stadiumCheer;
	public AudioClip ambientBirds;
	public AudioClip song1;
	public AudioClip unlockLevelSound;
	public AudioSource aud;
	public AudioSource aud2;

	public Transform zoomPoint;

	/// <summary>
	/// True from StageUnlockCourt until FinishUnlocking, so that ChangeCourt does not set
	/// menuScript.ready back on in the middle of an unlock.
	/// </summary>
	bool unlockingCourt;

	void Awake()
	{
		// SINGLETON PATTERN SET UP

		// if the instance variable hasn't already been set
		if (instance == null)
		{
			// This object will become the instance (Only happens once when game loads)
			instance = this;
		}
		else if (instance != this) // Everytime a new game loads, prob restarting, a new GameManager object is instantiated on that scene
		{
			Destroy(gameObject); // Make sure that there is only one GameManager
		}

		// Prevent GameManager from being destroyed when loading a new scene
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		// Make sure instance is an object before Loading
		if (instance == this) {

			// Only the surviving singleton loads saved data.
			SaveLoad.instance.Load();
		}

		menuScript = menuUi.GetComponent<Menu>();

		gemText.text = SaveLoad.instance.gems.ToString("D2");

		// courtNum ends at the last unlocked index, e.g. unlocked [true, true, false, false] gives
		// court 1.
		for (int i = 0; i < SaveLoad.instance.levelsUnlocked.Count; i++)
		{
			if (SaveLoad.instance.levelsUnlocked[i])
			{
				courtNum = i;
			}
		}

		foreach (GameObject ground in courts)
		{
			ground.SetActive(false);
		}

		courts[courtNum].SetActive(true);
		stages[courtNum].SetActive(true);

		// Court 3 uses a wider view of 36, and resetFov keeps that value for EndGame.
		if (courtNum == 3) {
			camScript.GetComponent<Camera>().orthographicSize = 36;
			camScript.targetFov = resetFov = 36;
		}

		LoadSound ();
	}

	void LoadSound() {

		// Court 3 plays the crowd clip and the others play birds; nothing plays when noSound is
		// set.
		if (!noSound) {
			aud.enabled = true;
			if (courtNum == 3) {
				aud.clip = stadiumCheer;
			} else {
				aud.clip = ambientBirds;
			}
			aud.Play ();
		}
	}

	public void BeginGame() {

		// In high-score mode the shot starts at the court's position table entry at index score,
		// with height fixed at 0.25. On court 3 any running HighScoreStadium coroutine is stopped
		// before a new one starts, so two never run at once.
		if (highScoreMode) {
			switch (courtNum) {
			case 0:
				shootLine.position = new Vector3 (drivewayPos [score].x, 0.25f, drivewayPos [score].z);
				break;
			case 1:
				shootLine.position = new Vector3 (court1Pos [score].x, 0.25f, court1Pos [score].z);
				break;
			case 2:
				shootLine.position = new Vector3 (court2Pos [score].x, 0.25f, court2Pos [score].z);
				break;
			case 3:
				shootLine.position = new Vector3 (stadiumPos [score].x, 0.25f, stadiumPos [score].z);
				if (levelScript.levelCo != null) {
					StopCoroutine (levelScript.levelCo);
				}
				levelScript.levelCo = StartCoroutine (levelScript.HighScoreStadium());
				break;
			}

			camScript.targetFov = 10f;
			basketBall.Reset();
		
		}
			
		// ResetCamera aims relative to this point.
		zoomPoint.position = new Vector3 (0, 0, 11);

		gemText.transform.parent.gameObject.SetActive (true);

		gameUi.SetActive(true);

		menuScript.Invoke("TurnOffMenu", 0.5f);

		ResetCamera ();

		livesObj [0].transform.parent.position = Vector3.zero;

		camScript.lookHeight = 2;
	}

	public void ResetCamera() {
		if (highScoreMode) {

			// ANGLE THE SHOT
			camScript.highScore = true;
			// Places the camera behind the shot, four times the shot-to-zoomPoint distance. For
			// example, shootLine (0, 0.25, 8) and zoomPoint (0, 0, 11) give newPos (0, 1.25, -4),
			// then x = 0 and y = 12 + 3.6 + 0 = 15.6.
			camScript.newPos = shootLine.position - (zoomPoint.position - shootLine.position) * 4;
			camScript.newPos.x = camScript.newPos.x * 0.75f;
			camScript.newPos.y = 12f - (camScript.newPos.z * 0.9f) + (Mathf.Abs(camScript.newPos.x) * 0.2f);
			if (score == 0) {
				camScript.targetFov = 10;
			}

		} else {
			camScript.highScore = false;
			// Outside high-score mode the camera sits 20 units beyond the shot on the same side as
			// its x, taken from the sign |x|/x, or at -20 when x is 0. In z it sits 18.5 units on
			// the side given by z - 12, so z = 8 gives -10.5.
			if (Mathf.Abs (shootLine.position.x) > 0) {
				camScript.newPos.x = 20f * (Mathf.Abs (shootLine.position.x) / shootLine.position.x) + shootLine.position.x;
			} else {
				camScript.newPos.x = -20f;
			}

			if (Mathf.Abs(shootLine.position.z) > 0) {
				camScript.newPos.z = 18.5f * (Mathf.Abs (shootLine.position.z - 12) / (shootLine.position.z - 12)) + shootLine.position.z;
			} else {
				camScript.newPos.z = 7.5f;
			}

			print (shootLine.position.z);
		}
	}

	/// <summary>
	/// Forces high-score mode on. Reset then saves and zeroes the score before the camera returns
	/// to orgPos and resetFov and the shot line goes back to (0, 0, 8).
	/// </summary>
	public void EndGame() {
		highScoreMode = true;
		gemText.transform.parent.gameObject.SetActive (false);
		Reset();
		menuScript.gameObject.SetActive(true);

		menuScript.canvasAnim.SetBool("Leave", false);

		camScript.newPos = camScript.orgPos;
		camScript.targetFov = resetFov;
		camScript.highScore = false;

		shootLine.position = new Vector3 (0, 0, 8);
		menuScript.ready = true;
		camScript.lookHeight = 5;
	}				
	
	/// <summary>
	/// NextPosition runs before SpawnGem, so the gem's z range uses the new shootLine position;
	/// "D2" shows 7 as "07".
	/// </summary>
	public void AddScore(int num) {
		score += num;
		count += num;
		scoreText[0].text = scoreText[1].text = score.ToString("D2");


		StartCoroutine (PlayConfetti ());

		wordsOfEncouragement.SetActive (true);

		NextPosition();
		SpawnGem ();

	}

	public IEnumerator PlayConfetti() {

		// Plays each confetti particle system in turn, with a random 0.1 to 0.2 second gap between
		// them; each one's audio plays only when sound is on.
		foreach (ParticleSystem par in confetti.GetComponentsInChildren<ParticleSystem>()) {
			if (!noSound) {
				par.GetComponent<AudioSource> ().Play ();
			}
			par.Clear();
			par.Play();
			yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 0.2f));
		}
	}

	public void SpawnGem() {
		if (UnityEngine.Random.Range(0, chance) == 1)
		{
			// The gem lands with x in [-4.5, 4.5] and z from one past the truncated shot z up to
			// 12. It is parented to the current court so it hides with that court.
			spawnedGem = Instantiate(gem, new Vector3(UnityEngine.Random.Range(-4.5f, 4.5f), 1f, UnityEngine.Random.Range((int)shootLine.position.z + 1f, 12f)), Quaternion.identity);
			spawnedGem.transform.parent = courts[courtNum].transform;
			chance = 24;
		}
		else if (chance > 3)
		{
			chance /= 2;

		}
	}

	/// <summary>
	/// WaitForSecondsRealtime ignores Time.timeScale. After the wait the next court slides in with
	/// direction 1, its unlock is recorded, and the message is shown.
	/// </summary>
	public IEnumerator StageUnlockCourt() {
		menuScript.ready = false;
		unlockingCourt = true;
		menuBall.SetActive (false);
		yield return new WaitForSecondsRealtime(0.5f);
		courtNum++;
		StartCoroutine (ChangeCourt (courtNum, 1, 0));
		SaveLoad.instance.unlockCourt (courtNum, 0);
		menuScript.StartCoroutine (menuScript.TurnOnUnlockMessage ("Court Unlocked","New levels available"));
	}

	/// <summary>
	/// Clears the locked-court UI and the grayscale and dark fade. It also cancels the pending
	/// TurnOnAdButton from ChangeCourt so the ad button does not come back.
	/// </summary>
	public void UnlockLevel() {
		// Unlock Court here
		menuScript.ready = false;
		lockedText.SetActive (false);
		gemsButton.SetActive (false);
		CancelInvoke ("TurnOnAdButton");
		adButton.SetActive (false);
		gemText.transform.parent.gameObject.SetActive (false);
		grayScript.Blend (false);
		menuScript.FadeDark (false);
		if (!noSound) {
			aud2.clip = unlockLevelSound;
			aud2.Play ();	
		}
		menuBall.SetActive (true);
		StartCoroutine (FinishUnlocking ());
	}

	/// <summary>
	/// After 5 seconds the sponsored message plays; one second later the menu is restored and
	/// unlockingCourt is cleared.
	/// </summary>
	IEnumerator FinishUnlocking() {
		yield return new WaitForSeconds (5);
		SaveLoad.instance.PlaySponserdMessage ();
		yield return new WaitForSeconds (1);
		menuScript.canvasAnim.SetBool ("Leave", false);
		menuScript.ready = true;
		unlockingCourt = false;
		adButton.SetActive (false);
		menuScript.UpdateNotification (0);
		menuBall.SetActive (true);
	}

	void NextPosition() {
		ResetLives ();
		// Each scoreCount renderer covers five points, e.g. score 7 shows tally[1] on
		// scoreCount[1].
		if (score <= 5) {
			scoreCount[0].sprite = tally[score - 1];
			scoreCount[0].GetComponent<Renderer>().enabled = true;
		} else if(score <= 10) {
			scoreCount[1].sprite = tally[score - 6];
			scoreCount[1].GetComponent<Renderer>().enabled = true;
		} else if(score <= 15) {
			scoreCount[2].sprite = tally[score - 11];
			scoreCount[2].GetComponent<Renderer>().enabled = true;
		} else if(score <= 20) {
			scoreCount[3].sprite = tally[score - 16];
			scoreCount[3].GetComponent<Renderer>().enabled = true;
		}


		// LevelComplete
		if (score == 20)
		{
			// Reaching 20 ends the level: with lives set to 0, TakeLife drops it to -1 and opens
			// the end UI.
			lives = 0;
			TakeLife ();
		}
		else
		{
			// Some scores also change the camera zoom, e.g. court 1 goes to 12 at score 16 and to
			// 14 at score 19.
			switch (courtNum) {
			case 0:
				shootLine.position = new Vector3 (drivewayPos [score].x, 0.25f, drivewayPos [score].z);
				if (score == 19) {
					camScript.targetFov = 14;
				}
				break;
			case 1:
				shootLine.position = new Vector3 (court1Pos [score].x, 0.25f, court1Pos [score].z);
				if (score == 16) {
					camScript.targetFov = 12;
				}
				if (score == 19) {
					camScript.targetFov = 14;
				}
				break;
			case 2:
				shootLine.position = new Vector3 (court2Pos [score].x, 0.25f, court2Pos [score].z);
				if (score == 13) {
					camScript.targetFov = 12;
				}
				if (score == 19) {
					camScript.targetFov = 16;
				}
				break;
			case 3:
				shootLine.position = new Vector3 (stadiumPos [score].x, 0.25f, stadiumPos [score].z);
				break;
			}


			ResetCamera ();
			
		}
	}

	public void ResetLives() {

		// The ball's fade coroutine is stopped before lives and both markers are restored.
		if (basketBall.fade != null) {
			StopCoroutine (basketBall.fade);
		}

		lives = 3;
		livesObj[0].SetActive(true);
		livesObj[1].SetActive(true);

	}

	/// <summary>
	/// Spends one saved restore and saves at once.
	/// </summary>
	public void RestorePlay() {

		ResetLives ();

		basketBall.transform.position = basketBall.resetPosition;
		basketBall.Reset();
		levelOverUi.SetActive(false);
		SaveLoad.instance.restores--;
		SaveLoad.instance.Save ();
	}

	public void TakeLife()
	{
		// Going from 3 to 2 hides livesObj[1] and moves the ball to its spot, and 2 to 1 does the
		// same with livesObj[0]. Reaching 0 opens the game-over UI in high-score mode and the
		// level-over UI otherwise.
		lives--;
		
		if (lives > 0)
		{
			livesObj[lives - 1].SetActive(false);
			basketBall.transform.position = livesObj[lives - 1].transform.position;
			
			basketBall.Reset();
		}
		else
		{
			if (highScoreMode){
				// If high score scene
				gameOverUi.SetActive(true);
			} else {
				// If regular score scene
				levelOverUi.SetActive(true);
				levelOverUi.GetComponent<LevelComplete> ().UpdatePlayButton ();
			}
			scoreUi.text = score.ToString("D2");
		}
	}


	public void Reset() {

		ResetLives ();
		gameOverUi.SetActive(false);

		// SaveScore sets score to 0, so the positions below always use index 0.
		SaveScore ();

		// Reset Basket Position
		if (highScoreMode) {
			switch (courtNum) {
			case 0:
				shootLine.position = new Vector3 (drivewayPos [score].x, 0.25f, drivewayPos [score].z);
				break;
			case 1:
				shootLine.position = new Vector3 (court1Pos [score].x, 0.25f, court1Pos [score].z);
				break;
			case 2:
				shootLine.position = new Vector3 (court2Pos [score].x, 0.25f, court2Pos [score].z);
				break;
			case 3:
				shootLine.position = new Vector3 (stadiumPos [score].x, 0.25f, stadiumPos [score].z);
				if (levelScript.levelCo != null) {
					StopCoroutine (levelScript.levelCo);
				}
				levelScript.levelCo = StartCoroutine (levelScript.HighScoreStadium());
				break;
			}
			camScript.targetFov = 10;
		}

		basketBall.transform.position = shootLine.position;

		// The ball is reset only when it is active.
		if (basketBall.gameObject.activeSelf) {
			basketBall.Reset();
		}
		scoreText[0].text = scoreText[1].text = score.ToString ("D2");
		ResetCamera ();
	}

	/// <summary>
	/// Sets the score to 0 without SaveScore, so this path records no high score.
	/// </summary>
	public void ResetLevel() {
		ResetLives();
		levelOverUi.SetActive(false);
		score = 0;
		levelScript.ResetLevel();
	}

	/// <summary>
	/// num is the incoming court, dir the slide direction and sec the delay before the swap. An
	/// out-of-range courtNum wraps, so -1 becomes the last index.
	/// </summary>
	public IEnumerator ChangeCourt(int num, int dir, int sec) {
		menuBall.SetActive (false);
		lockedText.SetActive (false);
		gemsButton.SetActive (false);
		adButton.SetActive (false);

		gemText.transform.parent.gameObject.SetActive (false);

		if (courtNum < 0) {
			num = courtNum = courts.Length - 1;
		}

		if (courtNum > courts.Length - 1) {
			num = courtNum = 0;
		}
			
		if (courtNum == 3) {
			camScript.targetFov = 36;
			resetFov = 36;
			if (!noSound) {
				aud.clip = stadiumCheer;
				aud.Play ();
			}
		} else {
			camScript.targetFov = 24;
			resetFov = 24;
			if (!noSound) {
				aud.clip = ambientBirds;
				aud.Play ();
			}
		}

		camScript.ZoomCamera ();

		// A locked court is shown grayed and dimmed with the locked text. The buy buttons appear
		// only if the court before it is unlocked, and the ad button follows a second later.
		if (!SaveLoad.instance.levelsUnlocked [courtNum]) {
			grayScript.enabled = true;
			grayScript.Blend(true);
			menuScript.canvasAnim.SetBool("Leave", true);
			menuScript.FadeDark (true);

			lockedText.SetActive (true);

			if (SaveLoad.instance.levelsUnlocked [courtNum - 1]) {

				gemsButton.SetActive (true);	
				Invoke ("TurnOnAdButton", 1);	
				gemText.transform.parent.gameObject.SetActive (true);
			}

		} else 
		{
			grayScript.Blend (false);
			menuScript.FadeDark (false);
			menuScript.canvasAnim.SetBool("Leave", false);
		}

		yield return new WaitForSeconds (sec);

		courts[num].SetActive(true);
		courts [num].GetComponent<Animator>().SetInteger ("dir", dir);
		foreach (GameObject stage in stages) {
			stage.SetActive (false);
		}
		stages [num].SetActive (true);

		// The outgoing court is num - dir, wrapped, e.g. num 0 with dir 1 becomes the last court.
		// It plays its exit animation and is turned off after one second.
		num -= dir;

		if (num < 0) {
			num = courts.Length - 1;
		}
		if (num > courts.Length - 1) {
			num = 0;
		}

		courts [num].GetComponent<Animator>().SetInteger ("dir", dir);
		courts [num].GetComponent<Animator>().SetBool ("exit", true);

		yield return new WaitForSeconds (1);

		if (SaveLoad.instance.levelsUnlocked [courtNum]) {
			menuBall.SetActive (true);
		}


		if (!unlockingCourt) {
			menuScript.ready = true;
		}
		courts[num].SetActive(false);
	}

	/// <summary>
	/// Goes back to court 0: courts 1 and 2 slide with direction -1, and higher courts with
	/// direction 1.
	/// </summary>
	public void ResetCourt() {
		if (courtNum <= 2 && courtNum > 0) {
			courts [courtNum].GetComponent<Animator> ().SetInteger ("dir", -1);
			courts [courtNum].GetComponent<Animator>().SetBool ("exit", true);
			courtNum = 0;
			StartCoroutine (ChangeCourt (courtNum, -1, 0));
		}

		if (courtNum > 2) {
			courts [courtNum].GetComponent<Animator> ().SetInteger ("dir", 1);
			courts [courtNum].GetComponent<Animator>().SetBool ("exit", true);
			courtNum = 0;
			StartCoroutine (ChangeCourt (courtNum, 1, 0));
		}
		menuScript.CancelInvoke ("TurnOffFade");
	}

	void TurnOnAdButton() {
		adButton.SetActive (true);
	}

	public void SaveScore(){
		// Both checks compare with the stored best before it is overwritten, so a new best is sent
		// to the leaderboard and then saved. The tally renderers are then hidden and the score is
		// set to 0.
		if (score > SaveLoad.instance.highScores[courtNum]) {
			if (courtNum == 0) {
				SaveLoad.instance.AddScoreToLeaderboard ("LEADERBOARD_ID_COURT_0", score);	
			} 
			if (courtNum == 1) {
				SaveLoad.instance.AddScoreToLeaderboard ("LEADERBOARD_ID_COURT_1", score);
			}
			if (courtNum == 2) {
				SaveLoad.instance.AddScoreToLeaderboard ("LEADERBOARD_ID_COURT_2", score);
			}
			if (courtNum == 3) {
				SaveLoad.instance.AddScoreToLeaderboard ("LEADERBOARD_ID_COURT_3", score);
			}
		}

		if (score > SaveLoad.instance.highScores[courtNum])
		{
			SaveLoad.instance.highScores [courtNum] = score;		// HIGH SCORE SAVE	
			SaveLoad.instance.Save ();
			menuScript.UpdateNotification (1);
		}

		for (int i = 0; i < scoreCount.Length; i++)
		{
			scoreCount[i].GetComponent<Renderer>().enabled = false;
		}

		count = 0;
		score = 0;
		scoreUi.text = score.ToString("D2");
	}

	/// <summary>
	/// Toggles music; the tick shows while music is on.
	/// </summary>
	public void NoMusic(bool save) {
		if (!noMusic) {
			noMusic = true;
		} else {
			noMusic = false;
		}
		noMusicTick.SetActive (!noMusic);

		if (save) {
			SaveLoad.instance.Save ();
		}
	}

	public void NoSound(bool save) {
		// The old value picks Play or Stop. Turning sound back on also calls LoadSound, which sets
		// the court's clip and plays it.
		if (noSound) {
			aud.Play ();
		} else {
			aud.Stop ();
		}
		if (!noSound) {
			noSound = true;
		} else {
			noSound = false;
			LoadSound ();
		}
		noSoundTick.SetActive (!noSound);
		if (save) {
			SaveLoad.instance.Save ();
		}
	}
}
