// Events and campaigns: the server's event parameters, timed events, the event currency, campaign decorations.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts from a new player through Harness.New and then chooses its own server event
/// parameters with Play.
/// </summary>
public class EventTests : IDisposable
{
	public EventTests()
	{
		Harness.New();
	}

	public void Dispose()
	{
		Harness.End();
	}

	/// <summary>Plays into the game scene with these event parameters on the server (none when it is stopped).</summary>
	static void Play(string events, bool first = true)
	{
		// With null the parameter file is left as the last play wrote it. That covers replays, and
		// plays with the server stopped.
		if (events != null)
			File.WriteAllText(Path.Combine(Harness.ServerDir, "event_campaign.json"), events);
		// A replay must quit the running loop first. Only a first play has the agreement screen,
		// so later plays run an empty command in its place.
		if (!first)
			PlayerLoop.Quit();
		Harness.Start(first);
		Harness.Run(first ? "tap AgreeButton" : "", "wait 3", "tap StartButton", "wait 30");
	}

	static void Wait(float seconds)
	{
		// The invariant culture keeps a decimal point in the wait command whatever the machine's
		// locale.
		Harness.Run("wait " + seconds.ToString(CultureInfo.InvariantCulture));
	}

	static void Set(string events)
	{
		// Pushes parameters straight into the controller without a replay. The short wait lets the
		// game react before the caller asserts.
		EventController.SetServerEventParameters(Nyanko.JSONSerializer.Deserialize<ServerParameterModel>(events));
		Wait(0.1f);
	}

	static void Level(int level)
	{
		// The level is written directly into the save data. The wait gives the event checks a
		// frame to see it.
		PlayerController.GetSaveData().Level = level;
		Wait(0.1f);
	}

	static ShopType[] Shops(params ItemList[] items)
	{
		return items.Select(i => GameController.GetItemParam(i).ShopType).ToArray();
	}

	[Fact]
	public void CoinCampaignRaisesAnOrdersMoneyWithinTheRatesUntilItsTimeRunsOut()
	{
		// The JSON uses single quotes, which the game's deserializer accepts.
		Play("{'MIN_RATE': 0.2, 'MAX_RATE': 0.5, 'LEVEL_ENABLE_TO_PARTICIPATE_CAMPAIGN': 5, 'TIME_REMAINING': 100}");
		Assert.True(EventController.IS_COIN_INCREASE_CAMPAIGN);
		OrderShopCatManager cat = ShopLineManager.sInstance.m_VisitCatList[0].GetComponent<OrderShopCatManager>();
		int money = PlayerController.GetMoney(), pay = GameController.sInstance.m_OrderList.Param[cat.m_OrderId].Money;
		Harness.Run("tap CATHOUSE");
		// Only the slots that hold an item are tapped to collect.
		for (int i = 0; i < 4; i++)
			if (Program.Find("Slot_" + i + "/Item") != null) Harness.Run("tap Slot_" + i + "/Item");
		// The bonus on top of the order's money is each rate applied and rounded up. For a pay of
		// 100 the gain lies between 100 + 20 and 100 + 50.
		Assert.InRange(PlayerController.GetMoney() - money, pay + Mathf.CeilToInt(pay * 0.2f), pay + Mathf.CeilToInt(pay * 0.5f));
		Wait(EventController.CAMPAIGN_TIME_REMAINING + 0.1f);
		Assert.False(EventController.IS_COIN_INCREASE_CAMPAIGN);
	}

	[Fact]
	public void TimedEventsCountDownAndSwitchOffAtZero()
	{
		// The flower key contains escaped quotes to check that they come through deserialisation
		// intact.
		Play("{'FISHING_EVENT_TIME_REMAINING': 100, 'ORDER_REWARD_BONUS_EVENT_REMAINING': 150, 'ORDER_REWARD_BONUS_TARGET_ITEMS': [{'id': 3}]," +
			"'FLOWER_POINT_EVENT': {'key': \"spring \\\"f1\\\"\", 'e_remaining': 200, 'b_remaining': 250}, 'EXPLORER_POINT_EVENT': {'key': 'x1', 'e_remaining': 200, 'b_remaining': 250}}");
		// Fishing needs its tutorial to be over and a high enough level; 30 is used here.
		PlayerPrefs.SetInt("TutorialEnd_LetsFishing", 1);
		Level(30);
		Assert.True(EventController.IS_FISHING_CAMPAIGN);
		Assert.True(EventController.IS_ORDER_REWARD_BONUS_EVENT && EventController.IsOrderRewardBonusEvent(2));
		Assert.True(EventController.IsFlowerPointEventEnable() && EventController.IsExplorerPointEventEnable());
		Assert.Equal("spring \"f1\"", EventController.FLOWER_POINT_EVENT.key);
		// The timers run out in the order 100, 150, 200 and 250. Each wait is a timer plus a tenth
		// of a second, so every check falls just after one event ends.
		Wait(EventController.FISHING_EVENT_TIME_REMAINING + 0.1f);
		Assert.False(EventController.IS_FISHING_CAMPAIGN);
		Assert.True(EventController.IS_ORDER_REWARD_BONUS_EVENT);
		Wait(EventController.ORDER_REWARD_BONUS_EVENT_REMAINING + 0.1f);
		Assert.False(EventController.IS_ORDER_REWARD_BONUS_EVENT);
		Assert.True(EventController.IsFlowerPointEventEnable());
		Wait(EventController.FLOWER_POINT_EVENT.e_remaining + 0.1f);
		Assert.False(EventController.IsFlowerPointEventEnable() || EventController.IsExplorerPointEventEnable());
		// When the point events end, their boards stay on until the longer b_remaining runs out.
		Assert.True(EventController.IsFlowerPointEventBoardEnable() && EventController.IsExplorerPointEventBoardEnable());
		Wait(EventController.FLOWER_POINT_EVENT.b_remaining + 0.1f);
		Assert.False(EventController.IsFlowerPointEventBoardEnable() || EventController.IsExplorerPointEventBoardEnable());
	}

	[Fact]
	public void EventCurrencyIsKeptPerIdShownAndSavedWithTheGameAndOldRecordsAreConverted()
	{
		Play("{}");
		// Currency is kept per id. Id 1000 receives 5 and then -2, so 3 is held and shown.
		EventController.AddEventCurrency(2000, 1);
		EventController.AddEventCurrency(1000, 5);
		EventController.AddEventCurrency(1000, -2);
		Assert.Equal("3", EventCurrencyCounterManager.sInstance.m_Text.text);
		Assert.True(EventController.HasEventCurrency(1000, -3));
		Assert.False(EventController.HasEventCurrency(1000, -4));
		// An id that was never given currency is expected to report false.
		Assert.False(EventController.HasEventCurrency(8, 0));
		PlayerLoop.Quit();
		PlayerPrefs.SetString("SAVE_DATA", PlayerPrefs.GetString("SAVE_DATA").Replace("\"EventCurrency\":{\"data\":{}}", "\"EventCurrency\":{\"data\":{\"7\":4,\"1000\":9}}"));
		PlayerPrefs.Save();
		Play("{}", false);
		// After the restart, ids 1000, 2000 and 7 are expected to hold 3, 1 and 4.
		Assert.Equal(new[] { 3, 1, 4 }, new[] { 1000, 2000, 7 }.Select(EventController.GetEventCurrency));
	}

	/// <summary>Gives the player what cat i's order asks for and delivers it from the order line.</summary>
	static void Deliver(int i)
	{
		// Finds the order of the cat at position i in the line and adds 20 of each of its four
		// items, so the slip can be settled.
		OrderList.InnerClass order = GameController.sInstance.m_OrderList.Param[ShopLineManager.sInstance.m_VisitCatList[i].GetComponent<OrderShopCatManager>().m_OrderId];
		foreach (ItemList item in new[] { order.Order_0, order.Order_1, order.Order_2, order.Order_3 })
			PlayerController.AddItemCount(item, 20);
		Harness.Run("tap OrderLineButton", "tap Slip_" + i + "/ButtonOK");
		// Delivering fills the slots, and only the filled ones are tapped to collect.
		for (int s = 0; s < 4; s++)
			if (Program.Find("Slot_" + s + "/Item") != null) Harness.Run("tap Slot_" + s + "/Item");
	}

	[Fact]
	public void GiftCoinsOfACoinCampaignComeWithTheirOrderIntoTheEventCurrencyAndAreSaved()
	{
		Play("{}");
		// The coin campaign needs its tutorial flag and level 10 before its parameters are pushed.
		PlayerPrefs.SetInt("TutorialEnd_Ax", 1);
		Level(10);
		Set("{'IS_SNOOPY_COIN_CAMPAIGN': true, 'SNOOPY_COIN_CAMPAIGN_ID': 1000, 'SNOOPY_DECOPARTS_TIME_REMAINING': 3600}");
		// All five rates are set to 1 so that later orders carry the campaign coin as a special
		// present.
		GameController.sInstance.m_SpecialPresentRateList.Param.Single(r => r.ItemName == ItemList.SNOOPYCOIN).RateList = new[] { 1f, 1f, 1f, 1f, 1f };
		Deliver(0);
		// The wait lets a later cat arrive with an order drawn under the new rates. Single fails
		// unless that cat carries exactly one coin present.
		Wait(6);
		OrderShopModel.SpecialPresent coin = ShopLineManager.sInstance.m_VisitCatList[2].GetComponent<OrderShopCatManager>().m_SpecialItemList.Single(p => p.ItemId == (int)ItemList.SNOOPYCOIN);
		Deliver(2);
		Assert.Equal(coin.ItemCount, EventController.GetEventCurrency(1000));
		Assert.Equal(coin.ItemCount.ToString(), EventCurrencyCounterManager.sInstance.m_Text.text);
		Wait(3);
		// The replay keeps the same parameter file, so the check shows that the coins survived the
		// restart.
		Play(null, false);
		Assert.Equal(coin.ItemCount, EventController.GetEventCurrency(1000));
	}

	[Fact]
	public void DecorationsMoveBetweenTheShopsAsTheParametersSayAndTheListIsReadBackOffline()
	{
		Play("{'SHOP_DECOPARTS': [{'id': 38, 'isSeason': false}, {'id': 45, 'isSeason': true}]}");
		ItemList[] items = { ItemList.FUJISAN, ItemList.KOTATSU, ItemList.SHRINE, ItemList.TATAMI };
		Assert.Equal(new[] { ShopType.NONSEASON, ShopType.SEASON, ShopType.NONSEASON, ShopType.SEASON }, Shops(items));
		// With the server stopped, the second play cannot fetch the parameters. Its expected shop
		// types differ from the online ones only for the third item.
		Harness.StopServer();
		Play(null, false);
		Assert.Equal(new[] { ShopType.NONSEASON, ShopType.SEASON, ShopType.SEASON, ShopType.SEASON }, Shops(items));
	}

	[Fact]
	public void CampaignDecorationsMoveToTheSeasonShopWhileTheCampaignRunsAtItsLevelAndBackAfter()
	{
		Play("{'IS_ACTIVE_SNOOPY_DECOPARTS': true, 'SNOOPY_DECOPARTS_TIME_REMAINING': 100, 'SNOOPY_DECOPARTS_ITEM_LIST': [{'id': 635}]}");
		Assert.Equal(new[] { ShopType.NONSEASON }, Shops(ItemList.HINADOLL));
		// The decoration stays in the non-season shop until the level reaches 10. The log line
		// confirms the move on the next frame.
		PlayerController.GetSaveData().Level = 10;
		Assert.Matches("(?m)^SEASON:HINADOLL", Harness.Run("wait 0.1"));
		Assert.Equal(new[] { ShopType.SEASON }, Shops(ItemList.HINADOLL));
		// After the campaign's 100 seconds the decoration is back in the non-season shop.
		Wait(100);
		Assert.Equal(new[] { ShopType.NONSEASON }, Shops(ItemList.HINADOLL));
	}

	[Fact]
	public void CoinCampaignNeedsBothRatesTheLevelAndTimeLeft()
	{
		Play("{}");
		// A minimum rate of 0 keeps the campaign off even though the level and the time both
		// qualify.
		Set("{'MIN_RATE': 0, 'MAX_RATE': 0.5, 'LEVEL_ENABLE_TO_PARTICIPATE_CAMPAIGN': 1, 'TIME_REMAINING': 60}");
		Assert.False(EventController.IS_COIN_INCREASE_CAMPAIGN);
		Set("{'MIN_RATE': 0.1, 'MAX_RATE': 0.5, 'LEVEL_ENABLE_TO_PARTICIPATE_CAMPAIGN': 6, 'TIME_REMAINING': 60}");
		Assert.False(EventController.IS_COIN_INCREASE_CAMPAIGN);
		// With rates and time set, reaching the participation level 6 is what switches the
		// campaign on.
		Level(6);
		Assert.True(EventController.IS_COIN_INCREASE_CAMPAIGN);
	}

	[Fact]
	public void PointEventsNeedTheUnlockLevelAndAKeyAndANewKeyStartsTheEventAfresh()
	{
		// The flower event has no key, so it stays off at any level. The explorer event has a key
		// and starts once the level reaches the unlock level.
		Play("{'FLOWER_POINT_EVENT': {'e_remaining': 60, 'b_remaining': 60}, 'EXPLORER_POINT_EVENT': {'key': 'x1', 'e_remaining': 60, 'b_remaining': 60}}");
		Level(ExplorerParameterSettings.EXPLORER_UNLOCK_LV - 1);
		Assert.False(EventController.IsFlowerPointEventEnable() || EventController.IsExplorerPointEventEnable());
		Level(ExplorerParameterSettings.EXPLORER_UNLOCK_LV);
		Assert.True(EventController.IsExplorerPointEventEnable());
		Assert.False(EventController.IsFlowerPointEventBoardEnable());
		// Pushing a different key replaces the explorer event's saved key, and the currency
		// counter is then shown.
		Set("{'EXPLORER_POINT_EVENT': {'key': 'x2', 'e_remaining': 60}}");
		Assert.Equal("x2", ExplorerPointEventController.I.m_SaveData.key);
		Assert.True(EventCurrencyCounterManager.sInstance.gameObject.activeSelf);
	}

	[Fact]
	public void OrderRewardBonusCoversOnlyOrdersHoldingATargetItem()
	{
		// The flag alone is not enough: with no target items, no order counts for the bonus.
		Play("{'IS_ORDER_REWARD_BONUS_EVENT': true, 'ORDER_REWARD_BONUS_EVENT_REMAINING': 60}");
		Assert.False(EventController.IsOrderRewardBonusEvent(2));
		Set("{'ORDER_REWARD_BONUS_EVENT_REMAINING': 60, 'ORDER_REWARD_BONUS_TARGET_ITEMS': [{'id': 4}, {'id': 5}]}");
		Assert.True(EventController.IsOrderRewardBonusEvent(2));
		Assert.False(EventController.IsOrderRewardBonusEvent(3));
	}

	[Fact]
	public void FishingSignboardShowsOnlyOnceTheFishingTutorialIsOver()
	{
		// Before the fishing tutorial is over, the campaign stays off and no signboard is placed,
		// even though the server asks for it.
		Play("{'IS_FISHING_CAMPAIGN': true, 'FISHING_EVENT_TIME_REMAINING': 60}");
		Assert.Null(Program.Find("SignBoard/Board"));
		Assert.False(EventController.IS_FISHING_CAMPAIGN);
		PlayerPrefs.SetInt("TutorialEnd_LetsFishing", 1);
		Set("{'IS_FISHING_CAMPAIGN': true, 'FISHING_EVENT_TIME_REMAINING': 60}");
		Assert.NotNull(Program.Find("SignBoard/Board"));
		// Once the signboard appears, the camera is centred on it along x.
		Assert.Equal(FishingController.GetSignBoard().position.x, Camera.main.transform.position.x);
	}
}
