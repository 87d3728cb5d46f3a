/*
 * Displays a caution popup that tells the player what they lack or what blocks an action, and
 * offers a hint, a ruby purchase or a way to add rubies. A caller first passes SetDialogType a
 * CautionType, an optional data dictionary and an optional callback. SetDialogType logs the
 * request, resets every panel element, then fills the target icon, caution text, hint text, hint
 * sprite and ruby price for that type. ButtonReleased later reads the stored m_CautionType,
 * m_TargetItem and m_RubyCount, so SetDialogType must run before the ruby button is pressed. The
 * open and close overrides move a shared shutter and hide the facility material icons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CautionDialog : DialogBase
{
	/// <summary>
	/// The data dictionary from the last SetDialogType call, stored as passed, including null.
	/// </summary>
	private Dictionary<string, int> m_DataList;

	/// <summary>
	/// Set by SetDialogType and run at most once, when the close button is released.
	/// </summary>
	private Action m_Callback;

	/// <summary>
	/// Closed on open and given its slide parameters back on close or ruby purchase, but only while
	/// the facility popup is inactive.
	/// </summary>
	public ShutterParentManager m_Shutter;

	/// <summary>
	/// Each child is deactivated at the start of every SetDialogType call, before the chosen case
	/// configures the panel.
	/// </summary>
	public Transform m_InformationMain;

	/// <summary>
	/// The item the ruby button acts on. Only the EMPTY_EXPLORER_SCOOP, SHORTAGE_ORDER_ITEM and
	/// SHORTAGE_TOOL cases assign it; every other type leaves the value from an earlier call.
	/// </summary>
	private ItemList m_TargetItem;

	public ItemIconSprite m_TargetItemSprite;

	public TextMeshHelper m_TargetItemCount;

	/// <summary>
	/// Its width grows with the number of digits in the shown count; see SetTargetItem.
	/// </summary>
	public exSpriteBorder m_TargetItemCounterBorder;

	public TextMeshHelper m_CautionText;

	public TextMeshHelper m_HintText;

	public exSprite m_HintSprite;

	public GameObject m_HintIcon;

	/// <summary>
	/// Set by SetDialogType, reset to NONE when the close button is released, and switched on by
	/// the ruby button to pick the purchase dialog.
	/// </summary>
	private CautionDialog.CautionType m_CautionType;

	/// <summary>
	/// Atlases searched by sprite name for the hint icon: the UI atlas for the COMMON_ icons and
	/// the type-named icons, and the other two for the item and rod box icons.
	/// </summary>
	public exAtlas m_MainAtlas;

	public exAtlas m_MainAtlas3;

	public exAtlas m_UIAtlas;

	/// <summary>
	/// Children are material icon slots whose names match keys in the SHORTAGE_FACILITY_ITEM data;
	/// the whole group is shown only for that type and hidden again on close and on a ruby
	/// purchase.
	/// </summary>
	public Transform m_FacilityMaterialItems;

	/// <summary>
	/// The use-ruby button shows m_RubyCount; the add-ruby button appears only for SHORTAGE_RUBY.
	/// </summary>
	public GameObject m_UseRubyButton;

	public GameObject m_AddRubyButton;

	public TextMeshHelper m_RubyCountFont;

	/// <summary>
	/// Ruby price passed to the purchase dialog. Each SetDialogType call resets it to 1, and only
	/// the types that offer a purchase overwrite it.
	/// </summary>
	private int m_RubyCount;

	private Vector3 m_IconDefaultPosition = new Vector3(0f, 5f, -1f);

	private Vector3 m_IconLeftPosition = new Vector3(-110f, 5f, -1f);

	private int m_AddSiloCount = 50;

	private int m_AddBarnCount = 50;

	/// <summary>
	/// Scale used for hint icons from the UI atlas and for the animal icon; the bait icon uses 1.5
	/// and the rod box icon uses 1.
	/// </summary>
	private Vector2 m_DefaultHintSpriteSize = new Vector2(2f, 2f);

	public override bool IsPanelStackEnable
	{
		get
		{
			return false;
		}
	}

	/// <summary>
	/// The check reads the facility popup's state at open time, and FinishClose reads it again at
	/// close time, so the shutter is closed and restored only when the popup is inactive at both
	/// moments.
	/// </summary>
	protected override void StartOpen()
	{
		if (!UIController.sInstance.m_FacilityPopUp.activeSelf)
		{
			this.m_Shutter.AutoClose(true);
		}
	}

	protected override void Open()
	{
	}

	protected override void FinishOpen()
	{
	}

	protected override void Opened()
	{
		base.CheckTouch();
	}

	protected override void StartClose()
	{
	}

	protected override void Close()
	{
	}

	/// <summary>
	/// Hides the material icons so a later type that does not use them starts without them,
	/// restores the shutter if it was closed, then deactivates this dialog.
	/// </summary>
	protected override void FinishClose()
	{
		this.m_FacilityMaterialItems.gameObject.SetActive(false);
		if (!UIController.sInstance.m_FacilityPopUp.activeSelf)
		{
			this.m_Shutter.SetSlideParam(true);
		}
		base.gameObject.SetActive(false);
	}

	public override bool IsMoneyEnable()
	{
		return false;
	}

	/// <summary>
	/// Dispatches on the GameObject name of the released button; names not listed here are ignored.
	/// </summary>
	public override void ButtonReleased(ButtonManager iButton)
	{
		switch (iButton.name)
		{
		case "CloseButton":
			// Each tutorial hook fires only while its tutorial is unfinished, and only for the
			// caution type that tutorial waits on.
			if (this.m_CautionType == CautionDialog.CautionType.EMPTY_BAIT && !TutorialController.IsTutorialEnd("FishingLostBait"))
			{
				Tutorial_FishingLostBait.OnCloseCaution();
			}
			if (this.m_CautionType == CautionDialog.CautionType.BROKEN_ROD && !TutorialController.IsTutorialEnd("FishingRepairRod"))
			{
				Tutorial_FishingRepairRod.OnCloseCaution();
			}
			// Resetting the type before the callback means a callback that calls SetDialogType
			// again sets a new type that is not overwritten afterwards.
			this.m_CautionType = CautionDialog.CautionType.NONE;
			if (this.m_Callback != null)
			{
				// The callback runs at most once and is cleared before it runs, so a later close does
				// not run it again and a callback that opens a new caution keeps its own.
				Action callback = this.m_Callback;
				this.m_Callback = null;
				callback();
			}
			TouchController.sInstance.ResetUITouchFlags();
			UIController.CloseDialog(base.name, null);
			break;
		case "RubyButton":
			// Both the page view and the log record (record kind 7) carry the path "/Caution/"
			// plus the type name, e.g. "/Caution/SHORTAGE_TOOL".
			Native.TrackPageView("/Caution/" + this.m_CautionType.ToString());
			WebRequest.sInstance.sendLogData("[" + LogController.GenerateLogDataJson(7, 0, 0, "/Caution/" + this.m_CautionType.ToString(), null) + "]");
			// Repeats the FinishClose cleanup, because the ruby path closes this dialog without
			// going through the close button. For a type not listed below, only this cleanup and
			// the logging run and the caution stays open.
			this.m_FacilityMaterialItems.gameObject.SetActive(false);
			if (!UIController.sInstance.m_FacilityPopUp.activeSelf)
			{
				this.m_Shutter.SetSlideParam(true);
			}
			switch (this.m_CautionType)
			{
			// Searches the order dialog's item sprites for the OrderUserItem holding the target
			// item and passes that object to the purchase dialog. If no sprite matches, no
			// purchase dialog opens and this caution stays open.
			case CautionDialog.CautionType.SHORTAGE_ORDER_ITEM:
			{
				exSprite[] shopItemSprite = UIController.GetDialog<ShopOrderDialog>().m_ShopItemSprite;
				for (int i = 0; i < shopItemSprite.Length; i++)
				{
					exSprite sprite = shopItemSprite[i];
					OrderUserItem orderItem = sprite.GetComponent<OrderUserItem>();
					if (orderItem != null && this.m_TargetItem == orderItem.m_Item)
					{
						UIController.OpenUseRubyDialog(this.m_RubyCount, orderItem.gameObject, "shortage", 0);
						UIController.CloseDialog(base.name, null);
						break;
					}
				}
				break;
			}
			// Only the two tool items open a purchase dialog; any other target item just closes
			// the caution.
			case CautionDialog.CautionType.SHORTAGE_TOOL:
				if (this.m_TargetItem == ItemList.AX)
				{
					UIController.OpenUseRubyDialog(this.m_RubyCount, null, "ShortageAx", 0);
				}
				else if (this.m_TargetItem == ItemList.PICKAX)
				{
					UIController.OpenUseRubyDialog(this.m_RubyCount, null, "ShortagePickAx", 0);
				}
				UIController.CloseDialog(base.name, null);
				break;
			// Each of the three scoop grades has its own purchase key; any other target closes the
			// caution without a purchase dialog.
			case CautionDialog.CautionType.EMPTY_EXPLORER_SCOOP:
				if (this.m_TargetItem == ItemList.EXPLORERSCOOP)
				{
					UIController.OpenUseRubyDialog(this.m_RubyCount, null, "ShortageScoop", 0);
				}
				else if (this.m_TargetItem == ItemList.EXPLORERSCOOPGOOD)
				{
					UIController.OpenUseRubyDialog(this.m_RubyCount, null, "ShortageScoopGood", 0);
				}
				else if (this.m_TargetItem == ItemList.EXPLORERSCOOPBEST)
				{
					UIController.OpenUseRubyDialog(this.m_RubyCount, null, "ShortageScoopBest", 0);
				}
				UIController.CloseDialog(base.name, null);
				break;
			// Passes the processing facility UI's object so the purchase dialog works on that
			// facility's current recipe, whose shortfall priced m_RubyCount.
			case CautionDialog.CautionType.SHORTAGE_FACILITY_ITEM:
				UIController.OpenUseRubyDialog(this.m_RubyCount, ProcessingFacilityUI2.sInstance.gameObject, "shortage", 0);
				UIController.CloseDialog(base.name, null);
				break;
			}
			break;
		// Opens the ruby shop dialog and closes this caution.
		case "AddRuby":
			UIController.OpenDialog("DialogAddRuby", null);
			UIController.CloseDialog(base.name, null);
			break;
		}
	}

	/// <summary>
	/// Configures the panel for one caution type from the data keys that type needs. A null
	/// dictionary logs an error and leaves the reset panel. A dictionary without a required key
	/// throws KeyNotFoundException inside the case, after the reset and the log have already run.
	/// </summary>
	public void SetDialogType(CautionDialog.CautionType type, Dictionary<string, int> data = null, Action callback = null)
	{
		string logText = string.Empty;
		// Builds "key:value" pairs for the log. With more than one entry every pair, the last
		// included, ends in "/": {ItemId:5, NeedCount:3} gives "ItemId:5/NeedCount:3/", while
		// {ItemId:5} gives "ItemId:5". A null or empty dictionary gives an empty string.
		if (data != null && data.Count > 0)
		{
			foreach (KeyValuePair<string, int> keyValuePair in data)
			{
				if (data.Count > 1)
				{
					logText += string.Format("{0}:{1}/", keyValuePair.Key, keyValuePair.Value);
				}
				else
				{
					logText += string.Format("{0}:{1}", keyValuePair.Key, keyValuePair.Value);
				}
			}
		}
		// Log record kind 5 carries the numeric caution type, so EMPTY_CROPS logs 0 and NONE logs
		// -1.
		WebRequest.sInstance.sendLogData("[" + LogController.GenerateLogDataJson(5, (int)type, 0, logText, null) + "]");
		this.m_CautionType = type;
		this.m_DataList = data;
		this.m_Callback = callback;
		ItemListParam itemList = GameController.sInstance.m_ItemList;
		int spriteIndex = 0;
		// Resets the panel to a base state that every case then changes: all info children and
		// both ruby buttons are hidden, the price is 1, the hint text, icon and sprite are
		// visible, and the hint text is at its default spacing and position. A type with no case,
		// such as NONE, shows only this base state.
		foreach (Transform transform in this.m_InformationMain)
		{
			transform.gameObject.SetActive(false);
		}
		this.m_UseRubyButton.SetActive(false);
		this.m_AddRubyButton.SetActive(false);
		this.m_RubyCount = 1;
		this.m_HintSprite.gameObject.SetActive(true);
		this.m_HintText.gameObject.SetActive(true);
		this.m_HintIcon.gameObject.SetActive(true);
		this.m_HintText.GetComponent<TextMesh>().lineSpacing = 0.8f;
		this.m_HintText.transform.localPosition = new Vector3(-280f, 0f, -0.1f);
		switch (type)
		{
		// A count of -1 hides the counter, so a single missing cat shows only the icon.
		case CautionDialog.CautionType.EMPTY_CATS_BUY:
			this.SetTargetItem(true, ItemList.NYANKO, -1);
			this.m_CautionText.SetTextByKeyString("CAUTION2", true, string.Empty);
			this.m_HintText.SetTextByKeyString("HINT5", true, string.Empty);
			spriteIndex = this.m_UIAtlas.GetIndexByName("COMMON_SHOP");
			this.m_HintSprite.scale = this.m_DefaultHintSpriteSize;
			this.m_HintSprite.SetSprite(this.m_UIAtlas, spriteIndex, false);
			break;
		case CautionDialog.CautionType.EMPTY_CATS_WAIT:
			this.SetTargetItem(true, ItemList.NYANKO, -1);
			this.m_CautionText.SetTextByKeyString("CAUTION2", true, string.Empty);
			this.m_HintText.SetTextByKeyString("HINT4", true, string.Empty);
			spriteIndex = this.m_UIAtlas.GetIndexByName("COMMON_TIME");
			this.m_HintSprite.scale = this.m_DefaultHintSpriteSize;
			this.m_HintSprite.SetSprite(this.m_UIAtlas, spriteIndex, false);
			break;
		// Requires the key "CatCount"; its value becomes both the counter on the cat icon and the
		// number in the caution text.
		case CautionDialog.CautionType.EMPTY_MULTI_CATS_BUY:
			if (data != null)
			{
				this.SetTargetItem(true, ItemList.NYANKO, data["CatCount"]);
				this.SetFormatText(this.m_CautionText, GameString.GetString("CAUTION8", false, true), new string[]
				{
					data["CatCount"].ToString()
				});
				this.m_HintText.SetTextByKeyString("HINT5", true, string.Empty);
				spriteIndex = this.m_UIAtlas.GetIndexByName("COMMON_SHOP");
				this.m_HintSprite.scale = this.m_DefaultHintSpriteSize;
				this.m_HintSprite.SetSprite(this.m_UIAtlas, spriteIndex, false);
			}
			else
			{
				Debug.LogError("[CautionType." + type.ToString() + "] Dialog Data is not found!!");
			}
			break;
		case CautionDialog.CautionType.EMPTY_MULTI_CATS_WAIT:
			if (data != null)
			{
				this.SetTargetItem(true, ItemList.NYANKO, data["CatCount"]);
				this.SetFormatText(this.m_CautionText, GameString.GetString("CAUTION8", false, true), new string[]
				{
					data["CatCount"].ToString()
				});
				this.m_HintText.SetTextByKeyString("HINT4", true, string.Empty);
				spriteIndex = this.m_UIAtlas.GetIndexByName("COMMON_TIME");
				this.m_HintSprite.scale = this.m_DefaultHintSpriteSize;
				this.m_HintSprite.SetSprite(this.m_UIAtlas, spriteIndex, false);
			}
			else
			{
				Debug.LogError("[CautionType." + type.ToString() + "] Dialog Data is not found!!");
			}
			break;
		// Requires "ItemId", an index into the item parameter table. The hint depends on the
		// field: if at least one of the crop is on the field, the player is told to wait (clock
		// icon); otherwise to buy (shop icon).
		case CautionDialog.CautionType.EMPTY_CROPS:
			if (data != null)
			{
				ItemList objectName = itemList.Param[data["ItemId"]].ObjectName;
				this.SetTargetItem(true, objectName, 0);
				this.SetFormatText(this.m_CautionText, GameString.GetString("CAUTION0", false, true), new string[]
				{
					objectName.ToString()
				});
				if (GameController.GetFieldItemCount(objectName) > 0)
				{
					this.SetFormatText(this.m_HintText, GameString.GetString("HINT12", false, true), new string[]
					{
						objectName.ToString()
					});
					spriteIndex = this.m_UIAtlas.GetIndexByName("COMMON_TIME");
					this.m_HintSprite.scale = this.m_DefaultHintSpriteSize;
					this.m_HintSprite.SetSprite(this.m_UIAtlas, spriteIndex, false);
				}
				else
				{
					this.m_HintText.SetTextByKeyString("HINT1", true, string.Empty);
					spriteIndex = this.m_UIAtlas.GetIndexByName("COMMON_SHOP");
					this.m_HintSprite.scale = this.m_DefaultHintSpriteSize;
					this.m_HintSprite.SetSprite(this.m_UIAtlas, spriteIndex, false);
				}
			}
			else
			{
				Debug.LogError("[CautionType." + type.ToString() + "] Dialog Data is not found!!");
			}
			break;
		// Requires "ItemId". The hint is text only, so the hint sprite is hidden.
		case CautionDialog.CautionType.EMPTY_FLOWER_SEED:
			if (data != null)
			{
				ItemList seed = itemList.Param[data["ItemId"]].ObjectName;
				this.SetTargetItem(true, seed, 0);
				this.SetFormatText(this.m_CautionText, GameString.GetString("CAUTION14", false, true), new string[]
				{
					seed.ToString()
				});
				this.SetFormatText(this.m_HintText, GameString.GetString("HINT_FLOWER", false, true), new string[]
				{
					seed.ToString()
				});
				this.m_HintSprite.gameObject.SetActive(false);
			}
			else
			{
				Debug.LogError("[CautionType." + type.ToString() + "] Dialog Data is not found!!");
			}
			break;
		// Requires "ItemId". It stores the scoop as m_TargetItem so the ruby button can pick the
		// matching grade, and it prices one scoop. The use-ruby button is shown whatever that
		// price is.
		case CautionDialog.CautionType.EMPTY_EXPLORER_SCOOP:
			if (data != null)
			{
				this.m_TargetItem = itemList.Param[data["ItemId"]].ObjectName;
				this.SetTargetItem(true, this.m_TargetItem, 0);
				this.SetFormatText(this.m_CautionText, GameString.GetString("CAUTION14", false, true), new string[]
				{
					this.m_TargetItem.ToString()
				});
				this.SetFormatText(this.m_HintText, GameString.GetString("HINT_EXPLORERTOOL", false, true), new string[]
				{
					this.m_TargetItem.ToString()
				});
				this.m_HintSprite.gameObject.SetActive(false);
				this.m_RubyCount = GameController.GetRubyPrice((ItemList)data["ItemId"]);
				this.m_RubyCountFont.SetText(this.m_RubyCount.ToString());
				this.m_UseRubyButton.SetActive(true);
			}
			else
			{
				Debug.LogError("[CautionType." + type.ToString() + "] Dialog Data is not found!!");
			}
			break;
		// Requires "ItemId" and "NeedCount". The hint text comes from GetShortageItemHintText, and
		// the switch below then adjusts the icons by the item's source.
		case CautionDialog.CautionType.SHORTAGE_ORDER_ITEM:
		{
			if (data != null)
			{
				this.m_TargetItem = itemList.Param[data["ItemId"]].ObjectName;
				this.m_TargetItemSprite.SetSprite(this.m_TargetItem, null);
				this.SetTargetItem(true, this.m_TargetItem, 0);
				this.SetFormatText(this.m_CautionText, GameString.GetString("CAUTION0", false, true), new string[]
				{
					this.m_TargetItem.ToString()
				});
				this.m_HintText.SetText(this.GetShortageItemHintText(this.m_TargetItem, false));
				// Fruit and animal products use a text-only hint. Fish replace the caution and
				// hint texts and show the bait instead of the fish.
				switch (this.m_TargetItem)
				{
				case ItemList.APPLE:
				case ItemList.BANANA:
				case ItemList.CACAO:
				case ItemList.COCONUT:
				case ItemList.EGG:
				case ItemList.HONEY:
				case ItemList.MILK:
				case ItemList.PORK:
					this.m_HintSprite.gameObject.SetActive(false);
					break;
				default:
					if (itemList.Param[(int)this.m_TargetItem].ShopType == ShopType.FISH)
					{
						// Calling again with -1 hides the counter that the earlier call with 0
						// showed; the target sprite is then set to the bait.
						this.SetTargetItem(true, this.m_TargetItem, -1);
						this.m_HintSprite.gameObject.SetActive(true);
						ItemList bait = OrderUserItem.GetBait(this.m_TargetItem);
						this.m_HintSprite.scale = new Vector2(1.5f, 1.5f);
						SpriteUtility.SetSpriteFromName(this.m_HintSprite, "Item0930", ItemMaterialType.Default);
						this.SetFormatText(this.m_CautionText, GameString.GetString("HINT_FISH", false, true), new string[]
						{
							this.m_TargetItem.ToString(),
							bait.ToString()
						});
						string lureHint = string.Format(GameString.GetString("HINT_LURE", false, true), GameString.GetString("FISHBAITFACTORY", false, true));
						this.m_HintText.SetText(lureHint);
						this.m_TargetItemSprite.SetSprite(bait, null);
					}
					else if (itemList.Param[(int)this.m_TargetItem].ShopType == ShopType.NONE)
					{
						spriteIndex = this.m_UIAtlas.GetIndexByName("COMMON_FIELD");
						this.m_HintSprite.gameObject.SetActive(false);
					}
					else if (itemList.Param[(int)this.m_TargetItem].ShopType == ShopType.FLOWER)
					{
						spriteIndex = this.m_UIAtlas.GetIndexByName("COMMON_FIELD");
						this.m_HintSprite.gameObject.SetActive(false);
					}
					else if (itemList.Param[(int)this.m_TargetItem].FacilityId > -1)
					{
						int facilityId = itemList.Param[(int)this.m_TargetItem].FacilityId;
						GetFacilityInfoInFacilityId getFacilityInfoInFacilityId = new GetFacilityInfoInFacilityId(facilityId);
						this.m_HintSprite.gameObject.SetActive(false);
					}
					break;
				}
				// The price covers only the missing quantity: NeedCount 5 with 2 owned and a unit
				// price of 3 gives 3 × 3 = 9 rubies. If the player already owns enough, the price
				// is 0 or negative and the button stays hidden.
				int shortageCount = data["NeedCount"] - PlayerController.GetItemCount(this.m_TargetItem);
				this.m_RubyCount = shortageCount * GameController.GetRubyPrice((ItemList)data["ItemId"]);
				this.m_RubyCountFont.SetText(this.m_RubyCount.ToString());
				this.m_UseRubyButton.SetActive(this.m_RubyCount > 0);
			}
			else
			{
				Debug.LogError("[CautionType." + type.ToString() + "] Dialog Data is not found!!");
			}
			break;
		}
		// Requires "HouseId" and "AnimalId". The house is the target icon without a counter, and
		// the animal's item sprite becomes the hint icon.
		case CautionDialog.CautionType.EMPTY_ANIMAL_HOUSE:
			if (data != null)
			{
				ItemList house = itemList.Param[data["HouseId"]].ObjectName;
				ItemList animal = itemList.Param[data["AnimalId"]].ObjectName;
				this.SetTargetItem(true, house, -1);
				this.SetFormatText(this.m_CautionText, GameString.GetString("CAUTION1", false, true), new string[]
				{
					house.ToString()
				});
				this.SetFormatText(this.m_HintText, GameString.GetString("HINT10", false, true), new string[]
				{
					animal.ToString(),
					house.ToString()
				});
				this.m_HintSprite.scale = this.m_DefaultHintSpriteSize;
				SpriteUtility.SetItemSprite(this.m_HintSprite, animal, ItemMaterialType.Default);
			}
			else
			{
				Debug.LogError("[CautionType." + type.ToString() + "] Dialog Data is not found!!");
			}
			break;
		// Requires "LostMoney", the missing amount, shown on the coin counter and in the text. The
		// hint sprite is looked up by the type's own name, so renaming this enum member changes
		// the atlas lookup.
		case CautionDialog.CautionType.SHORTAGE_MONEY:
			if (data != null)
			{
				ItemList coin = itemList.Param[(int)ItemList.COIN].ObjectName;
				this.SetTargetItem(true, coin, data["LostMoney"]);
				this.SetFormatText(this.m_CautionText, GameString.GetString("CAUTION5", false, true), new string[]
				{
					data["LostMoney"].ToString()
				});
				this.m_HintText.SetTextByKeyString("HINT3", true, string.Empty);
				spriteIndex = this.m_UIAtlas.GetIndexByName(type.ToString());
				this.m_HintSprite.scale = this.m_DefaultHintSpriteSize;
				this.m_HintSprite.SetSprite(this.m_UIAtlas, spriteIndex, false);
			}
			else
			{
				Debug.LogError("[CautionType." + type.ToString() + "] Dialog Data is not found!!");
			}
			break;
		// Requires "LostRuby". The hint area is hidden entirely and the add-ruby button with its
		// shop label takes its place; HINT9 is written into the hidden hint text.
		case CautionDialog.CautionType.SHORTAGE_RUBY:
			if (data != null)
			{
				this.m_HintSprite.gameObject.SetActive(false);
				this.m_HintText.gameObject.SetActive(false);
				this.m_HintIcon.gameObject.SetActive(false);
				this.m_AddRubyButton.SetActive(true);
				this.m_AddRubyButton.transform.FindChild("RubyText").GetComponent<TextMeshHelper>().SetTextByKeyString("RUBYSHOP", true, string.Empty);
				ItemList ruby = itemList.Param[(int)ItemList.RUBY].ObjectName;
				this.SetTargetItem(true, ruby, data["LostRuby"]);
				this.SetFormatText(this.m_CautionText, GameString.GetString("CAUTION6", false, true), new string[]
				{
					data["LostRuby"].ToString()
				});
				this.m_HintText.SetTextByKeyString("HINT9", true, string.Empty);
				this.m_HintSprite.gameObject.SetActive(false);
			}
			else
			{
				Debug.LogError("[CautionType." + type.ToString() + "] Dialog Data is not found!!");
			}
			break;
		// The data holds two entries per material: a key naming an icon slot child, whose value is
		// the item index, and "ShortageCount" plus that name, whose value is the missing count.
		// Count / 2 is therefore the number of materials.
		case CautionDialog.CautionType.SHORTAGE_FACILITY_ITEM:
			if (data != null)
			{
				this.SetTargetItem(false, ItemList.NONE, 0);
				this.m_FacilityMaterialItems.gameObject.SetActive(true);
				Vector3[] slotPositions = new Vector3[]
				{
					new Vector3(-250f, 130f, -1f),
					new Vector3(-85f, 130f, -1f),
					new Vector3(85f, 130f, -1f),
					new Vector3(250f, 130f, -1f)
				};
				// The icons are centred for fewer than four materials: 1 gives x 0; 2 gives -85
				// and 85; 3 gives -120, 0 and 120; 4 keeps -250, -85, 85 and 250. Example: {A:id,
				// ShortageCountA:2, B:id, ShortageCountB:1} has Count 4, so 2 icons sit at -85 and
				// 85.
				int materialCount = data.Count / 2;
				if (materialCount == 1)
				{
					slotPositions[0] = new Vector3(0f, 130f, -1f);
				}
				else if (materialCount == 2)
				{
					slotPositions[0] = new Vector3(-85f, 130f, -1f);
					slotPositions[1] = new Vector3(85f, 130f, -1f);
				}
				else if (materialCount == 3)
				{
					slotPositions[0] = new Vector3(-120f, 130f, -1f);
					slotPositions[1] = new Vector3(0f, 130f, -1f);
					slotPositions[2] = new Vector3(120f, 130f, -1f);
				}
				int shownCount = 0;
				string hintText = string.Empty;
				// Slots are placed in child order, so the visible icons take positions
				// slotPositions[0], slotPositions[1] and so on. The number of icons shown is how many
				// child names appear as keys in the data, and it must not exceed four or
				// slotPositions[shownCount] runs past the end.
				foreach (Transform slot in this.m_FacilityMaterialItems)
				{
					if (data.ContainsKey(slot.name))
					{
						ItemList material = itemList.Param[data[slot.name]].ObjectName;
						slot.GetComponent<ItemIconSprite>().SetSprite(material, null);
						slot.localPosition = slotPositions[shownCount];
						slot.gameObject.SetActive(true);
						hintText = hintText + this.GetShortageItemHintText(material, true) + "\n";
						shownCount++;
						if (data.ContainsKey("ShortageCount" + slot.name))
						{
							TextMeshHelper counterText = slot.FindChild("CounterBorder/CounterText").GetComponent<TextMeshHelper>();
							counterText.SetText(data["ShortageCount" + slot.name].ToString());
						}
					}
					else
					{
						slot.gameObject.SetActive(false);
					}
				}
				// With four materials there are four hint lines, so they are packed tighter and
				// raised by 5 to fit.
				if (shownCount == 4)
				{
					this.m_HintText.GetComponent<TextMesh>().lineSpacing = 0.6f;
					this.m_HintText.transform.localPosition = new Vector3(-280f, 5f, -0.1f);
				}
				else
				{
					this.m_HintText.GetComponent<TextMesh>().lineSpacing = 0.8f;
				}
				// Each hint line was appended with a trailing newline, and only the last one is
				// cut here. If no child name matched a key, hintText is empty, LastIndexOf returns -1
				// and Remove throws.
				hintText = hintText.Remove(hintText.LastIndexOf("\n"));
				this.m_CautionText.SetTextByKeyString("CAUTION7", true, string.Empty);
				this.m_HintText.SetText(hintText);
				this.m_HintSprite.gameObject.SetActive(false);
				// The price is recomputed from the facility UI's current target recipe, not from
				// the counts in data. A target of any other AnyThingShopType leaves the price at 0
				// and the button hidden.
				this.m_RubyCount = 0;
				ItemList targetItem = ProcessingFacilityUI2.sInstance.m_TargetItem;
				if (itemList.Param[(int)targetItem].AnyThingShopType == ShopType.NONE)
				{
					ItemList recipeMaterial = itemList.Param[(int)targetItem].Material_0;
					int needCount = 0;
					// Walks the four recipe slots; slots whose material is NONE are skipped.
					// Example: material 0 needs 3 with 1 owned at price 2 adds 2 × 2 = 4; a slot
					// already filled adds nothing.
					for (int j = 0; j < 4; j++)
					{
						recipeMaterial = ((j != 0) ? ((j != 1) ? ((j != 2) ? itemList.Param[(int)targetItem].Material_3 : itemList.Param[(int)targetItem].Material_2) : itemList.Param[(int)targetItem].Material_1) : itemList.Param[(int)targetItem].Material_0);
						needCount = ((j != 0) ? ((j != 1) ? ((j != 2) ? itemList.Param[(int)targetItem].MaterialCount_3 : itemList.Param[(int)targetItem].MaterialCount_2) : itemList.Param[(int)targetItem].MaterialCount_1) : itemList.Param[(int)targetItem].MaterialCount_0);
						if (recipeMaterial != ItemList.NONE)
						{
							if (PlayerController.GetItemCount(recipeMaterial) < needCount)
							{
								this.m_RubyCount += GameController.GetRubyPrice(recipeMaterial) * (needCount - PlayerController.GetItemCount(recipeMaterial));
							}
						}
					}
				}
				else if (itemList.Param[(int)targetItem].AnyThingShopType == ShopType.FLOWER)
				{
					// Flower targets take their material list and counts from the florist goods
					// table, priced the same way per missing unit.
					Dictionary<ItemList, int> flowerMaterials = FlowerBedSettingsUtil.I.LoadLotFloristGoods(targetItem);
					foreach (KeyValuePair<ItemList, int> keyValuePair in flowerMaterials)
					{
						ItemList key = keyValuePair.Key;
						int value = keyValuePair.Value;
						if (key != ItemList.NONE)
						{
							if (PlayerController.GetItemCount(key) < value)
							{
								this.m_RubyCount += GameController.GetRubyPrice(key) * (value - PlayerController.GetItemCount(key));
							}
						}
					}
				}
				this.m_RubyCountFont.SetText(this.m_RubyCount.ToString());
				this.m_UseRubyButton.SetActive(this.m_RubyCount > 0);
			}
			else
			{
				Debug.LogError("[CautionType." + type.ToString() + "] Dialog Data is not found!!");
			}
			break;
		// Requires "FacilityId" and "isFullExtend". A value of 0 shows HINT6 with the type-named
		// icon; any other value shows HINT16 with no icon.
		case CautionDialog.CautionType.FULL_FACILITY:
			if (data != null)
			{
				GetFacilityInfoInFacilityId getFacilityInfoInFacilityId = new GetFacilityInfoInFacilityId(data["FacilityId"]);
				ItemList facility = getFacilityInfoInFacilityId.GetItemList();
				this.SetTargetItem(true, facility, -1);
				this.SetFormatText(this.m_CautionText, GameString.GetString("CAUTION3", false, true), new string[]
				{
					facility.ToString()
				});
				if (data["isFullExtend"] == 0)
				{
					this.m_HintText.SetTextByKeyString("HINT6", true, string.Empty);
					spriteIndex = this.m_UIAtlas.GetIndexByName(type.ToString());
					this.m_HintSprite.scale = this.m_DefaultHintSpriteSize;
					this.m_HintSprite.SetSprite(this.m_UIAtlas, spriteIndex, false);
				}
				else
				{
					this.m_HintText.SetTextByKeyString("HINT16", true, string.Empty);
					this.m_HintSprite.gameObject.SetActive(false);
				}
			}
			else
			{
				Debug.LogError("[CautionType." + type.ToString() + "] Dialog Data is not found!!");
			}
			break;
		// Requires "ItemId". It stores the tool as m_TargetItem for the ruby button and prices one
		// unit; the button is shown whatever the price.
		case CautionDialog.CautionType.SHORTAGE_TOOL:
			if (data != null)
			{
				this.m_TargetItem = itemList.Param[data["ItemId"]].ObjectName;
				this.SetTargetItem(true, this.m_TargetItem, 0);
				this.SetFormatText(this.m_CautionText, GameString.GetString("CAUTION0", false, true), new string[]
				{
					this.m_TargetItem.ToString()
				});
				this.SetFormatText(this.m_HintText, GameString.GetString("HINT11", false, true), new string[]
				{
					this.m_TargetItem.ToString()
				});
				spriteIndex = this.m_UIAtlas.GetIndexByName("SHORTAGE_MONEY");
				this.m_HintSprite.scale = this.m_DefaultHintSpriteSize;
				this.m_HintSprite.SetSprite(this.m_UIAtlas, spriteIndex, false);
				this.m_RubyCount = GameController.GetRubyPrice((ItemList)data["ItemId"]);
				this.m_RubyCountFont.SetText(this.m_RubyCount.ToString());
				this.m_UseRubyButton.SetActive(true);
			}
			else
			{
				Debug.LogError("[CautionType." + type.ToString() + "] Dialog Data is not found!!");
			}
			break;
		// Requires "ItemId". The bait icon comes from the main atlas at 1.5 scale.
		case CautionDialog.CautionType.EMPTY_BAIT:
			if (data != null)
			{
				ItemList bait = itemList.Param[data["ItemId"]].ObjectName;
				this.SetTargetItem(true, bait, 0);
				this.SetFormatText(this.m_CautionText, GameString.GetString("CAUTION10", false, true), new string[]
				{
					bait.ToString()
				});
				this.m_HintText.SetTextByKeyString("HINT18", true, string.Empty);
				spriteIndex = this.m_MainAtlas.GetIndexByName("Item0930");
				this.m_HintSprite.scale = new Vector2(1.5f, 1.5f);
				this.m_HintSprite.SetSprite(this.m_MainAtlas, spriteIndex, false);
				this.m_HintSprite.gameObject.SetActive(true);
			}
			else
			{
				Debug.LogError("[CautionType." + type.ToString() + "] Dialog Data is not found!!");
			}
			break;
		// Requires "ItemId". The target icon is the rod's broken image, looked up by image key
		// rather than item, and has no counter.
		case CautionDialog.CautionType.BROKEN_ROD:
			if (data != null)
			{
				ItemList rod = itemList.Param[data["ItemId"]].ObjectName;
				this.SetTargetItemByName(true, FishingController.GetRodParam(rod).BreakImageKey, -1);
				this.SetFormatText(this.m_CautionText, GameString.GetString("CAUTION11", false, true), new string[]
				{
					rod.ToString()
				});
				this.m_HintText.SetTextByKeyString("HINT19", true, string.Empty);
				spriteIndex = this.m_MainAtlas3.GetIndexByName("poleBox");
				this.m_HintSprite.scale = new Vector2(1f, 1f);
				this.m_HintSprite.SetSprite(this.m_MainAtlas3, spriteIndex, false);
				this.m_HintSprite.gameObject.SetActive(true);
			}
			else
			{
				Debug.LogError("[CautionType." + type.ToString() + "] Dialog Data is not found!!");
			}
			break;
		// Requires "ItemId" and "RepairingItemId"; the hint names the rod already being repaired.
		case CautionDialog.CautionType.EXIST_REPAIR_ROD:
			if (data != null)
			{
				ItemList rod = itemList.Param[data["ItemId"]].ObjectName;
				ItemList repairingRod = itemList.Param[data["RepairingItemId"]].ObjectName;
				this.SetTargetItemByName(true, FishingController.GetRodParam(rod).BreakImageKey, -1);
				this.SetFormatText(this.m_CautionText, GameString.GetString("CAUTION12", false, true), new string[]
				{
					rod.ToString()
				});
				this.SetFormatText(this.m_HintText, GameString.GetString("HINT20", false, true), new string[]
				{
					repairingRod.ToString()
				});
				this.m_HintSprite.gameObject.SetActive(false);
			}
			else
			{
				Debug.LogError("[CautionType." + type.ToString() + "] Dialog Data is not found!!");
			}
			break;
		// Requires "ItemId" and "FishId", both looked up even though only the fish appears. The
		// fish is shown as a black silhouette at 180 scale; these calls must follow SetTargetItem,
		// which resets the colour to white.
		case CautionDialog.CautionType.HINT_BUYABLE_ROD:
			if (data != null)
			{
				ItemList rod = itemList.Param[data["ItemId"]].ObjectName;
				ItemList fish = itemList.Param[data["FishId"]].ObjectName;
				this.SetTargetItem(true, fish, -1);
				this.m_TargetItemSprite.SetColor(Color.black);
				this.m_TargetItemSprite.SetScale(new Vector2(180f, 180f));
				this.SetFormatText(this.m_CautionText, GameString.GetString("HINT_ROD_TITLE", false, true), new string[]
				{
					fish.ToString()
				});
				this.m_HintText.SetTextByKeyString("HINT_ROD2_COMMENT", true, string.Empty);
				spriteIndex = this.m_UIAtlas.GetIndexByName("COMMON_SHOP");
				this.m_HintSprite.scale = this.m_DefaultHintSpriteSize;
				this.m_HintSprite.SetSprite(this.m_UIAtlas, spriteIndex, false);
				this.m_HintSprite.gameObject.SetActive(true);
			}
			else
			{
				Debug.LogError("[CautionType." + type.ToString() + "] Dialog Data is not found!!");
			}
			break;
		// Same layout as the previous case, but with the rod comment and the rod box icon at scale
		// 1.
		case CautionDialog.CautionType.HINT_EQUIPABLE_ROD:
			if (data != null)
			{
				ItemList rod = itemList.Param[data["ItemId"]].ObjectName;
				ItemList fish = itemList.Param[data["FishId"]].ObjectName;
				this.SetTargetItem(true, fish, -1);
				this.m_TargetItemSprite.SetColor(Color.black);
				this.m_TargetItemSprite.SetScale(new Vector2(180f, 180f));
				this.SetFormatText(this.m_CautionText, GameString.GetString("HINT_ROD_TITLE", false, true), new string[]
				{
					fish.ToString()
				});
				this.m_HintText.SetTextByKeyString("HINT_ROD1_COMMENT", true, string.Empty);
				spriteIndex = this.m_MainAtlas3.GetIndexByName("poleBox");
				this.m_HintSprite.scale = new Vector2(1f, 1f);
				this.m_HintSprite.SetSprite(this.m_MainAtlas3, spriteIndex, false);
				this.m_HintSprite.gameObject.SetActive(true);
			}
			else
			{
				Debug.LogError("[CautionType." + type.ToString() + "] Dialog Data is not found!!");
			}
			break;
		// Same silhouette layout, with a text-only hint.
		case CautionDialog.CautionType.HINT_LOSE_FISHING:
			if (data != null)
			{
				ItemList rod = itemList.Param[data["ItemId"]].ObjectName;
				ItemList fish = itemList.Param[data["FishId"]].ObjectName;
				this.SetTargetItem(true, fish, -1);
				this.m_TargetItemSprite.SetColor(Color.black);
				this.m_TargetItemSprite.SetScale(new Vector2(180f, 180f));
				this.SetFormatText(this.m_CautionText, GameString.GetString("HINT_ROD_TITLE", false, true), new string[]
				{
					fish.ToString()
				});
				this.m_HintText.SetTextByKeyString("HINT_ROD3_COMMENT", true, string.Empty);
				this.m_HintSprite.gameObject.SetActive(false);
			}
			else
			{
				Debug.LogError("[CautionType." + type.ToString() + "] Dialog Data is not found!!");
			}
			break;
		// Requires "LostMoney". It mirrors SHORTAGE_MONEY with the event coin item, a HINT11 text
		// naming that coin, and the money icon.
		case CautionDialog.CautionType.SHORTAGE_EVENT_CURRENCY:
			if (data != null)
			{
				ItemList eventCurrency = itemList.Param[(int)ItemList.SNOOPYCOIN].ObjectName;
				this.SetTargetItem(true, eventCurrency, data["LostMoney"]);
				this.SetFormatText(this.m_CautionText, GameString.GetString("CAUTION5", false, true), new string[]
				{
					data["LostMoney"].ToString()
				});
				this.SetFormatText(this.m_HintText, GameString.GetString("HINT11", false, true), new string[]
				{
					eventCurrency.ToString()
				});
				spriteIndex = this.m_UIAtlas.GetIndexByName("SHORTAGE_MONEY");
				this.m_HintSprite.scale = this.m_DefaultHintSpriteSize;
				this.m_HintSprite.SetSprite(this.m_UIAtlas, spriteIndex, false);
			}
			else
			{
				Debug.LogError("[CautionType." + type.ToString() + "] Dialog Data is not found!!");
			}
			break;
		}
	}

	/// <summary>
	/// Fills one sub-panel, but only if its name matches the item's category. Animal products go to
	/// "ANIMAL" and tree fruits to "TREE". Other items are chosen by shop type: NONE to "CROPS",
	/// FLOWER to "FLOWERS", and an item with a facility to "FOOD". A panel of any other name stays
	/// untouched, so every candidate panel can be passed and only the matching one is activated.
	/// </summary>
	private void SetOrderItemInnerDialog(Transform dialog, int itemId)
	{
		ItemListParam itemList = GameController.sInstance.m_ItemList;
		ItemList objectName = itemList.Param[itemId].ObjectName;
		switch (objectName)
		{
		case ItemList.EGG:
		case ItemList.MILK:
		case ItemList.HONEY:
		case ItemList.PORK:
			if (dialog.name == "ANIMAL")
			{
				dialog.gameObject.SetActive(true);
				foreach (Transform child in dialog)
				{
					exSprite sprite = child.GetComponent<exSprite>();
					if (sprite != null && child.name == "Animal")
					{
						// Maps each product to its source animal, which names the sprite, the
						// label and the second red name in the caution text.
						string animalName = string.Empty;
						if (objectName == ItemList.EGG)
						{
							SpriteUtility.SetItemSprite(sprite, ItemList.CHICKEN, ItemMaterialType.Default);
							child.FindChild("ItemName").GetComponent<TextMeshHelper>().SetTextByKeyString(ItemList.CHICKEN.ToString(), false, string.Empty);
							animalName = ItemList.CHICKEN.ToString();
						}
						else if (objectName == ItemList.MILK)
						{
							SpriteUtility.SetItemSprite(sprite, ItemList.COW, ItemMaterialType.Default);
							child.FindChild("ItemName").GetComponent<TextMeshHelper>().SetTextByKeyString(ItemList.COW.ToString(), false, string.Empty);
							animalName = ItemList.COW.ToString();
						}
						else if (objectName == ItemList.HONEY)
						{
							SpriteUtility.SetItemSprite(sprite, ItemList.BEE, ItemMaterialType.Default);
							child.FindChild("ItemName").GetComponent<TextMeshHelper>().SetTextByKeyString(ItemList.BEE.ToString(), false, string.Empty);
							animalName = ItemList.BEE.ToString();
						}
						else if (objectName == ItemList.PORK)
						{
							SpriteUtility.SetItemSprite(sprite, ItemList.PIG, ItemMaterialType.Default);
							child.FindChild("ItemName").GetComponent<TextMeshHelper>().SetTextByKeyString(ItemList.PIG.ToString(), false, string.Empty);
							animalName = ItemList.PIG.ToString();
						}
						this.SetCautionText(string.Concat(new string[]
						{
							"<color='#fa4c65'>",
							GameString.GetString(objectName.ToString(), false, true),
							"</color>",
							GameString.GetString("CAUTION11_1", false, true),
							"<color='#fa4c65'>",
							GameString.GetString(animalName, false, true),
							"</color>",
							GameString.GetString("CAUTION11_2", false, true)
						}));
					}
				}
			}
			break;
		case ItemList.BANANA:
		case ItemList.APPLE:
		case ItemList.CACAO:
		case ItemList.COCONUT:
			if (dialog.name == "TREE")
			{
				dialog.gameObject.SetActive(true);
				foreach (Transform child in dialog)
				{
					exSprite sprite = child.GetComponent<exSprite>();
					if (sprite != null && child.name == "Tree")
					{
						// Maps each fruit to its tree in the same way.
						string treeName = string.Empty;
						if (objectName == ItemList.BANANA)
						{
							SpriteUtility.SetItemSprite(sprite, ItemList.BANANATREE, ItemMaterialType.Default);
							child.FindChild("ItemName").GetComponent<TextMeshHelper>().SetTextByKeyString(ItemList.BANANATREE.ToString(), false, string.Empty);
							treeName = ItemList.BANANATREE.ToString();
						}
						else if (objectName == ItemList.APPLE)
						{
							SpriteUtility.SetItemSprite(sprite, ItemList.APPLETREE, ItemMaterialType.Default);
							child.FindChild("ItemName").GetComponent<TextMeshHelper>().SetTextByKeyString(ItemList.APPLETREE.ToString(), false, string.Empty);
							treeName = ItemList.APPLETREE.ToString();
						}
						else if (objectName == ItemList.CACAO)
						{
							SpriteUtility.SetItemSprite(sprite, ItemList.CACAOTREE, ItemMaterialType.Default);
							child.FindChild("ItemName").GetComponent<TextMeshHelper>().SetTextByKeyString(ItemList.CACAOTREE.ToString(), false, string.Empty);
							treeName = ItemList.CACAOTREE.ToString();
						}
						else if (objectName == ItemList.COCONUT)
						{
							SpriteUtility.SetItemSprite(sprite, ItemList.COCONUTTREE, ItemMaterialType.Default);
							child.FindChild("ItemName").GetComponent<TextMeshHelper>().SetTextByKeyString(ItemList.COCONUTTREE.ToString(), false, string.Empty);
							treeName = ItemList.COCONUTTREE.ToString();
						}
						this.SetCautionText(string.Concat(new string[]
						{
							"<color='#fa4c65'>",
							GameString.GetString(objectName.ToString(), false, true),
							"</color>",
							GameString.GetString("CAUTION11_1", false, true),
							"<color='#fa4c65'>",
							GameString.GetString(treeName, false, true),
							"</color>",
							GameString.GetString("CAUTION11_2", false, true)
						}));
					}
				}
			}
			break;
		default:
			// Shop type NONE is checked before FLOWER and before the facility id, so an item
			// matching more than one is routed to the first match.
			if (itemList.Param[itemId].ShopType == ShopType.NONE)
			{
				if (dialog.name == "CROPS")
				{
					dialog.gameObject.SetActive(true);
					foreach (Transform child in dialog)
					{
						if (child.name == "TargetItem")
						{
							SpriteUtility.SetItemSprite(child.GetComponent<exSprite>(), (ItemList)itemId, ItemMaterialType.Default);
							child.FindChild("ItemName").GetComponent<TextMeshHelper>().SetTextByKeyString(objectName.ToString(), false, string.Empty);
						}
					}
					this.SetCautionText("<color='#fa4c65'>" + GameString.GetString(objectName.ToString(), false, true) + "</color>" + GameString.GetString("CAUTION10", false, true));
				}
			}
			else if (itemList.Param[itemId].ShopType == ShopType.FLOWER)
			{
				if (dialog.name == "FLOWERS")
				{
					dialog.gameObject.SetActive(true);
					foreach (Transform child in dialog)
					{
						if (child.name == "TargetItem")
						{
							SpriteUtility.SetItemSprite(child.GetComponent<exSprite>(), (ItemList)itemId, ItemMaterialType.Default);
							child.FindChild("ItemName").GetComponent<TextMeshHelper>().SetTextByKeyString(objectName.ToString(), false, string.Empty);
						}
					}
					this.SetCautionText("<color='#fa4c65'>" + GameString.GetString(objectName.ToString(), false, true) + "</color>" + GameString.GetString("CAUTION14", false, true));
				}
			}
			else if (itemList.Param[itemId].FacilityId > -1)
			{
				if (dialog.name == "FOOD")
				{
					int facilityId = itemList.Param[itemId].FacilityId;
					dialog.gameObject.SetActive(true);
					foreach (Transform child in dialog)
					{
						exSprite sprite = child.GetComponent<exSprite>();
						if (child.name == "Facility")
						{
							GetFacilityInfoInFacilityId getFacilityInfoInFacilityId = new GetFacilityInfoInFacilityId(facilityId);
							ItemList facilityItem = getFacilityInfoInFacilityId.GetItemList();
							int index = (int)facilityItem;
							// The facility's item value is used directly as a sprite index in the
							// sprite's own atlas.
							sprite.SetSprite(sprite.atlas, index, false);
							string facilityName = getFacilityInfoInFacilityId.GetName();
							child.FindChild("ItemName").GetComponent<TextMeshHelper>().SetTextByKeyString(facilityName, false, string.Empty);
							this.SetCautionText(string.Concat(new string[]
							{
								"<color='#fa4c65'>",
								GameString.GetString(objectName.ToString(), false, true),
								"</color>",
								GameString.GetString("CAUTION11_1", false, true),
								"<color='#fa4c65'>",
								GameString.GetString(facilityName, false, true),
								"</color>",
								GameString.GetString("CAUTION11_3", false, true)
							}));
						}
					}
				}
			}
			break;
		}
	}

	/// <summary>
	/// Sets the text, then places it by its line count: one line sits at y -150; zero, two or three
	/// lines at -140. Four or more lines keep the current position.
	/// </summary>
	private void SetCautionText(string text)
	{
		this.m_CautionText.SetText(text);
		switch (this.m_CautionText.GetTextLineCount())
		{
		case 0:
			this.m_CautionText.transform.localPosition = new Vector3(0f, -140f, -1f);
			break;
		case 1:
			this.m_CautionText.transform.localPosition = new Vector3(0f, -150f, -1f);
			break;
		case 2:
			this.m_CautionText.transform.localPosition = new Vector3(0f, -140f, -1f);
			break;
		case 3:
			this.m_CautionText.transform.localPosition = new Vector3(0f, -140f, -1f);
			break;
		default:
			break;
		}
	}

	private void SetHintText(string text)
	{
		this.m_HintText.SetText(text);
	}

	/// <summary>
	/// Builds a hint saying where the item comes from. Animal products and fruits name their
	/// source: HINT14 for the facility list; otherwise HINT15 if the source is on the field and
	/// HINT2 if not. Other items are matched in the order NONE, FLOWER, MATERIAL, MINERAL, facility
	/// id, then FISH; anything left returns null.
	/// </summary>
	private string GetShortageItemHintText(ItemList targetItem, bool isFacilityHintText = false)
	{
		ItemListParam itemList = GameController.sInstance.m_ItemList;
		switch (targetItem)
		{
		case ItemList.EGG:
			if (isFacilityHintText)
			{
				return string.Format(GameString.GetString("HINT14", false, true), new object[]
				{
					GameString.GetStringInSentence(targetItem.ToString(), true, true),
					GameString.GetStringInSentence(ItemList.CHICKEN.ToString(), true, true)
				});
			}
			// For animal products the field check counts the animal itself.
			if (GameController.GetFieldItemCount(ItemList.CHICKEN) > 0)
			{
				return string.Format(GameString.GetString("HINT15", false, true), new object[]
				{
					GameString.GetStringInSentence(ItemList.CHICKEN.ToString(), true, true),
					GameString.GetStringInSentence(targetItem.ToString(), true, true)
				});
			}
			return string.Format(GameString.GetString("HINT2", false, true), new object[]
			{
				GameString.GetStringInSentence(ItemList.CHICKEN.ToString(), true, true)
			});
		case ItemList.MILK:
			if (isFacilityHintText)
			{
				return string.Format(GameString.GetString("HINT14", false, true), new object[]
				{
					GameString.GetStringInSentence(targetItem.ToString(), true, true),
					GameString.GetStringInSentence(ItemList.COW.ToString(), true, true)
				});
			}
			if (GameController.GetFieldItemCount(ItemList.COW) > 0)
			{
				return string.Format(GameString.GetString("HINT15", false, true), new object[]
				{
					GameString.GetStringInSentence(ItemList.COW.ToString(), true, true),
					GameString.GetStringInSentence(targetItem.ToString(), true, true)
				});
			}
			return string.Format(GameString.GetString("HINT2", false, true), new object[]
			{
				GameString.GetStringInSentence(ItemList.COW.ToString(), true, true)
			});
		case ItemList.HONEY:
			if (isFacilityHintText)
			{
				return string.Format(GameString.GetString("HINT14", false, true), new object[]
				{
					GameString.GetStringInSentence(targetItem.ToString(), true, true),
					GameString.GetStringInSentence(ItemList.BEE.ToString(), true, true)
				});
			}
			if (GameController.GetFieldItemCount(ItemList.BEE) > 0)
			{
				return string.Format(GameString.GetString("HINT15", false, true), new object[]
				{
					GameString.GetStringInSentence(ItemList.BEE.ToString(), true, true),
					GameString.GetStringInSentence(targetItem.ToString(), true, true)
				});
			}
			return string.Format(GameString.GetString("HINT2", false, true), new object[]
			{
				GameString.GetStringInSentence(ItemList.BEE.ToString(), true, true)
			});
		case ItemList.PORK:
			if (isFacilityHintText)
			{
				return string.Format(GameString.GetString("HINT14", false, true), new object[]
				{
					GameString.GetStringInSentence(targetItem.ToString(), true, true),
					GameString.GetStringInSentence(ItemList.PIG.ToString(), true, true)
				});
			}
			if (GameController.GetFieldItemCount(ItemList.PIG) > 0)
			{
				return string.Format(GameString.GetString("HINT15", false, true), new object[]
				{
					GameString.GetStringInSentence(ItemList.PIG.ToString(), true, true),
					GameString.GetStringInSentence(targetItem.ToString(), true, true)
				});
			}
			return string.Format(GameString.GetString("HINT2", false, true), new object[]
			{
				GameString.GetStringInSentence(ItemList.PIG.ToString(), true, true)
			});
		case ItemList.BANANA:
			if (isFacilityHintText)
			{
				return string.Format(GameString.GetString("HINT14", false, true), new object[]
				{
					GameString.GetStringInSentence(targetItem.ToString(), true, true),
					GameString.GetStringInSentence(ItemList.BANANATREE.ToString(), true, true)
				});
			}
			// For fruits the field check counts the fruit item, not its tree.
			if (GameController.GetFieldItemCount(targetItem) > 0)
			{
				return string.Format(GameString.GetString("HINT15", false, true), new object[]
				{
					GameString.GetStringInSentence(ItemList.BANANATREE.ToString(), true, true),
					GameString.GetStringInSentence(targetItem.ToString(), true, true)
				});
			}
			return string.Format(GameString.GetString("HINT2", false, true), new object[]
			{
				GameString.GetStringInSentence(ItemList.BANANATREE.ToString(), true, true)
			});
		case ItemList.APPLE:
			if (isFacilityHintText)
			{
				return string.Format(GameString.GetString("HINT14", false, true), new object[]
				{
					GameString.GetStringInSentence(targetItem.ToString(), true, true),
					GameString.GetStringInSentence(ItemList.APPLETREE.ToString(), true, true)
				});
			}
			if (GameController.GetFieldItemCount(targetItem) > 0)
			{
				return string.Format(GameString.GetString("HINT15", false, true), new object[]
				{
					GameString.GetStringInSentence(ItemList.APPLETREE.ToString(), true, true),
					GameString.GetStringInSentence(targetItem.ToString(), true, true)
				});
			}
			return string.Format(GameString.GetString("HINT2", false, true), new object[]
			{
				GameString.GetStringInSentence(ItemList.APPLETREE.ToString(), true, true)
			});
		case ItemList.CACAO:
			if (isFacilityHintText)
			{
				return string.Format(GameString.GetString("HINT14", false, true), new object[]
				{
					GameString.GetStringInSentence(targetItem.ToString(), true, true),
					GameString.GetStringInSentence(ItemList.CACAOTREE.ToString(), true, true)
				});
			}
			if (GameController.GetFieldItemCount(targetItem) > 0)
			{
				return string.Format(GameString.GetString("HINT15", false, true), new object[]
				{
					GameString.GetStringInSentence(ItemList.CACAOTREE.ToString(), true, true),
					GameString.GetStringInSentence(targetItem.ToString(), true, true)
				});
			}
			return string.Format(GameString.GetString("HINT2", false, true), new object[]
			{
				GameString.GetStringInSentence(ItemList.CACAOTREE.ToString(), true, true)
			});
		case ItemList.COCONUT:
			if (isFacilityHintText)
			{
				return string.Format(GameString.GetString("HINT14", false, true), new object[]
				{
					GameString.GetStringInSentence(targetItem.ToString(), true, true),
					GameString.GetStringInSentence(ItemList.COCONUTTREE.ToString(), true, true)
				});
			}
			if (GameController.GetFieldItemCount(targetItem) > 0)
			{
				return string.Format(GameString.GetString("HINT15", false, true), new object[]
				{
					GameString.GetStringInSentence(ItemList.COCONUTTREE.ToString(), true, true),
					GameString.GetStringInSentence(targetItem.ToString(), true, true)
				});
			}
			return string.Format(GameString.GetString("HINT2", false, true), new object[]
			{
				GameString.GetStringInSentence(ItemList.COCONUTTREE.ToString(), true, true)
			});
		default:
			// Only this branch and the animal and fruit cases read isFacilityHintText.
			if (itemList.Param[(int)targetItem].ShopType == ShopType.NONE)
			{
				if (isFacilityHintText)
				{
					return string.Format(GameString.GetString("HINT13", false, true), new object[]
					{
						GameString.GetStringInSentence(targetItem.ToString(), true, true)
					});
				}
				return string.Format(GameString.GetString("HINT0", false, true), new object[]
				{
					GameString.GetStringInSentence(targetItem.ToString(), true, true)
				});
			}
			else if (itemList.Param[(int)targetItem].ShopType == ShopType.FLOWER)
			{
				// The hint names the flower's variety and seed from the flower material table.
				FlowerBedSettingsBase.FlowerMaterial flowerMaterial = FlowerBedSettingsBase.FLOWER_MATERIAL[targetItem];
				return string.Format(GameString.GetString("HINT_FLOWER2", false, true), new object[]
				{
					GameString.GetStringInSentence(flowerMaterial.Variety.ToString(), true, true),
					GameString.GetStringInSentence(flowerMaterial.Seed.ToString(), true, true)
				});
			}
			else if (itemList.Param[(int)targetItem].ShopType == ShopType.MATERIAL)
			{
				return string.Format(GameString.GetString("HINT_SCOOP", false, true), new object[]
				{
					GameString.GetStringInSentence(targetItem.ToString(), true, true)
				});
			}
			else if (itemList.Param[(int)targetItem].ShopType == ShopType.MINERAL)
			{
				return string.Format(GameString.GetString("HINT_MINERAL", false, true), new object[]
				{
					GameString.GetStringInSentence(targetItem.ToString(), true, true)
				});
			}
			else if (itemList.Param[(int)targetItem].FacilityId > -1)
			{
				int facilityId = itemList.Param[(int)targetItem].FacilityId;
				GetFacilityInfoInFacilityId getFacilityInfoInFacilityId = new GetFacilityInfoInFacilityId(facilityId);
				ItemList facilityItem = getFacilityInfoInFacilityId.GetItemList();
				return string.Format(GameString.GetString("HINT7", false, true), new object[]
				{
					GameString.GetStringInSentence(targetItem.ToString(), true, true),
					GameString.GetStringInSentence(facilityItem.ToString(), true, true)
				});
			}
			else
			{
				if (itemList.Param[(int)targetItem].ShopType == ShopType.FISH)
				{
					// Hides the hint sprite as a side effect; the SHORTAGE_ORDER_ITEM fish branch
					// runs after this and shows it again.
					this.m_HintSprite.gameObject.SetActive(false);
					ItemList bait = OrderUserItem.GetBait(targetItem);
					return string.Format(GameString.GetString("HINT_FISH2", false, true), new object[]
					{
						GameString.GetStringInSentence(targetItem.ToString(), true, true),
						GameString.GetStringInSentence(bait.ToString(), true, true)
					});
				}
				// When this null is concatenated into the facility hint list, it counts as empty,
				// leaving a blank line.
				return null;
			}
		}
	}

	/// <summary>
	/// A negative count hides the counter. Otherwise the count is shown in red and the border width
	/// is 90 + 15 per digit: a count of 120 gives 90 + 3 × 15 = 135. Each call resets the sprite
	/// colour to white before setting the item.
	/// </summary>
	private void SetTargetItem(bool visibility, ItemList item = ItemList.NONE, int count = 0)
	{
		if (!visibility)
		{
			this.m_TargetItemSprite.gameObject.SetActive(false);
		}
		else
		{
			if (count < 0)
			{
				this.m_TargetItemCounterBorder.gameObject.SetActive(false);
			}
			else
			{
				this.m_TargetItemCount.Color = Color.red;
				this.m_TargetItemCount.SetText(count.ToString());
				this.m_TargetItemCount.transform.parent.gameObject.SetActive(true);
				this.m_TargetItemCounterBorder.width = (float)(90 + count.ToString().Length * 15);
			}
			this.m_TargetItemSprite.SetColor(Color.white);
			this.m_TargetItemSprite.SetSprite(item, null);
			this.m_TargetItemSprite.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Matches SetTargetItem but sets the sprite from an image key rather than an item.
	/// </summary>
	private void SetTargetItemByName(bool visibility, string key, int count = 0)
	{
		if (!visibility)
		{
			this.m_TargetItemSprite.gameObject.SetActive(false);
		}
		else
		{
			if (count < 0)
			{
				this.m_TargetItemCounterBorder.gameObject.SetActive(false);
			}
			else
			{
				this.m_TargetItemCount.Color = Color.red;
				this.m_TargetItemCount.SetText(count.ToString());
				this.m_TargetItemCount.transform.parent.gameObject.SetActive(true);
				this.m_TargetItemCounterBorder.width = (float)(90 + count.ToString().Length * 15);
			}
			this.m_TargetItemSprite.SetColor(Color.white);
			this.m_TargetItemSprite.SetImage(key, null);
			this.m_TargetItemSprite.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Replaces each argument with its localized in-sentence string when one exists and keeps the
	/// raw text otherwise. It then formats the text with {0}, {1} and so on. The caller's array is
	/// changed in place.
	/// </summary>
	private void SetFormatText(TextMeshHelper font, string text, string[] items)
	{
		for (int i = 0; i < items.Length; i++)
		{
			string stringInSentence = GameString.GetStringInSentence(items[i], true, true);
			if (stringInSentence != null)
			{
				items[i] = stringInSentence;
			}
		}
		font.SetText(string.Format(text, items));
	}

	/// <summary>
	/// NONE is -1 and the rest count up from 0. The numeric value goes into the log and the name
	/// goes into tracking paths and sprite lookups, so reordering or renaming members changes both.
	/// </summary>
	public enum CautionType
	{
		NONE = -1,
		EMPTY_CROPS,
		EMPTY_CATS_BUY,
		EMPTY_CATS_WAIT,
		EMPTY_MULTI_CATS_BUY,
		EMPTY_MULTI_CATS_WAIT,
		SHORTAGE_ORDER_ITEM,
		EMPTY_ANIMAL_HOUSE,
		SHORTAGE_MONEY,
		SHORTAGE_RUBY,
		SHORTAGE_FACILITY_ITEM,
		FULL_FACILITY,
		SHORTAGE_TOOL,
		EMPTY_BAIT,
		BROKEN_ROD,
		EXIST_REPAIR_ROD,
		HINT_BUYABLE_ROD,
		HINT_EQUIPABLE_ROD,
		HINT_LOSE_FISHING,
		EMPTY_FLOWER_SEED,
		SHORTAGE_EVENT_CURRENCY,
		EMPTY_EXPLORER_SCOOP
	}

	private enum CurrencyType
	{
		NONE = -1,
		RUBY,
		MONEY
	}

	private enum ItemType
	{
		NONE = -1,
		CROPS,
		EGG,
		MILK,
		HONEY,
		PORK,
		BANANA,
		APPLE,
		CACAO,
		FOOD,
		COCONUT
	}
}
