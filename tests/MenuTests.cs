/*
 * Tests the main menu. Several tests first write a save through SaveLoad.instance and restart to
 * load it. Swipe, Host.Run and direct calls on the menu objects then drive the menu, and the tests
 * check what is shown, animator values, saved data and audio state. OnCourt1With sets up the
 * buying tests by saving a gem count and moving to court 1.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
	/// <summary>
	/// Reads the Text component of the named object.
	/// </summary>
	static string TextOf(string name) => Obj(name).GetComponent<Text>().text;

	[Fact]
	public void StartRestoresTheSaveAndShowsTheLastUnlockedCourt()
	{
		// Every value set here must come back after Save and Restart.
		var save = SaveLoad.instance;
		save.gems = 42;
		save.levelsUnlocked = new() { true, true, false, false };
		save.highScores[1] = 9;
		save.playerNames[1] = "ZED";
		save.stagesCompleted[0] = save.stagesCompleted[1] = true;
		save.selectedHoop = 2;
		save.selectedBall = 3;
		scene.gameManager.noMusic = true;
		save.Save();
		Restart();

		save = SaveLoad.instance;
		Assert.Equal("42", TextOf("GemText"));
		Assert.Equal(9, save.highScores[1]);
		Assert.Equal("ZED", save.playerNames[1]);
		Assert.True(scene.gameManager.noMusic);
		Assert.False(Shown("NoMusicTick"));
		// Of the unlock flags true, true, false, false, the last true is at index 1, so the menu
		// opens on court 1 and its stage instead of the driveway.
		Assert.Equal(1, scene.gameManager.courtNum);
		Assert.True(Shown("Court1") && Shown("Stage1"));
		Assert.False(Shown("Driveway") || Shown("Stage0"));
		// Stage 1 was completed, so tile 1 is gold; tile 2 is the next stage and takes taps, while
		// tile 3 does not.
		Assert.Same(scene.menu.hexagonGold, scene.menu.levelTiles[1].sprite);
		Assert.True(scene.menu.levelTiles[2].raycastTarget);
		Assert.False(scene.menu.levelTiles[3].raycastTarget);
		Assert.True(Obj("HoopStyle2").activeSelf && !Obj("HoopStyle0").activeSelf);
		Assert.True(Obj("MenuBallSkin3").activeSelf && !Obj("MenuBallSkin0").activeSelf);
		// With noMusic set but sound still on, aud still plays the ambient birds clip.
		Assert.True(scene.gameManager.aud.isPlaying);
		Assert.Same(scene.gameManager.ambientBirds, scene.gameManager.aud.clip);
	}

	[Fact]
	public void MissingOrUnreadableSaveStartsFromDefaults()
	{
		// With no save, the menu shows 0 gems as "00" and opens on the driveway, court 0.
		Assert.Equal("00", TextOf("GemText"));
		Assert.Equal(0, scene.gameManager.courtNum);
		Assert.True(Shown("Driveway"));

		SaveLoad.instance.gems = 42;
		SaveLoad.instance.levelsUnlocked[1] = true;
		SaveLoad.instance.Save();
		// The save file is overwritten with unreadable text, so every saved change must be dropped
		// and the defaults loaded, while the music keeps playing.
		File.WriteAllText(Path.Combine(folder, "save.xml"), "garbage");
		Restart();
		Assert.Equal(0, SaveLoad.instance.gems);
		Assert.Equal("00", TextOf("GemText"));
		Assert.Equal(0, scene.gameManager.courtNum);
		Assert.True(Shown("Driveway"));
		Assert.False(SaveLoad.instance.levelsUnlocked[1]);
		Assert.True(scene.gameManager.aud.isPlaying);
	}

	[Fact]
	public void SwipeToLockedCourtTurnsGrayAndOffersGemsThenAd()
	{
		// A swipe of -100 moves from court 0 to the locked court 1 and narrows the target field of
		// view to 24.
		Swipe(-100);
		Assert.Equal(1, scene.gameManager.courtNum);
		Assert.Equal(24, scene.cameraFollow.targetFov);
		Assert.True(Shown("LockedText"));
		Assert.True(Shown("GemsButton"));
		// The ad button appears later than the gems button: it is hidden after 0.5 s and shown
		// after 1.1 s.
		Host.Run(0.5f);
		Assert.False(Shown("AdButton"));
		// Both court animators get dir 1, and the court being left also gets exit set.
		Assert.Equal(1, scene.gameManager.courts[1].GetComponent<Animator>().GetInteger("dir"));
		Animator left = scene.gameManager.courts[0].GetComponent<Animator>();
		Assert.Equal(1, left.GetInteger("dir"));
		Assert.True(left.GetBool("exit"));
		Host.Run(0.6f);
		Assert.True(Shown("AdButton"));
		// A locked court is shown fully grayscale, with a blend of 1.
		Assert.True(scene.grayscale.enabled);
		Assert.Equal(1, scene.grayscale.blend);
		Assert.False(Shown("Driveway"));
	}

	[Fact]
	public void SwipeWrapsAtBothEndsAndBuyButtonsShowOnlyBesideUnlockedCourt()
	{
		// From court 0 a swipe of 100 wraps round to court 3 with a field of view of 36, and a
		// swipe of -100 from court 3 wraps back to court 0.
		Swipe(100);
		Assert.Equal(3, scene.gameManager.courtNum);
		Assert.Equal(36, scene.cameraFollow.targetFov);
		Host.Run(1.1f);
		Assert.True(Shown("Stadium") && Shown("LockedText"));
		// Court 3 is locked but shows no buy buttons, because the court before it is still locked.
		Assert.False(Shown("GemsButton") || Shown("AdButton"));

		Swipe(-100);
		Assert.Equal(0, scene.gameManager.courtNum);
		Assert.Equal(24, scene.cameraFollow.targetFov);
		Host.Run(1.1f);
		Assert.True(Shown("Driveway"));
		Assert.False(Shown("LockedText"));
		// On the unlocked driveway the grayscale effect is switched off.
		Assert.False(scene.grayscale.enabled);
	}

	/// <summary>
	/// Saves the given gem count, restarts on court 0, swipes to court 1 and waits for the move to
	/// finish.
	/// </summary>
	void OnCourt1With(int gems)
	{
		SaveLoad.instance.gems = gems;
		SaveLoad.instance.Save();
		Restart();
		Swipe(-100);
		Host.Run(1.1f);
	}

	[Fact]
	public void BuyingCourtWithEnoughGemsUnlocksSavesAndShowsAd()
	{
		// Starting with 25 gems and keeping 5 puts the price of court 1 at 20.
		OnCourt1With(25);
		var output = new StringWriter();
		var console = Console.Out;
		// Console output is captured so the ad's log line can be found; the finally block restores
		// the console even when an assert fails.
		Console.SetOut(output);
		try
		{
			scene.unlockLevel.BuyLevel();
			Assert.Equal(5, SaveLoad.instance.gems);
			Assert.True(SaveLoad.instance.levelsUnlocked[1]);
			Assert.False(Shown("GemsButton") || Shown("LockedText"));
			Host.Run(1.1f);
			Assert.Equal(0, scene.grayscale.blend);
			Assert.False(scene.grayscale.enabled);
			Assert.True(Shown("UnlockMessage"));
			Assert.Equal("Court Unlocked", TextOf("UnlockTitle"));
			Assert.False(scene.menu.ready);
			// The ad comes between 4.9 s and 5.1 s after buying, and the menu is ready again 1.1 s
			// after that.
			Host.Run(3.8f);
			Assert.DoesNotContain("Ad shown", output.ToString());
			Host.Run(0.2f);
			Assert.Contains("Ad shown", output.ToString());
		}
		finally
		{
			Console.SetOut(console);
		}
		Host.Run(1.1f);
		Assert.True(scene.menu.ready);

		// After a restart the gems stay at 5 and the menu opens on the newly unlocked court 1.
		Restart();
		Assert.Equal(5, SaveLoad.instance.gems);
		Assert.Equal(1, scene.gameManager.courtNum);
	}

	[Fact]
	public void BuyingCourtWithTooFewGemsShowsShortageAndChangesNothing()
	{
		// With 19 gems, one short of the price of 20, buying shows the shortage and changes
		// neither the gems nor the lock or the grayscale.
		OnCourt1With(19);
		scene.unlockLevel.BuyLevel();
		Host.Run(1);
		Assert.True(Shown("NotEnoughGems"));
		Assert.Equal(19, SaveLoad.instance.gems);
		Assert.False(SaveLoad.instance.levelsUnlocked[1]);
		Assert.Equal(1, scene.grayscale.blend);
		Assert.False(Shown("UnlockMessage"));
		Restart();
		// After a restart the menu still opens on court 0, which shows nothing was unlocked.
		Assert.Equal(0, scene.gameManager.courtNum);
	}

	[Fact]
	public void MusicAndSoundSettingsTickStopAndAreRestored()
	{
		// Each call flips its setting: the first call here turns the option off and hides its
		// tick, and the later NoSound call turns sound back on, shows its tick and restarts audio.
		scene.gameManager.NoMusic(true);
		scene.gameManager.NoSound(true);
		Assert.False(Shown("NoMusicTick") || Shown("NoSoundTick"));
		Assert.False(scene.gameManager.aud.isPlaying);

		// Both settings, their hidden ticks and the silent audio come back after a restart.
		Restart();
		Assert.True(scene.gameManager.noMusic && scene.gameManager.noSound);
		Assert.False(Shown("NoMusicTick") || Shown("NoSoundTick"));
		Assert.False(scene.gameManager.aud.isPlaying);

		scene.gameManager.NoSound(true);
		Assert.True(Shown("NoSoundTick"));
		Assert.True(scene.gameManager.aud.isPlaying);
	}

	[Fact]
	public void SignInShowsSignedInButtonsAndRefusalShowsFailedPanel()
	{
		// With sign-in accepted, the game is signed in once the menu starts, and the signed-in
		// buttons are shown.
		Assert.True(Shown("LeaderboardsButton") && Shown("SignOutButton"));
		Assert.False(Shown("SignInButton") || Shown("SignInFailed"));

		// Once sign-in is refused, calling SignIn again shows the failure panel and the sign-in
		// button, and hides the leaderboards button.
		Host.SignInRefused = true;
		scene.saveLoad.SignIn();
		Assert.True(Shown("SignInFailed") && Shown("SignInButton"));
		Assert.False(Shown("LeaderboardsButton"));
	}

	[Fact]
	public void MenuPanelsOpenAndCloseNotificationsResetAndDialogueChanges()
	{
		scene.menu.HelpPress(true);
		Assert.True(Shown("HelpCards") && Shown("FadeDark"));
		scene.menu.HelpPress(false);
		// Opening the second help page hides the first one.
		scene.menu.HelpPress2(true);
		Assert.False(Shown("HelpCards"));
		Assert.True(Shown("HelpCards2"));
		scene.menu.HelpPress2(false);
		Assert.False(Shown("HelpCards2"));

		scene.menu.SettingsPress(true);
		// The settings and GPG panels open and close through the animator's On flag.
		Assert.True(scene.menu.settings.GetBool("On"));
		scene.menu.SettingsPress(false);
		Assert.False(scene.menu.settings.GetBool("On"));
		// After the settings panel closes, the dark fade is gone within 1.1 s.
		Host.Run(1.1f);
		Assert.False(Shown("FadeDark"));
		scene.menu.GPGPress(true);
		Assert.True(scene.menu.GPG.GetBool("On") && Shown("FadeDark"));

		// Each update adds one to the notification count, and turning it off resets the count to 0
		// and hides the badge.
		scene.menu.UpdateNotification(0);
		scene.menu.UpdateNotification(0);
		Assert.Equal("2", TextOf("NotificationCount0"));
		scene.menu.TurnOffNotification(0);
		Assert.Equal(0, scene.menu.notificationNumbers[0]);
		Assert.False(Shown("Notification0"));

		// Dialogue index 2 shows "Item unlocked".
		scene.dialogueBox.ChangeText(2);
		Assert.Equal("Item unlocked", TextOf("DialogueText"));
	}

	[Fact]
	public void SceneryMovesAndMenuBallThrowsItself()
	{
		Vector3 cloud = Obj("Cloud0").transform.position;
		Vector3 bird = Obj("Bird0").transform.position;
		float start = scene.menuBall.transform.position.y, top = start;
		// Runs 300 frames and tracks the menu ball's highest point, which must rise more than one
		// unit above where it started.
		for (int i = 0; i < 300; i++)
		{
			Host.Frame();
			top = Math.Max(top, scene.menuBall.transform.position.y);
		}
		Assert.True(top > start + 1);
		Transform spawner = Obj("CarSpawner").transform;
		Assert.True(spawner.childCount > 0);
		// Cars must have spawned and moved more than one unit from the spawner, the cloud must
		// have moved along z and the bird must have moved.
		Assert.True(Vector3.Distance(spawner.GetChild(0).position, spawner.position) > 1);
		Assert.True(Obj("Cloud0").transform.position.z > cloud.z);
		Assert.NotEqual(bird, Obj("Bird0").transform.position);
		// After these frames the FPS counter reads 60.
		Assert.Equal("60", TextOf("FPS"));
	}
}
