/*
 * Runs twelve scripted challenge levels, a three-shot tutorial and a moving-hoop score run as
 * coroutines that stage the court and then wait on score thresholds. StartLevel picks a level
 * coroutine by index, keeps its handle in levelCo and the index in resetNum for replays and the
 * next level. Points arrive through AddScore, which counts one only while condition is set. Each
 * level moves the shoot line, ball, camera and props between thresholds and ends by calling
 * LevelCompleted, which saves progress and either offers the next level or queues a court unlock.
 * Reset undoes per-level changes, destroys the props kept in junk and plays any queued unlock.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
	/// <summary>
	/// Moving-hoop controller; its boundaries, loop flags and speed persist between MoveHoop calls,
	/// so a step that sets only some of them keeps the rest from the step before.
	/// </summary>
	public MovingHoop hoopScript;
	public CameraFollow camScript;
	public GameObject movingHoop;
	public Transform lives;
	public Transform shootLine;
	public GameObject trampoline;
	public GameObject stepLadder;
	public GameObject steps;
	public GameObject balloon;
	public GameObject ramp;
	public GameObject reboundWall;
	/// <summary>
	/// Static hoops of the court; LevelMovingHoop hides all of them in favour of movingHoop and
	/// Reset shows them again.
	/// </summary>
	public GameObject[] hoops;
	/// <summary>
	/// Shown by LevelWind and LevelWind2 when they start and hidden again by Reset.
	/// </summary>
	public GameObject conditionObj;
	public GameObject message;
	public Text messageTitle;
	public Text messageInfo;
	public Menu menuScript;
	public LevelComplete levelEnd;
	public GameObject replayButton;
	public Ball ballScript;
	public TutorialBall tutorialBallScript;
	/// <summary>
	/// Its position when a level reads it is whatever Reset or an earlier level left: Reset returns
	/// it to (0, 0, 11) and LevelBalloon2 moves it to (0, 0, -9) for its last round.
	/// </summary>
	public Transform hoop;
	/// <summary>
	/// AddScore counts a point only while this is true and clears it right after, so each further
	/// point needs it set again; LevelTutorial sets it before each of its steps.
	/// </summary>
	public bool condition;
	/// <summary>
	/// Points in the running level, zeroed by StartLevel and LevelTutorial; every Level coroutine
	/// waits on this value, not on GameManager's score.
	/// </summary>
	public int score;
	/// <summary>
	/// Index given to the last StartLevel call; LevelCompleted raises it by one, so after a win
	/// both ResetLevel and NextLevel start the following level.
	/// </summary>
	int resetNum;
	/// <summary>
	/// Every prop a level instantiates is added here so StartLevel and Reset can destroy it when
	/// the level is left or restarted.
	/// </summary>
	List<GameObject> junk = new List<GameObject>();
	/// <summary>
	/// Handle of the running level coroutine, kept so StartLevel and Reset can stop it; message and
	/// tutorial coroutines are started without it and are not stopped through it.
	/// </summary>
	public Coroutine levelCo;
	public GameObject windParticle;
	/// <summary>
	/// Hint objects for the tutorial's three steps, turned on by index 0, 1 and 2 in that order.
	/// </summary>
	public GameObject[] aimInfos;
	public AudioSource windSound;
	public GameObject backButton;
	public AudioClip fanFare;
	/// <summary>
	/// Turned on when the tutorial begins.
	/// </summary>
	public GameObject clickBlocker;
	/// <summary>
	/// Set by LevelCompleted when the finished level pushes resetNum past the current court's limit
	/// and the next court is still locked; Reset consumes it by starting the unlock sequence once
	/// and clearing it.
	/// </summary>
	public bool unlockNextLevel;
	/// <summary>
	/// Seconds each level coroutine waits before staging its level: 1 on a fresh start, 0 after
	/// ResetLevel or NextLevel. Every level sets it back to 1 after that wait, so only the restart
	/// that zeroed it skips the delay.
	/// </summary>
	int firstWait = 1;

	/// <summary>
	/// Starts level index levelNum (0 to 11) from scratch: clears the local score and high-score
	/// mode, destroys leftover props, stops the previous level coroutine, then launches the
	/// matching level coroutine and its title message. An index outside 0 to 11 still clears that
	/// state and is stored in resetNum, but starts nothing.
	/// </summary>
	public void StartLevel (int levelNum)
	{
		score = 0;
		GameManager.instance.highScoreMode = false;
		// Destroying old props here lets a replay start from StartLevel alone, without Reset, as
		// ResetLevel does.
		foreach (GameObject o in junk)
		{
			Destroy (o);
		}
		// Without this stop the old level would keep waiting on score and could move the ball or
		// call LevelCompleted during the new one.
		if (levelCo != null)
		{
			StopCoroutine (levelCo);
		}
		resetNum = levelNum;
		// The message coroutine is started without keeping its handle, so a later StopCoroutine on
		// levelCo leaves it running; the two coroutines touch different objects, so the order in
		// which a case starts them makes no visible difference.
		switch (levelNum)
		{
			case 0:
				print ("Start Level 1");
				levelCo = StartCoroutine (LevelBalloon ());
				StartCoroutine (TurnOnLevelMessage ("Level 1", "Pop all the balloons"));
				break;
			case 1: //Wind 1
				print ("Start Level 2");
				levelCo = StartCoroutine (LevelWind ());
				StartCoroutine (TurnOnLevelMessage ("Level 2", "Shoot against strong winds"));
				break;
			case 2:
				print ("Start Level 3");
				StartCoroutine (TurnOnLevelMessage ("Level 3", "Use the trampoline to score"));
				levelCo = StartCoroutine (LevelTrampoline ());
				break;
			// Indices 3, 7 and 11 are titled as trick shots instead of Level 4, 8 and 12.
			case 3:
				print ("Start Level 4");
				StartCoroutine (TurnOnLevelMessage ("Trick Shot 1", "Get the ball in the hoop"));
				levelCo = StartCoroutine (LevelTrickShot ());
				break;
			case 4:
				print ("Start Level 5");
				StartCoroutine (TurnOnLevelMessage ("Level 5", "Pop more balloons"));
				levelCo = StartCoroutine (LevelBalloon2 ());
				break;
			case 5: //Ramp 1
				print ("Start Level 6");
				StartCoroutine (TurnOnLevelMessage ("Level 6", "Score using the Ramp"));
				levelCo = StartCoroutine (LevelRamp ());
				break;
			case 6: //Wind
				print ("Start Level 7");
				StartCoroutine (TurnOnLevelMessage ("Level 7", "Shoot against really strong winds"));
				levelCo = StartCoroutine (LevelWind2 ());
				break;
			case 7:
				print ("Start Level 8");
				StartCoroutine (TurnOnLevelMessage ("Trick Shot 2", "Defy all possible odds"));
				levelCo = StartCoroutine (LevelTrickShot2 ());
				break;
			case 8: 
				print ("Start Level 9");
				StartCoroutine (TurnOnLevelMessage ("Level 9", " Gotta Pop em'all"));
				levelCo = StartCoroutine (LevelBalloon3 ());
				break;
			case 9: //Rebound
				print ("Start Level 10");
				StartCoroutine (TurnOnLevelMessage ("Level 10", "Rebound of the Wall"));
				levelCo = StartCoroutine (LevelRebound ());
				break;
			case 10: 
				print ("Start Level 11");
				StartCoroutine (TurnOnLevelMessage ("Level 11", "Rebound off the steps"));
				levelCo = StartCoroutine (LevelSteps ());
				break;
			case 11:
				print ("Start Level 12");
				StartCoroutine (TurnOnLevelMessage ("Trick Shot 3", "Can you do it?"));
				levelCo = StartCoroutine (LevelTrickShot3 ());
				break;
		}
	}

	/// <summary>
	/// Hides the message panel, waits half a second, then shows it with the new texts; hiding it
	/// first means the panel is enabled afresh even if it was already showing, so anything that
	/// reacts to its enabling runs at every level start.
	/// </summary>
	IEnumerator TurnOnLevelMessage (string title, string info)
	{
		message.SetActive (false);
		yield return new WaitForSeconds (0.5f);
		message.SetActive (true);
		messageTitle.text = title;
		messageInfo.text = info;
	}

	/// <summary>
	/// Replays resetNum with no opening delay by zeroing firstWait; leftover props and the old
	/// coroutine are cleared by StartLevel itself.
	/// </summary>
	public void ResetLevel ()
	{
		firstWait = 0;
		StartLevel (resetNum);
	}

	/// <summary>
	/// Moves on after a level ends: Reset tears down the finished level and plays any pending court
	/// unlock, lives and GameManager's score are reset, the level-over panel is hidden, and
	/// StartLevel runs resetNum, which LevelCompleted already advanced. Example: finishing index 2
	/// leaves resetNum at 3, so this starts Trick Shot 1.
	/// </summary>
	public void NextLevel()
	{
		// Reset has to come first: it stops the old coroutine and puts the end panel back into its
		// out-of-lives state before the new level starts.
		Reset ();
		GameManager.instance.ResetLives ();
		GameManager.instance.levelOverUi.SetActive (false);
		GameManager.instance.score = 0;
		firstWait = 0;
		StartLevel (resetNum);
	}

	/// <summary>
	/// Called as the last step of every Level coroutine. Switches the end panel into its completed
	/// state, zeroes lives and score in GameManager, marks the level done in SaveLoad and saves,
	/// plays the fanfare unless sound is off, then advances resetNum and decides what the panel
	/// offers next.
	/// </summary>
	void LevelCompleted()
	{
		levelEnd.ChangeText ("Level Completed");
		levelEnd.title.GetComponent<Animator> ().enabled = true;
		levelEnd.gameObject.SetActive (true);
		levelEnd.rewardAd.SetActive (false);
		replayButton.SetActive (false);
		levelEnd.playButton.gameObject.SetActive (false);
		GameManager.instance.lives = 0;
		GameManager.instance.score = 0;
		menuScript.UpdateNotification (0);
		// LevelTile gets the index one past the level just finished.
		menuScript.LevelTile (resetNum + 1);
		// resetNum must be a valid index into stagesCompleted here; it is raised only after this
		// write.
		SaveLoad.instance.stagesCompleted [resetNum] = true;
		SaveLoad.instance.Save ();
		if (!GameManager.instance.noSound)
		{
			GetComponent<AudioSource> ().PlayOneShot (fanFare);
		}
		// From here on resetNum names the next level, which NextLevel and ResetLevel will start.
		resetNum++;
		// The next-level button appears while the advanced resetNum is below 4 on court 0, below 8
		// on court 1 or below 12 on court 2; at or past that limit the button stays hidden and, if
		// the next court is locked, the unlock is queued for Reset. Example: finishing index 3 on
		// court 0 gives resetNum 4, which fails the under-4 test, so levelsUnlocked[1] is checked.
		// Any other courtNum takes no branch.
		if (resetNum <= SaveLoad.instance.stagesCompleted.Count)
		{
			if (GameManager.instance.courtNum == 0)
			{
				if (resetNum < 4)
				{
					levelEnd.nextLevel.SetActive (true);
				} else
				{
					if (!SaveLoad.instance.levelsUnlocked [1])
					{
						unlockNextLevel = true;
					}
				}
			} else if (GameManager.instance.courtNum == 1)
			{
				if (resetNum < 8)
				{
					levelEnd.nextLevel.SetActive (true);
				} else
				{
					if (!SaveLoad.instance.levelsUnlocked [2])
					{
						unlockNextLevel = true;
					}
				}
			} else if (GameManager.instance.courtNum == 2)
			{
				if (resetNum < 12)
				{
					levelEnd.nextLevel.SetActive (true);
				} else
				{
					if (!SaveLoad.instance.levelsUnlocked [3])
					{
						unlockNextLevel = true;
					}
				}
			}
		}
	}

	/// <summary>
	/// Counts one point only when condition allows it, plays confetti and spawns a gem; clearing
	/// condition makes repeated calls before the next re-arm add nothing. The confetti coroutine is
	/// started on GameManager, so it belongs to that object and keeps running when this object's
	/// coroutines are stopped.
	/// </summary>
	public void AddScore ()
	{
		if (condition)
		{
			score++;
			GameManager.instance.StartCoroutine (GameManager.instance.PlayConfetti ());
			condition = false;
			GameManager.instance.SpawnGem ();
		}
	}

	/// <summary>
	/// Flips wind between off and strength 2 together with its particle effect; any nonzero
	/// strength, such as the 3 used by LevelWind2, goes to 0. Unlike the wind levels it leaves
	/// windSound alone.
	/// </summary>
	public void ToggleWind()
	{
		if (ballScript.wind == 0)
		{
			ballScript.wind = 2;
			windParticle.SetActive (true);
		} else
		{
			ballScript.wind = 0;
			windParticle.SetActive (false);
		}
	}

	/// <summary>
	/// Its coroutine is not stored in levelCo, so Reset and StartLevel do not stop the tutorial.
	/// </summary>
	public void StartTutorial ()
	{
		StartCoroutine (LevelTutorial ());
	}

	/// <summary>
	/// Walks through three shots with the tutorial ball while the normal ball is hidden, each step
	/// waiting until the local score reaches 1, 2 and then 3. Every step re-arms condition so its
	/// shot can count once; the second step clears noAim and sets fakeForce, the third clears
	/// noPower. At the end it plays the fanfare, sets and saves SaveLoad's firstLaunch and hands
	/// control back to the menu.
	/// </summary>
	IEnumerator LevelTutorial ()
	{
		score = 0;
		camScript.targetFov = 10;
		backButton.SetActive (false);
		menuScript.StartGame (false);
		ballScript.gameObject.SetActive (false);
		clickBlocker.SetActive (true);
		// The first shot is taken from (0, 0.25, 7.5), the spot LevelWind also starts from; the
		// tutorial ball is put there before its Reset is called.
		shootLine.position = new Vector3 (0, 0.25f, 7.5f);
		tutorialBallScript.gameObject.SetActive (true);
		tutorialBallScript.transform.position = shootLine.position;
		tutorialBallScript.Reset ();
		// Armed before the shot so this step's point registers; AddScore clears it again.
		condition = true;
		// ResetCamera is called with highScoreMode briefly true and the flag cleared right after,
		// so only that call sees it set; the same three lines recur throughout the levels.
		GameManager.instance.highScoreMode = true;
		GameManager.instance.ResetCamera ();
		GameManager.instance.highScoreMode = false;
		yield return new WaitForSeconds (1);
		aimInfos [0].SetActive (true);
		// Each wait reads the cumulative local score, so the thresholds rise 1, 2, 3 instead of
		// restarting per step.
		yield return new WaitUntil (() => score >= 1); //Drag distance

		GameManager.instance.wordsOfEncouragement.SetActive (true);
		shootLine.position = new Vector3 (-2f, 0.25f, 8f);
		tutorialBallScript.Reset ();
		tutorialBallScript.noAim = false;
		tutorialBallScript.fakeForce = 3.5f;
		condition = true;
		GameManager.instance.highScoreMode = true;
		GameManager.instance.ResetCamera ();
		GameManager.instance.highScoreMode = false;
		yield return new WaitForSeconds (1);
		aimInfos [1].SetActive (true);
		yield return new WaitUntil (() => score >= 2); //Drag Direction

		GameManager.instance.wordsOfEncouragement.SetActive (true);
		shootLine.position = new Vector3 (2f, 0.25f, 6f);
		tutorialBallScript.Reset ();
		tutorialBallScript.noPower = false;
		condition = true;
		GameManager.instance.highScoreMode = true;
		GameManager.instance.ResetCamera ();
		GameManager.instance.highScoreMode = false;
		yield return new WaitForSeconds (1);
		aimInfos [2].SetActive (true);
		yield return new WaitUntil (() => score >= 3); //Drag Again
		GameManager.instance.wordsOfEncouragement.SetActive (true);
		if (!GameManager.instance.noSound)
		{
			GetComponent<AudioSource> ().PlayOneShot (fanFare);
		}
		yield return new WaitForSeconds (1);
		SaveLoad.instance.firstLaunch = true;
		SaveLoad.instance.Save ();
		// The tutorial ball is hidden before StartGame(true), and the back button hidden at the
		// start comes back.
		tutorialBallScript.gameObject.SetActive (false);
		menuScript.StartGame (true);
		backButton.SetActive (true);
	}

	/// <summary>
	/// Drives the moving hoop for score mode, keyed on GameManager.instance.score instead of the
	/// local score: at each total from 0 to 20 it sets the hoop's travel and calls MoveHoop again,
	/// 21 settings in all. Fields a step does not set keep their earlier values; steps 5 and 6 set
	/// only the two boundaries, so they inherit loopHor true and loopVert false from step 4. Once
	/// the score reaches 20 the hoop gets zero boundaries with both loops off, and the coroutine
	/// ends.
	/// </summary>
	public IEnumerator HighScoreStadium ()
	{
		//0
		hoopScript.loopVert = false;
		hoopScript.vertBoundary = 1;
		hoopScript.horBoundary = 0;
		// 0.01 is the base speed; it drops to 0.005 at step 13, rises to 0.015 at step 16 and goes
		// back to 0.01 on the step after each.
		hoopScript.speed = 0.01f;
		hoopScript.MoveHoop ();
		// WaitUntil is checked once per frame, so if the total jumps by two, the skipped stage's
		// settings are applied and replaced within the same frame.
		yield return new WaitUntil (() => GameManager.instance.score >= 1);
		//1
		hoopScript.loopVert = true;
		hoopScript.vertBoundary = 2;
		hoopScript.horBoundary = 0;
		hoopScript.MoveHoop ();
		yield return new WaitUntil (() => GameManager.instance.score >= 2);
		//2
		hoopScript.vertBoundary = 3;
		hoopScript.horBoundary = 0;
		hoopScript.MoveHoop ();
		yield return new WaitUntil (() => GameManager.instance.score >= 3);
		//3
		hoopScript.vertBoundary = 2;
		hoopScript.horBoundary = 0;
		hoopScript.MoveHoop ();
		yield return new WaitUntil (() => GameManager.instance.score >= 4);
		//4
		hoopScript.vertBoundary = 1;
		hoopScript.horBoundary = -1;
		hoopScript.loopVert = false;
		hoopScript.loopHor = true;
		hoopScript.MoveHoop ();
		yield return new WaitUntil (() => GameManager.instance.score >= 5);
		//5
		hoopScript.vertBoundary = 1.5f;
		hoopScript.horBoundary = -1.5f;
		hoopScript.MoveHoop ();
		yield return new WaitUntil (() => GameManager.instance.score >= 6);
		//6
		hoopScript.vertBoundary = 1.5f;
		hoopScript.horBoundary = 1.5f;
		hoopScript.MoveHoop ();
		yield return new WaitUntil (() => GameManager.instance.score >= 7);
		//7
		hoopScript.vertBoundary = 2;
		hoopScript.loopHor = false;
		hoopScript.horBoundary = 0;
		hoopScript.loopVert = true;
		hoopScript.MoveHoop ();
		yield return new WaitUntil (() => GameManager.instance.score >= 8);
		//8
		hoopScript.loopVert = false;
		hoopScript.loopHor = true;
		hoopScript.vertBoundary = 1;
		hoopScript.horBoundary = 1;
		hoopScript.MoveHoop ();
		yield return new WaitUntil (() => GameManager.instance.score >= 9);
		//9
		hoopScript.vertBoundary = 1.5f;
		hoopScript.horBoundary = 1;
		hoopScript.MoveHoop ();
		yield return new WaitUntil (() => GameManager.instance.score >= 10);
		//10
		hoopScript.vertBoundary = 1.5f;
		hoopScript.horBoundary = -1.5f;
		hoopScript.MoveHoop ();
		yield return new WaitUntil (() => GameManager.instance.score >= 11);
		//11
		hoopScript.vertBoundary = 2;
		hoopScript.horBoundary = 0;
		hoopScript.loopHor = false;
		hoopScript.loopVert = true;
		hoopScript.MoveHoop ();
		yield return new WaitUntil (() => GameManager.instance.score >= 12);
		//12
		hoopScript.vertBoundary = 0;
		hoopScript.horBoundary = -1;
		hoopScript.loopVert = false;
		hoopScript.loopHor = true;
		hoopScript.MoveHoop ();
		yield return new WaitUntil (() => GameManager.instance.score >= 13);
		//13
		hoopScript.vertBoundary = 0;
		hoopScript.horBoundary = -2;
		hoopScript.speed = 0.005f;
		hoopScript.loopHor = true;
		hoopScript.MoveHoop ();
		yield return new WaitUntil (() => GameManager.instance.score >= 14);
		//14
		hoopScript.vertBoundary = 2;
		hoopScript.horBoundary = -1;
		hoopScript.speed = 0.01f;
		hoopScript.loopVert = true;
		hoopScript.loopHor = true;
		hoopScript.MoveHoop ();
		yield return new WaitUntil (() => GameManager.instance.score >= 15);
		//15
		hoopScript.vertBoundary = 0;
		hoopScript.horBoundary = -2;
		hoopScript.loopVert = false;
		hoopScript.loopHor = true;
		hoopScript.MoveHoop ();
		yield return new WaitUntil (() => GameManager.instance.score >= 16);
		//16
		hoopScript.vertBoundary = 4;
		hoopScript.speed = 0.015f;
		hoopScript.horBoundary = 0;
		hoopScript.loopVert = true;
		hoopScript.loopHor = false;
		hoopScript.MoveHoop ();
		yield return new WaitUntil (() => GameManager.instance.score >= 17);
		//17
		hoopScript.vertBoundary = 2;
		hoopScript.horBoundary = -2;
		hoopScript.speed = 0.01f;
		hoopScript.loopVert = true;
		hoopScript.loopHor = true;
		hoopScript.MoveHoop ();
		yield return new WaitUntil (() => GameManager.instance.score >= 18);
		//18
		hoopScript.vertBoundary = 2;
		hoopScript.horBoundary = 2;
		hoopScript.loopVert = true;
		hoopScript.loopHor = true;
		hoopScript.MoveHoop ();
		yield return new WaitUntil (() => GameManager.instance.score >= 19);
		//19
		hoopScript.vertBoundary = 2;
		hoopScript.horBoundary = 3;
		hoopScript.loopVert = false;
		hoopScript.loopHor = true;
		hoopScript.MoveHoop ();
		yield return new WaitUntil (() => GameManager.instance.score >= 20);
		//20
		hoopScript.vertBoundary = 0;
		hoopScript.horBoundary = 0;
		hoopScript.speed = 0.01f;
		hoopScript.loopVert = false;
		hoopScript.loopHor = false;
		hoopScript.MoveHoop ();
	}

	//Level 2 Wind
	IEnumerator LevelWind()
	{
		// A fresh start waits 1 second here; with firstWait at 0 after a restart the coroutine
		// still resumes no earlier than the next frame.
		yield return new WaitForSeconds (firstWait);
		windParticle.SetActive (true);
		if (!GameManager.instance.noSound)
		{
			windSound.Play ();
		}
		// Strength 2 here against 3 in LevelWind2; Reset sets it back to 0.
		ballScript.wind = 2;
		ballScript.bounceHeight = 12;
		firstWait = 1;
		menuScript.StartGame (false);
		shootLine.position = new Vector3 (0, 0.25f, 7.5f);
		// Only the first shot sets the ball's position and calls its Reset directly; the later
		// shots rely on the delayed Invoke below.
		ballScript.transform.position = shootLine.position;
		ballScript.Reset ();
		GameManager.instance.ResetLives ();
		GameManager.instance.highScoreMode = true;
		GameManager.instance.ResetCamera ();
		GameManager.instance.highScoreMode = false;
		camScript.targetFov = 10;
		conditionObj.SetActive (true);
		// Seven shots in all, each from a new shootLine position, waiting on local scores 1
		// through 7.
		yield return new WaitUntil (() => score >= 1);
		// GameManager's score is set to 1 after the first point, while this level keeps waiting on
		// its own score.
		GameManager.instance.score = 1;
		shootLine.position = new Vector3 (-1, 0.25f, 7.5f);
		// The ball's Reset is called by name 0.7 seconds later through Invoke, so shootLine moves
		// at once and the ball's reset follows after the delay; renaming Ball.Reset would break
		// this only at run time.
		ballScript.Invoke ("Reset", 0.7f);
		GameManager.instance.ResetLives ();
		GameManager.instance.highScoreMode = true;
		GameManager.instance.ResetCamera ();
		GameManager.instance.highScoreMode = false;
		yield return new WaitUntil (() => score >= 2);
		shootLine.position = new Vector3 (-2, 0.25f, 8);
		ballScript.Invoke ("Reset", 0.7f);
		GameManager.instance.ResetLives ();
		GameManager.instance.highScoreMode = true;
		GameManager.instance.ResetCamera ();
		GameManager.instance.highScoreMode = false;
		yield return new WaitUntil (() => score >= 3);
		shootLine.position = new Vector3 (-2, 0.25f, 6.5f);
		ballScript.Invoke ("Reset", 0.7f);
		GameManager.instance.ResetLives ();
		GameManager.instance.highScoreMode = true;
		GameManager.instance.ResetCamera ();
		GameManager.instance.highScoreMode = false;
		yield return new WaitUntil (() => score >= 4);
		shootLine.position = new Vector3 (2, 0.25f, 6.5f);
		ballScript.Invoke ("Reset", 0.7f);
		GameManager.instance.ResetLives ();
		GameManager.instance.highScoreMode = true;
		GameManager.instance.ResetCamera ();
		GameManager.instance.highScoreMode = false;
		yield return new WaitUntil (() => score >= 5);
		shootLine.position = new Vector3 (3, 0.25f, 6);
		ballScript.Invoke ("Reset", 0.7f);
		GameManager.instance.ResetLives ();
		GameManager.instance.highScoreMode = true;
		GameManager.instance.ResetCamera ();
		GameManager.instance.highScoreMode = false;
		yield return new WaitUntil (() => score >= 6);
		shootLine.position = new Vector3 (0, 0.25f, 5);
		ballScript.Invoke ("Reset", 0.7f);
		GameManager.instance.ResetLives ();
		GameManager.instance.highScoreMode = true;
		GameManager.instance.ResetCamera ();
		GameManager.instance.highScoreMode = false;
		yield return new WaitUntil (() => score >= 7);

		LevelCompleted ();
	}

	/// <summary>
	/// Same structure as LevelWind with wind strength 3 and eight shots, ending when the local
	/// score reaches 8; the line starts at z 6 instead of 7.5 and the last shot is taken from z 3.
	/// </summary>
	IEnumerator LevelWind2()
	{
		yield return new WaitForSeconds (firstWait);
		windParticle.SetActive (true);
		if (!GameManager.instance.noSound)
		{
			windSound.Play ();
		}
		ballScript.wind = 3;
		ballScript.bounceHeight = 12;
		firstWait = 1;
		menuScript.StartGame (false);
		shootLine.position = new Vector3 (0, 0.25f, 6);
		ballScript.transform.position = shootLine.position;
		ballScript.Reset ();
		GameManager.instance.ResetLives ();
		GameManager.instance.highScoreMode = true;
		GameManager.instance.ResetCamera ();
		GameManager.instance.highScoreMode = false;
		camScript.targetFov = 10;
		conditionObj.SetActive (true);
		yield return new WaitUntil (() => score >= 1);
		GameManager.instance.score = 1;
		shootLine.position = new Vector3 (0, 0.25f, 5);
		ballScript.Invoke ("Reset", 0.7f);
		GameManager.instance.ResetLives ();
		GameManager.instance.highScoreMode = true;
		GameManager.instance.ResetCamera ();
		GameManager.instance.highScoreMode = false;
		yield return new WaitUntil (() => score >= 2);
		shootLine.position = new Vector3 (-2, 0.25f, 6);
		ballScript.Invoke ("Reset", 0.7f);
		GameManager.instance.ResetLives ();
		GameManager.instance.highScoreMode = true;
		GameManager.instance.ResetCamera ();
		GameManager.instance.highScoreMode = false;
		yield return new WaitUntil (() => score >= 3);
		shootLine.position = new Vector3 (2, 0.25f, 6);
		ballScript.Invoke ("Reset", 0.7f);
		GameManager.instance.ResetLives ();
		GameManager.instance.highScoreMode = true;
		GameManager.instance.ResetCamera ();
		GameManager.instance.highScoreMode = false;
		yield return new WaitUntil (() => score >= 4);
		shootLine.position = new Vector3 (4, 0.25f, 7);
		ballScript.Invoke ("Reset", 0.7f);
		GameManager.instance.ResetLives ();
		GameManager.instance.highScoreMode = true;
		GameManager.instance.ResetCamera ();
		GameManager.instance.highScoreMode = false;
		yield return new WaitUntil (() => score >= 5);
		shootLine.position = new Vector3 (2, 0.25f, 5);
		ballScript.Invoke ("Reset", 0.7f);
		GameManager.instance.ResetLives ();
		GameManager.instance.highScoreMode = true;
		GameManager.instance.ResetCamera ();
		GameManager.instance.highScoreMode = false;
		yield return new WaitUntil (() => score >= 6);
		shootLine.position = new Vector3 (-2, 0.25f, 5);
		ballScript.Invoke ("Reset", 0.7f);
		GameManager.instance.ResetLives ();
		GameManager.instance.highScoreMode = true;
		GameManager.instance.ResetCamera ();
		GameManager.instance.highScoreMode = false;
		yield return new WaitUntil (() => score >= 7);
		shootLine.position = new Vector3 (0, 0.25f, 3);
		ballScript.Invoke ("Reset", 0.7f);
		GameManager.instance.ResetLives ();
		GameManager.instance.highScoreMode = true;
		GameManager.instance.ResetCamera ();
		GameManager.instance.highScoreMode = false;
		yield return new WaitUntil (() => score >= 8);

		LevelCompleted ();
	}

	//Moving Hoops
	IEnumerator LevelMovingHoop ()
	{
		yield return new WaitForSeconds (firstWait);
		ballScript.bounceHeight = 12;
		firstWait = 1;
		menuScript.StartGame (false);
		shootLine.position = new Vector3 (0, 0.25f, 7.5f);
		ballScript.transform.position = shootLine.position;
		ballScript.Reset ();
		foreach (GameObject hoop in hoops)
		{
			hoop.SetActive (false);
		}
		// movingHoop stands in for the static hoops for this level; Reset hides it and shows them
		// again.
		movingHoop.SetActive (true);
		camScript.newPos = new Vector3 (shootLine.position.x, 18, shootLine.position.z - 13);
		camScript.targetFov = 10;
		hoopScript.vertBoundary = 0;
		hoopScript.horBoundary = 0;
		hoopScript.MoveHoop ();
		yield return new WaitUntil ( () => score >= 1);
		GameManager.instance.score = 1;
		print (1);
		hoopScript.horBoundary = 2;
		hoopScript.MoveHoop ();
		ballScript.Invoke ("Reset", 0.7f);
		yield return new WaitUntil ( () => score >= 2);
		hoopScript.horBoundary = -2;
		print (2);
		hoopScript.MoveHoop ();
		ballScript.Invoke ("Reset", 0.7f);
		yield return new WaitUntil ( () => score >= 3);
		print (3);
		ballScript.bounceHeight = 12.5f;
		shootLine.position = new Vector3 (0, 0.25f, 7);
		// With shootLine.x at 0 the doubling leaves x at 0, and y keeps the height set earlier.
		camScript.newPos = new Vector3 (shootLine.position.x * 2f, camScript.newPos.y, shootLine.position.z - 13);
		hoopScript.vertBoundary = 1;
		hoopScript.horBoundary = 2;
		hoopScript.MoveHoop ();
		ballScript.Invoke ("Reset", 0.7f);
		yield return new WaitUntil ( () => score >= 4);
		ballScript.bounceHeight = 12.5f;
		hoopScript.horBoundary = -2;
		hoopScript.vertBoundary = 1;
		hoopScript.MoveHoop ();
		ballScript.Invoke ("Reset", 0.7f);
		yield return new WaitUntil ( () => score >= 5);
		ballScript.bounceHeight = 13f;
		hoopScript.horBoundary = 0;
		hoopScript.vertBoundary = 2;
		shootLine.position = new Vector3 (0, 0.25f, 5.5f);
		camScript.newPos = new Vector3 (shootLine.position.x * 2f, camScript.newPos.y, shootLine.position.z - 10);
		hoopScript.MoveHoop ();
		ballScript.Invoke ("Reset", 0.7f);

		yield return new WaitUntil ( () => score >= 6);
		ballScript.bounceHeight = 14f;
		camScript.targetFov = 12;
		hoopScript.horBoundary = 0;
		hoopScript.vertBoundary = 4;
		shootLine.position = new Vector3 (0, 0.25f, 3.5f);
		camScript.newPos = new Vector3 (shootLine.position.x * 2f, camScript.newPos.y, shootLine.position.z - 10);
		hoopScript.MoveHoop ();
		ballScript.Invoke ("Reset", 0.7f);

		yield return new WaitUntil ( () => score >= 7);

		LevelCompleted ();
	}

	//Level 3 Trampoline
	IEnumerator LevelTrampoline ()
	{
		yield return new WaitForSeconds (firstWait);
		ballScript.bounceHeight = 12;
		camScript.targetFov = 12;
		firstWait = 1;
		menuScript.StartGame (false);
		lives.position = new Vector3 (0, 0, -5f);
		shootLine.position = new Vector3 (0, 0.25f, 4f);
		ballScript.transform.position = shootLine.position;
		ballScript.Reset ();
		// The trampoline is kept and moved in later rounds instead of being spawned again.
		GameObject trampolineObj = Instantiate (trampoline, new Vector3 (0, 0.2f, 8.5f), Quaternion.identity);
		junk.Add (trampolineObj);
		// Camera sits 32 up over shootLine and 20 units back along the trampoline-to-line
		// direction. Example: line (0, 0.25, 4) and trampoline (0, 0.2, 8.5) give dir about (0,
		// 0.011, -1) and newPos about (0, 32.2, -16).
		Vector3 dir = (shootLine.position - trampolineObj.transform.position).normalized;
		camScript.newPos = new Vector3 (shootLine.position.x, 32, shootLine.position.z) + dir * 20;
		yield return new WaitUntil (() => score >= 1);
		GameManager.instance.score = 1;
		lives.position = new Vector3 (-4, 0, -6.5f);
		trampolineObj.transform.position = new Vector3 (-1.7f, 0.2f, 8.5f);
		shootLine.position = new Vector3 (-4.7f, 0.25f, 4);
		ballScript.transform.position = shootLine.position;
		ballScript.Reset ();
		dir = (shootLine.position - trampolineObj.transform.position).normalized;
		camScript.newPos = new Vector3 (shootLine.position.x, 32, shootLine.position.z) + dir * 20;
		GameManager.instance.ResetLives ();
		yield return new WaitUntil (() => score >= 2);
		lives.position = new Vector3 (-6, 0, -4);
		trampolineObj.transform.position = new Vector3 (-3, 0.2f, 11);
		shootLine.position = new Vector3 (-8, 0.25f, 11);
		// Rotation is zeroed here, tilted 15 degrees about x in the next round and zeroed again in
		// the last.
		trampolineObj.transform.localEulerAngles = new Vector3 (0, 0, 0);
		ballScript.transform.position = shootLine.position;
		ballScript.Reset ();
		GameManager.instance.ResetCamera ();
		GameManager.instance.ResetLives ();
		yield return new WaitUntil (() => score >= 3);
		lives.position = new Vector3 (-4, 0, -6.5f);
		trampolineObj.transform.position = new Vector3 (0, 0.2f, 4f);
		trampolineObj.transform.localEulerAngles = new Vector3 (15, 0, 0);
		shootLine.position = new Vector3 (0, 0.25f, 9.5f);
		ballScript.transform.position = shootLine.position;
		ballScript.Reset ();
		GameManager.instance.ResetCamera ();
		GameManager.instance.ResetLives ();
		yield return new WaitUntil (() => score >= 4);
		GameObject stepLadderObj = Instantiate (stepLadder, new Vector3 (0, 0, -1.5f), Quaternion.identity);
		junk.Add (stepLadderObj);
		ballScript.bounceHeight = 10;
		lives.position = new Vector3 (0, 0, -12);
		trampolineObj.transform.localEulerAngles = new Vector3 (0, 0, 0);
		trampolineObj.transform.position = new Vector3 (0, 0.2f, 6f);
		// shootLine is lifted to y 2 at the ladder's x and z of (0, -1.5).
		shootLine.position = new Vector3 (0, 2, -1.5f);
		ballScript.transform.position = shootLine.position;
		ballScript.Reset ();
		camScript.newPos = new Vector3 (shootLine.position.x, camScript.newPos.y, shootLine.position.z - 16.5f);
		GameManager.instance.ResetLives ();
		yield return new WaitUntil (() => score >= 5);

		LevelCompleted ();
	}

	//Level 6 Ramps version 1
	IEnumerator LevelRamp ()
	{
		yield return new WaitForSeconds (firstWait);
		firstWait = 1;
		menuScript.StartGame (false);
		camScript.targetFov = 14;
		ballScript.clickMultiplier = 1;
		ballScript.noBounceMode = true;
		ballScript.r.velocity = new Vector3 (0, 0, 0);
		ballScript.bounceHeight = 10;
		lives.position = new Vector3 (0, 0, -3);
		GameObject rampObj = Instantiate (ramp, new Vector3 (0, 0.2f, 2), Quaternion.identity);
		junk.Add (rampObj);
		// shootLine is the midpoint between ramp and hoop, raised 0.25. With the ramp at (0, 0.2,
		// 2) and the hoop at (0, 0, 11) as Reset leaves it, that is (0, 0.35, 6.5).
		shootLine.position = rampObj.transform.position + (hoop.position - rampObj.transform.position) / 2;
		shootLine.position += new Vector3 (0, 0.25f, 0);
		// The ball's reset point is 1.3 units behind the ramp along its forward axis, and the ball
		// itself starts bounceHeight - 0.2 above it. First round: forward is (0, 0, 1), so
		// resetPosition is (0, 0.2, 0.7) and the ball starts at (0, 10, 0.7).
		ballScript.transform.position = rampObj.transform.position - rampObj.transform.forward * 1.3f;
		ballScript.resetPosition = ballScript.transform.position;
		ballScript.transform.position += new Vector3 (0, ballScript.bounceHeight - 0.2f, 0);
		ballScript.Reset ();
		// Camera 10 left of the line, 18 up and 5 behind; from the third round it sits 7 behind.
		camScript.newPos = new Vector3 (shootLine.position.x - 10, 18, shootLine.position.z - 5);
		yield return new WaitUntil (() => score >= 1);
		camScript.targetFov = 15;
		rampObj.transform.position = new Vector3 (-5, 0.2f, 2.2f);
		rampObj.transform.localEulerAngles = new Vector3 (0, 30, 0);
		shootLine.position = rampObj.transform.position + (hoop.position - rampObj.transform.position) / 2;
		shootLine.position += new Vector3 (0, 0.25f, 0);
		ballScript.transform.position = rampObj.transform.position - rampObj.transform.forward * 1.3f;
		ballScript.resetPosition = ballScript.transform.position;
		ballScript.transform.position += new Vector3 (0, ballScript.bounceHeight - 0.2f, 0);
		camScript.newPos = new Vector3 (shootLine.position.x - 10, 18, shootLine.position.z - 5);
		GameManager.instance.ResetLives ();
		yield return new WaitUntil (() => score >= 2);
		camScript.targetFov = 16;
		rampObj.transform.position = new Vector3 (4, 0.2f, 4.2f);
		rampObj.transform.localEulerAngles = new Vector3 (0, -30, 0);
		shootLine.position = rampObj.transform.position + (hoop.position - rampObj.transform.position) / 2;
		shootLine.position += new Vector3 (0, 0.25f, 0);
		ballScript.transform.position = rampObj.transform.position - rampObj.transform.forward * 1.3f;
		ballScript.resetPosition = ballScript.transform.position;
		ballScript.transform.position += new Vector3 (0, ballScript.bounceHeight - 0.2f, 0);
		camScript.newPos = new Vector3 (shootLine.position.x - 10, 18, shootLine.position.z - 7);
		GameManager.instance.ResetLives ();
		yield return new WaitUntil (() => score >= 3);
		camScript.targetFov = 19;
		rampObj.transform.position = new Vector3 (4.5f, 0.2f, 2);
		rampObj.transform.localEulerAngles = new Vector3 (0, -26, 0);
		shootLine.position = rampObj.transform.position + (hoop.position - rampObj.transform.position) / 2;
		shootLine.position += new Vector3 (0, 0.25f, 0);
		ballScript.transform.position = rampObj.transform.position - rampObj.transform.forward * 1.3f;
		ballScript.resetPosition = ballScript.transform.position;
		ballScript.transform.position += new Vector3 (0, ballScript.bounceHeight - 0.2f, 0);
		camScript.newPos = new Vector3 (shootLine.position.x - 10, 18, shootLine.position.z - 7);
		GameManager.instance.ResetLives ();
		yield return new WaitUntil (() => score >= 4);
		camScript.targetFov = 20;
		rampObj.transform.position = new Vector3 (0, 0.2f, 0);
		rampObj.transform.localEulerAngles = new Vector3 (0, 0, 0);
		shootLine.position = rampObj.transform.position + (hoop.position - rampObj.transform.position) / 2;
		shootLine.position += new Vector3 (0, 0.25f, 0);
		ballScript.transform.position = rampObj.transform.position - rampObj.transform.forward * 1.3f;
		ballScript.resetPosition = ballScript.transform.position;
		ballScript.transform.position += new Vector3 (0, ballScript.bounceHeight - 0.2f, 0);
		camScript.newPos = new Vector3 (shootLine.position.x - 10, 18, shootLine.position.z - 7);
		GameManager.instance.ResetLives ();
		yield return new WaitUntil (() => score >= 5);
		camScript.targetFov = 20;
		rampObj.transform.position = new Vector3 (0, 0.2f, -2);
		rampObj.transform.localEulerAngles = new Vector3 (0, 0, 0);
		shootLine.position = rampObj.transform.position + (hoop.position - rampObj.transform.position) / 2;
		shootLine.position += new Vector3 (0, 0.25f, 0);
		ballScript.transform.position = rampObj.transform.position - rampObj.transform.forward * 1.3f;
		ballScript.resetPosition = ballScript.transform.position;
		ballScript.transform.position += new Vector3 (0, ballScript.bounceHeight - 0.2f, 0);
		camScript.newPos = new Vector3 (shootLine.position.x - 10, 18, shootLine.position.z - 7);
		GameManager.instance.ResetLives ();
		yield return new WaitUntil (() => score >= 6);

		LevelCompleted ();
	}

	//Level 1 Balloons
	IEnumerator LevelBalloon ()
	{
		yield return new WaitForSeconds (firstWait);
		firstWait = 1;
		ballScript.bounceHeight = 12;
		camScript.targetFov = 10;
		menuScript.StartGame (false);
		shootLine.position = new Vector3 (0, 0.25f, 6.3f);
		ballScript.transform.position = shootLine.position;
		ballScript.Reset ();
		// Each balloon stays in junk until the level is left or restarted.
		GameObject balloon1 = Instantiate (balloon, new Vector3 (0, 5, 10), Quaternion.identity);
		junk.Add (balloon1);
		Vector3 dir = (shootLine.position - balloon1.transform.position).normalized;
		// Camera placed 32 above shootLine and 20 back along the balloon-to-line direction; rounds
		// that do not assign newPos keep the previous camera.
		camScript.newPos = new Vector3 (shootLine.position.x, 32, shootLine.position.z) + dir * 20;
		yield return new WaitUntil ( () => score >= 1);
		GameObject balloon2 = Instantiate (balloon, new Vector3 (2, 6, 10), Quaternion.identity);
		junk.Add (balloon2);
		dir = (shootLine.position - balloon2.transform.position).normalized;
		GameManager.instance.score = 1;
		GameManager.instance.ResetLives ();
		ballScript.transform.position = shootLine.position;
		ballScript.Reset ();
		yield return new WaitUntil ( () => score >= 2);
		GameObject balloon3 = Instantiate (balloon, new Vector3 (-2, 6, 10), Quaternion.identity);
		junk.Add (balloon3);
		dir = (shootLine.position - balloon3.transform.position).normalized;
		GameManager.instance.ResetLives ();
		ballScript.transform.position = shootLine.position;
		ballScript.Reset ();
		yield return new WaitUntil ( () => score >= 3);
		GameObject balloon4 = Instantiate (balloon, new Vector3 (-2, 4, 8), Quaternion.identity);
		junk.Add (balloon4);
		dir = (shootLine.position - balloon4.transform.position).normalized;
		camScript.newPos = new Vector3 (shootLine.position.x, 32, shootLine.position.z) + dir * 20;
		GameManager.instance.ResetLives ();
		ballScript.transform.position = shootLine.position;
		ballScript.Reset ();
		yield return new WaitUntil ( () => score >= 4);
		GameObject balloon5 = Instantiate (balloon, new Vector3 (2, 4, 8), Quaternion.identity);
		junk.Add (balloon5);
		dir = (shootLine.position - balloon5.transform.position).normalized;
		camScript.newPos = new Vector3 (shootLine.position.x, 32, shootLine.position.z) + dir * 20;
		GameManager.instance.ResetLives ();
		ballScript.transform.position = shootLine.position;
		ballScript.Reset ();
		yield return new WaitUntil ( () => score >= 5);
		GameObject balloon6 = Instantiate (balloon, new Vector3 (0, 6, 11), Quaternion.identity);
		junk.Add (balloon6);
		GameObject balloon7 = Instantiate (balloon, new Vector3 (0, 5, 7), Quaternion.identity);
		junk.Add (balloon7);
		GameObject balloon8 = Instantiate (balloon, new Vector3 (0, 6, 9), Quaternion.identity);
		junk.Add (balloon8);
		dir = (shootLine.position - balloon6.transform.position).normalized;
		camScript.newPos = new Vector3 (shootLine.position.x, 32, shootLine.position.z) + dir * 20;
		GameManager.instance.ResetLives ();
		ballScript.transform.position = shootLine.position;
		ballScript.Reset ();
		// Three balloons were added in this round, so the wait jumps from 5 to 8.
		yield return new WaitUntil ( () => score >= 8);
		GameObject balloon9 = Instantiate (balloon, new Vector3 (0, 9, 15), Quaternion.identity);
		junk.Add (balloon9);
		dir = (shootLine.position - balloon9.transform.position).normalized;
		camScript.newPos = new Vector3 (shootLine.position.x, 32, shootLine.position.z) + dir * 20;
		GameManager.instance.ResetLives ();
		camScript.targetFov = 12;
		ballScript.transform.position = shootLine.position;
		ballScript.Reset ();
		yield return new WaitUntil ( () => score >= 9);
		GameManager.instance.score = 1;

		LevelCompleted ();
	}


	//Level 5 Balloons2
	IEnumerator LevelBalloon2 ()
	{
		yield return new WaitForSeconds (firstWait);
		windParticle.SetActive (true);
		if (!GameManager.instance.noSound)
		{
			windSound.Play ();
		}
		ballScript.wind = 2;
		firstWait = 1;
		ballScript.bounceHeight = 12;
		camScript.targetFov = 10;
		menuScript.StartGame (false);
		shootLine.position = new Vector3 (0, 0.25f, 4f);
		ballScript.transform.position = shootLine.position;
		ballScript.Reset ();
		GameObject balloon1 = Instantiate (balloon, new Vector3 (0, 5, 8), Quaternion.identity);
		junk.Add (balloon1);
		Vector3 dir = (shootLine.position - balloon1.transform.position).normalized;
		camScript.newPos = new Vector3 (shootLine.position.x, 32, shootLine.position.z) + dir * 20;
		yield return new WaitUntil ( () => score >= 1);
		GameObject balloon2 = Instantiate (balloon, new Vector3 (-1, 5, 7), Quaternion.identity);
		junk.Add (balloon2);
		GameObject balloon3 = Instantiate (balloon, new Vector3 (-2, 1, 9), Quaternion.identity);
		junk.Add (balloon3);
		dir = (shootLine.position - balloon2.transform.position).normalized;
		GameManager.instance.score = 1;
		GameManager.instance.ResetLives ();
		ballScript.transform.position = shootLine.position;
		ballScript.Reset ();
		yield return new WaitUntil ( () => score >= 3);
		GameObject balloon4 = Instantiate (balloon, new Vector3 (2, 6, 6), Quaternion.identity);
		junk.Add (balloon4);
		GameObject balloon5 = Instantiate (balloon, new Vector3 (2.5f, 4, 7), Quaternion.identity);
		junk.Add (balloon5);
		GameObject balloon6 = Instantiate (balloon, new Vector3 (3, 2, 8), Quaternion.identity);
		junk.Add (balloon6);
		dir = (shootLine.position - balloon5.transform.position).normalized;
		camScript.newPos = new Vector3 (shootLine.position.x, 32, shootLine.position.z) + dir * 20;
		GameManager.instance.score = 1;
		GameManager.instance.ResetLives ();
		ballScript.transform.position = shootLine.position;
		ballScript.Reset ();
		yield return new WaitUntil ( () => score >= 6);
		camScript.targetFov = 11;
		GameObject balloon7 = Instantiate (balloon, new Vector3 (-3.8f, 3, 9.6f), Quaternion.identity);
		junk.Add (balloon7);
		GameObject balloon8 = Instantiate (balloon, new Vector3 (-3.5f, 3, 8.5f), Quaternion.identity);
		junk.Add (balloon8);
		GameObject balloon9 = Instantiate (balloon, new Vector3 (-4.5f, 3, 8.8f), Quaternion.identity);
		junk.Add (balloon9);
		dir = (shootLine.position - balloon8.transform.position).normalized;
		camScript.newPos = new Vector3 (shootLine.position.x, 32, shootLine.position.z) + dir * 20;
		GameManager.instance.score = 1;
		GameManager.instance.ResetLives ();
		ballScript.transform.position = shootLine.position;
		ballScript.Reset ();
		yield return new WaitUntil ( () => score >= 9);
		hoop.position = new Vector3 (0, 0, -9);
		camScript.targetFov = 14;
		GameObject balloon10 = Instantiate (balloon, new Vector3 (0.3f, 6, 3), Quaternion.identity);
		junk.Add (balloon10);
		GameObject balloon11 = Instantiate (balloon, new Vector3 (0.8f, 10, 0.5f), Quaternion.identity);
		junk.Add (balloon11);
		GameObject balloon12 = Instantiate (balloon, new Vector3 (1.1f, 12.8f, -2), Quaternion.identity);
		junk.Add (balloon12);
		GameObject balloon13 = Instantiate (balloon, new Vector3 (1.1f, 12.8f, -6), Quaternion.identity);
		junk.Add (balloon13);
		GameObject balloon14 = Instantiate (balloon, new Vector3 (0f, 5.5f, -11), Quaternion.identity);
		junk.Add (balloon14);
		dir = (shootLine.position - balloon14.transform.position).normalized;
		camScript.newPos = new Vector3 (shootLine.position.x, 42, shootLine.position.z) + dir * 20;
		GameManager.instance.score = 1;
		GameManager.instance.ResetLives ();
		ballScript.transform.position = shootLine.position;
		ballScript.Reset ();
		yield return new WaitUntil ( () => score >= 14);
		GameManager.instance.score = 1;

		LevelCompleted ();
	}

	//Level 9 Balloons3
	IEnumerator LevelBalloon3 ()
	{
		yield return new WaitForSeconds (firstWait);
		firstWait = 1;
		ballScript.bounceHeight = 12;
		camScript.targetFov = 10;
		// straightCam stays on for the whole level; Reset turns it off.
		camScript.straightCam = true;
		menuScript.StartGame (false);
		shootLine.position = new Vector3 (0, 0.25f, 6.5f);
		ballScript.transform.position = shootLine.position;
		ballScript.Reset ();
		GameObject balloon1 = Instantiate (balloon, new Vector3 (-2, 1, 10), Quaternion.identity);
		junk.Add (balloon1);
		GameObject balloon2 = Instantiate (balloon, new Vector3 (2, 5, 7.5f), Quaternion.identity);
		junk.Add (balloon2);
		GameObject balloon3 = Instantiate (balloon, new Vector3 (3.2f, 3.5f, 11), Quaternion.identity);
		junk.Add (balloon3);
		GameObject steps1 = Instantiate (steps, new Vector3 (-2, 0, 10), Quaternion.identity);
		steps1.transform.localEulerAngles = new Vector3 (0, -120, 0);
		junk.Add (steps1);
		GameObject steps2 = Instantiate (steps, new Vector3 (1, 0, 4), Quaternion.identity);
		steps2.transform.localEulerAngles = new Vector3 (0, 80, 0);
		junk.Add (steps2);
		Vector3 dir = (shootLine.position - hoop.transform.position).normalized;
		camScript.newPos = new Vector3 (shootLine.position.x, 32, shootLine.position.z) + dir * 25;
		// The steps are moved from round to round instead of being spawned again; steps3 joins in
		// the third round.
		yield return new WaitUntil ( () => score >= 3);
		GameObject balloon7 = Instantiate (balloon, new Vector3 (-6, 1, 8), Quaternion.identity);
		junk.Add (balloon7);
		GameObject balloon8 = Instantiate (balloon, new Vector3 (-1, 1, 5f), Quaternion.identity);
		junk.Add (balloon8);
		GameObject balloon9 = Instantiate (balloon, new Vector3 (-4, 6.5f, 7.5f), Quaternion.identity);
		junk.Add (balloon9);
		steps1.transform.position = new Vector3 (-6, 0, 8);
		steps1.transform.localEulerAngles = new Vector3 (0, -145, 0);
		steps2.transform.position = new Vector3 (-1, 0, 5);
		steps2.transform.localEulerAngles = new Vector3 (0, 35, 0);
		shootLine.position = new Vector3 (-4, 0.25f, 4f);
		lives.transform.position = new Vector3 (-5, 0, -3);
		dir = (shootLine.position - steps1.transform.position).normalized;
		camScript.newPos = new Vector3 (shootLine.position.x, 32, shootLine.position.z) + dir * 25;
		GameManager.instance.score = 1;
		yield return new WaitForSeconds (1);
		ballScript.transform.position = shootLine.position;
		ballScript.Reset ();
		GameManager.instance.ResetLives ();
		yield return new WaitUntil ( () => score >= 6);
		GameObject balloon10 = Instantiate (balloon, new Vector3 (-14.5f, 1, 4.5f), Quaternion.identity);
		junk.Add (balloon10);
		GameObject balloon11 = Instantiate (balloon, new Vector3 (-11.5f, 8, 4f), Quaternion.identity);
		junk.Add (balloon11);
		GameObject balloon12 = Instantiate (balloon, new Vector3 (-12, 1.5f, 5f), Quaternion.identity);
		junk.Add (balloon12);
		GameObject balloon13 = Instantiate (balloon, new Vector3 (-12, 1.5f, 1f), Quaternion.identity);
		junk.Add (balloon13);
		steps1.transform.position = new Vector3 (-14.5f, 0, 4.5f);
		steps1.transform.localEulerAngles = new Vector3 (0, 215, 0);
		steps2.transform.position = new Vector3 (-9.5f, 0, 0.5f);
		steps2.transform.localEulerAngles = new Vector3 (0, 47, 0);
		GameObject steps3 = Instantiate (steps, new Vector3 (-12, 0.9f, 6), Quaternion.identity);
		steps3.transform.localEulerAngles = new Vector3 (0, -90, 0);
		junk.Add (steps3);
		shootLine.position = new Vector3 (-8.5f, 0.25f, 4f);
		lives.transform.position = new Vector3 (-10, 0, -6);
		dir = (shootLine.position - steps1.transform.position).normalized;
		camScript.newPos = new Vector3 (shootLine.position.x, 32, shootLine.position.z + 2) + dir * 25;
		yield return new WaitForSeconds (1);
		ballScript.transform.position = shootLine.position;
		ballScript.Reset ();
		GameManager.instance.ResetLives ();
		yield return new WaitUntil ( () => score >= 10);
		GameObject balloon14 = Instantiate (balloon, new Vector3 (-2, 5, 7.5f), Quaternion.identity);
		junk.Add (balloon14);
		// Boundaries are assigned before StartMoving, the order used for every moving balloon in
		// this level.
		balloon14.GetComponent<Balloon> ().vertBoundary = 5;
		balloon14.GetComponent<Balloon> ().horBoundary = 2;
		balloon14.GetComponent<Balloon> ().StartMoving ();

		GameObject balloon15 = Instantiate (balloon, new Vector3 (2, 5, 6.5f), Quaternion.identity);
		junk.Add (balloon15);
		balloon15.GetComponent<Balloon> ().vertBoundary = 5;
		balloon15.GetComponent<Balloon> ().horBoundary = -2;
		balloon15.GetComponent<Balloon> ().StartMoving ();
		// steps1 to steps3 are destroyed here directly while still listed in junk.
		Destroy (steps1);
		Destroy (steps2);
		Destroy (steps3);
		shootLine.position = new Vector3 (-1, 0.25f, 4f);
		lives.transform.position = new Vector3 (-3, 0, -2);
		dir = (shootLine.position - hoop.transform.position).normalized;
		camScript.newPos = new Vector3 (shootLine.position.x, 32, shootLine.position.z + 2) + dir * 25;
		yield return new WaitForSeconds (1);
		ballScript.transform.position = shootLine.position;
		ballScript.Reset ();
		GameManager.instance.ResetLives ();
		yield return new WaitUntil ( () => score >= 12);
		GameObject balloon16 = Instantiate (balloon, new Vector3 (-2, 5, 5f), Quaternion.identity);
		junk.Add (balloon16);
		balloon16.GetComponent<Balloon> ().vertBoundary = 5;
		balloon16.GetComponent<Balloon> ().horBoundary = 2;
		balloon16.GetComponent<Balloon> ().StartMoving ();
		GameObject balloon17 = Instantiate (balloon, new Vector3 (2, 8, 7.5f), Quaternion.identity);
		junk.Add (balloon17);
		balloon17.GetComponent<Balloon> ().vertBoundary = 8;
		balloon17.GetComponent<Balloon> ().horBoundary = -2;
		balloon17.GetComponent<Balloon> ().StartMoving ();
		GameObject balloon18 = Instantiate (balloon, new Vector3 (-2, 6, 10), Quaternion.identity);
		junk.Add (balloon18);
		balloon18.GetComponent<Balloon> ().vertBoundary = 6;
		balloon18.GetComponent<Balloon> ().horBoundary = 2;
		balloon18.GetComponent<Balloon> ().StartMoving ();
		shootLine.position = new Vector3 (0, 0.25f, 3);
		lives.transform.position = new Vector3 (0, 0, 0);
		dir = (shootLine.position - hoop.transform.position).normalized;
		camScript.newPos = new Vector3 (shootLine.position.x, 32, shootLine.position.z + 2) + dir * 25;
		yield return new WaitForSeconds (1);
		ballScript.transform.position = shootLine.position;
		ballScript.Reset ();
		GameManager.instance.ResetLives ();
		yield return new WaitUntil ( () => score >= 15);

		LevelCompleted ();
	}

	//Level 4 Trick Shot 1
	IEnumerator LevelTrickShot()
	{
		yield return new WaitForSeconds (firstWait);
		windParticle.SetActive (true);
		if (!GameManager.instance.noSound)
		{
			windSound.Play ();
		}
		ballScript.wind = 2;
		ballScript.bounceHeight = 12;
		firstWait = 1;
		menuScript.StartGame (false);
		shootLine.position = new Vector3 (-2, 0.25f, 0);
		// The trick-shot levels hide the lives display; Reset shows it again.
		lives.gameObject.SetActive (false);
		ballScript.transform.position = shootLine.position;
		ballScript.Reset ();
		GameObject trampolineObj = Instantiate (trampoline, new Vector3 (3, 0.2f, 7), Quaternion.identity);
		junk.Add (trampolineObj);
		GameManager.instance.ResetLives ();
		camScript.newPos = new Vector3 (-10, 20, -10);
		camScript.targetFov = 14;
		yield return new WaitUntil (() => score >= 1);

		LevelCompleted ();


	}

	//Level 8 Trick Shot 2
	IEnumerator LevelTrickShot2()
	{
		yield return new WaitForSeconds (firstWait);
		windParticle.SetActive (true);
		if (!GameManager.instance.noSound)
		{
			windSound.Play ();
		}
		ballScript.wind = 3;
		ballScript.bounceHeight = 12;
		firstWait = 1;
		menuScript.StartGame (false);
		camScript.targetFov = 14;
		ballScript.clickMultiplier = 1;
		ballScript.noBounceMode = true;
		ballScript.r.velocity = new Vector3 (0, 0, 0);
		lives.gameObject.SetActive (false);
		GameObject trampolineObj = Instantiate (trampoline, new Vector3 (3.4f, 0.2f, 6), Quaternion.identity);
		junk.Add (trampolineObj);
		GameObject rampObj = Instantiate (ramp, new Vector3 (-5, 0.2f, -2), Quaternion.identity);
		junk.Add (rampObj);
		rampObj.transform.localEulerAngles = new Vector3 (0, 45, 0);
		shootLine.position = rampObj.transform.position + (trampolineObj.transform.position - rampObj.transform.position) / 2;
		shootLine.position += new Vector3 (0, 0.25f, 0);
		ballScript.transform.position = rampObj.transform.position - rampObj.transform.forward * 1.3f;
		ballScript.resetPosition = ballScript.transform.position;
		ballScript.transform.position += new Vector3 (0, ballScript.bounceHeight - 0.2f, 0);
		ballScript.Reset ();
		camScript.newPos = new Vector3 (shootLine.position.x - 10, 18, shootLine.position.z - 5);
		camScript.targetFov = 16;
		yield return new WaitUntil (() => score >= 1);


				LevelCompleted ();

	}

	//Level 12 Trick Shot 3
	IEnumerator LevelTrickShot3()
	{
		yield return new WaitForSeconds (firstWait);
		windParticle.SetActive (true);
		if (!GameManager.instance.noSound)
		{
			windSound.Play ();
		}
		ballScript.wind = 2;
		ballScript.bounceHeight = 12;
		firstWait = 1;
		menuScript.StartGame (false);
		camScript.targetFov = 14;
		ballScript.clickMultiplier = 1;
		ballScript.r.velocity = new Vector3 (0, 0, 0);
		lives.gameObject.SetActive (false);

		GameObject rampObj = Instantiate (reboundWall, new Vector3 (-1, 3, 1), Quaternion.identity);
		rampObj.transform.localEulerAngles = new Vector3 (0, -180, 0);
		junk.Add (rampObj);
		GameObject steps1 = Instantiate (steps, new Vector3 (3.5f, 0, 2), Quaternion.identity);
		steps1.transform.localEulerAngles = new Vector3 (0, 30, 0);
		junk.Add (steps1);
		GameObject steps2 = Instantiate (steps, new Vector3 (-1, 0, 5.5f), Quaternion.identity);
		steps2.transform.localEulerAngles = new Vector3 (0, 180, 0);
		junk.Add (steps2);

		shootLine.position = new Vector3 (4, 0.25f, -1);
		ballScript.transform.position = shootLine.position;
		ballScript.resetPosition = ballScript.transform.position;
		ballScript.Reset ();
		camScript.newPos = new Vector3 (16, 20, -10);
		camScript.targetFov = 14;
		yield return new WaitUntil (() => score >= 1);


		LevelCompleted ();


	}

	//Level 11 Steps
	IEnumerator LevelSteps ()
	{
		yield return new WaitForSeconds (firstWait);

		firstWait = 1;
		ballScript.bounceHeight = 12;
		camScript.targetFov = 10;
		menuScript.StartGame (false);
		shootLine.position = new Vector3 (0, 0.25f, 6.5f);
		ballScript.transform.position = shootLine.position;
		ballScript.Reset ();
		GameObject step1 = Instantiate (steps, new Vector3 (2.7f, 0, 9.7f), Quaternion.identity);
		step1.transform.localEulerAngles = new Vector3 (0, -30, 0);
		junk.Add (step1);
		GameObject step2 = Instantiate (steps, new Vector3 (-3, 0, 6.5f), Quaternion.identity);
		step2.transform.localEulerAngles = new Vector3 (0, 142, 0);
		junk.Add (step2);
		Vector3 dir = (shootLine.position - hoop.transform.position).normalized;
		GameManager.instance.highScoreMode = true;
		GameManager.instance.ResetCamera ();
		GameManager.instance.highScoreMode = false;
		yield return new WaitUntil (() => score >= 1);
		step1.transform.position = new Vector3 (2, 0, 10);
		step1.transform.localEulerAngles = new Vector3 (0, 0, 0);
		step2.transform.position = new Vector3 (-2, 0, 9.5f);
		step2.transform.localEulerAngles = new Vector3 (0, -185, 0);
		lives.transform.position = new Vector3 (-4, 0, -6);
		shootLine.position = new Vector3 (2, 0.25f, 7);
		dir = (shootLine.position - hoop.transform.position).normalized;
		GameManager.instance.highScoreMode = true;
		GameManager.instance.ResetCamera ();
		GameManager.instance.highScoreMode = false;
		GameManager.instance.score = 1;
		// Half a second passes between moving the steps and resetting the ball.
		yield return new WaitForSeconds (0.5f);
		ballScript.transform.position = shootLine.position;
		ballScript.Reset ();
		GameManager.instance.ResetLives ();
		yield return new WaitUntil (() => score >= 2);
		step1.transform.position = new Vector3 (2, 0, 7);
		step1.transform.localEulerAngles = new Vector3 (0, 15, 0);
		step2.transform.position = new Vector3 (-3, 0, 9);
		step2.transform.localEulerAngles = new Vector3 (0, -180, 0);
		lives.transform.position = new Vector3 (0, 0, 0);
		shootLine.position = new Vector3 (-3, 0.25f, 6);
		dir = (shootLine.position - hoop.transform.position).normalized;
		GameManager.instance.highScoreMode = true;
		GameManager.instance.ResetCamera ();
		GameManager.instance.highScoreMode = false;
		yield return new WaitForSeconds (0.5f);
		ballScript.transform.position = shootLine.position;
		ballScript.Reset ();
		GameManager.instance.ResetLives ();
		yield return new WaitUntil (() => score >= 3);
		step1.transform.position = new Vector3 (2, 0, 5);
		step1.transform.localEulerAngles = new Vector3 (0, 0, 0);
		step2.transform.position = new Vector3 (-2, 0, 5.5f);
		step2.transform.localEulerAngles = new Vector3 (0, 170, 0);
		GameObject step3 = Instantiate (steps, new Vector3 (1, 0, 10), Quaternion.identity);
		step3.transform.localEulerAngles = new Vector3 (0, -20, 0);
		junk.Add (step3);
		GameObject step4 = Instantiate (steps, new Vector3 (-2, 0, 8.5f), Quaternion.identity);
		step4.transform.localEulerAngles = new Vector3 (0, 160, 3);
		junk.Add (step4);
		lives.transform.position = new Vector3 (-6, 0, -15);
		shootLine.position = new Vector3 (-1, 0.25f, 2);
		dir = (shootLine.position - hoop.transform.position).normalized;
		GameManager.instance.highScoreMode = true;
		GameManager.instance.ResetCamera ();
		GameManager.instance.highScoreMode = false;
		yield return new WaitForSeconds (0.5f);
		ballScript.transform.position = shootLine.position;
		ballScript.Reset ();
		GameManager.instance.ResetLives ();
		yield return new WaitUntil (() => score >= 4);
		step1.transform.position = new Vector3 (2, 0, 5);
		step1.transform.localEulerAngles = new Vector3 (0, -60, 0);
		step2.transform.position = new Vector3 (-1.5f, 0, -1);
		step2.transform.localEulerAngles = new Vector3 (0, 110, 0);
		step3.transform.position = new Vector3 (-2, 0, 6.7f);
		step3.transform.localEulerAngles = new Vector3 (0, 170, 0);
		step4.transform.position = new Vector3 (1, 0, 8);
		step4.transform.localEulerAngles = new Vector3 (0, -10, -5);
		lives.transform.position = new Vector3 (-6, 0, -10);
		shootLine.position = new Vector3 (0, 0.25f, -0.2f);
		dir = (shootLine.position - hoop.transform.position).normalized;
		GameManager.instance.highScoreMode = true;
		GameManager.instance.ResetCamera ();
		GameManager.instance.highScoreMode = false;
		yield return new WaitForSeconds (0.5f);
		ballScript.transform.position = shootLine.position;
		ballScript.Reset ();
		GameManager.instance.ResetLives ();
		yield return new WaitUntil (() => score >= 5);
		step1.transform.position = new Vector3 (-0.85f, 0, 9.5f);
		step1.transform.localEulerAngles = new Vector3 (0, -105, 0);
		step2.transform.position = new Vector3 (0, 0, 3);
		step2.transform.localEulerAngles = new Vector3 (0, 93, 0);
		step3.transform.position = new Vector3 (3.5f, 0, 10);
		step3.transform.localEulerAngles = new Vector3 (0, -40, 0);
		step4.transform.position = new Vector3 (-3, 0, 5);
		step4.transform.localEulerAngles = new Vector3 (0, 133, 0);
		lives.transform.position = new Vector3 (-3, 0, -5);
		shootLine.position = new Vector3 (3, 0.25f, 6);
		// The camera direction is taken from a point 5 forward and 2 right of step1 toward the
		// line. With the line at (3, 0.25, 6) and step1 at (-0.85, 0, 9.5), the difference is
		// (1.85, 0.25, -8.5), dir about (0.21, 0.03, -0.98) and newPos about (8.3, 32.7, -18.4).
		dir = (shootLine.position - step1.transform.position - Vector3.forward * 5 - Vector3.right * 2).normalized;
		camScript.newPos = new Vector3 (shootLine.position.x, 32, shootLine.position.z) + dir * 25;
		camScript.targetFov = 12;
		yield return new WaitForSeconds (0.5f);
		ballScript.transform.position = shootLine.position;
		ballScript.Reset ();
		GameManager.instance.ResetLives ();
		yield return new WaitUntil (() => score >= 6);

		LevelCompleted ();
	}

	//Level 10 Rebound
	IEnumerator LevelRebound ()
	{
		yield return new WaitForSeconds (firstWait);

		firstWait = 1;
		ballScript.bounceHeight = 12;
		camScript.targetFov = 12;
		menuScript.StartGame (false);
		shootLine.position = new Vector3 (-2f, 0.25f, 8.5f);
		ballScript.transform.position = shootLine.position;
		ballScript.Reset ();
		GameObject rampObj = Instantiate (reboundWall, new Vector3 (2, 3, 9), Quaternion.identity);
		rampObj.transform.localEulerAngles = new Vector3 (0, 0, 0);
		junk.Add (rampObj);
		Vector3 dir = (shootLine.position - rampObj.transform.position).normalized;
		camScript.newPos = new Vector3 (-6, 10, 4);
		yield return new WaitUntil (() => score >= 1);
		rampObj.transform.position = new Vector3 (-2, 2, 8);
		rampObj.transform.localEulerAngles = new Vector3 (0, 180, 0);
		shootLine.position = new Vector3 (0, 0.25f, 6f);
		dir = (shootLine.position - rampObj.transform.position).normalized;
		camScript.newPos = new Vector3 (12, 20, -6);
		GameManager.instance.score = 1;
		yield return new WaitForSeconds (0.5f);
		ballScript.transform.position = shootLine.position;
		ballScript.Reset ();
		GameManager.instance.ResetLives ();
		yield return new WaitUntil (() => score >= 2);
		rampObj.transform.position = new Vector3 (4, 4, 9);
		rampObj.transform.localEulerAngles = new Vector3 (0, 0, 0);
		shootLine.position = new Vector3 (0, 0.25f, 7.5f);
		dir = (shootLine.position - rampObj.transform.position).normalized;
		camScript.newPos = new Vector3 (-6, 10, 4);
		GameManager.instance.score = 1;
		yield return new WaitForSeconds (0.5f);
		ballScript.transform.position = shootLine.position;
		ballScript.Reset ();
		GameManager.instance.ResetLives ();
		yield return new WaitUntil (() => score >= 3);
		rampObj.transform.position = new Vector3 (1, 4, 8);
		rampObj.transform.localEulerAngles = new Vector3 (0, 45, 0);
		shootLine.position = new Vector3 (-3, 0.25f, 10.5f);
		dir = (shootLine.position - rampObj.transform.position).normalized;
		camScript.newPos = new Vector3 (-20, 20, 5);
		GameManager.instance.score = 1;
		yield return new WaitForSeconds (0.5f);
		ballScript.transform.position = shootLine.position;
		ballScript.Reset ();
		GameManager.instance.ResetLives ();
		yield return new WaitUntil (() => score >= 4);
		camScript.targetFov = 13;
		rampObj.transform.position = new Vector3 (0, 5, 13);
		rampObj.transform.localEulerAngles = new Vector3 (0, -90, 10);
		shootLine.position = new Vector3 (0, 0.25f, 2.5f);
		dir = (shootLine.position - rampObj.transform.position).normalized;
		camScript.newPos = new Vector3 (0, 20, -8);
		GameManager.instance.score = 1;
		yield return new WaitForSeconds (0.5f);
		ballScript.transform.position = shootLine.position;
		ballScript.Reset ();
		GameManager.instance.ResetLives ();
		yield return new WaitUntil (() => score >= 5);

		LevelCompleted ();
	}

	/// <summary>
	/// Returns shared objects to their defaults when a level is left: stops the level coroutine,
	/// shows the static hoops and lives, puts the hoop at (0, 0, 11) with zero travel, turns off
	/// wind, straightCam, conditionObj and the ball's special modes, puts the end panel back in its
	/// out-of-lives state, runs any pending court unlock and destroys the props.
	/// </summary>
	public void Reset ()
	{
		if (levelCo != null)
		{
			StopCoroutine (levelCo);
		}
		foreach (GameObject hoop in hoops)
		{
			hoop.SetActive (true);
		}
		// windSound is stopped whether or not the level started it.
		windSound.Stop ();
		lives.gameObject.SetActive (true);
		hoop.position = new Vector3 (0, 0, 11);
		hoopScript.vertBoundary = 0;
		hoopScript.horBoundary = 0;
		hoopScript.speed = 0.01f;
		camScript.straightCam = false;
		// On court 3 the hoop is restarted with the zeroed boundaries and base speed just set.
		if (GameManager.instance.courtNum == 3)
		{
			hoopScript.MoveHoop ();
		}
		movingHoop.SetActive (false);
		// These undo LevelCompleted's panel changes, so the panel reads as out of lives, with the
		// reward ad, play and replay buttons back and the next-level button hidden.
		levelEnd.ChangeText ("Out of Lives");
		levelEnd.title.GetComponent<Animator> ().enabled = false;
		levelEnd.rewardAd.SetActive (true);
		levelEnd.nextLevel.SetActive (false);
		levelEnd.playButton.gameObject.SetActive (true);
		replayButton.SetActive (true);
		ballScript.noBounceMode = false;
		ballScript.hoverMode = false;
		ballScript.r.useGravity = true;
		// 1.5 is the default; the ramp and trick-shot levels lower it to 1.
		ballScript.clickMultiplier = 1.5f;
		windParticle.SetActive (false);
		ballScript.wind = 0;
		conditionObj.SetActive (false);
		// The flag is cleared once the unlock coroutine starts, so the unlock plays only once.
		if (unlockNextLevel)
		{
			StartCoroutine (GameManager.instance.StageUnlockCourt ());
			unlockNextLevel = false;
		}
		foreach (GameObject o in junk)
		{
			Destroy (o);
		}
	}
}
