/*
 * Tests the level mode and the tutorial. StartLevel opens the levels panel, starts a level by
 * index and waits for it to appear. PlayTrickShot1, PopBalloon and MissAllLives build on
 * StartLevel and Host input to reach level results. The tests then check level titles and props,
 * completion, court unlocking, restores and persistence across Restart.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Play
{
	/// <summary>
	/// The levels panel is opened before StartLevel, the way the menu reaches a level; the 1.1 s
	/// wait lets the level appear before anything is checked.
	/// </summary>
	void StartLevel(int level)
	{
		scene.menu.LevelsPress(true);
		scene.levelManager.StartLevel(level);
		Host.Run(1.1f);
	}

	void PlayTrickShot1()
	{
		// Index 3 is Trick Shot 1; a plain basket there leaves the level score at 0.
		StartLevel(3);
		Shoot();
		Basket();
		Assert.Equal(0, scene.levelManager.score);
		Shoot();
		// Bouncing off the trampoline before the basket is what makes the shot count.
		Host.Collide(Obj("Ball"), Obj("Trampoline(Clone)"));
		Basket();
	}

	void PopBalloon()
	{
		Host.Trigger(Obj("Ball"), Obj("BalloonTrigger"));
		// One frame lets the game process the trigger.
		Host.Frame();
	}

	void MissAllLives()
	{
		for (int i = 0; i < 3; i++)
		{
			Shoot();
			// Each shot hits the Boundary, which counts as a miss; three of them use up every
			// life, and the final frame lets the loss be processed.
			Host.Collide(Obj("Ball"), Obj("Boundary"));
		}
		Host.Frame();
	}

	[Fact]
	public void EachLevelShowsItsTitleGoalAndProps()
	{
		// Each row holds a level title, its goal text and the space-separated names of objects
		// that must be shown; the rows follow level indices 0 to 11, with a trick shot at every
		// fourth index.
		string[,] levels =
		{
			{ "Level 1", "Pop all the balloons", "Balloon(Clone)" },
			{ "Level 2", "Shoot against strong winds", "Wind" },
			{ "Level 3", "Use the trampoline to score", "Trampoline(Clone)" },
			{ "Trick Shot 1", "Get the ball in the hoop", "Trampoline(Clone) Wind" },
			{ "Level 5", "Pop more balloons", "Balloon(Clone) Wind" },
			{ "Level 6", "Score using the Ramp", "Ramp(Clone)" },
			{ "Level 7", "Shoot against really strong winds", "Wind" },
			{ "Trick Shot 2", "Defy all possible odds", "Trampoline(Clone) Ramp(Clone) Wind" },
			{ "Level 9", " Gotta Pop em'all", "Balloon(Clone) Steps(Clone)" },
			{ "Level 10", "Rebound of the Wall", "ReboundWall(Clone)" },
			{ "Level 11", "Rebound off the steps", "Steps(Clone)" },
			{ "Trick Shot 3", "Can you do it?", "ReboundWall(Clone) Steps(Clone) Wind" },
		};
		for (int i = 0; i < 12; i++)
		{
			if (i > 0)
			{
				// Each level after the first needs a reset so the previous level's props are
				// cleared first.
				scene.levelManager.Reset();
			}
			StartLevel(i);
			Assert.Equal(levels[i, 0], Obj("LevelTitle").GetComponent<Text>().text);
			Assert.Equal(levels[i, 1], Obj("LevelInfo").GetComponent<Text>().text);
			foreach (string prop in levels[i, 2].Split(' '))
			{
				Assert.True(Shown(prop), levels[i, 0] + ": " + prop);
			}
			// Wind is above zero exactly in the levels whose row lists a Wind object.
			Assert.Equal(levels[i, 2].Contains("Wind"), scene.ball.wind > 0);
		}
	}

	[Fact]
	public void TrickShotCountsAfterTrampolineThenCompletesAndUnlocksCourtOnLeaving()
	{
		PlayTrickShot1();
		Assert.Equal(new Vector3(-2, 0.25f, 0), scene.gameManager.shootLine.position);
		// Completing the trick shot moves the shoot line and the camera target to these fixed
		// positions.
		Assert.Equal(new Vector3(-10, 20, -10), scene.cameraFollow.newPos);
		Assert.True(Shown("LevelOver"));
		Assert.Equal("Level Completed", Obj("LevelOverTitle").GetComponent<Text>().text);
		// Tile 3 turns gold and tile 4 turns white, and NextLevel stays hidden because this trick
		// shot closes the first group of four levels.
		Assert.Same(scene.menu.hexagonGold, scene.menu.levelTiles[3].sprite);
		Assert.Equal(Color.white, scene.menu.levelTiles[4].color);
		Assert.False(Shown("NextLevel"));

		// The court is unlocked only on leaving the level: once the game ends, the level resets
		// and 1.5 s pass, the menu shows court 1 with the "Court Unlocked" title.
		scene.gameManager.EndGame();
		scene.levelManager.Reset();
		Host.Run(1.5f);
		Assert.Equal(1, scene.gameManager.courtNum);
		Assert.Equal("Court Unlocked", Obj("UnlockTitle").GetComponent<Text>().text);
		// The completed stage, the unlocked court and the gold tile all survive a restart.
		Restart();
		Assert.True(scene.saveLoad.stagesCompleted[3]);
		Assert.True(scene.saveLoad.levelsUnlocked[1]);
		Assert.Same(scene.menu.hexagonGold, scene.menu.levelTiles[3].sprite);
	}

	[Fact]
	public void LastLevelOfCourtLeavesAnUnlockedNextCourtAlone()
	{
		scene.saveLoad.levelsUnlocked[1] = true;
		scene.saveLoad.Save();
		Restart();
		// With court 1 already unlocked the menu opens on it, so a 300-pixel swipe goes back to
		// court 0 first.
		Swipe(300);
		Host.Run(1.5f);
		Assert.Equal(0, scene.gameManager.courtNum);

		PlayTrickShot1();
		scene.gameManager.EndGame();
		scene.levelManager.Reset();
		Host.Run(1.5f);
		// Because court 1 was already unlocked, finishing Trick Shot 1 keeps the menu on court 0
		// and shows no unlock message.
		Assert.Equal(0, scene.gameManager.courtNum);
		Assert.False(Shown("UnlockMessage"));
	}

	[Fact]
	public void BalloonLevelCompletedOffersTheNextLevel()
	{
		StartLevel(0);
		// Level 0 completes after nine balloon pops, and only then is NextLevel offered.
		for (int i = 0; i < 9; i++)
		{
			PopBalloon();
		}
		Assert.True(Shown("NextLevel"));
		Assert.Same(scene.menu.hexagonGold, scene.menu.levelTiles[0].sprite);

		// Moving on to the next level closes the result panel within 0.6 s and starts Level 2 with
		// its wind.
		scene.levelManager.NextLevel();
		Host.Run(0.6f);
		Assert.False(Shown("LevelOver"));
		Assert.Equal("Level 2", Obj("LevelTitle").GetComponent<Text>().text);
		Assert.True(Shown("Wind"));
	}

	[Fact]
	public void MovingBalloonTurnsBackAtItsBoundary()
	{
		var balloon = Object.Instantiate(scene.levelManager.balloon, new Vector3(-2, 5, 10), Quaternion.identity).GetComponent<Balloon>();
		balloon.horBoundary = 0.7f;
		balloon.vertBoundary = 5;
		balloon.StartMoving();
		Host.Run(2.5f);
		// After 2.5 s the balloon has reached its 0.7 limit and its boundary has turned to -0.7,
		// which shows it reversed direction.
		Assert.Equal(-0.7f, balloon.horBoundary);
	}

	[Fact]
	public void OutOfLivesRestoresWhileAnyLeftThenReplays()
	{
		// One restore is available, so the first loss of all lives can be restored.
		scene.saveLoad.restores = 1;
		StartLevel(0);
		// A balloon is popped before the misses.
		PopBalloon();
		MissAllLives();
		Assert.True(Shown("LevelOver"));
		Assert.Equal("Out of Lives", Obj("LevelOverTitle").GetComponent<Text>().text);
		Assert.Equal("1", Obj("RestoresText").GetComponent<Text>().text);
		Assert.True(Obj("PlayButton").GetComponent<Button>().enabled);

		// A restore hides the result panel and gives back all three lives.
		scene.gameManager.RestorePlay();
		Assert.False(Shown("LevelOver"));
		Assert.Equal(3, scene.gameManager.lives);
		MissAllLives();
		Assert.Equal("0", Obj("RestoresText").GetComponent<Text>().text);
		// With no restores left, the play button is half transparent and disabled.
		Assert.Equal(0.5f, scene.levelComplete.playButton.color.a);
		Assert.False(Obj("PlayButton").GetComponent<Button>().enabled);

		// Replaying the level resets its score to 0 and puts the balloon back at (0, 5, 10) within
		// 0.6 s.
		scene.gameManager.ResetLevel();
		Host.Run(0.6f);
		Assert.False(Shown("LevelOver"));
		Assert.Equal(0, scene.levelManager.score);
		Assert.Equal(new Vector3(0, 5, 10), Obj("Balloon(Clone)").transform.position);
		// After a restart, restores is still 0, which shows the spent restore was saved.
		Restart();
		Assert.Equal(0, scene.saveLoad.restores);
	}

	[Fact]
	public void TutorialGivesThreeShotsThenSavesAndStartsHighScoreGame()
	{
		Tap();
		Assert.True(Shown("TutorialBall"));
		for (int shot = 1; shot <= 3; shot++)
		{
			// Waits, for at most 600 frames, until the tutorial ball is at rest again (not
			// launched and timeSince back at 0), so the next tap can launch it.
			for (int i = 0; i < 600 && (scene.tutorialBall.launched || scene.tutorialBall.timeSince != 0); i++)
			{
				Host.Frame();
			}
			Tap();
			Assert.True(scene.tutorialBall.launched);
			Basket("TutorialBall");
			Host.Run(1.5f);
			// firstLaunch turns true only after the third tutorial basket.
			Assert.Equal(shot == 3, scene.saveLoad.firstLaunch);
		}
		Assert.True(Shown("Ball"));
		Assert.False(Shown("TutorialBall"));
		// After the tutorial the game switches to high-score mode with the real ball, and the
		// finished tutorial survives a restart.
		Assert.True(scene.gameManager.highScoreMode);
		Restart();
		Assert.True(scene.saveLoad.firstLaunch);
	}
}
