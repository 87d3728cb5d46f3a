// The dialogs and panels of the scene "game" as the inspector holds them: caution, OK, cat-food reward, new flower,
// password, news, the merchant panel, the storage shutter with a stock box and its meter, the cat-food can, the item
// atlases (each item's "Item####" sprite) and the UI atlases they read.
using System;
using System.Linq;
using UnityEngine;
using static BootScene;

/// <summary>
/// Builds the game scene's item and UI atlases, the storage shutter with its stock box and meter,
/// the cat-food can, six dialogs and the merchant panel. It wires them into the GameController and
/// UIController.sInstance found at build time. Item ids come from the ItemListParam resource and
/// are split between two atlases by value. Every dialog is made by BootScene.Dialog, so it starts
/// inactive with open and close clips, and each of its buttons targets the dialog object itself.
/// The six dialogs are appended to UIController.DialogList in one call; the merchant panel is built
/// last, outside that list, and hidden.
/// </summary>
public static class Dialogs
{
	public static void Build()
	{
		// Each row's sprite is "Item" and its four-digit id; ids from 500 lie in the second atlas.
		int[] ids = ((ItemListParam)Resources.Load("Data/ItemListParam")).Param.Where(row => row != null).Select(row => row.ObjectId).ToArray();
		// Ids below 500 go to ItemAtlas1 and the rest to ItemAtlas2; the format "0000" pads to
		// four digits, so id 7 gives "Item0007" and id 401 gives "Item0401".
		exAtlas items1 = Atlas("ItemAtlas1", ids.Where(id => id < 500).Select(id => "Item" + id.ToString("0000")).ToArray());
		exAtlas items2 = Atlas("ItemAtlas2", ids.Where(id => id >= 500).Select(id => "Item" + id.ToString("0000")).ToArray());
		// The UI atlas holds only these five named sprites, in this order.
		exAtlas uiAtlas = Atlas("UIAtlas", "COMMON_SHOP", "COMMON_TIME", "COMMON_FIELD", "SHORTAGE_MONEY", "FULL_FACILITY");
		// FindObjectOfType needs a GameController to exist already; GameScene.Build creates one
		// before it calls this builder.
		GameController game = UnityEngine.Object.FindObjectOfType<GameController>();
		game.itemAtlasList = new[] { items1, items2 };
		// There is one simple-color material, with no shader, named after the first item atlas.
		game.itemSimpleColorMaterialList = new[] { new Material((Shader)null) { name = "ItemAtlas1_SimpleColor" } };

		UIController ui = UIController.sInstance;
		// Panels and dialogs go under the UIController's parent, so they are siblings of the
		// controller rather than its children.
		Transform uiRoot = ui.transform.parent;
		ui.m_FacilityPopUp = Node("FacilityPopUp", uiRoot);
		ui.m_FacilityPopUp.SetActive(false);
		Node("ProcessingFacilityUI", uiRoot, typeof(ProcessingFacilityUI2));

		GameObject shutter = Node("ShutterParent", uiRoot, typeof(ShutterParentManager));
		ShutterBoxManager box = Node("ShutterBox", shutter.transform, typeof(ShutterBoxManager)).GetComponent<ShutterBoxManager>();
		// There are nine slot sprites, Item0 to Item8, each with exSprite, MeshRenderer and
		// ItemIconSprite; the list keeps the exSprite of each, in index order.
		box.m_ItemSpriteList = Enumerable.Range(0, 9).Select(i => Item("Item" + i, box.transform).GetComponent<exSprite>()).ToArray();
		box.m_ItemCountText = Text("Count", box.transform, null);
		box.m_MoveItemSprite = Item("MoveItem", box.transform).GetComponent<exSprite>();
		box.m_MoveItemCount = Text("MoveCount", box.transform, null);
		box.m_SoldOutObj = Node("SoldOut", box.transform);
		box.m_SoldOutSprite = Item("SoldOutItem", box.m_SoldOutObj.transform).GetComponent<exSprite>();
		// Clips returns the Animation it added, which holds the single 0.3 second ItemCounter
		// clip.
		box.m_CounterBaseAnimation = Clips(Node("CounterBase", box.transform), "ItemCounter", 0.3f);
		StrageMeterAnimation meter = Node("StrageMeter", shutter.transform, typeof(StrageMeterAnimation)).GetComponent<StrageMeterAnimation>();
		meter.m_Sprite = Sprite("Meter", meter.transform).GetComponent<exSprite>();

		// The can is built at the scene root with its own button, whose Target is the can itself,
		// the same wiring Button gives dialogs.
		GameObject can = Node("CatFood", null, typeof(BoxCollider), typeof(ButtonManager), typeof(CatFood));
		can.GetComponent<ButtonManager>().Target = can;

		// The list order is Caution, Ok, Nekocan, NewFlower, Password, News; the caution dialog
		// gets the second item atlas, ids from 500, as its main atlas.
		UIController.DialogList.AddRange(new[] {
			Caution(uiRoot, shutter.GetComponent<ShutterParentManager>(), items2, uiAtlas), Ok(uiRoot), Nekocan(uiRoot, items1), NewFlower(uiRoot),
			Password(uiRoot), News(uiRoot)
		});
		// The merchant panel is not added to DialogList.
		Akindo(uiRoot);
	}

	/// <summary>
	/// Elements get only a name and a fixed 120 by 90 size, and the material has no shader and
	/// takes the atlas name. Field's Atlas differs: it takes a count of elements and sets
	/// coordinates.
	/// </summary>
	static exAtlas Atlas(string name, params string[] sprites)
	{
		exAtlas atlas = ScriptableObject.CreateInstance<exAtlas>();
		atlas.name = name;
		atlas.material = new Material((Shader)null) { name = name };
		atlas.elements = sprites.Select(s => new exAtlas.Element { name = s, width = 120, height = 90 }).ToArray();
		return atlas;
	}

	/// <summary>An item sprite with its renderer and icon.</summary>
	static GameObject Item(string name, Transform parent)
	{
		return Node(name, parent, typeof(exSprite), typeof(MeshRenderer), typeof(ItemIconSprite));
	}

	/// <summary>A count badge: the border and its text.</summary>
	static TextMeshHelper Counter(Transform parent)
	{
		// The text is a child of the border, so callers reach the border through the text's
		// transform.parent, as Caution and Nekocan do.
		return Text("CounterText", Node("CounterBorder", parent, typeof(exSpriteBorder)).transform, null);
	}

	static GameObject Caution(Transform uiRoot, ShutterParentManager shutter, exAtlas mainAtlas, exAtlas uiAtlas)
	{
		GameObject go = Dialog("DialogCaution", uiRoot, typeof(CautionDialog));
		CautionDialog caution = go.GetComponent<CautionDialog>();
		caution.m_Shutter = shutter;
		caution.m_InformationMain = Node("Information", go.transform).transform;
		// Five empty panel objects, one per category name, sit under Information.
		foreach (string panel in new[] { "ANIMAL", "TREE", "CROPS", "FLOWERS", "FOOD" })
			Node(panel, caution.m_InformationMain);
		caution.m_TargetItemSprite = Item("TargetItem", go.transform).GetComponent<ItemIconSprite>();
		caution.m_TargetItemCount = Counter(caution.m_TargetItemSprite.transform);
		caution.m_TargetItemCounterBorder = caution.m_TargetItemCount.transform.parent.GetComponent<exSpriteBorder>();
		caution.m_CautionText = Text("CautionText", go.transform, null);
		caution.m_HintText = Text("HintText", go.transform, null);
		caution.m_HintSprite = Item("HintSprite", go.transform).GetComponent<exSprite>();
		caution.m_HintIcon = Sprite("HintIcon", go.transform);
		caution.m_MainAtlas = mainAtlas;
		caution.m_MainAtlas3 = Atlas("MainAtlas3", "poleBox");
		caution.m_UIAtlas = uiAtlas;
		caution.m_FacilityMaterialItems = Node("FacilityMaterialItems", go.transform).transform;
		// Four material slots, Material0 to Material3, each get their own count badge, and the
		// whole group starts hidden.
		for (int i = 0; i < 4; i++)
			Counter(Item("Material" + i, caution.m_FacilityMaterialItems).transform);
		caution.m_FacilityMaterialItems.gameObject.SetActive(false);
		// The ruby button's label uses the RUBYSHOP key, and its count text is a second text under
		// the same button.
		caution.m_UseRubyButton = Button("RubyButton", go.transform, go, "RUBYSHOP").gameObject;
		caution.m_RubyCountFont = Text("RubyCount", caution.m_UseRubyButton.transform, null);
		// Built with a null key, so its label carries no key; the separate RubyText child sits
		// beside that label.
		caution.m_AddRubyButton = Button("AddRuby", go.transform, go, null).gameObject;
		Text("RubyText", caution.m_AddRubyButton.transform, null);
		Button("CloseButton", go.transform, go, "CLOSE");
		return go;
	}

	static GameObject Ok(Transform uiRoot)
	{
		GameObject go = Dialog("DialogOk", uiRoot, typeof(OkDialog));
		go.GetComponent<OkDialog>().Text = Text("Text", go.transform, null);
		Button("CloseButton", go.transform, go, "OK");
		return go;
	}

	/// <summary>The reward dialog: its open clip sends the drum roll, the stars, the clackers and the end of the effects.</summary>
	static GameObject Nekocan(Transform uiRoot, exAtlas items)
	{
		GameObject go = Dialog("DialogNekocanItem", uiRoot, typeof(NekocanItemDialog));
		// Dialog added an Animation with the usual OpenDialog and CloseDialog clips; it is
		// destroyed at once so the replacement below can hold a different close clip and an open
		// clip with events.
		UnityEngine.Object.DestroyImmediate(go.animation);
		AnimationClip open = new AnimationClip("OpenDialog", 2.5f);
		// Events fire at 0.3 s (PlayDrumroll), at 1.5 s (ShowStarParticle and ShowClackerParticle
		// together) and at 2.5 s (FinishEffects), which is the end of the 2.5 second clip.
		foreach (var clipEvent in new[] { Tuple.Create("PlayDrumroll", 0.3f), Tuple.Create("ShowStarParticle", 1.5f), Tuple.Create("ShowClackerParticle", 1.5f), Tuple.Create("FinishEffects", 2.5f) })
			open.AddEvent(new AnimationEvent { functionName = clipEvent.Item1, time = clipEvent.Item2 });
		// Clips adds the 0.3 second close clip, and the event clip then joins the same Animation
		// under the name OpenDialog.
		Clips(go, "CloseNekocanItemDialog", 0.3f).AddClip(open, "OpenDialog");
		NekocanItemDialog dialog = go.GetComponent<NekocanItemDialog>();
		GameObject can = Node("NekocanBase", go.transform);
		// The can base has its own Animation with a 2 second NekocanAnimation clip.
		Clips(can, "NekocanAnimation", 2f);
		GameObject item = Node("Item", can.transform);
		dialog.m_ItemSprite = Item("ItemSprite", item.transform).GetComponent<ItemIconSprite>();
		// The coin sprite comes from the atlas passed in, the first item atlas, by looking up
		// "Item0401", the name Build gives id 401.
		Item("Coin", item.transform).GetComponent<exSprite>().SetSprite(items, items.GetIndexByName("Item0401"), false);
		dialog.m_ItemCountFont = Counter(can.transform);
		dialog.m_ItemCountBg = dialog.m_ItemCountFont.transform.parent.GetComponent<exSpriteBorder>();
		// The close button is kept through its collider, cast to BoxCollider, which Button always
		// adds.
		dialog.m_CloseButton = Button("CloseButton", go.transform, go, "CLOSE").collider as BoxCollider;
		using (Resources.BuildingAssets())
			dialog.m_StarParticleBase = Node("StarParticle", null, typeof(ParticleSystem));
		return go;
	}

	static GameObject NewFlower(Transform uiRoot)
	{
		GameObject go = Dialog("DialogNewFlower", uiRoot, typeof(NewFlowerDialog));
		NewFlowerDialog dialog = go.GetComponent<NewFlowerDialog>();
		dialog.m_NameText = Text("Name", go.transform, null);
		dialog.m_FlowerSprite = Item("Flower", go.transform).GetComponent<exSprite>();
		Button("CloseButton", go.transform, go, "CLOSE");
		return go;
	}

	static GameObject Password(Transform uiRoot)
	{
		GameObject go = Dialog("DialogPassword", uiRoot, typeof(PasswordDialog));
		ButtonManager input = Button("InputPassword", go.transform, go, null);
		// The password field is a TextMesh with a Keyboard, placed as a child of the input button,
		// whose label has no key.
		go.GetComponent<PasswordDialog>().m_Password = Node("Password", input.transform, typeof(TextMesh), typeof(Keyboard)).GetComponent<Keyboard>();
		Button("OKButton", go.transform, go, "OK");
		Button("CloseButton", go.transform, go, "CLOSE");
		return go;
	}

	static GameObject News(Transform uiRoot)
	{
		GameObject go = Dialog("DialogNews", uiRoot, typeof(NewsDialog));
		// The landscape web view keeps margins of 0.05 left and right, 0.15 at the top and 0.2 at
		// the bottom.
		go.GetComponent<NewsDialog>().m_WebViewViewportLandscape = new MarginSet { left = 0.05f, top = 0.15f, right = 0.05f, bottom = 0.2f };
		Button("CloseButton", go.transform, go, "CLOSE");
		using (Resources.BuildingAssets())
			Resources.Register("Prefabs/DialogNewsStarParticles", Node("DialogNewsStarParticles", null, typeof(ParticleSystem)));
		return go;
	}

	/// <summary>The merchant panel, hidden until the shop shows it.</summary>
	static void Akindo(Transform uiRoot)
	{
		GameObject go = Node("AkindoPanel", uiRoot, typeof(ShopAkindo));
		ShopAkindo akindo = go.GetComponent<ShopAkindo>();
		akindo.m_AkindoText = Text("AkindoText", go.transform, null);
		akindo.m_NameText = Text("Name", go.transform, null);
		akindo.m_IconTexture = Item("Icon", go.transform).GetComponent<exSprite>();
		akindo.m_PriceIcon = Item("PriceIcon", go.transform).GetComponent<exSprite>();
		akindo.m_PriceText = Text("Price", go.transform, null);
		akindo.m_BuyButton = Button("BuyButton", go.transform, go, null).gameObject;
		// Button makes exactly one TextMeshHelper under the button, its Label, so
		// GetComponentInChildren returns that label; the same holds for the other button.
		akindo.m_BuyButtonText = akindo.m_BuyButton.GetComponentInChildren<TextMeshHelper>();
		akindo.m_NotBuyButton = Button("NotBuyButton", go.transform, go, null).gameObject;
		akindo.m_NotBuyButtonText = akindo.m_NotBuyButton.GetComponentInChildren<TextMeshHelper>();
		akindo.m_OptionInvolvedWithCat = Node("OptionCat", go.transform);
		akindo.m_OptionInvolvedWithCatText = Text("Text", akindo.m_OptionInvolvedWithCat.transform, null);
		akindo.m_OptionSoundDecoParts = Node("OptionSound", go.transform);
		akindo.m_OptionTileDecoParts = Node("OptionTile", go.transform);
		// m_ItemOptions is filled through Set with three sprites, ItemOptionCat, ItemOptionSound
		// and ItemOptionTile, in that order.
		Set(akindo, "m_ItemOptions", new[] { "Cat", "Sound", "Tile" }.Select(n => Sprite("ItemOption" + n, go.transform).GetComponent<exSprite>()).ToArray());
		akindo.m_ExtendShopIcon = Node("ExtendShopIcon", go.transform, typeof(ExtendShopIconManager)).GetComponent<ExtendShopIconManager>();
		// The icon's exSprite is added to the manager's own object, not to a child.
		akindo.m_ExtendShopIcon.m_Icon = akindo.m_ExtendShopIcon.gameObject.AddComponent<exSprite>();
		// The shop atlas holds five names, ExtendShop0 to ExtendShop4.
		akindo.m_ExtendShopIcon.m_Icon.atlas = Atlas("ShopAtlas", Enumerable.Range(0, 5).Select(i => "ExtendShop" + i).ToArray());
		akindo.m_CopyRightText = Text("CopyRight", go.transform, null);
		// The panel is hidden only after every child is wired.
		go.SetActive(false);
	}
}
