/*
 * Plays the high-score game end to end. Each test writes state into SaveLoad.instance, saves it
 * and restarts so the game loads that state. It then drives touches, triggers and elapsed time
 * through Host and checks scores, lives, visible objects and saved results. Most tests reach play
 * through StartHighScore, and Miss and Wheel wrap the input sequences that the tests reuse.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HighScoreTests : Play
{
	/// <summary>Saves a finished tutorial (and whatever else is set), restarts and taps the court to play.</summary>
	void StartHighScore(Action<SaveLoad> setup = null)
	{
		// The tutorial test sets firstLaunch to true after its third shot, so setting it here
		// skips the tutorial; without it, Tap would start the tutorial instead of a scored game.
		SaveLoad.instance.firstLaunch = true;
		// The setup runs before Save, so whatever it changes is part of the file that Restart
		// loads.
		setup?.Invoke(SaveLoad.instance);
		SaveLoad.instance.Save();
		Restart();
		Tap();
	}

	/// <summary>
	/// Shoots, then lets four seconds pass with no ring or net trigger, so the shot ends without
	/// scoring.
	/// </summary>
	void Miss()
	{
		Shoot();
		Host.Run(4);
	}

	[Fact]
	public void DragLaunchesWithAimLineAndRingThenNetScores()
	{
		StartHighScore();
		Assert.True(Shown("Ball"));
		Host.Run(1);
		// The ball's shoot-line position is converted to screen pixels so the drag starts on the
		// ball.
		Vector3 start = Camera.main.WorldToScreenPoint(scene.gameManager.shootLine.position);
		Host.PointerDown(start.x, start.y);
		// Dragging 200 pixels downward must show the aim line before release and launch the ball
		// after release.
		Host.PointerMove(start.x, start.y - 200);
		Assert.True(Shown("AimLine"));
		Host.PointerUp(start.x, start.y - 200);
		Assert.False(Shown("AimLine"));
		Assert.True(scene.ball.launched);
		Host.Run(0.05f);
		// A downward pull throws the ball up (positive y) and away (positive z).
		Assert.True(scene.ball.r.velocity.y > 0 && scene.ball.r.velocity.z > 0);

		Basket();
		Assert.Equal(1, scene.gameManager.score);
		// The score text is padded to two digits, so a score of 1 reads "01".
		Assert.Equal("01", Obj("Score0").GetComponent<Text>().text);
		var tally = Obj("Tally0").GetComponent<SpriteRenderer>();
		Assert.True(tally.enabled);
		// The first basket shows the first tally sprite.
		Assert.Same(scene.gameManager.tally[0], tally.sprite);
		Assert.True(Shown("Encouragement"));
		Vector3 next = scene.gameManager.shootLine.position;
		// After a basket the shoot line moves to the next driveway spot; only x and z are
		// compared.
		Assert.Equal(scene.gameManager.drivewayPos[1].x, next.x);
		Assert.Equal(scene.gameManager.drivewayPos[1].z, next.z);
	}

	[Fact]
	public void BasketCountsOnlyWhenRingComesBeforeNet()
	{
		StartHighScore();
		Shoot();
		// The net trigger comes before the ring here, so this pass through the hoop must not
		// score.
		Host.Trigger(Obj("Ball"), Obj("Net"));
		Host.Trigger(Obj("Ball"), Obj("Ring"));
		// One frame lets the game process both triggers before the score is checked.
		Host.Frame();
		Assert.Equal(0, scene.gameManager.score);
		Assert.Equal("00", Obj("Score0").GetComponent<Text>().text);
		// The helper's ring-then-net order does score, which shows that order alone decides the
		// result.
		Basket();
		Assert.Equal(1, scene.gameManager.score);
	}

	/// <summary>
	/// With a saved best of 0, a final score of 1 beats it and opens the initials screen; with a
	/// best of 5 it does not, and the plain score title shows instead.
	/// </summary>
	[Theory]
	[InlineData(0, true)]
	[InlineData(5, false)]
	public void MissesTakeLivesOnlyAfterFirstScoreAndLastLifeEndsGame(int best, bool highScoreScreen)
	{
		StartHighScore(s => s.highScores[0] = best);
		// A miss before the first basket takes no life: lives stays at 3 and Life1 stays visible.
		Miss();
		Assert.Equal(3, scene.gameManager.lives);
		Assert.True(Shown("Life1"));

		Shoot();
		Basket();
		Shoot();
		float alpha = 1;
		// Steps frame by frame, for at most 240 frames, until a life is lost, and records the
		// lowest alpha of the ball texture so the fade-out on a miss can be checked.
		for (int i = 0; i < 240 && scene.gameManager.lives == 3; i++)
		{
			Host.Frame();
			alpha = Math.Min(alpha, scene.ball.ballTexture.color.a);
		}
		Assert.True(alpha < 1);
		Assert.Equal(2, scene.gameManager.lives);
		Assert.False(Shown("Life1"));
		Assert.True(Shown("Life0"));
		// Three seconds later the ball is back on the shoot line, to two decimal places in x and
		// z.
		Host.Run(3);
		Vector3 line = scene.gameManager.shootLine.position;
		Assert.Equal(line.x, scene.ball.transform.position.x, 2);
		Assert.Equal(line.z, scene.ball.transform.position.z, 2);
		Assert.False(Shown("GameOver"));

		// Two more misses take lives from 2 to 0, and the final score of 1 appears on the
		// game-over screen.
		Miss();
		Miss();
		Assert.Equal(0, scene.gameManager.lives);
		Assert.True(Shown("GameOver"));
		Assert.Equal("01", Obj("FinalScore").GetComponent<Text>().text);
		Assert.Equal(highScoreScreen, Shown("HighScoreTitle"));
		Assert.Equal(highScoreScreen, Shown("Letters"));
		Assert.Equal(!highScoreScreen, Shown("ScoreTitle"));
	}

	/// <summary>
	/// Presses a letter wheel, drags the pointer up by the given pixels, waits a second so the
	/// wheel can settle, then releases.
	/// </summary>
	void Wheel(string name, float pixels)
	{
		Host.Press(Obj(name));
		Vector3 at = Input.mousePosition;
		Host.PointerMove(at.x, at.y + pixels);
		Host.Run(1);
		Host.PointerUp(at.x, at.y + pixels);
	}

	[Fact]
	public void InitialsAndHighScoreAreSavedAndReported()
	{
		StartHighScore();
		Shoot();
		Basket();
		Miss();
		Miss();
		Miss();
		Assert.True(Shown("Letters"));
		// 1.92 px a unit, 100 units a letter: B, E, D, each a little off so the wheel snaps.
		Wheel("Letter1", 192 + 30);
		Wheel("Letter2", 768 - 30);
		Wheel("Letter3", 576 + 40);
		Host.Run(1);
		// 222 px is about 115.6 units, which snaps to 100, one letter along; 738 px (about 384.4)
		// snaps to 400, and 616 px (about 320.8) snaps to 300.
		Assert.Equal(100, Obj("Letter1").transform.localPosition.y, 3);

		// Saving the letters and ending the game reports the score 1 to court 0's leaderboard,
		// raises notification 1 to a count of 1 and returns to the ready menu.
		scene.gameOver.SaveLetters();
		scene.gameManager.EndGame();
		Assert.Equal(1, GooglePlayGames.PlayGamesPlatform.Instance.scores["LEADERBOARD_ID_COURT_0"]);
		Assert.Equal("1", Obj("NotificationCount1").GetComponent<Text>().text);
		Assert.True(Shown("Notification1"));
		Assert.True(Shown("Menu"));
		Assert.False(Shown("GameOver"));
		Assert.True(scene.menu.ready);

		// After a restart the initials and the best score are still there, which shows both were
		// written to the save.
		Restart();
		Assert.Equal("BED", SaveLoad.instance.playerNames[0]);
		Assert.Equal(1, SaveLoad.instance.highScores[0]);
	}

	[Fact]
	public void LeaderboardShowsEachCourtsBestAndFadesOut()
	{
		// Only courts 0 and 3 get a name and score, so courts 1 and 2 must show the placeholder
		// "--- :".
		SaveLoad.instance.playerNames[0] = "ACE";
		SaveLoad.instance.highScores[0] = 7;
		SaveLoad.instance.playerNames[3] = "MAX";
		SaveLoad.instance.highScores[3] = 12;
		SaveLoad.instance.Save();
		Restart();

		scene.menu.LeaderboardPress(true);
		Assert.True(Shown("FadeDark"));
		Assert.Equal("ACE :", Obj("LeaderName0").GetComponent<Text>().text);
		Assert.Equal("7", Obj("LeaderScore0").GetComponent<Text>().text);
		Assert.Equal("--- :", Obj("LeaderName1").GetComponent<Text>().text);
		Assert.Equal("MAX :", Obj("LeaderName3").GetComponent<Text>().text);
		Assert.Equal("12", Obj("LeaderScore3").GetComponent<Text>().text);

		scene.menu.LeaderboardPress(false);
		// The dark fade is still visible 0.5 s after closing and gone by 1.1 s.
		Host.Run(0.5f);
		Assert.True(Shown("FadeDark"));
		Host.Run(0.6f);
		Assert.False(Shown("FadeDark"));
	}

	[Fact]
	public void StadiumHoopMovesAfterEachScoreAndReturnsToMiddle()
	{
		// With all four courts unlocked, the game opens on court 3, the last unlocked one.
		StartHighScore(s => s.levelsUnlocked = new() { true, true, true, true });
		Assert.Equal(3, scene.gameManager.courtNum);
		Transform hoop = scene.levelManager.hoop;
		Host.Run(2.1f);
		// Before any score, the hoop rests at (0, 1, 11).
		Assert.Equal(new Vector3(0, 1, 11), hoop.localPosition);

		Shoot();
		Basket();
		Host.Run(2.1f);
		// After the first basket the hoop rises to near y = 2 within 2.1 s, then sinks to near y =
		// 0 two seconds later.
		Assert.InRange(hoop.localPosition.y, 1.9f, 2);
		Host.Run(2);
		Assert.InRange(hoop.localPosition.y, 0, 0.1f);

		for (int i = 0; i < 3; i++)
		{
			Shoot();
			Basket();
		}
		Assert.Equal(4, scene.gameManager.score);
		Host.Run(2.1f);
		// By the fourth basket the hoop moves sideways instead, from near x = -1 over to near x =
		// 1.
		Assert.InRange(hoop.localPosition.x, -1, -0.9f);
		Assert.InRange(hoop.localPosition.y, 0.9f, 1.1f);
		Host.Run(2);
		Assert.InRange(hoop.localPosition.x, 0.9f, 1);

		scene.gameManager.EndGame();
		// Ending the game and resetting the level brings the hoop back to x = 0 and y = 0.
		scene.levelManager.Reset();
		Host.Run(2.1f);
		Assert.Equal(0, hoop.localPosition.x, 2);
		Assert.Equal(0, hoop.localPosition.y, 2);
	}
}
