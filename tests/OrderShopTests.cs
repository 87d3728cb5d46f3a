// The order shop: cats in line, the order dialog, delivering, goodbyes, the order line, the shop level, saving.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts from FirstPlay, 30 seconds into the game scene, so the line is already filled.
/// </summary>
public class OrderShopTests : IDisposable
{
	public OrderShopTests()
	{
		Harness.FirstPlay();
	}

	public void Dispose()
	{
		Harness.End();
	}

	static ShopLineManager Line { get { return ShopLineManager.sInstance; } }

	static OrderShopCatManager Cat(int i)
	{
		// The cat at place i, in visit order.
		return Line.m_VisitCatList[i].GetComponent<OrderShopCatManager>();
	}

	static string Text(string path)
	{
		return Program.Find(path).GetComponent<TextMesh>().text;
	}

	static OrderList.InnerClass Order(OrderShopCatManager cat)
	{
		// The cat's order is its m_OrderId looked up in the game's order list.
		return GameController.sInstance.m_OrderList.Param[cat.m_OrderId];
	}

	/// <summary>Taps each order item slot of the open order dialog.</summary>
	static void Deliver()
	{
		// There are four slots, and only those holding an Item are tapped, so orders of fewer
		// items work. Tapping the last one completes the delivery.
		for (int i = 0; i < 4; i++)
			if (Program.Find("Slot_" + i + "/Item") != null) Harness.Run("tap Slot_" + i + "/Item");
	}

	[Fact]
	public void CatsComeIntoLineUpToTheShopLevelsPlaces()
	{
		// Shop level 0 gives three places, and all three are taken by waiting cats, the first at
		// place 0.
		Assert.Equal(3, ShopLineManager.MaxVisitorCount());
		Assert.Equal(3, Line.m_VisitCatList.Count);
		Assert.All(Line.m_VisitCatList, c => Assert.Equal(OrderShopCatManager.CatState.WAITSHOP, c.GetComponent<OrderShopCatManager>().m_CatState));
		Assert.Equal(Line.m_VisitorPosition[0], Cat(0).transform.localPosition);
	}

	[Fact]
	public void CathouseOpensTheFirstCatsOrderOrTheCautionWithNoCat()
	{
		// The special presents are replaced by two known entries. The dialog lists them in order,
		// so Item_0 shows "2" and Item_1 shows "7".
		Cat(0).m_SpecialItemList.Clear();
		Cat(0).m_SpecialItemList.Add(new OrderShopModel.SpecialPresent { ItemId = (int)ItemList.APPLE, ItemCount = 2 });
		Cat(0).m_SpecialItemList.Add(new OrderShopModel.SpecialPresent { ItemId = (int)ItemList.EGG, ItemCount = 7 });
		Harness.Run("tap CATHOUSE");
		Transform info = UIController.GetDialog<ShopOrderDialog>().m_SpecialItemInfo.transform;
		Assert.Equal(new[] { "2", "7" }, new[] { "Item_0", "Item_1" }.Select(n => info.Find(n + "/ItemCount").GetComponent<TextMesh>().text));
		OrderList.InnerClass order = Order(Cat(0));
		Assert.Same(Cat(0), Line.m_SelectCat);
		Assert.Equal(order.Money.ToString(), Text("Memo/Money"));
		Assert.Equal(order.ExperiencePoint.ToString(), Text("Memo/Exp"));
		Assert.Equal(order.OrderCount_0.ToString(), Text("Order_0/Count"));
		// The slot shows the player's stock of the ordered item, not the amount the order asks
		// for.
		Assert.Equal(PlayerController.GetItemCount(order.Order_0).ToString(), Text("Slot_0/Have"));
		Harness.Run("tap DialogShopOrder/CloseButton");
		// With every cat gone, tapping CATHOUSE shows the caution text instead of an order.
		Line.ByeByeAllCat();
		Assert.Contains("\"No cat is waiting yet.\"", Harness.Run("tap CATHOUSE", "show CATHOUSE"));
	}

	[Fact]
	public void DeliveringPaysTheOrderAndTheCatLeavesForANewOne()
	{
		OrderShopCatManager cat = Cat(0);
		OrderList.InnerClass order = Order(cat);
		int money = PlayerController.GetMoney(), have = PlayerController.GetItemCount(order.Order_0);
		Harness.Run("tap CATHOUSE");
		Deliver();
		// A delivery takes the ordered count from stock, pays the money and adds the order's
		// experience. The cat leaves the line list at once.
		Assert.Equal(have - order.OrderCount_0, PlayerController.GetItemCount(order.Order_0));
		Assert.Equal(money + order.Money, PlayerController.GetMoney());
		Assert.Equal(order.ExperiencePoint, ShopLevelController.GetTotalExpByOrder());
		Assert.DoesNotContain(cat.gameObject, Line.m_VisitCatList);
		// Timeline after the delivery: at 1.5 seconds two cats remain; at 4 seconds the leaving
		// cat plays CLEARMOTION, the dialog is closed and the dummy money has caught up; at 5
		// seconds a new cat makes three.
		Harness.Run("wait 1.5");
		Assert.Equal(2, Line.m_VisitCatList.Count);
		Harness.Run("wait 2.5");
		Assert.Equal(OrderShopCatManager.CatState.CLEARMOTION, cat.m_CatState);
		Assert.Null(Program.Find("DialogShopOrder"));
		Assert.Equal(money + order.Money, PlayerController.GetDummyMoney());
		Harness.Run("wait 1");
		Assert.Equal(3, Line.m_VisitCatList.Count);
	}

	[Fact]
	public void TheOrderDialogsCatClerkBasketAndCasherPlayTheirTapAndSound()
	{
		Harness.Run("tap CATHOUSE");
		// Each tap must log "[anim]" with the object and clip, and the sound as "SE" plus the enum
		// value in three digits, so value 7 gives "SE007".
		Action<string, string, SoundManager.SE> tapPlays = (path, clip, se) => {
			string log = Harness.Run("tap " + path);
			Assert.Contains("[anim] " + clip, log);
			Assert.Contains("[audio] SE" + ((int)se).ToString("000"), log);
		};
		// The cat in the dialog plays its own voice id, not a fixed clip.
		tapPlays("DialogShopOrder/Cat", "Cat Cat_tapAnimation", (SoundManager.SE)Cat(0).m_VoiceId);
		tapPlays("ClerkCat", "ClerkCat ClerkCat_tapAnimation", SoundManager.SE.CatVoice4);
		tapPlays("KagoCollider", "KagoCollider Kago_tapAnimation", SoundManager.SE.BasketTap);
		tapPlays("Casher", "Casher Casher_tapAnimation", SoundManager.SE.Casher);
	}

	[Fact]
	public void EverySlotShowsTheStockLeftOnceTheOrderTakesIt()
	{
		Cat(0).m_OrderId = 4;
		Harness.Run("tap CATHOUSE");
		Deliver();
		// With order 4 delivered, slot 0 still shows the stock left after the order took its
		// share, here 4.
		Assert.Equal("4", Text("Slot_0/Have"));
	}

	[Fact]
	public void RubiesBuyTheItemsASlotLacksAndHandThemOver()
	{
		OrderList.InnerClass order = Order(Cat(0));
		// Adding the negative of the stock brings the first ordered item to 0.
		PlayerController.AddItemCount(order.Order_0, -PlayerController.GetItemCount(order.Order_0));
		PlayerController.AddRuby(50);
		// Expected rubies are the current count minus count × ruby price of the item. For example,
		// 3 items at 5 each take 15.
		int money = PlayerController.GetMoney(), ruby = PlayerController.GetRuby() - order.OrderCount_0 * GameController.GetRubyPrice(order.Order_0);
		// An empty slot opens the caution dialog, its ruby button opens the use-ruby dialog, and
		// OK buys the missing items.
		Harness.Run("tap CATHOUSE", "tap Slot_0/Item", "tap DialogCaution/RubyButton", "tap DialogUseRuby/OKButton");
		Deliver();
		Assert.Equal(ruby, PlayerController.GetRuby());
		// The bought items are handed over on delivery, so the stock ends at 0 again.
		Assert.Equal(0, PlayerController.GetItemCount(order.Order_0));
		Assert.Equal(money + order.Money, PlayerController.GetMoney());
	}

	[Fact]
	public void ByeByeFreesThePlaceAndTheNextCatComes300sLater()
	{
		OrderShopCatManager cat = Cat(0);
		Harness.Run("tap OrderLineButton", "tap Slip_0/ButtonByeBye");
		Assert.Equal(OrderShopCatManager.CatState.BYEBYEMOTION, cat.m_CatState);
		Assert.Equal(2, Line.m_VisitCatList.Count);
		Assert.Null(Program.Find("DialogOrderLine"));
		// At 290 seconds the freed place is still empty; by 305 it is filled, so the next cat
		// comes 300 seconds after a bye-bye.
		Harness.Run("wait 290");
		Assert.Equal(2, Line.m_VisitCatList.Count);
		Harness.Run("wait 15");
		Assert.Equal(3, Line.m_VisitCatList.Count);
	}

	[Fact]
	public void OrderLineListsSlipsOpensOrdersAndSkipsCountdownsForRubies()
	{
		// Once cat 2 is set to leave, its slip shows a timer. There are only three slips.
		Line.SetByeByeCat(Cat(2));
		Harness.Run("tap OrderLineButton");
		Assert.NotNull(Program.Find("Slip_2/Timer"));
		Assert.Null(Program.Find("Slip_3"));
		Harness.Run("tap Slip_1/ButtonOK");
		Assert.Same(Cat(1), Line.m_SelectCat);
		// OK on slip 1 selects cat 1 and its order.
		Assert.Equal(Cat(1).m_OrderId, ShopOrderManager.sInstance.m_SelectOrderId);
		Harness.Run("tap DialogShopOrder/CloseButton", "tap OrderLineButton", "tap Slip_2");
		Assert.Equal("1", Text("DialogUseRuby/RubyCount"));
		Harness.Run("tap DialogUseRuby/OKButton", "wait 3");
		// Skipping the countdown costs the 1 ruby shown, and 10 − 1 leaves 9. The cat waiting
		// behind comes, so the line is three again.
		Assert.Equal(9, PlayerController.GetRuby());
		Assert.Equal(3, Line.m_VisitCatList.Count);

		// This brings the rubies to 0 for the short case.
		PlayerController.AddRuby(-9);
		Line.SetByeByeCat(Cat(2));
		Harness.Run("tap DialogOrderLine/CloseButton", "tap OrderLineButton", "tap Slip_2");
		Assert.Equal("You don't have enough rubies.", Text("DialogUseRuby/Text"));
		Harness.Run("tap DialogUseRuby/OKButton", "tap BuyButton");
		Assert.Equal("The purchase was not paid.", Text("DialogAddRuby/Text"));
		Assert.Equal(0, PlayerController.GetRuby());
		// The buy is not paid, so rubies stay at 0 and the freed place stays empty.
		Assert.Equal(2, Line.m_VisitCatList.Count);
	}

	[Fact]
	public void OrderLineOverTheOrderDialogClosesSwitchesOrSendsTheCatAway()
	{
		// With the order dialog open, OK on the dialog's own cat closes only the line. OK on
		// another cat switches the dialog, and bye-bye closes the dialog.
		Harness.Run("tap CATHOUSE", "tap OrderLineButton", "tap Slip_0/ButtonOK");
		Assert.Null(Program.Find("DialogOrderLine"));
		Assert.Equal(Cat(0).name, ShopOrderDialog.sInstance.m_SelectCatName);
		Harness.Run("tap OrderLineButton", "tap Slip_1/ButtonOK");
		Assert.Null(Program.Find("DialogOrderLine"));
		Assert.Same(Cat(1), Line.m_SelectCat);
		OrderShopCatManager cat = Cat(1);
		Harness.Run("tap OrderLineButton", "tap Slip_1/ButtonByeBye");
		Assert.Equal(OrderShopCatManager.CatState.BYEBYEMOTION, cat.m_CatState);
		Assert.Null(Program.Find("DialogShopOrder"));
	}

	[Fact]
	public void ClearedOrdersRaiseTheShopLevelAndItsDialogShowsWhatIsLeft()
	{
		// The loop delivers up to six orders until level 1. Each "wait 6" lets the cat leave and
		// the next arrive, about 5 seconds by the earlier test.
		for (int i = 0; i < 6 && ShopLevelController.GetShopLevel() == 0; i++)
		{
			Harness.Run("tap CATHOUSE");
			Deliver();
			Harness.Run("wait 6");
		}
		// Level 1 gives five places.
		Assert.Equal(5, ShopLineManager.MaxVisitorCount());
		Harness.Run("tap CATHOUSE", "tap HurtButton");
		Assert.Equal(ShopLevelController.GetRemainExperienceToNextLevel().ToString(), Text("CountObjects/Count"));
		// Here the remaining experience equals 50 minus GetExperience.
		Assert.Equal(50 - ShopLevelController.GetExperience(), ShopLevelController.GetRemainExperienceToNextLevel());
		Harness.Run("tap DialogShopLevel/CloseButton", "tap DialogShopOrder/CloseButton");
		ShopLevelController.AddShopExperience(1000);
		ShopLevelController.AddDummyShopExperience(1000);
		Harness.Run("tap CATHOUSE", "tap HurtButton");
		// At the top level the dialog shows the Max text and no count.
		Assert.Equal("The shop is at its top level.", Text("DialogShopLevel/Max"));
		Assert.Null(Program.Find("CountObjects"));
	}

	[Fact]
	public void QuitAndStartAgainPutsBackThePlayerTheShopAndTheLine()
	{
		Harness.Run("tap CATHOUSE");
		Deliver();
		Harness.Run("wait 8");
		int[] orders = Line.m_VisitCatList.Select(c => c.GetComponent<OrderShopCatManager>().m_OrderId).ToArray();
		string player = Nyanko.JSONSerializer.Serialize(PlayerController.GetSaveData());
		int exp = ShopLevelController.GetTotalExpByOrder();
		PlayerLoop.Quit();
		Harness.Start(false);
		Harness.Run("tap StartButton", "wait 30");
		// The whole player save, the order experience and the first cats' orders in line order
		// survive quit and start.
		Assert.Equal(player, Nyanko.JSONSerializer.Serialize(PlayerController.GetSaveData()));
		Assert.Equal(exp, ShopLevelController.GetTotalExpByOrder());
		Assert.Equal(orders, Line.m_VisitCatList.Take(orders.Length).Select(c => c.GetComponent<OrderShopCatManager>().m_OrderId));
	}

	[Fact]
	public void ADeliveryJustBeforeQuitIsKept()
	{
		Harness.Run("tap CATHOUSE");
		Deliver();
		int money = PlayerController.GetMoney();
		PlayerLoop.Quit();
		Harness.Start(false);
		Harness.Run("tap StartButton", "wait 30");
		// A delivery made right before quitting is kept, with no wait for the cat to leave.
		Assert.Equal(money, PlayerController.GetMoney());
	}

	[Fact]
	public void AnOrderIsChosenOfANewDifficultyAndNeverWithTheSameItemsAsAVisitor()
	{
		int[][] visitors = { new[] { 1, 2, 3 }, new[] { 1, 3, 5 } };
		// With visitors on orders 1, 2 and 3, GetOrderId gives only 5 or 6. With 1, 3 and 5 it
		// gives only 2, 4 or 6. Twenty draws each.
		int[][] allowed = { new[] { 5, 6 }, new[] { 2, 4, 6 } };
		for (int v = 0; v < 2; v++)
		{
			for (int i = 0; i < 3; i++)
				Cat(i).m_OrderId = visitors[v][i];
			for (int n = 0; n < 20; n++)
				Assert.Contains(ShopOrderManager.sInstance.GetOrderId(), allowed[v]);
		}
	}

	[Fact]
	public void ItemsLeaveOnlyOnceEverySlotIsFullAndAFullSlotTakesNoMore()
	{
		Cat(0).m_OrderId = 2;
		UIController.OpenShopOrderDialog(Cat(0));
		ShopOrderManager shop = ShopOrderManager.sInstance;
		// Slot 0 takes 2 eggs, and the full slot refuses a third. The stock stays at 10 because
		// nothing leaves before every slot is full.
		Assert.True(shop.AddItem(0, ItemList.EGG, 2));
		Assert.False(shop.AddItem(0, ItemList.EGG, 1));
		Assert.Equal(10, PlayerController.GetItemCount(ItemList.EGG));
		// Milk fills the last slot: eggs drop 10 → 8, milk drops to 9, money reaches 650 and
		// experience 8.
		Assert.True(shop.AddItem(1, ItemList.MILK, 1));
		Assert.Equal(8, PlayerController.GetItemCount(ItemList.EGG));
		Assert.Equal(9, PlayerController.GetItemCount(ItemList.MILK));
		Assert.Equal(650, PlayerController.GetMoney());
		Assert.Equal(8, PlayerController.GetExperience());
	}

	[Fact]
	public void TheShopLevelFollowsTheThresholdsAndTheShownLevelTrailsIt()
	{
		ShopLevelController.AddShopExperience(19);
		// 19 experience is still level 0 and 20 reaches level 1, with 20 left to go. Adding 25 of
		// dummy experience makes it 45.
		Assert.Equal(0, ShopLevelController.GetShopLevel());
		ShopLevelController.AddShopExperience(1);
		Assert.Equal(1, ShopLevelController.GetShopLevel());
		Assert.Equal(20, ShopLevelController.GetRemainExperienceToNextLevel());
		ShopLevelController.AddDummyShopExperience(25);
		Assert.Equal(45, ShopLevelController.GetRemainExperienceToNextLevel());
		ShopLevelController.AddShopExperience(350);
		ShopLevelController.AddDummyShopExperience(345);
		// At 370 real and 370 dummy the shop is at level 4 with 11 places, and the remaining
		// experience is MAX_LEVEL_EXPERIENCE.
		Assert.Equal(4, ShopLevelController.GetShopLevel());
		Assert.Equal(11, ShopLineManager.MaxVisitorCount());
		Assert.Equal(ShopLevelController.MAX_LEVEL_EXPERIENCE, ShopLevelController.GetRemainExperienceToNextLevel());
	}

	[Fact]
	public void SkippingAWaitCostsARubyForEach5MinutesBegun()
	{
		// Each 300 seconds begun costs a ruby: -300 gives 1 and -301 gives 2.
		Assert.Equal(1, GameController.getShortageRubyCount(-300));
		Assert.Equal(2, GameController.getShortageRubyCount(-301));
	}
}
