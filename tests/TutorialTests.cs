// Tutorials: steps from the tutorial list start at their levels, take the game's events, end, and stay ended.
using System;
using UnityEngine;
using Xunit;

public class TutorialTests : IDisposable
{
	public void Dispose()
	{
		// Puts back the static flags that the hold test changes, so each later test starts with
		// the boot scene quit and the tutorials not held.
		Harness.End();
		BootController.QuitBootScene = true;
		TutorialLine.StopTutorial = TutorialLine.StopTutorialByNews = false;
	}

	static GameObject Step(string name)
	{
		// Returns null when that step's object is not in the scene.
		return Program.Find("Tutorial: Tutorial_" + name);
	}

	static void DeliverFirstOrder()
	{
		// Opens the cat house, taps the item in each of slots 0 to 3 that has one, then waits six
		// seconds.
		Harness.Run("tap CATHOUSE");
		for (int i = 0; i < 4; i++)
			if (Program.Find("Slot_" + i + "/Item") != null) Harness.Run("tap Slot_" + i + "/Item");
		Harness.Run("wait 6");
	}

	[Fact]
	public void AStepStartsAtItsShopLevelEndsOnItsOrderAndStaysEndedAfterARestart()
	{
		Harness.FirstPlay();
		// The step must not exist while the shop level is 0, so orders are delivered until the
		// level rises.
		while (ShopLevelController.GetShopLevel() == 0)
		{
			Assert.Null(Step("ExtendsOrder"));
			DeliverFirstOrder();
		}
		Assert.NotNull(Step("ExtendsOrder"));
		Assert.True(TutorialController.PlayingOrderTutorial());
		Assert.False(TutorialController.IsTutorialEnd("ExtendsOrder"));
		DeliverFirstOrder();
		Assert.True(TutorialController.IsTutorialEnd("ExtendsOrder"));
		Assert.Null(Step("ExtendsOrder"));
		Assert.False(TutorialController.PlayingOrderTutorial());

		// A fresh start from the save shows that the ended state persisted, while an unrelated
		// step is still unended.
		PlayerLoop.Quit();
		Harness.Start(false);
		Harness.Run("tap StartButton", "wait 30");
		Assert.True(TutorialController.IsTutorialEnd("ExtendsOrder"));
		Assert.Null(Step("ExtendsOrder"));
		Assert.False(TutorialController.IsTutorialEnd("FishingLostBait"));
	}

	/// <summary>A scene holding only the controller with these rows: name, level, delay.</summary>
	static void Scene(int playerLevel, params object[] rows)
	{
		// Starts from an empty loop with the player at the given level.
		PlayerLoop.Reset();
		PlayerController.Load(new PlayerController.SaveData { Level = playerLevel });
		TutorialList list = ScriptableObject.CreateInstance<TutorialList>();
		// Rows are flat triples, so Scene(7, "FishingLostBait", 8, 2f) makes one row with level 8
		// and delay 2. The delay must be passed as a float, because unboxing an int as float
		// throws. A row count that is not a multiple of three reads past the end.
		for (int i = 0; i < rows.Length; i += 3)
			list.Param.Add(new TutorialList.InnerClass { Name = (string)rows[i], UnlockLevel = (int)rows[i + 1], UnlockShopLevel = -1, Delay = (float)rows[i + 2] });
		// The loaded scene holds only the controller, which is given the built list.
		Application.RegisterScene("t", () => new GameObject("TutorialController", typeof(TutorialController)).GetComponent<TutorialController>().m_TutorialList = list);
		Application.LoadLevel("t");
		PlayerLoop.Step();
	}

	[Fact]
	public void AStepIsMadeAtItsLevelStartsAfterItsDelayAndTakesOnlyItsOwnEventWhileRunning()
	{
		Scene(7, "FishingLostBait", 8, 2f);
		// At level 7 the step does not exist, so its event is ignored. At level 8 it appears as
		// INITIALIZED after one frame.
		Tutorial_FishingLostBait.OnCloseCaution();
		Assert.Null(Step("FishingLostBait"));
		PlayerController.Load(new PlayerController.SaveData { Level = 8 });
		PlayerLoop.Step();
		Assert.Equal(TutorialBase.State.INITIALIZED, Step("FishingLostBait").GetComponent<TutorialBase>().CurrentState);
		// Its own event during the 2-second delay, and another step's event once running, both
		// leave it running and unended. Its own event then ends it and removes it within a frame.
		Tutorial_FishingLostBait.OnCloseCaution();
		PlayerLoop.Run(2f);
		Tutorial_FishingRepairRod.OnCloseCaution();
		Assert.Equal(TutorialBase.State.RUNNING, Step("FishingLostBait").GetComponent<TutorialBase>().CurrentState);
		Assert.False(TutorialController.IsTutorialEnd("FishingLostBait"));
		Tutorial_FishingLostBait.OnCloseCaution();
		PlayerLoop.Step();
		Assert.True(TutorialController.IsTutorialEnd("FishingLostBait"));
		Assert.Null(Step("FishingLostBait"));
	}

	[Fact]
	public void TheOrderStepHoldsTheOrderDialogUntilTheOrderOfTheCatItShowsIsCleared()
	{
		// With zero delay the step starts at once. Clearing another cat's order keeps it holding,
		// and only the shown cat's order ends it.
		Scene(1, "ExtendsOrder", 1, 0f);
		PlayerLoop.Step();
		OrderShopCatManager shown = new GameObject("Cat_1").AddComponent<OrderShopCatManager>();
		Tutorial_ExtendsOrder.SetOrder(shown);
		TutorialController.OnClearOrder(new GameObject("Cat_2").AddComponent<OrderShopCatManager>());
		Assert.True(TutorialController.PlayingOrderTutorial());
		TutorialController.OnClearOrder(shown);
		Assert.False(TutorialController.PlayingOrderTutorial());
		Assert.True(TutorialController.IsTutorialEnd("ExtendsOrder"));
	}

	[Fact]
	public void NoStepStartsWhileTheBootOrTheNewsHoldsTheTutorials()
	{
		BootController.QuitBootScene = false;
		TutorialLine.StopTutorial = TutorialLine.StopTutorialByNews = true;
		Scene(1, "FishingRepairRod", 1, 0f);
		BootController.QuitBootScene = true;
		// Once the boot quits, a frame clears StopTutorial, but the news hold alone still blocks
		// the step until it is cleared.
		PlayerLoop.Step();
		Assert.False(TutorialLine.StopTutorial);
		Assert.Null(Step("FishingRepairRod"));
		TutorialLine.StopTutorialByNews = false;
		PlayerLoop.Step();
		Assert.NotNull(Step("FishingRepairRod"));
	}

	[Fact]
	public void SetMoveCameraBringsTheGameCameraToThePlaceAndSize()
	{
		Scene(1);
		GameObject camera = new GameObject("GameCamera", typeof(Camera));
		camera.tag = "MainCamera";
		// The camera starts at z -100. After 1.1 seconds x and y have reached the target, z is
		// kept, and the orthographic size is 8.
		camera.transform.position = new Vector3(0, 0, -100);
		TutorialController.sInstance.SetMoveCamera(new Vector3(4, 6, 0), 8f);
		PlayerLoop.Run(1.1f);
		Assert.Equal(new Vector3(4, 6, -100), camera.transform.position);
		Assert.Equal(8f, camera.camera.orthographicSize);
	}
}
