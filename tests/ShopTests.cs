/*
 * Tests the gem pickup, the ball shop and a two-key dictionary, each on a fresh save folder. The
 * shop tests share one path: OpenBalls enters the shop and its Balls category, DragRow scrolls the
 * item row, and Buy confirms a purchase. Restart then starts again on the same folder to check
 * that the state was saved.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : Play
{
	void OpenBalls()
	{
		scene.menu.ShopPress(true);
		// The waits give the shop time to open and the category time to turn before the label is
		// checked.
		Host.Run(1.6f);
		Swipe(300);
		Host.Run(1.1f);
		Assert.Equal("Balls", Obj("CategoryName0").GetComponent<Text>().text);
		Tap();
		scene.shop.TurnOnSelected();
		Host.Run(0.2f);
		Assert.True(Shown("Ball0"));
		Assert.True(Shown("SelectBox"));
	}

	/// <summary>
	/// Turns a distance in world units into pixels by projecting the origin and a point that many
	/// units to the right; if 4 units span 400 pixels, Ball0 is dragged from x 540 to 140.
	/// </summary>
	static void DragRow(float units)
	{
		float x = Camera.main.WorldToScreenPoint(Vector3.zero).x;
		float pixels = Camera.main.WorldToScreenPoint(Vector3.right * units).x - x;
		// Moving first sets where the press on Ball0 starts.
		Host.PointerMove(540, 960);
		Host.Press(Obj("Ball0"));
		Host.PointerMove(540 - pixels, 960);
		Host.PointerUp(540 - pixels, 960);
		Host.Frame();
	}

	void Buy()
	{
		Tap();
		scene.shop.TurnOnPurchase();
		Host.Run(0.2f);
		scene.shop.PurchaseItem();
	}

	[Fact]
	public void BallTouchingGemAddsAndSavesItAndGemGoes()
	{
		scene.menu.StartGame(true);
		// Scores up to 20 baskets and stops as soon as a gem clone exists.
		for (int i = 0; i < 20 && Obj("Gem(Clone)") == null; i++)
		{
			Shoot();
			Basket();
		}
		var gem = Obj("Gem(Clone)");
		Assert.NotNull(gem);
		Host.Trigger(Obj("Ball"), gem);
		Assert.Equal(1, scene.saveLoad.gems);
		// The count is shown with two digits.
		Assert.Equal("01", Obj("GemText").GetComponent<Text>().text);
		Assert.True(gem.GetComponent<Animator>().GetBool("Obtain"));
		Host.Run(0.6f);
		Assert.Null(Obj("Gem(Clone)"));
		Restart();
		Assert.Equal(1, scene.saveLoad.gems);
	}

	[Fact]
	public void ShopBuysAndSelectsBallWithExactGems()
	{
		// Exactly the shown price of 10, so the purchase should leave 0.
		scene.saveLoad.gems = 10;
		OpenBalls();
		Assert.True(scene.shop.shopMusic.isPlaying);
		Assert.True(scene.shop.shopMusic.volume >= 1);
		DragRow(4);
		Assert.Equal("Gems x 10", Obj("GemValue0").GetComponent<Text>().text);
		Assert.True(Shown("GemValue0"));
		Assert.False(Shown("SelectBox"));

		Buy();
		Assert.Equal(0, scene.saveLoad.gems);
		Assert.True(scene.saveLoad.ballUnlocks[2]);
		Assert.Same(scene.ballItems[2].unlockedMaterial, Obj("Ball2").GetComponent<Renderer>().material);
		Assert.True(Shown("SelectBox"));

		Tap();
		scene.shop.SelectItem();
		Host.Run(0.2f);
		Assert.Equal(2, scene.saveLoad.selectedBall);
		Assert.True(Obj("BallSkin2").activeSelf && Obj("MenuBallSkin2").activeSelf);
		Assert.False(Obj("BallSkin0").activeSelf || Obj("MenuBallSkin0").activeSelf);

		scene.menu.ShopPress(false);
		// After 1.2 seconds the shop music has faded out; the extra 0.5 seconds let the shop hide.
		Host.Run(1.2f);
		Assert.False(scene.shop.shopMusic.isPlaying);
		Assert.True(scene.shop.shopMusic.volume <= 0);
		Host.Run(0.5f);
		Assert.False(Shown("Shop"));
		Assert.True(Shown("Menu") && Shown("MenuBall"));
		Restart();
		Assert.Equal(0, scene.saveLoad.gems);
		Assert.True(scene.saveLoad.ballUnlocks[2]);
		Assert.Equal(2, scene.saveLoad.selectedBall);
		Assert.True(Obj("BallSkin2").activeSelf);
	}

	[Fact]
	public void TooFewGemsShowsMessageAndBuysNothing()
	{
		// One gem short of the price.
		scene.saveLoad.gems = 9;
		OpenBalls();
		DragRow(4);
		Buy();
		Assert.True(Shown("InsufficientGems"));
		Assert.Equal(9, scene.saveLoad.gems);
		Assert.False(scene.saveLoad.ballUnlocks[2]);
		Assert.Same(scene.ballItems[2].lockedMaterial, Obj("Ball2").GetComponent<Renderer>().material);
	}

	[Fact]
	public void MultiKeyDictionaryAddsOnReadButNotOnContainsKey()
	{
		var map = new MultiKeyDictionary<string, int, string>();
		Assert.False(map.ContainsKey("a", 1));
		Assert.Empty(map);
		// Reading a missing outer key adds an empty inner dictionary, which ContainsKey above did
		// not do.
		Dictionary<int, string> inner = map["a"];
		Assert.Empty(inner);
		Assert.True(map.ContainsKey("a"));
		inner[1] = "x";
		Assert.True(map.ContainsKey("a", 1));
		Assert.Same(inner, map["a"]);
	}
}
