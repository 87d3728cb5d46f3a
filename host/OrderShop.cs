// The order shop in the scene "game" as the inspector holds it: the shop and its line of cats on the field, the order,
// order line, shop level and ruby dialogs, and the data tables they read (data/*.json, loaded as the table assets).
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using B = BootScene;

public static class OrderShop
{
	/// <summary>
	/// The number of places in the visitor line: Build makes this many line cats, places and
	/// pre-places, and LineDialog makes this many order slips, so the line and the slip list stay
	/// the same length.
	/// </summary>
	const int LINE = 11;
	/// <summary>
	/// The part node names in child order: Parts creates one child per entry in this order, and
	/// Build reads TYPES, SEXES and RATES at the same index p for child p, so all four arrays must
	/// keep the same length and order.
	/// </summary>
	static readonly string[] PARTS = { "HACHIMAKI", "RIBBON", "CUTEEYE", "HIGE", "MABUTA" };
	static readonly CatOptionManager.PartType[] TYPES = { CatOptionManager.PartType.HEAD, CatOptionManager.PartType.HEAD, CatOptionManager.PartType.EYE, CatOptionManager.PartType.MOUTH, CatOptionManager.PartType.SPECIAL };
	static readonly CatOptionManager.SexType[] SEXES = { CatOptionManager.SexType.FREE, CatOptionManager.SexType.FEMALE, CatOptionManager.SexType.FREE, CatOptionManager.SexType.MALE, CatOptionManager.SexType.FREE };
	/// <summary>
	/// Copied into each line cat's part as m_PartRate; the last part gets 0.
	/// </summary>
	static readonly float[] RATES = { 0.2f, 0.2f, 0.3f, 0.3f, 0f };
	/// <summary>
	/// One atlas is shared by every sprite Icon makes and by every order slip border; Build creates
	/// it before the first Icon call, and its elements are only named 64 by 64 entries.
	/// </summary>
	static exAtlas atlas;

	/// <summary>
	/// The order of steps matters here: the tables are registered before anything loads them, the
	/// atlas exists before Icon runs, and expStar and specialItem are made before the UI and the
	/// order dialog take them.
	/// </summary>
	public static void Build()
	{
		// Registers each table under Data/ so that the Resources.Load calls further down find it.
		foreach (string table in new[] { "OrderList", "ItemListParam", "ShopLevelParam", "SpecialPresentRateParam" })
			Resources.Register("Data/" + table, B.Table(table));
		// The start save is read from data/FirstSave.json; File.ReadAllText throws if that file is
		// missing, which stops Build here.
		Resources.Register("Data/FirstSave", new TextAsset(File.ReadAllText(Path.Combine(Program.DataPath, "FirstSave.json"))));
		atlas = ScriptableObject.CreateInstance<exAtlas>();
		List<string> names = new List<string> { "order_catFaceNormal", "order_catFaceNormalCatE", "order_catFaceHappy", "order_catFaceHappyCatE", "order_paper", "PresentBoxRed" };
		// Adds one atlas name for each non-null item, with the ObjectName padded to four digits,
		// so an ObjectName of 12 gives Item0012.
		foreach (ItemListParam.InnerClass item in ((ItemListParam)Resources.Load("Data/ItemListParam")).Param)
			if (item != null) names.Add("Item" + ((int)item.ObjectName).ToString("0000"));
		// Adds the names ExtendShop0 through ExtendShop4.
		for (int i = 0; i < 5; i++) names.Add("ExtendShop" + i);
		atlas.elements = names.ConvertAll(n => new exAtlas.Element { name = n, width = 64, height = 64 }).ToArray();

		GameObject expStar, specialItem;
		// FieldCaution is registered under Prefabs/FieldCaution while BuildingAssets is in force;
		// expStar and specialItem are made in the same block and kept in locals for the UI and the
		// order dialog below.
		using (Resources.BuildingAssets())
		{
			Resources.Register("Prefabs/FieldCaution", B.Text("FieldCaution", null, null).gameObject);
			expStar = B.Sprite("ExpStar", null);
			expStar.AddComponent<UIExpStarAnimation>();
			specialItem = B.Node("SpecialItem", null, typeof(UISpecialItemManager));
			// Icon reads the atlas made above, so the special item's icon shares it.
			specialItem.GetComponent<UISpecialItemManager>().m_Icon = Icon("Icon", specialItem.transform).GetComponent<ItemIconSprite>();
			specialItem.GetComponent<UISpecialItemManager>().m_CountText = B.Text("Count", specialItem.transform, null);
		}

		// If the scene has no GameController, game is null and the next line throws.
		GameController game = Object.FindObjectOfType<GameController>();
		game.m_OrderList = (OrderList)Resources.Load("Data/OrderList");
		game.m_ItemList = (ItemListParam)Resources.Load("Data/ItemListParam");
		game.m_SpecialPresentRateList = (SpecialPresentRateParam)Resources.Load("Data/SpecialPresentRateParam");
		game.m_MainCamera = GameObject.Find("GameCamera").camera;
		// AchievementController's Awake stores the instance in sInstance, so making this node is
		// what makes the counters reachable.
		B.Node("AutoSave", null, typeof(AutoSave));
		B.Node("AchievementController", null, typeof(AchievementController));
		B.Node("ExplorerController", null, typeof(ExplorerController));

		// The UI: under the UI camera, where the boot left it.
		UIController ui = UIController.sInstance;
		// The UI root is the UIController's parent, and its camera becomes the UI camera that the
		// line button's placement uses.
		Transform uiRoot = ui.transform.parent;
		ui.m_UICamera = uiRoot.camera;
		ui.m_ExperienceGauge = B.Sprite("ExperienceGauge", uiRoot);
		// The same expStar object also becomes the line manager's m_ExpObj further down.
		ui.m_ColorfulStarParticle = expStar;
		ui.m_ClackerParticle = B.Node("ClackerParticle", uiRoot, typeof(ParticleSystem));
		ui.m_ClackerParticle.SetActive(false);
		BackGroundAnimation bg = B.Node("BackGround", uiRoot, typeof(BackGroundAnimation)).GetComponent<BackGroundAnimation>();
		bg.m_Bg = B.Sprite("Bg", bg.transform);
		bg.m_Bg.SetActive(false);
		// Presses on the line button go to the UIController object.
		ButtonManager lineButton = B.Button("OrderLineButton", uiRoot, ui.gameObject, null);
		lineButton.gameObject.AddComponent<exSprite>();
		B.Sprite("Icon", lineButton.transform);
		// Anchors the button to the bottom right corner of the UI camera's screen, offset by -80
		// and 80.
		ScreenPlacement placement = lineButton.gameObject.AddComponent<ScreenPlacement>();
		placement.m_Camera = ui.m_UICamera;
		placement.m_HorizontalState = ScreenPlacement.HORIZONTAL_ALIGN.SCREEN_RIGHT;
		placement.m_VerticalState = ScreenPlacement.VERTICAL_ALIGN.SCREEN_BOTTOM;
		// At z 10, behind the dialogs (z 0), until the order dialog brings it in front of itself.
		placement.m_ScreenPosition = new Vector3(-80, 80, 510);

		// The order dialog is handed the line button's transform and the special item object built
		// above.
		ShopOrderDialog order = OrderDialog(uiRoot, lineButton.transform, specialItem);
		OrderLineDialog line = LineDialog(uiRoot);
		GameObject level = LevelDialog(uiRoot);
		GameObject useRuby = B.Dialog("DialogUseRuby", uiRoot, typeof(UseRubyDialog));
		useRuby.GetComponent<UseRubyDialog>().m_Text = B.Text("Text", useRuby.transform, null);
		useRuby.GetComponent<UseRubyDialog>().m_RubyCountText = B.Text("RubyCount", useRuby.transform, null);
		// Each ruby button targets its own dialog, and AddRubyDialog.ButtonReleased picks the
		// action by button name, so BuyButton and CloseButton must keep these names.
		B.Button("OKButton", useRuby.transform, useRuby, "OK");
		B.Button("CloseButton", useRuby.transform, useRuby, "CLOSE");
		GameObject addRuby = B.Dialog("DialogAddRuby", uiRoot, typeof(AddRubyDialog));
		addRuby.GetComponent<AddRubyDialog>().m_Text = B.Text("Text", addRuby.transform, null);
		B.Button("BuyButton", addRuby.transform, addRuby, "BUY");
		B.Button("CloseButton", addRuby.transform, addRuby, "CLOSE");
		// Registers all five dialogs in UIController.DialogList.
		UIController.DialogList.AddRange(new[] { order.gameObject, line.gameObject, level, useRuby, addRuby });

		// The shop on the field, its spare cats at the spawner and the places in line.
		GameObject shop = B.Node("OrderShop", null, typeof(ShopOrderManager), typeof(OrderShopPositionManager), typeof(ShopLevelController));
		shop.transform.position = new Vector3(0, 5, 0);
		// Hands the ShopLevelParam table, registered at the top of Build, to the field named
		// param.
		B.Set(shop.GetComponent<ShopLevelController>(), "param", Resources.Load("Data/ShopLevelParam"));
		OrderShopPositionManager position = shop.GetComponent<OrderShopPositionManager>();
		position.m_OpenShop = B.Sprite("OpenShop", shop.transform);
		position.m_ClosedShop = B.Sprite("ClosedShop", shop.transform);
		position.m_ShopCats = new[] { B.Node("ShopCat", shop.transform, typeof(exSprite), typeof(exSpriteAnimation)).GetComponent<exSpriteAnimation>() };
		// The CATHOUSE button's presses go to the shop object and its three components.
		B.Button("CATHOUSE", shop.transform, shop, null);
		ShopLineManager lineManager = B.Node("ShopLine", null, typeof(ShopLineManager)).GetComponent<ShopLineManager>();
		ShopOrderManager orderManager = shop.GetComponent<ShopOrderManager>();
		// The order manager and the line manager point at each other, and the line manager's three
		// lists start empty.
		orderManager.m_ShopOrderDialog = order;
		orderManager.m_ShopLineManager = lineManager;
		lineManager.m_ShopOrderManager = orderManager;
		lineManager.m_CatList = new List<OrderShopCatManager>();
		lineManager.m_WaitCatList = new List<GameObject>();
		lineManager.m_VisitCatList = new List<GameObject>();
		lineManager.m_LineStartBox = B.Node("LineStart", lineManager.transform).transform;
		lineManager.m_LineStartBox.localPosition = new Vector3(3, -2, 0);
		lineManager.m_SpownerBox = B.Node("Spowner", lineManager.transform).transform;
		lineManager.m_SpownerBox.localPosition = new Vector3(6, -8, 0);
		lineManager.m_ExpObj = expStar;
		for (int i = 0; i < LINE; i++)
		{
			// x steps 1.2 to the right for six places and then starts again at 1, while y falls
			// 1.2 at each place: i = 0 gives (1, 3), i = 5 gives (7, -3) and i = 6 gives (1,
			// -4.2); each pre-place sits 0.5 to the right and 0.5 lower.
			lineManager.m_VisitorPosition.Add(new Vector3(1 + 1.2f * (i % 6), 3 - 1.2f * i, 0));
			lineManager.m_VisitorPrePosition.Add(new Vector3(1.5f + 1.2f * (i % 6), 2.5f - 1.2f * i, 0));
			OrderShopCatManager cat = B.Node("Cat_" + i, lineManager.transform, typeof(exSprite), typeof(exSpriteAnimation), typeof(OrderShopCatManager)).GetComponent<OrderShopCatManager>();
			// Every cat starts at the spawner's local position (6, -8).
			cat.transform.localPosition = lineManager.m_SpownerBox.localPosition;
			// Voices cycle through 0 to 4, so cat 7 gets voice 2.
			cat.m_VoiceId = i % 5;
			cat.m_OrderId = 0;
			cat.m_OptionList = Parts(cat.transform, "Options", typeof(CatOptionManager));
			for (int p = 0; p < PARTS.Length; p++)
			{
				// GetChild(p) relies on Parts having added the parts in PARTS order and nothing
				// else under Options.
				CatOptionManager part = cat.m_OptionList.GetChild(p).GetComponent<CatOptionManager>();
				part.m_OptionType = TYPES[p];
				part.m_PartSexType = SEXES[p];
				part.m_PartRate = RATES[p];
			}
		}
	}

	/// <summary>A sprite of the order shop's atlas; with an item icon.</summary>
	static GameObject Icon(string name, Transform parent)
	{
		GameObject go = B.Node(name, parent, typeof(exSprite), typeof(ItemIconSprite));
		// Uses the atlas as it is at the time of the call; Build sets it before its first call.
		go.GetComponent<exSprite>().atlas = atlas;
		return go;
	}

	/// <summary>The parts a cat can wear, each with the given component, under a node named name.</summary>
	static Transform Parts(Transform cat, string name, System.Type part)
	{
		Transform options = B.Node(name, cat).transform;
		foreach (string p in PARTS)
			B.Node(p, options, typeof(exSprite), part);
		return options;
	}

	/// <summary>
	/// Builds the order dialog and fills its fields; index i of the four-entry arrays pairs the
	/// memo's order slot i with shelf slot i, and the two special item arrays are filled the same
	/// way.
	/// </summary>
	static ShopOrderDialog OrderDialog(Transform uiRoot, Transform lineButton, GameObject specialItem)
	{
		GameObject go = B.Dialog("DialogShopOrder", uiRoot, typeof(ShopOrderDialog));
		ShopOrderDialog d = go.GetComponent<ShopOrderDialog>();
		Transform t = go.transform;
		d.m_VisitorCat = B.Node("Cat", t, typeof(exSprite)).transform;
		B.Clips(d.m_VisitorCat.gameObject, "Cat_usualAnimation", 2f, "Cat_tapAnimation", 1f);
		Parts(d.m_VisitorCat, "Options", typeof(CatOptionManager));
		// The eye sprite sits under a Head node under the visitor cat.
		d.m_CatEye = Icon("Eye", B.Node("Head", d.m_VisitorCat).transform).GetComponent<exSprite>();
		d.m_CatBodySprite = new[] { d.m_VisitorCat.GetComponent<exSprite>() };
		d.m_ClerkCat = B.Sprite("ClerkCat", t).transform;
		B.Clips(d.m_ClerkCat.gameObject, "ClerkCat_usualAnimation", 2f, "ClerkCat_tapAnimation", 1f);
		d.m_OrderMemoBorder = B.Node("Memo", t, typeof(exSpriteBorder)).GetComponent<exSpriteBorder>();
		Transform memo = d.m_OrderMemoBorder.transform;
		d.m_MemoTitle = B.Text("MemoTitle", memo, null);
		d.m_UnderLine = B.Sprite("UnderLine", memo).transform;
		d.m_MoneyCount = B.Text("Money", memo, null);
		d.m_ExpCount = B.Text("Exp", memo, null);
		d.m_OrderSpriteBase = new Transform[4];
		d.m_OrderCountFont = new TextMeshHelper[4];
		d.m_OrderAddCounter = new Transform[4];
		d.m_ItemCheckMark = new GameObject[4];
		d.m_ShopItemSprite = new exSprite[4];
		d.m_SoldOutItemSprite = new exSprite[4];
		d.m_ShopItemCount = new OrderUserItem[4];
		Transform shelf = B.Node("Shelf", t).transform;
		for (int i = 0; i < 4; i++)
		{
			d.m_OrderSpriteBase[i] = Icon("Order_" + i, memo).transform;
			d.m_OrderCountFont[i] = B.Text("Count", d.m_OrderSpriteBase[i], null);
			d.m_OrderAddCounter[i] = B.Node("AddCounter", d.m_OrderSpriteBase[i]).transform;
			B.Text("Count", d.m_OrderAddCounter[i], null);
			d.m_ItemCheckMark[i] = B.Sprite("Check", d.m_OrderSpriteBase[i]);
			Transform slot = B.Node("Slot_" + i, shelf).transform;
			GameObject item = Icon("Item", slot);
			item.AddComponent<BoxCollider>();
			// A shelf item's button targets the item itself, so the press reaches the
			// OrderUserItem added next rather than the dialog.
			item.AddComponent<ButtonManager>().Target = item;
			d.m_ShopItemSprite[i] = item.GetComponent<exSprite>();
			d.m_ShopItemCount[i] = item.AddComponent<OrderUserItem>();
			d.m_ShopItemCount[i].m_CountText = B.Text("Have", slot, null);
			d.m_SoldOutItemSprite[i] = Icon("SoldOut", slot).GetComponent<exSprite>();
		}
		d.m_SpecialItemIcon = new GameObject[2];
		d.m_GetSpecialItemCounts = new GameObject[2];
		d.m_SpecialItemInfo = B.Node("SpecialItemInfo", t);
		B.Text("Count", B.Node("Hurt", d.m_SpecialItemInfo.transform).transform, null);
		B.Text("Title", d.m_SpecialItemInfo.transform, null);
		for (int i = 0; i < 2; i++)
		{
			d.m_SpecialItemIcon[i] = B.Sprite("SpecialItem_" + i, memo);
			Icon("Item", d.m_SpecialItemIcon[i].transform);
			B.Node("Item_Coin", d.m_SpecialItemIcon[i].transform);
			d.m_GetSpecialItemCounts[i] = B.Node("GetCount_" + i, d.m_SpecialItemIcon[i].transform);
			B.Text("Count", d.m_GetSpecialItemCounts[i].transform, null);
			Transform info = B.Node("Item_" + i, d.m_SpecialItemInfo.transform).transform;
			Icon("ItemIcon", info);
			B.Text("ItemCount", info, null);
		}
		// The special item info starts hidden.
		d.m_SpecialItemInfo.SetActive(false);
		d.m_ClearMoneyAnimationFont = B.Text("ClearMoney", t, null);
		d.m_ClearMoneyCampaignAnimationFont = B.Text("ClearMoneyCampaign", t, null);
		d.m_KagoCollider = B.Node("KagoCollider", t).transform;
		d.m_KagoAnimation = B.Clips(d.m_KagoCollider.gameObject, "Kago_tapAnimation", 0.5f);
		GameObject casher = B.Node("Casher", t);
		B.Clips(casher, "Casher_tapAnimation", 0.5f);
		// The cat, the clerk, the basket and the casher answer taps through the dialog's ButtonReleased.
		foreach (Transform tap in new[] { d.m_VisitorCat, d.m_ClerkCat, d.m_KagoCollider, casher.transform })
		{
			tap.gameObject.AddComponent<BoxCollider>();
			tap.gameObject.AddComponent<ButtonManager>().Target = go;
		}
		d.m_BagPrefab = B.Node("Bags", t).transform;
		d.m_BonusMoney = B.Node("BonusMoney", t);
		d.m_BonusExperience = B.Node("BonusExperience", t);
		d.m_UseItemObjList = new List<GameObject>();
		d.m_GetSpecialItemObj = specialItem;
		d.m_OrderListButton = lineButton;
		B.Node("MoneyCounter", t, typeof(OrderAddMoney));
		// CloseButton and HurtButton send their presses to the dialog.
		B.Button("CloseButton", t, go, "CLOSE");
		B.Button("HurtButton", t, go, "SHOPLEVEL");
		return d;
	}

	/// <summary>
	/// Builds the order line dialog with one slip per line place under ScrollObj.
	/// </summary>
	static OrderLineDialog LineDialog(Transform uiRoot)
	{
		GameObject go = B.Dialog("DialogOrderLine", uiRoot, typeof(OrderLineDialog));
		OrderLineDialog d = go.GetComponent<OrderLineDialog>();
		d.m_TitleText = B.Text("Title", go.transform, null);
		d.m_ScrollObj = B.Node("ScrollObj", B.Node("StartPoint", go.transform).transform);
		B.Button("CloseButton", go.transform, go, "CLOSE");
		// One border object is shared by every slip as its normal memo border.
		exGUIBorder border = ScriptableObject.CreateInstance<exGUIBorder>();
		for (int i = 0; i < LINE; i++)
		{
			GameObject slip = B.Node("Slip_" + i, d.m_ScrollObj.transform, typeof(exSpriteBorder), typeof(BoxCollider), typeof(ButtonManager), typeof(OrderLineMenu));
			Transform s = slip.transform;
			slip.GetComponent<exSpriteBorder>().atlas = atlas;
			// The slip and its ByeBye, OK and SKIP buttons all target the slip, so its
			// OrderLineMenu receives the presses.
			slip.GetComponent<ButtonManager>().Target = slip;
			OrderLineMenu menu = slip.GetComponent<OrderLineMenu>();
			menu.m_NormalMemoBorder = border;
			B.Button("ButtonByeBye", s, slip, "BYEBYE");
			B.Button("ButtonOK", s, slip, "OK");
			GameObject cat = B.Node("Cat", B.Node("CatParent", s).transform, typeof(exSprite), typeof(exSpriteAnimation));
			menu.m_CatAnimation = cat.GetComponent<exSpriteAnimation>();
			menu.m_CatOptionList = Parts(cat.transform, "Option", typeof(CatOptionAnimationManager));
			B.Node("Lines", s);
			B.Text("Text", B.Node("Exp", s).transform, null);
			// Four order items per slip, as in the order dialog's memo.
			for (int k = 0; k < 4; k++)
			{
				Transform item = Icon("Item_" + k, s).transform;
				B.Text("Count", item, null);
				B.Sprite("Check", item);
			}
			B.Text("Text", B.Node("Money", s).transform, null);
			Transform specials = B.Node("SpecialItems", s).transform;
			// Two special item slots, each with an icon and a coin node.
			for (int k = 0; k < 2; k++)
			{
				Transform special = B.Sprite("Item_" + k, specials).transform;
				Icon("Item", special);
				B.Node("Item_Coin", special);
			}
			Transform timer = B.Node("Timer", s).transform;
			menu.m_TimerTextMesh = B.Text("Time", timer, null);
			menu.m_TimerMeter = B.Node("Meter", timer, typeof(exSpriteBorder)).GetComponent<exSpriteBorder>();
			menu.m_ShortageButton = B.Button("ShortageButton", timer, slip, "SKIP").gameObject;
			B.Text("Title", s, null);
			B.Text("MemoTitle", s, "NORMAL_MEMO_TITLE");
		}
		return d;
	}

	/// <summary>
	/// Builds the shop level dialog and returns its object, which Build only needs for DialogList.
	/// </summary>
	static GameObject LevelDialog(Transform uiRoot)
	{
		GameObject go = B.Dialog("DialogShopLevel", uiRoot, typeof(ShopLevelDialog));
		ShopLevelDialog d = go.GetComponent<ShopLevelDialog>();
		d.m_CountObjects = B.Node("CountObjects", go.transform);
		d.m_Ato = B.Text("Ato", d.m_CountObjects.transform, null);
		d.m_CountText = B.Text("Count", d.m_CountObjects.transform, null);
		d.m_De = B.Text("De", d.m_CountObjects.transform, null);
		d.m_MaxText = B.Text("Max", go.transform, null);
		d.m_NextOpenObjects = B.Node("NextOpen", go.transform);
		d.m_AddVisitorText = B.Text("AddVisitor", d.m_NextOpenObjects.transform, null);
		d.m_ExtendFiendText = B.Text("ExtendField", d.m_NextOpenObjects.transform, null);
		d.m_ExtendShop = B.Node("ExtendShop", go.transform, typeof(ExtendShopIconManager)).GetComponent<ExtendShopIconManager>();
		d.m_ExtendShop.m_Icon = Icon("Icon", d.m_ExtendShop.transform).GetComponent<exSprite>();
		d.m_RankObject = B.Node("Rank", go.transform, typeof(RankObjectManager)).GetComponent<RankObjectManager>();
		d.m_RankObject.m_TitleText = B.Text("Title", d.m_RankObject.transform, null);
		B.Button("CloseButton", go.transform, go, "CLOSE");
		return go;
	}
}
