using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds the example's scene on a fresh save folder and plays it as a player would.</summary>
public abstract class Play : IDisposable
{
	protected readonly string folder = Path.Combine(Path.GetTempPath(), "basketball-test-" + Guid.NewGuid());
	protected Scene scene;

	protected Play()
	{
		Directory.CreateDirectory(folder);
		scene = new Scene(folder);
	}

	/// <summary>Starts the program again on the same save folder.</summary>
	protected void Restart() => scene = new Scene(folder);

	protected static GameObject Obj(string name) => Host.Find(name);

	protected static bool Shown(string name) => Host.Find(name).activeInHierarchy;

	protected static void Tap(float x = 540, float y = 960)
	{
		Host.PointerDown(x, y);
		Host.PointerUp(x, y);
	}

	/// <summary>Swipes across the screen; a swipe to the left (dx below 0) turns to the next court or shop category.</summary>
	protected static void Swipe(float dx)
	{
		Host.PointerDown(540, 960);
		Host.PointerMove(540 + dx, 960);
		Host.PointerUp(540 + dx, 960);
	}

	/// <summary>Waits for the ball to be back on the shoot line, then drags back from it and lets go.</summary>
	protected void Shoot()
	{
		for (int i = 0; i < 600 && (scene.ball.launched || scene.ball.timeSince != 0); i++)
		{
			Host.Frame();
		}
		Vector3 start = Camera.main.WorldToScreenPoint(scene.gameManager.shootLine.position);
		Host.PointerDown(start.x, start.y);
		Host.PointerMove(start.x, start.y - 200);
		Host.PointerUp(start.x, start.y - 200);
	}

	/// <summary>The ball passes through the ring, then the net.</summary>
	protected static void Basket(string ball = "Ball")
	{
		Host.Trigger(Obj(ball), Obj("Ring"));
		Host.Trigger(Obj(ball), Obj("Net"));
		Host.Frame();
	}

	public void Dispose()
	{
		Directory.Delete(folder, true);
		Assert.Empty(Host.Errors);
	}
}
