// The dialogs and panels of the game scene: caution, OK, cat-food reward, new flower, password, news, merchant panel,
// stock box and meter, item sprites and facilities.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit builds a new instance for every test, so the constructor gives each test its own first
/// play and Dispose ends it. The language goes back to English afterwards because two tests switch
/// to Japanese, and every other expected string here is English.
/// </summary>
public class DialogTests : IDisposable
{
	public DialogTests()
	{
		Harness.FirstPlay();
	}

	public void Dispose()
	{
		Harness.End();
		Property.LanguageIndex = Property.LANGUAGES.EN;
	}

	/// <summary>
	/// Program.Find returns null for a missing path (Shown relies on that), so Text and Sprite
	/// throw instead of returning when the node is absent.
	/// </summary>
	static string Text(string path)
	{
		return Program.Find(path).GetComponent<TextMesh>().text;
	}

	static string Sprite(string path)
	{
		return Program.Find(path).GetComponent<exSprite>().spriteName;
	}

	static bool Shown(string path)
	{
		return Program.Find(path) != null;
	}

	/// <summary>
	/// Sets an absolute count through the only adder shown by passing the difference. With 7 held
	/// and 2 wanted it adds -5, so AddItemCount must accept negative amounts.
	/// </summary>
	static void SetItemCount(ItemList item, int count)
	{
		PlayerController.AddItemCount(item, count - PlayerController.GetItemCount(item));
	}

	static void Caution(CautionDialog.CautionType type, Dictionary<string, int> data, Action callback = null)
	{
		// The one-frame wait lets the dialog build its texts and sprites before the caller asserts
		// on them.
		UIController.OpenCautionDialog(type, data, callback);
		Harness.Run("wait 1");
	}

	[Fact]
	public void CautionForAShortOrderItemShowsItAndItsRubyButtonOpensTheRubyDialogForTheSlot()
	{
		// The player holds 2 apples and the order slot asks for 5. Releasing the slot's button is
		// what raises the shortage caution. The expected ruby count, 3, equals the 5 ordered minus
		// the 2 held.
		SetItemCount(ItemList.APPLE, 2);
		OrderUserItem slot = UIController.GetDialog<ShopOrderDialog>().m_ShopItemCount[0];
		slot.SetItemParam(ItemList.APPLE, 5, 0);
		slot.ButtonReleased(null);
		Harness.Run("wait 1");
		Assert.Equal("Item0001", Sprite("DialogCaution/TargetItem"));
		Assert.Equal("0", Text("TargetItem/CounterBorder/CounterText"));
		Assert.Equal("Not enough Apple(s)!", Text("DialogCaution/CautionText"));
		Assert.Equal("Get Apple tree first.", Text("DialogCaution/HintText"));
		Assert.Equal("3", Text("RubyButton/RubyCount"));
		// The ruby button replaces the caution with the use-ruby dialog and carries the same ruby
		// count over.
		Harness.Run("tap DialogCaution/RubyButton");
		Assert.False(Shown("DialogCaution"));
		Assert.Equal("3", Text("DialogUseRuby/RubyCount"));
	}

	[Fact]
	public void CautionCloseRunsItsCallbackOnceWithTheTextsOfItsType()
	{
		int closed = 0;
		// The counter shows whether the callback ran more than once as well as whether it ran at
		// all. A type that names no item is expected to hide the target's counter and the ruby
		// button.
		Caution(CautionDialog.CautionType.EMPTY_CATS_WAIT, null, () => closed++);
		Assert.Equal("No cats are here yet.", Text("DialogCaution/CautionText"));
		Assert.Equal("Wait a while for cats to come.", Text("DialogCaution/HintText"));
		Assert.Equal("COMMON_TIME", Sprite("DialogCaution/HintSprite"));
		Assert.False(Shown("TargetItem/CounterBorder"));
		Assert.False(Shown("DialogCaution/RubyButton"));
		Harness.Run("tap DialogCaution/CloseButton", "wait 1");
		Assert.False(Shown("DialogCaution"));
		Assert.Equal(1, closed);
	}

	[Fact]
	public void CautionOfAnItemThePlayerHasEnoughOfOffersNoRubies()
	{
		// The holding exactly meets the asked 5, so there is nothing to buy with rubies.
		SetItemCount(ItemList.APPLE, 5);
		UIController.OpenCautionDialog(ItemList.APPLE, 5);
		Harness.Run("wait 1");
		Assert.False(Shown("DialogCaution/RubyButton"));
	}

	[Fact]
	public void EveryItemHasItsNameSoAShortHoneyReadsWhole()
	{
		// Rows that are null in the item table are skipped; every remaining row's name must
		// resolve to a string. Honey's message then uses that name as stored, without the "(s)"
		// that Apple gets.
		Assert.All(GameController.sInstance.m_ItemList.Param.Where(row => row != null), row => Assert.NotNull(GameString.GetString(row.ObjectName.ToString())));
		SetItemCount(ItemList.HONEY, 0);
		UIController.OpenCautionDialog(ItemList.HONEY, 5);
		Harness.Run("wait 1");
		Assert.Equal("Not enough Honey!", Text("DialogCaution/CautionText"));
		Assert.Equal("Get Bee first.", Text("DialogCaution/HintText"));
	}

	[Fact]
	public void CautionForAShortFishShowsItsBait()
	{
		// The target and hint sprites are both expected to be the bait's (Item0930, which the
		// sprite utility test maps back to FISHBAIT), not the fish's own.
		UIController.OpenCautionDialog(ItemList.FISHFISHAJI, 1);
		Harness.Run("wait 1");
		Assert.Equal("Item0930", Sprite("DialogCaution/TargetItem"));
		Assert.Equal("Fish for Horse mackerel with Fish bait.", Text("DialogCaution/CautionText"));
		Assert.Equal("Item0930", Sprite("DialogCaution/HintSprite"));
	}

	[Fact]
	public void CautionForShortMoneyShowsTheCoinAndTheAmountMissing()
	{
		// The missing amount reaches the dialog only through the "LostMoney" key. The counter
		// border is expected at 135 wide for this three-digit figure.
		Caution(CautionDialog.CautionType.SHORTAGE_MONEY, new Dictionary<string, int> { { "LostMoney", 250 } });
		Assert.Equal("Item0401", Sprite("DialogCaution/TargetItem"));
		Assert.Equal("250", Text("TargetItem/CounterBorder/CounterText"));
		Assert.Equal(135f, Program.Find("TargetItem/CounterBorder").GetComponent<exSpriteBorder>().width);
		Assert.Equal("Not enough money! 250 more needed.", Text("DialogCaution/CautionText"));
		Assert.Equal("SHORTAGE_MONEY", Sprite("DialogCaution/HintSprite"));
	}

	[Fact]
	public void CautionForShortFacilityMaterialsPricesWhatTheRecipeLacks()
	{
		// The facility's target item is set before the caution opens, since the test expects the
		// recipe of that item to drive the price.
		ProcessingFacilityUI2.sInstance.m_TargetItem = ItemList.BREAD;
		SetItemCount(ItemList.APPLE, 0);
		SetItemCount(ItemList.EGG, 0);
		// Materials come as numbered key pairs, MaterialN with ShortageCountMaterialN, from 0
		// upward. Only 0 and 1 are given, so no Material2 sprite appears. There is one hint line
		// per material in key order, joined by "\n", and the ruby count 3 is the 2 + 1 shortfall.
		Caution(CautionDialog.CautionType.SHORTAGE_FACILITY_ITEM, new Dictionary<string, int> {
			{ "Material0", (int)ItemList.APPLE }, { "ShortageCountMaterial0", 2 }, { "Material1", (int)ItemList.EGG }, { "ShortageCountMaterial1", 1 } });
		Assert.Equal("Item0001", Sprite("FacilityMaterialItems/Material0"));
		Assert.Equal(new Vector3(-85f, 130f, -1f), Program.Find("FacilityMaterialItems/Material0").transform.localPosition);
		Assert.Equal("2", Text("Material0/CounterBorder/CounterText"));
		Assert.False(Shown("FacilityMaterialItems/Material2"));
		Assert.Equal("Apple(s) comes from Apple tree.\nEgg(s) comes from Chicken.", Text("DialogCaution/HintText"));
		Assert.Equal("3", Text("RubyButton/RubyCount"));
	}

	[Fact]
	public void HintSetWhileHiddenByARubyCautionGivesWayToTheNextCautionsHint()
	{
		// A ruby-shortage caution is opened and closed first, so the facility caution that follows
		// must bring its own hint back rather than keep the earlier state.
		Caution(CautionDialog.CautionType.SHORTAGE_RUBY, new Dictionary<string, int> { { "LostRuby", 3 } });
		Harness.Run("tap DialogCaution/CloseButton", "wait 1");
		ProcessingFacilityUI2.sInstance.m_TargetItem = ItemList.BREAD;
		Caution(CautionDialog.CautionType.SHORTAGE_FACILITY_ITEM, new Dictionary<string, int> { { "Material0", (int)ItemList.APPLE }, { "ShortageCountMaterial0", 2 } });
		Assert.Equal("Apple(s) comes from Apple tree.", Text("DialogCaution/HintText"));
	}

	[Fact]
	public void RubiesForShortFacilityMaterialsHandOverWhatTheRecipeLacks()
	{
		// With 1 apple and no eggs held and shortfalls of 1 each, buying with rubies is expected
		// to leave exactly the holding plus the shortfall: 1 + 1 apples and 0 + 1 eggs.
		ProcessingFacilityUI2.sInstance.m_TargetItem = ItemList.BREAD;
		SetItemCount(ItemList.APPLE, 1);
		SetItemCount(ItemList.EGG, 0);
		Caution(CautionDialog.CautionType.SHORTAGE_FACILITY_ITEM, new Dictionary<string, int> {
			{ "Material0", (int)ItemList.APPLE }, { "ShortageCountMaterial0", 1 }, { "Material1", (int)ItemList.EGG }, { "ShortageCountMaterial1", 1 } });
		Harness.Run("tap DialogCaution/RubyButton", "tap DialogUseRuby/OKButton");
		Assert.Equal(8, PlayerController.GetRuby());
		Assert.Equal(2, PlayerController.GetItemCount(ItemList.APPLE));
		Assert.Equal(1, PlayerController.GetItemCount(ItemList.EGG));
	}

	[Fact]
	public void OkDialogShowsItsMessageAndRunsItsActionOnOk()
	{
		bool done = false;
		// The English message is expected to break after its first 24 characters, just before the
		// colon. Tapping close both runs the action and shuts the dialog.
		UIController.OpenOkDialogStartCoroutine(null, "Twenty-five letters here: ok", () => done = true, null, true);
		Harness.Run("wait 1");
		Assert.Equal("Twenty-five letters here\n: ok", Text("DialogOk/Text"));
		Harness.Run("tap DialogOk/CloseButton");
		Assert.True(done);
		Assert.False(Shown("DialogOk"));
	}

	[Fact]
	public void OkDialogWrapsJapaneseEveryTwelveLettersAndKeepsTheMessageWithoutItsFlag()
	{
		Property.LanguageIndex = Property.LANGUAGES.JA;
		OkDialog ok = UIController.GetDialog<OkDialog>();
		// With the flag set, Japanese text is cut into 12-character lines, each ending in "\n", so
		// 24 letters give two lines and a trailing newline. Without the flag the message is kept
		// unchanged.
		ok.SetMessage("abcdefghijklmnopqrstuvwx", true);
		Assert.Equal("abcdefghijkl\nmnopqrstuvwx\n", ok.Text.text);
		ok.SetMessage("abcdefghijklmnopqrstuvwx", false);
		Assert.Equal("abcdefghijklmnopqrstuvwx", ok.Text.text);
	}

	[Fact]
	public void CatFoodRewardClosesOnlyAfterItsEffectsThenRemovesTheCanAndSaysSo()
	{
		// Tapping the can asks the server for its reward, and the reward dialog then shows the
		// item and its count.
		string log = Harness.Run("tap CatFood");
		Assert.Contains("/catfood/get", log);
		Assert.Equal("Item0400", Sprite("Item/ItemSprite"));
		Assert.Equal("3", Text("NekocanBase/CounterBorder/CounterText"));
		// A close tap while the reward's effects still run is ignored and the dialog stays. Only
		// after the two-second wait does a tap close it, save to the server, remove the can and
		// show the OK message.
		Harness.Run("tap DialogNekocanItem/CloseButton");
		Assert.True(Shown("DialogNekocanItem"));
		Harness.Run("wait 2");
		log = Harness.Run("tap DialogNekocanItem/CloseButton", "wait 1");
		Assert.Contains("/user/data", log);
		Assert.False(Shown("DialogNekocanItem"));
		Assert.False(Shown("CatFood"));
		Assert.Equal("You got cat food!", Text("DialogOk/Text"));
	}

	[Fact]
	public void CatFoodCoinsShowTheCoinInsteadOfTheItem()
	{
		NekocanItemDialog dialog = UIController.GetDialog<NekocanItemDialog>();
		UIController.OpenDialog("DialogNekocanItem");
		// The reward is set after the dialog opens. A coin reward shows the coin object, disables
		// the item sprite and widens the count background to 152.
		dialog.SetItemInfo(new CatfoodGetItemModel { itemId = (int)ItemList.COIN, count = 120 });
		Harness.Run("wait 1");
		Assert.True(Shown("Item/Coin"));
		Assert.False(dialog.m_ItemSprite.GetComponent<exSprite>().enabled);
		Assert.Equal(152f, dialog.m_ItemCountBg.width);
	}

	[Fact]
	public void CatFoodCoinsArePaidShownAndSaved()
	{
		string settings = Path.Combine(Harness.ServerDir, "settings.json");
		// This swaps the reward item id in the server's settings file before the can is tapped.
		// The rest of the test expects money to rise by 3.
		File.WriteAllText(settings, File.ReadAllText(settings).Replace("\"itemId\": 33", "\"itemId\": 34"));
		int money = PlayerController.GetMoney();
		Harness.Run("tap CatFood", "wait 2", "tap DialogNekocanItem/CloseButton", "wait 3");
		// The real money, the displayed dummy money and the saved record must all carry the same
		// new total.
		Assert.Equal(money + 3, PlayerController.GetMoney());
		Assert.Equal(money + 3, PlayerController.GetDummyMoney());
		Assert.Contains("\"Money\":" + (money + 3), PlayerPrefs.GetString("SAVE_DATA"));
	}

	[Fact]
	public void RubiesSpentAndACatFoodRubyRewardMakeOneCountInThisRunAndTheNext()
	{
		// Marks cat 2 as leaving before the order line opens; slip 2 is then settled with rubies,
		// leaving 9.
		ShopLineManager.sInstance.SetByeByeCat(ShopLineManager.sInstance.m_VisitCatList[2].GetComponent<OrderShopCatManager>());
		Harness.Run("tap OrderLineButton", "tap Slip_2", "tap DialogUseRuby/OKButton", "tap DialogOrderLine/CloseButton");
		Assert.Equal(9, PlayerController.GetRuby());
		// The can raises rubies from 9 to 12. After quitting and starting again the count is still
		// 12, so both the spend and the reward were saved.
		Harness.Run("tap CatFood", "wait 2", "tap DialogNekocanItem/CloseButton", "wait 3");
		Assert.Equal(12, PlayerController.GetRuby());
		PlayerLoop.Quit();
		Harness.Start(false);
		Harness.Run("tap StartButton", "wait 30");
		Assert.Equal(12, PlayerController.GetRuby());
	}

	[Fact]
	public void NewFlowerDialogShowsTheFlowerAndRunsItsCallbackOnClose()
	{
		bool closed = false;
		NewFlowerDialog dialog = UIController.GetDialog<NewFlowerDialog>();
		// The flower and the callback are set before the dialog opens, so it shows them from its
		// first frame.
		dialog.SetItem(ItemList.TULIPRED);
		dialog.SetCallback(() => closed = true);
		UIController.OpenDialog("DialogNewFlower");
		Harness.Run("wait 1");
		Assert.Equal("Item0030", Sprite("DialogNewFlower/Flower"));
		Assert.Equal("TULIP(RED)", Text("DialogNewFlower/Name"));
		// The English name is expected at character size 8, against 7 for the Japanese name
		// checked in the next test.
		Assert.Equal(8f, Program.Find("DialogNewFlower/Name").GetComponent<TextMesh>().characterSize);
		Harness.Run("tap DialogNewFlower/CloseButton");
		Assert.True(closed);
	}

	[Fact]
	public void NewFlowerNameInJapaneseSizesThePartBeforeTheReading()
	{
		Property.LanguageIndex = Property.LANGUAGES.JA;
		GameString.SetIndex(0);
		NewFlowerDialog dialog = UIController.GetDialog<NewFlowerDialog>();
		dialog.SetItem(ItemList.TULIPRED);
		// In Japanese a name with a parenthesised reading is split before the parenthesis, and the
		// reading is wrapped in a size tag. A name with no reading, like the pub chair, is left as
		// it is.
		Assert.Equal("Tulip<size='24'>\n(red)</size>", dialog.m_NameText.text);
		dialog.SetItem(ItemList.PUBCHAIR);
		Assert.Equal("Pub chair", dialog.m_NameText.text);
		Assert.Equal(7f, dialog.m_NameText.GetComponent<TextMesh>().characterSize);
	}

	[Fact]
	public void PasswordGoesOnWhenRightAndSaysSoWhenWrong()
	{
		bool done = false;
		UIController.GetDialog<PasswordDialog>().SetAction(() => done = true);
		UIController.OpenDialog("DialogPassword");
		// A wrong entry shows an error in an OK dialog and leaves the action unrun. Closing that
		// error returns to the password dialog for a second try.
		Harness.Run("wait 1", "tap InputPassword", "type 1234", "tap OKButton", "wait 1");
		Assert.Equal("The password does not match.", Text("DialogOk/Text"));
		Assert.False(done);
		Harness.Run("tap DialogOk/CloseButton");
		Assert.False(Shown("DialogOk"));
		// The second entry is the one the test server accepts: the action runs and the password
		// dialog closes.
		Harness.Run("tap InputPassword", "type 0000", "tap OKButton", "wait 1");
		Assert.True(done);
		Assert.False(Shown("DialogPassword"));
	}

	[Fact]
	public void PasswordCheckWithoutTheServerOpensTheNetworkErrorDialog()
	{
		UIController.OpenDialog("DialogPassword");
		// The server is stopped after the dialog opens, so only the check itself fails. The
		// 30-second wait leaves time for the request to give up.
		Harness.StopServer();
		Harness.Run("wait 1", "tap InputPassword", "type 0000", "tap OKButton", "wait 30");
		Assert.True(Shown("DialogNetworkError"));
		// The network error opens on top of the password dialog, which stays open.
		Assert.True(Shown("DialogPassword"));
	}

	[Fact]
	public void NewsDialogLoadsThePageWithTheCookiesAndClosingAsksForPresents()
	{
		NewsDialog news = UIController.GetDialog<NewsDialog>();
		// A relative path is expected to load against the test server's base, and after the wait
		// the dialog has grown to full scale.
		news.OpenURL("/news");
		string log = Harness.Run("wait 2");
		Assert.Equal(Vector3.one, news.transform.localScale);
		Assert.Contains("[webview] http://localhost:8110/news News", log);
		// Closing destroys the web view object, asks the server for the present list and
		// deactivates the dialog.
		log = Harness.Run("tap DialogNews/CloseButton");
		Assert.Null(GameObject.Find("WebViewObject"));
		Assert.Contains("/present/list", log);
		Assert.False(news.gameObject.activeSelf);
	}

	[Fact]
	public void MerchantPanelShowsAnItemWithItsPriceIconAndBadges()
	{
		// The merchant panel is looked up as a sibling under the UI controller's parent, not
		// inside the UI itself.
		ShopAkindo akindo = UIController.sInstance.transform.parent.Find("AkindoPanel").GetComponent<ShopAkindo>();
		akindo.SetUI(ItemList.PUBCHAIR, AkindoShopType.FIRST);
		Assert.Equal("Welcome! Would you like to buy this?", akindo.m_AkindoText.text);
		Assert.Equal("PUB CHAIR", akindo.m_NameText.text);
		Assert.Equal("300", akindo.m_PriceText.text);
		Assert.Equal("Item0401", akindo.m_PriceIcon.spriteName);
		Assert.Equal("Item0632", akindo.m_IconTexture.spriteName);
		// The pub chair's icon is expected at scale 1.4. Its cat and sound badges are on, the tile
		// badge is off, and the sound badge sits at a fixed spot.
		Assert.Equal(new Vector2(1.4f, 1.4f), akindo.m_IconTexture.scale);
		Assert.True(akindo.m_OptionInvolvedWithCat.activeSelf && akindo.m_OptionSoundDecoParts.activeSelf);
		Assert.False(akindo.m_OptionTileDecoParts.activeSelf);
		Transform sound = akindo.transform.Find("ItemOptionSound");
		Assert.True(sound.gameObject.activeSelf);
		Assert.Equal(new Vector3(-36f, 3f, -2f), sound.localPosition);
		Assert.False(akindo.transform.Find("ItemOptionTile").gameObject.activeSelf);
	}

	[Fact]
	public void MerchantPanelVariants()
	{
		ShopAkindo akindo = UIController.sInstance.transform.parent.Find("AkindoPanel").GetComponent<ShopAkindo>();
		// One hina doll is already owned, so the merchant offers to put it back: the price icon is
		// set to Item0400 but hidden, and the icon is mirrored (x scale -1.6).
		SetItemCount(ItemList.HINADOLL, 1);
		akindo.SetUI(ItemList.HINADOLL, AkindoShopType.FIRST);
		Assert.Equal("30", akindo.m_PriceText.text);
		Assert.Equal("Item0400", akindo.m_PriceIcon.spriteName);
		Assert.False(akindo.m_PriceIcon.gameObject.activeSelf);
		Assert.Equal("Shall I put this back in place?", akindo.m_AkindoText.text);
		Assert.Equal(new Vector2(-1.6f, 1.6f), akindo.m_IconTexture.scale);
		akindo.SetUI(ItemList.NYANKO, AkindoShopType.FIRST);
		Assert.Equal("Shall I move this for you?", akindo.m_AkindoText.text);
		// A shop extension hides the item icon and shows an extension icon named after the current
		// dummy shop level.
		akindo.SetUI(ItemList.EXTENDSHOP, AkindoShopType.FIRST);
		Assert.False(akindo.m_IconTexture.gameObject.activeSelf);
		Assert.Equal("ExtendShop" + ShopLevelController.GetDummyShopLevel(), akindo.m_ExtendShopIcon.m_Icon.spriteName);
		// A lost present has no decline button, so the buy button moves to the centre at x 0.
		akindo.SetUI(ItemList.APPLE, AkindoShopType.LOST_PRESENT);
		Assert.Equal("I found a present you lost. Here you are!", akindo.m_AkindoText.text);
		Assert.False(akindo.m_NotBuyButton.activeSelf);
		Assert.Equal(new Vector3(0f, -205f, -1f), akindo.m_BuyButton.transform.localPosition);
		Assert.Equal(new Vector2(1.5f, 1.5f), akindo.m_IconTexture.scale);
	}

	[Fact]
	public void StockBoxShowsTheStockAndTheMeterEasesToItsShare()
	{
		ShutterBoxManager box = UnityEngine.Object.FindObjectOfType<ShutterBoxManager>();
		// A stock of 25 is expected to show two item sprites.
		box.SetShutterBoxParam(ItemList.APPLE, 25);
		Assert.Equal(2, Array.FindAll(box.m_ItemSpriteList, s => s.gameObject.activeSelf).Length);
		Assert.Equal("Item0001", box.m_ItemSpriteList[0].spriteName);
		Assert.Equal("25", box.m_ItemCountText.text);
		Assert.False(box.m_SoldOutObj.activeSelf);
		// An empty stock turns the count red, shows the sold-out sign and plays the counter
		// animation.
		box.SetShutterBoxParam(0);
		Assert.Equal(Color.red, box.m_ItemCountText.Color);
		Assert.True(box.m_SoldOutObj.activeSelf);
		Assert.True(box.m_CounterBaseAnimation.IsPlaying("ItemCounter"));
		StrageMeterAnimation meter = UnityEngine.Object.FindObjectOfType<StrageMeterAnimation>();
		// After one second the meter's offset is still between its ends. After six seconds in all
		// it has settled at 210 for a share of 1 in 2.
		meter.SetParam(1, 2);
		Harness.Run("wait 1");
		Assert.InRange(meter.m_Sprite.offset.x, 1f, 209f);
		Harness.Run("wait 5");
		Assert.Equal(210f, meter.m_Sprite.offset.x);
	}

	[Fact]
	public void SpriteUtilityFindsItemSpritesAcrossTheAtlasesAndTheSimpleColorMaterial()
	{
		// The box's moving-item sprite is borrowed only as a spare sprite to load into.
		exSprite sprite = UnityEngine.Object.FindObjectOfType<ShutterBoxManager>().m_MoveItemSprite;
		// The pub chair is in the second atlas, whose material is kept even though SimpleColor is
		// asked for. The apple, in the first atlas, does get the SimpleColor material.
		SpriteUtility.SetItemSprite(sprite, ItemList.PUBCHAIR, ItemMaterialType.SimpleColor);
		Assert.Equal("ItemAtlas2", sprite.atlas.name);
		Assert.Equal("ItemAtlas2", sprite.renderer.material.name);
		SpriteUtility.SetItemSprite(sprite, ItemList.APPLE, ItemMaterialType.SimpleColor);
		Assert.Equal("Item0001", sprite.spriteName);
		Assert.Equal("ItemAtlas1_SimpleColor", sprite.renderer.material.name);
		Assert.Equal(ItemList.FISHBAIT, SpriteUtility.GetItemFromSpriteName("Item0930"));
	}

	[Fact]
	public void TargetFacilityPoolConvertsBetweenIdNameAndItem()
	{
		// Facility ids, item values and names convert both ways. Id 0 is the bakery and id 1 the
		// fish bait factory.
		Assert.Equal(ItemList.FISHBAITFACTORY, new GetFacilityInfoInFacilityId(1).GetItemList());
		Assert.Equal("BAKERY", new GetFacilityInfoInFacilityId(0).GetName());
		Assert.Equal(1, new GetFacilityInfoInItemList(ItemList.FISHBAITFACTORY).GetFacilityId());
		Assert.Equal(ItemList.BAKERY, new GetFacilityInfoInName("BAKERY").GetItemList());
	}
}
