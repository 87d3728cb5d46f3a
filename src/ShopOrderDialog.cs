/*
 * Runs the shop order screen, in which a visiting cat's order is shown and then settled. SetOrder
 * fills the order memo from the order table for the cat's order id and from the cat's special
 * presents. It lays out the used slots and starts the "start" animation. While the dialog is open,
 * Opened runs every frame: it ends a 1.5 second start delay, keeps idle animations going, and,
 * once SetClearAnimation has set m_ClearDelayFlag, counts m_ClearDelayTime down and then clears
 * the order field and closes. FinishClose destroys the spawned objects and resets the shared
 * flags, timer and item counts so the next SetOrder starts from a blank state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShopOrderDialog : DialogBase
{
	/// <summary>
	/// The member names are used as text. For example, tap.ToString() gives "tap", which
	/// UIAnimation turns into clip names such as "ClerkCat_tapAnimation".
	/// </summary>
	public enum AnimationType
	{
		start,
		clear,
		tap,
		usual
	}

	/// <summary>
	/// Seconds that Opened waits after SetClearAnimation before it closes the dialog.
	/// SetClearAnimation overwrites this on each clear.
	/// </summary>
	private float m_ClearDelayTime = 4f;

	private readonly Color COIN_CAMPAIGN_COLOR = new Color(1f, 0.26666668f, 0.44705883f, 1f);

	private readonly Color DEFAULT_SHOP_LABEL_COLOR_BLUE = new Color(0.3019608f, 0.76862746f, 1f, 1f);

	private readonly Color DEFAULT_SHOP_LABEL_COLOR_RED = new Color(1f, 0.38431373f, 0.57254905f, 1f);

	private readonly Color EVENT_SHOP_LABEL_COLOR = new Color(1f, 0.5882353f, 0.28235295f, 1f);

	/// <summary>
	/// Set to the opening instance in StartOpen, so other code can reach the current dialog.
	/// </summary>
	public static ShopOrderDialog sInstance;

	private const float m_GetAxRate = 0.025f;

	private const float m_GetPickaxeRate = 0.025f;

	public exSprite[] m_CatBodySprite;

	public exSprite m_CatEye;

	public exSprite m_OrderItemSprite;

	public Transform[] m_OrderSpriteBase;

	public TextMeshHelper[] m_OrderCountFont;

	public Transform[] m_OrderAddCounter;

	public Transform m_VisitorCat;

	public Transform m_ClerkCat;

	public exSpriteBorder m_OrderMemoBorder;

	public Transform m_UnderLine;

	public TextMeshHelper m_MoneyCount;

	public TextMeshHelper m_ExpCount;

	public GameObject[] m_ItemCheckMark;

	public TextMeshHelper m_ClearMoneyAnimationFont;

	public TextMeshHelper m_ClearMoneyCampaignAnimationFont;

	private bool m_CuteEyeFlag;

	public string m_SelectCatName;

	public TextMeshHelper m_MemoTitle;

	public exSprite[] m_ShopItemSprite;

	public exSprite[] m_SoldOutItemSprite;

	public OrderUserItem[] m_ShopItemCount;

	public List<GameObject> m_UseItemObjList;

	public Transform m_KagoCollider;

	public Animation m_KagoAnimation;

	public bool m_StartDelayFlag;

	public bool m_ClearDelayFlag;

	public bool m_ByeByeDelayFlag;

	/// <summary>
	/// One timer serves both the start delay and the clear countdown in Opened. It is reset when
	/// the start delay ends and again in FinishClose.
	/// </summary>
	private float m_DelayTimer;

	/// <summary>
	/// Opened dims and locks the order list button while this transform has any children.
	/// FinishClose destroys those children.
	/// </summary>
	public Transform m_BagPrefab;

	/// <summary>
	/// Zeroed in SetOrder. The four entries match the four order slots Order_0 to Order_3.
	/// </summary>
	private int[] m_ItemCount = new int[4];

	/// <summary>
	/// Needed count per slot, written by SetOrderItemSprite and compared in AddItemCount. A value
	/// of 0 means the slot has no order.
	/// </summary>
	private int[] m_NeedItemCount = new int[4];

	public int m_VoiceId;

	private List<OrderShopModel.SpecialPresent> m_SpecialItemList = new List<OrderShopModel.SpecialPresent>();

	public List<GameObject> m_SpecialItems = new List<GameObject>();

	public GameObject m_SpecialItemInfo;

	public GameObject m_BonusMoney;

	public GameObject m_BonusExperience;

	public GameObject m_GetSpecialItemObj;

	public GameObject[] m_GetSpecialItemCounts;

	public GameObject[] m_SpecialItemIcon;

	public Transform m_OrderListButton;

	/// <summary>
	/// The cat passed to SetOrder. FinishOpen hands it to the tutorial, and the campaign branch of
	/// SetClearAnimation reads its present list.
	/// </summary>
	private OrderShopCatManager lastSetOrderCat;

	/// <summary>
	/// Elapsed time for the money bonus fade. It is only added to in the shown code.
	/// </summary>
	private float m_MoneyTimer;

	private float m_ExpTimer;

	protected override void StartOpen()
	{
		ShopOrderDialog.sInstance = this;
		this.m_OrderListButton.localPosition = new Vector3(this.m_OrderListButton.localPosition.x, this.m_OrderListButton.localPosition.y, base.transform.localPosition.z - 5f);
		this.m_MemoTitle.SetTextByKeyString("NORMAL_MEMO_TITLE", true, string.Empty);
		// Unity's Destroy takes effect at the end of the frame, so the children can be destroyed
		// while this loop still walks them. This clears basket contents left over from the
		// previous order.
		foreach (Transform child in this.m_KagoCollider)
		{
			UnityEngine.Object.Destroy(child.gameObject);
		}
		if (OrderAddMoney.sInstance != null)
		{
			OrderAddMoney.sInstance.ResetAnimation();
		}
	}

	protected override void Open()
	{
	}

	protected override void FinishOpen()
	{
		// The tutorial receives whatever cat SetOrder stored last.
		TutorialController.OnOrderShopFinishOpen(this.lastSetOrderCat);
		// Clearing this flag lets Opened start the idle animations again.
		OrderAddMoney.sInstance.m_AlreadyAddMoneyFlag = false;
		GameController.CameraFarOff();
	}

	/// <summary>
	/// Called every frame while the dialog is open.
	/// </summary>
	protected override void Opened()
	{
		this.CheckTouch();
		if (this.m_StartDelayFlag)
		{
			this.m_DelayTimer += Time.deltaTime;
			// The start delay lasts 1.5 seconds of accumulated frame time and is then cleared.
			if (this.m_DelayTimer >= 1.5f)
			{
				this.m_DelayTimer = 0f;
				this.m_StartDelayFlag = false;
			}
		}
		// Idle animations are checked only when no clear countdown is running and the money has
		// not already been added.
		if (!this.m_ClearDelayFlag)
		{
			if (!OrderAddMoney.sInstance.m_AlreadyAddMoneyFlag)
			{
				this.UsualAnimationCheck();
			}
		}
		else
		{
			this.m_DelayTimer += Time.deltaTime;
			// Example: with m_ClearDelayTime at 4, the order field is cleared and the dialog
			// closed on the first frame on which the accumulated time reaches 4 seconds.
			if (this.m_DelayTimer >= this.m_ClearDelayTime)
			{
				this.m_SelectCatName = string.Empty;
				ShopOrderManager.sInstance.ClearOrderFieldAction();
				UIController.CloseDialog(base.name, null);
			}
		}
		this.OrderListIconCheck();
	}

	protected override void StartClose()
	{
		// Turns the far camera back on, undoing the CameraFarOff call in FinishOpen.
		GameController.CameraFarOn();
	}

	protected override void Close()
	{
	}

	protected override void FinishClose()
	{
		// Rewinds the clear and clearCampaign clips so the next order's clear animation starts at
		// time 0.
		this.StopClearAnimation();
		foreach (GameObject useItemObj in this.m_UseItemObjList)
		{
			UnityEngine.Object.Destroy(useItemObj);
		}
		foreach (Transform child in this.m_KagoCollider)
		{
			UnityEngine.Object.Destroy(child.gameObject);
		}
		foreach (exSprite shopItemSprite in this.m_ShopItemSprite)
		{
			shopItemSprite.GetComponent<OrderUserItem>().ResetItemParam();
		}
		ShopOrderManager.sInstance.ResetItemCount();
		this.m_UseItemObjList.Clear();
		this.m_DelayTimer = 0f;
		this.m_StartDelayFlag = false;
		this.m_ClearDelayFlag = false;
		this.m_SelectCatName = string.Empty;
		OrderAddMoney.sInstance.ResetMoneyCounterPos();
		this.m_OrderListButton.position = this.m_OrderListButton.GetComponent<ScreenPlacement>().m_DefaultPosition;
		foreach (GameObject specialItem in this.m_SpecialItems)
		{
			// Unity's overloaded null check also skips items that are already destroyed. The
			// m_AddDummyMoneyFlag guard credits an item's money at most once before the item is
			// destroyed.
			if (specialItem != null && specialItem.GetComponent<UISpecialItemManager>().m_MoneyCount > 0 && !specialItem.GetComponent<UISpecialItemManager>().m_AddDummyMoneyFlag)
			{
				specialItem.GetComponent<UISpecialItemManager>().m_AddDummyMoneyFlag = true;
				PlayerController.AddDummyMoney(specialItem.GetComponent<UISpecialItemManager>().m_MoneyCount, true);
			}
			UnityEngine.Object.Destroy(specialItem);
		}
		this.m_OrderListButton.GetComponent<exSprite>().color = Color.white;
		this.m_OrderListButton.FindChild("Icon").GetComponent<exSprite>().color = Color.white;
		this.m_OrderListButton.GetComponent<BoxCollider>().enabled = true;
		// Any type other than "clear" selects the normal face.
		this.SetVisitorCatFace("Normal");
		base.gameObject.SetActive(false);
		foreach (Transform bag in this.m_BagPrefab)
		{
			UnityEngine.Object.Destroy(bag.gameObject);
		}
		if (OrderAddMoney.sInstance != null)
		{
			OrderAddMoney.sInstance.ResetAnimation();
		}
		TutorialController.OnCloseShopOrderDialog();
	}

	private void ResetDialog()
	{
	}

	/// <summary>
	/// Hides the base method rather than overriding it. The info panel stays visible only while the
	/// collider is held, and ButtonReleased hides it again.
	/// </summary>
	public new void ButtonPressed(ButtonManager iButton)
	{
		string name = iButton.name;
		if (name == null)
		{
			return;
		}
		if (!(name == "SpecialItemCollider"))
		{
			return;
		}
		this.m_SpecialItemInfo.SetActive(true);
		this.m_SpecialItemInfo.animation.Play("PopSpecialPresentInformation");
	}

	public override void ButtonReleased(ButtonManager iButton)
	{
		switch (iButton.name)
		{
		case "SpecialItemCollider":
			this.m_SpecialItemInfo.SetActive(false);
			break;
		case "CloseButton":
			// The close button does nothing while the order tutorial is playing.
			if (!TutorialController.PlayingOrderTutorial())
			{
				// Closing during the clear countdown finishes the clear at once: the money counter
				// is added and the order field cleared, as in TouchShopOrderButton, before the
				// dialog closes.
				if (this.m_ClearDelayFlag)
				{
					OrderAddMoney.sInstance.AddMoneyCounter();
					ShopOrderManager.sInstance.ClearOrderFieldAction();
					this.m_ClearDelayFlag = false;
				}
				this.m_SelectCatName = string.Empty;
				UIController.CloseDialog(base.name, null);
				this.m_SpecialItemInfo.SetActive(false);
			}
			break;
		case "Casher":
			iButton.animation.Play("Casher_tapAnimation");
			EL_Singleton<SoundManager>.GetInstance().Play(SoundManager.SE.Casher);
			break;
		case "KagoCollider":
			this.m_KagoAnimation.Play("Kago_tapAnimation");
			EL_Singleton<SoundManager>.GetInstance().Play(SoundManager.SE.BasketTap);
			break;
		case "ClerkCat":
			this.UIAnimation(ShopOrderDialog.AnimationType.tap.ToString(), iButton.transform, true);
			EL_Singleton<SoundManager>.GetInstance().Play(SoundManager.SE.CatVoice4);
			break;
		case "Cat":
			this.UIAnimation(ShopOrderDialog.AnimationType.tap.ToString(), iButton.transform, true);
			// The cat's voice id is cast directly to a sound effect value.
			EL_Singleton<SoundManager>.GetInstance().Play((SoundManager.SE)this.m_VoiceId);
			break;
		case "HurtButton":
			UIController.OpenDialog("DialogShopLevel", null);
			break;
		}
	}

	public OrderShopCatManager GetOrderCat()
	{
		return this.lastSetOrderCat;
	}

	/// <summary>
	/// Loads a cat's order into the dialog. It resets the per-order item state, tints and dresses
	/// the cat, fills up to four order slots from the order table, and positions them by how many
	/// slots are used. It then sets up the special-present icons and the info panel, and starts the
	/// "start" animation together with the start delay.
	/// </summary>
	public void SetOrder(OrderShopCatManager cat)
	{
		this.lastSetOrderCat = cat;
		Tutorial_ExtendsOrder.SetOrder(cat);
		this.m_SelectCatName = cat.transform.name;
		OrderAddMoney.sInstance.ResetMoneyCounterPos();
		this.m_VoiceId = cat.m_VoiceId;
		// Clears item state left from an earlier order, because SetOrder can run without
		// FinishClose having run in between.
		exSprite[] shopItemSprite = this.m_ShopItemSprite;
		for (int i = 0; i < shopItemSprite.Length; i++)
		{
			shopItemSprite[i].GetComponent<OrderUserItem>().ResetItemParam();
		}
		ShopOrderManager.sInstance.ResetItemCount();
		this.m_UseItemObjList.Clear();
		exSprite[] catBodySprite = this.m_CatBodySprite;
		for (int j = 0; j < catBodySprite.Length; j++)
		{
			catBodySprite[j].color = cat.m_CatLooks.COROL;
		}
		this.SetCatLooks(cat);
		this.m_SpecialItemList = cat.m_SpecialItemList;
		OrderList orderList = GameController.sInstance.m_OrderList;
		int orderId = cat.m_OrderId;
		int usedSlotCount = 0;
		// Each used slot adds 1. Positions are later given to bases 0 to n-1, so the layout
		// assumes the used slots come first.
		usedSlotCount += (this.SetOrderItemSprite(0, orderList.Param[orderId].Order_0, orderList.Param[orderId].OrderCount_0) ? 1 : 0);
		usedSlotCount += (this.SetOrderItemSprite(1, orderList.Param[orderId].Order_1, orderList.Param[orderId].OrderCount_1) ? 1 : 0);
		usedSlotCount += (this.SetOrderItemSprite(2, orderList.Param[orderId].Order_2, orderList.Param[orderId].OrderCount_2) ? 1 : 0);
		usedSlotCount += (this.SetOrderItemSprite(3, orderList.Param[orderId].Order_3, orderList.Param[orderId].OrderCount_3) ? 1 : 0);
		int specialPresentCount = 0;
		foreach (OrderShopModel.SpecialPresent specialPresent in cat.m_SpecialItemList)
		{
			// An ItemId of -1 marks an empty present entry.
			if (specialPresent.ItemId != -1)
			{
				specialPresentCount++;
			}
		}
		// Example: with 3 used slots, the bases sit 80 units apart at y -130, -210 and -290, the
		// underline is at -375, and the memo is 350 tall, or 390 when more than one present is
		// set. With a count of 0, no case matches and the previous layout stays.
		switch (usedSlotCount)
		{
		case 1:
			this.m_OrderSpriteBase[0].localPosition = new Vector3(-100f, -180f, -2f);
			this.m_UnderLine.localPosition = new Vector3(0f, -300f, -0.1f);
			this.m_OrderMemoBorder.height = ((specialPresentCount <= 1) ? 300f : 340f);
			break;
		case 2:
			this.m_OrderSpriteBase[0].localPosition = new Vector3(-100f, -130f, -2f);
			this.m_OrderSpriteBase[1].localPosition = new Vector3(-100f, -230f, -2f);
			this.m_UnderLine.localPosition = new Vector3(0f, -300f, -0.1f);
			this.m_OrderMemoBorder.height = ((specialPresentCount <= 1) ? 300f : 340f);
			break;
		case 3:
			this.m_OrderSpriteBase[0].localPosition = new Vector3(-100f, -130f, -2f);
			this.m_OrderSpriteBase[1].localPosition = new Vector3(-100f, -210f, -2f);
			this.m_OrderSpriteBase[2].localPosition = new Vector3(-100f, -290f, -2f);
			this.m_UnderLine.localPosition = new Vector3(0f, -375f, -0.1f);
			this.m_OrderMemoBorder.height = ((specialPresentCount <= 1) ? 350f : 390f);
			break;
		case 4:
			this.m_OrderSpriteBase[0].localPosition = new Vector3(-100f, -110f, -2f);
			this.m_OrderSpriteBase[1].localPosition = new Vector3(-100f, -180f, -2f);
			this.m_OrderSpriteBase[2].localPosition = new Vector3(-100f, -250f, -2f);
			this.m_OrderSpriteBase[3].localPosition = new Vector3(-100f, -320f, -2f);
			this.m_UnderLine.localPosition = new Vector3(0f, -375f, -0.1f);
			this.m_OrderMemoBorder.height = ((specialPresentCount <= 1) ? 350f : 390f);
			break;
		}
		for (int k = 0; k < this.m_ItemCount.Length; k++)
		{
			this.m_ItemCount[k] = 0;
		}
		// The money comes from ShopOrderManager, while the experience comes from the order table
		// row.
		int orderMoney = ShopOrderManager.sInstance.GetOrderMoney();
		int experiencePoint = orderList.Param[orderId].ExperiencePoint;
		this.SetMemoIncentiveCount(orderMoney, experiencePoint, cat);
		for (int slot = 0; slot < this.m_SpecialItemIcon.Length; slot++)
		{
			// Icons are not shown while m_certainlyGetSpecialItem is set, or for slots beyond the
			// cat's list or holding an id of -1.
			if (!OrderShopCatManager.m_certainlyGetSpecialItem && cat.m_SpecialItemList.Count > slot && cat.m_SpecialItemList[slot].ItemId != -1)
			{
				OrderShopModel.SpecialPresent specialPresent = cat.m_SpecialItemList[slot];
				ItemList objectName = GameController.sInstance.m_ItemList.Param[specialPresent.ItemId].ObjectName;
				this.m_SpecialItemIcon[slot].gameObject.SetActive(true);
				Transform itemIcon = this.m_SpecialItemIcon[slot].transform.FindChild("Item");
				Transform coinIcon = this.m_SpecialItemIcon[slot].transform.FindChild("Item_Coin");
				coinIcon.gameObject.SetActive(false);
				ItemIconSprite iconSprite = itemIcon.GetComponent<ItemIconSprite>();
				// A hidden present shows a red present box instead of the item.
				if (!specialPresent.HideIcon)
				{
					iconSprite.SetSprite(objectName, null);
				}
				else
				{
					iconSprite.SetImage("PresentBoxRed", null);
				}
				// The event id is looked up by the ObjectName enum value cast to int, not by
				// ItemId.
				int eventId = GameController.sInstance.m_ItemList.Param[(int)objectName].EventId;
				// DateTime.Now converts to a DateTimeOffset with the local offset, and Parse
				// applies the local offset when the string has none.
				DateTimeOffset now = DateTime.Now;
				DateTimeOffset campaignEndDate = DateTimeOffset.Parse(EventController.SNOOPY_COIN_CAMPAIGN_END_DATE);
				Debug.LogError("Event ID: " + eventId);
				if (eventId > 0)
				{
					Debug.LogError("Event Special Item: " + objectName);
					this.m_SpecialItemIcon[slot].GetComponent<exSprite>().color = this.EVENT_SHOP_LABEL_COLOR;
					iconSprite.SetScale(new Vector2(57f, 57f));
					this.m_GetSpecialItemCounts[slot].SetActive(true);
					this.m_GetSpecialItemCounts[slot].transform.FindChild("Count").GetComponent<TextMeshHelper>().SetText(specialPresent.ItemCount.ToString());
					// Event items keep their count and color, but the icon is hidden after the
					// campaign end date or when the campaign flag is off.
					if (now > campaignEndDate || !EventController.IS_SNOOPY_COIN_CAMPAIGN)
					{
						this.m_SpecialItemIcon[slot].SetActive(false);
					}
				}
				else if (FlowerBedSettingsUtil.I.FlowerSeedList.Contains(objectName))
				{
					this.m_GetSpecialItemCounts[slot].SetActive(true);
					this.m_GetSpecialItemCounts[slot].transform.FindChild("Count").GetComponent<TextMeshHelper>().SetText(specialPresent.ItemCount.ToString());
				}
				else
				{
					this.m_GetSpecialItemCounts[slot].SetActive(false);
					// Slot 0 gets the blue label and every later slot the red one.
					this.m_SpecialItemIcon[slot].GetComponent<exSprite>().color = ((slot == 0) ? this.DEFAULT_SHOP_LABEL_COLOR_BLUE : this.DEFAULT_SHOP_LABEL_COLOR_RED);
				}
				itemIcon.gameObject.SetActive(true);
				// The info panel is filled on each pass through the slot loop; Item_0 keeps the
				// first present, and Item_1 takes the present of the last pass.
				foreach (Transform infoChild in this.m_SpecialItemInfo.transform)
				{
					string name = infoChild.name;
					if (name != null)
					{
						switch (name)
						{
						case "Hurt":
						{
							TextMeshHelper levelText = infoChild.FindChild("Count").GetComponent<TextMeshHelper>();
							// Shows the shop level after the current one.
							int nextShopLevel = ShopLevelController.GetShopLevel() + 1;
							levelText.SetText(nextShopLevel.ToString());
							break;
						}
						case "Item_0":
							// A single present is placed at x 60. With more than one, Item_0 moves
							// to x -30 and Item_1 sits at x 140.
							infoChild.localPosition = ((this.m_SpecialItemList.Count != 1) ? new Vector3(-30f, 0f, -1f) : new Vector3(60f, 0f, -1f));
							infoChild.gameObject.SetActive(true);
							if (slot != 0)
							{
								break;
							}
							Debug.LogError("Item_0:" + objectName);
							infoChild.FindChild("ItemIcon").GetComponent<ItemIconSprite>().SetSprite(objectName, null);
							infoChild.FindChild("ItemCount").GetComponent<TextMeshHelper>().SetText(specialPresent.ItemCount.ToString());
							break;
						case "Item_1":
							if (this.m_SpecialItemList.Count >= 2)
							{
								infoChild.localPosition = new Vector3(140f, 0f, -1f);
								infoChild.gameObject.SetActive(true);
								infoChild.FindChild("ItemIcon").GetComponent<ItemIconSprite>().SetSprite(objectName, null);
								infoChild.FindChild("ItemCount").GetComponent<TextMeshHelper>().SetText(specialPresent.ItemCount.ToString());
							}
							else
							{
								infoChild.gameObject.SetActive(false);
							}
							break;
						case "Title":
							infoChild.GetComponent<TextMeshHelper>().SetTextByKeyString("SPECIAL_PRESENT_BONUS", true, string.Empty);
							break;
						}
					}
				}
			}
			else
			{
				this.m_SpecialItemIcon[slot].gameObject.SetActive(false);
			}
		}
		// Plays "<name>_startAnimation" on every active descendant that has the clip. The start
		// flag then starts the 1.5 second delay in Opened.
		this.UIAnimation("start", base.transform, false);
		this.m_StartDelayFlag = true;
	}

	private void SetMemoIncentiveCount(int baseMoney, int baseExp, OrderShopCatManager cat)
	{
		this.m_MoneyCount.SetText(baseMoney.ToString());
		this.m_ExpCount.SetText(baseExp.ToString());
		// This is the same condition that makes SetClearAnimation choose "clearCampaign", so the
		// memo color and the clear animation agree.
		if (EventController.IS_COIN_INCREASE_CAMPAIGN || (EventController.IS_ORDER_REWARD_BONUS_EVENT && EventController.IsOrderRewardBonusEvent(cat.m_OrderId)))
		{
			this.m_MoneyCount.Color = this.COIN_CAMPAIGN_COLOR;
			this.m_MoneyCount.SetColor(this.COIN_CAMPAIGN_COLOR);
		}
		else
		{
			this.m_MoneyCount.Color = Color.black;
			this.m_MoneyCount.SetColor(Color.black);
		}
		this.m_ClearMoneyAnimationFont.GetComponent<TextMesh>().characterSize = (float)((baseMoney <= 99999) ? ((baseMoney <= 9999) ? ((baseMoney <= 999) ? 16 : 16) : 16) : 16);
		this.m_ClearMoneyAnimationFont.SetText(baseMoney.ToString());
		this.m_ClearMoneyCampaignAnimationFont.GetComponent<TextMesh>().characterSize = (float)((baseMoney <= 99999) ? ((baseMoney <= 9999) ? ((baseMoney <= 999) ? 16 : 16) : 16) : 16);
		this.m_ClearMoneyCampaignAnimationFont.SetText(baseMoney.ToString());
	}

	private void MoneyBonusOnStart()
	{
		foreach (Transform child in this.m_BonusMoney.transform)
		{
			TextMeshHelper label = child.GetComponent<TextMeshHelper>();
			if (label != null)
			{
				label.SetAlpha(1f);
			}
			exSprite sprite = child.GetComponent<exSprite>();
			if (sprite != null)
			{
				sprite.color = Color.white;
			}
			child.gameObject.SetActive(true);
		}
	}

	private void MoneyBonusOnUpdate()
	{
		this.m_MoneyTimer += Time.deltaTime;
		// The fade starts after 0.7 s. Alpha is 1 at 0.7 s, 0.5 at 0.85 s and 0 at 1.0 s, and it
		// goes negative after that.
		float alpha = (1f - this.m_MoneyTimer) / 0.3f;
		if (this.m_MoneyTimer > 0.7f)
		{
			foreach (Transform child in this.m_BonusMoney.transform)
			{
				TextMeshHelper label = child.GetComponent<TextMeshHelper>();
				if (label != null)
				{
					label.SetAlpha(alpha);
				}
				exSprite sprite = child.GetComponent<exSprite>();
				if (sprite != null)
				{
					sprite.color = new Color(1f, 1f, 1f, alpha);
				}
			}
		}
	}

	private void MoneyBonusOnCompleate(List<float> moneyList)
	{
		// Reads entries 0 and 1 of the list, so it needs at least two values.
		UIController.SetCountText(this.m_MoneyCount, 10f, moneyList[0], moneyList[1], null, null, 0f);
		foreach (Transform child in this.m_BonusMoney.transform)
		{
			child.gameObject.SetActive(false);
		}
	}

	private void ExpBonusOnStart()
	{
		foreach (Transform child in this.m_BonusExperience.transform)
		{
			TextMeshHelper label = child.GetComponent<TextMeshHelper>();
			if (label != null)
			{
				label.SetAlpha(1f);
			}
			exSprite sprite = child.GetComponent<exSprite>();
			if (sprite != null)
			{
				sprite.color = Color.white;
			}
			child.gameObject.SetActive(true);
		}
	}

	private void ExpBonusOnUpdate()
	{
		this.m_ExpTimer += Time.deltaTime;
		// Uses the same fade timing as the money bonus: alpha goes from 1 at 0.7 s to 0 at 1.0 s.
		float alpha = (1f - this.m_ExpTimer) / 0.3f;
		if (this.m_ExpTimer > 0.7f)
		{
			foreach (Transform child in this.m_BonusExperience.transform)
			{
				TextMeshHelper label = child.GetComponent<TextMeshHelper>();
				if (label != null)
				{
					label.SetAlpha(alpha);
				}
				exSprite sprite = child.GetComponent<exSprite>();
				if (sprite != null)
				{
					sprite.color = new Color(1f, 1f, 1f, alpha);
				}
			}
		}
	}

	private void ExpBonusOnCompleate(List<float> expList)
	{
		// Reads entries 0 and 1 of the list, so it needs at least two values.
		UIController.SetCountText(this.m_ExpCount, 10f, expList[0], expList[1], null, null, 0f);
		foreach (Transform child in this.m_BonusExperience.transform)
		{
			child.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Shows only the option children whose names are in the cat's OptionList. MABUTA is tinted
	/// with the body color and FLOWER_BASE with the flower color.
	/// </summary>
	private void SetCatLooks(OrderShopCatManager cat)
	{
		foreach (Transform part in this.m_VisitorCat)
		{
			if (part.name == "Options")
			{
				foreach (Transform option in part)
				{
					if (cat.m_CatLooks.OptionList.Contains(option.name))
					{
						option.gameObject.SetActive(true);
						if (option.name == "MABUTA")
						{
							option.GetComponent<exSprite>().color = cat.m_CatLooks.COROL;
						}
						else if (option.name == "FLOWER_BASE")
						{
							option.GetComponent<exSprite>().color = cat.m_CatLooks.FlowerColor;
						}
					}
					else
					{
						option.gameObject.SetActive(false);
					}
				}
			}
			else if (part.name == "Head")
			{
				foreach (Transform headPart in part)
				{
					if (headPart.name == "Eye")
					{
						// This flag is also read later by SetVisitorCatFace, so that face changes
						// keep the cute-eye variant.
						this.m_CuteEyeFlag = cat.m_CatLooks.OptionList.Contains("CUTEEYE");
						int eyeSpriteId = (!this.m_CuteEyeFlag) ? headPart.GetComponent<exSprite>().atlas.GetIndexByName("order_catFaceNormal") : headPart.GetComponent<exSprite>().atlas.GetIndexByName("order_catFaceNormalCatE");
						headPart.GetComponent<exSprite>().SetSprite(headPart.GetComponent<exSprite>().atlas, eyeSpriteId, false);
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Recursively plays the clip "&lt;object&gt;_&lt;type&gt;Animation" on each active object that
	/// has it. The root is included only when parentanimation is true. Each call visits a child
	/// through its parent's loop and then recurses with parentanimation false, so every descendant
	/// is handled once. For "stop", an object without a matching clip has its animation stopped and
	/// its clear or clearCampaign clip rewound to 0.
	/// </summary>
	private void UIAnimation(string type, Transform parent, bool parentanimation = false)
	{
		if (parentanimation && parent.animation != null)
		{
			string clipName = parent.name + "_" + type + "Animation";
			if (parent.animation[clipName] != null && parent.gameObject.activeSelf)
			{
				parent.animation.Play(clipName);
			}
		}
		foreach (Transform child in parent)
		{
			if (child.animation != null)
			{
				string clipName = child.name + "_" + type + "Animation";
				if (child.animation[clipName] != null && child.gameObject.activeSelf)
				{
					child.animation.Play(clipName);
				}
				else if (type == "stop")
				{
					child.animation.Stop();
					if (child.animation[child.name + "_clearAnimation"] != null)
					{
						child.animation[child.name + "_clearAnimation"].time = 0f;
					}
					else if (child.animation[child.name + "_clearCampaignAnimation"] != null)
					{
						child.animation[child.name + "_clearCampaignAnimation"].time = 0f;
					}
				}
			}
			this.UIAnimation(type, child, false);
		}
	}

	/// <summary>
	/// Returns true when the slot holds an item. The needed count is stored even for an empty slot,
	/// and the counter and check mark are hidden first in every case.
	/// </summary>
	private bool SetOrderItemSprite(int orderNum, ItemList item, int needCount)
	{
		this.m_NeedItemCount[orderNum] = needCount;
		this.m_OrderAddCounter[orderNum].gameObject.SetActive(false);
		this.m_ItemCheckMark[orderNum].gameObject.SetActive(false);
		if (item != ItemList.NONE)
		{
			this.m_OrderSpriteBase[orderNum].gameObject.SetActive(true);
			this.m_OrderSpriteBase[orderNum].GetComponent<ItemIconSprite>().SetSprite(item, null);
			this.m_OrderCountFont[orderNum].SetText(needCount.ToString());
			this.m_OrderAddCounter[orderNum].gameObject.SetActive(false);
			this.m_ShopItemCount[orderNum].SetItemParam(item, needCount, orderNum);
			this.m_ShopItemSprite[orderNum].GetComponent<ItemIconSprite>().SetSprite(item, null);
			this.m_ShopItemSprite[orderNum].transform.parent.gameObject.SetActive(true);
			this.m_SoldOutItemSprite[orderNum].GetComponent<ItemIconSprite>().SetSprite(item, null);
			return true;
		}
		this.m_OrderSpriteBase[orderNum].gameObject.SetActive(false);
		this.m_ShopItemSprite[orderNum].transform.parent.gameObject.SetActive(false);
		return false;
	}

	/// <summary>
	/// Example: with the default delay of 4 during a campaign and a cat with at most one present,
	/// the countdown is 5.5 s; with two or more presents it is 4 s. Outside campaigns the countdown
	/// equals the delay.
	/// </summary>
	public void SetClearAnimation(float delay = 4f, int orderId = 1)
	{
		this.SetVisitorCatFace("clear");
		if (!EventController.IS_COIN_INCREASE_CAMPAIGN && (!EventController.IS_ORDER_REWARD_BONUS_EVENT || !EventController.IsOrderRewardBonusEvent(orderId)))
		{
			this.UIAnimation("clear", base.transform, false);
			this.m_ClearDelayTime = delay;
		}
		else
		{
			this.UIAnimation("clearCampaign", base.transform, false);
			this.m_ClearDelayTime = ((this.lastSetOrderCat.m_SpecialItemList.Count <= 1) ? (delay + 1.5f) : delay);
		}
		this.m_ClearDelayFlag = true;
	}

	public void StopClearAnimation()
	{
		this.UIAnimation("stop", base.transform, false);
	}

	public void SetVisitorCatFace(string type)
	{
		int index = 0;
		switch (type)
		{
		case "clear":
			index = this.m_CatEye.atlas.GetIndexByName((!this.m_CuteEyeFlag) ? "order_catFaceHappy" : "order_catFaceHappyCatE");
			break;
		default:
			index = this.m_CatEye.atlas.GetIndexByName((!this.m_CuteEyeFlag) ? "order_catFaceNormal" : "order_catFaceNormalCatE");
			break;
		}
		this.m_CatEye.SetSprite(this.m_CatEye.atlas, index, false);
	}

	/// <summary>
	/// Does nothing during the clear countdown. Example: with 3 needed, a count of 2 shows the
	/// counter "2", while a count of 3 or more shows the check mark. A needed count of 0 hides
	/// both.
	/// </summary>
	public void AddItemCount(int orderNum, int count)
	{
		if (!this.m_ClearDelayFlag)
		{
			if (this.m_NeedItemCount[orderNum] != 0)
			{
				if (this.m_NeedItemCount[orderNum] > count)
				{
					this.m_ItemCheckMark[orderNum].gameObject.SetActive(false);
					this.m_OrderAddCounter[orderNum].gameObject.SetActive(true);
					this.m_OrderAddCounter[orderNum].FindChild("Count").GetComponent<TextMeshHelper>().SetText(count.ToString());
				}
				else
				{
					this.m_ItemCheckMark[orderNum].gameObject.SetActive(true);
					this.m_OrderAddCounter[orderNum].gameObject.SetActive(false);
				}
			}
			else
			{
				this.m_ItemCheckMark[orderNum].gameObject.SetActive(false);
				this.m_OrderAddCounter[orderNum].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Idle clips restart only when the root's own Animation has stopped, so tap and start clips
	/// can finish before idling resumes.
	/// </summary>
	public void UsualAnimationCheck()
	{
		if (!this.m_VisitorCat.animation.isPlaying)
		{
			this.UIAnimation(ShopOrderDialog.AnimationType.usual.ToString(), this.m_VisitorCat, true);
		}
		if (!this.m_ClerkCat.animation.isPlaying)
		{
			this.UIAnimation(ShopOrderDialog.AnimationType.usual.ToString(), this.m_ClerkCat, true);
		}
	}

	public void OrderListIconCheck()
	{
		// While bags are present, the button and its icon are drawn at half alpha and the collider
		// is disabled. This runs every frame from Opened.
		if (this.m_BagPrefab.childCount > 0)
		{
			this.m_OrderListButton.GetComponent<exSprite>().color = new Color(1f, 1f, 1f, 0.5f);
			this.m_OrderListButton.FindChild("Icon").GetComponent<exSprite>().color = new Color(1f, 1f, 1f, 0.5f);
			this.m_OrderListButton.GetComponent<BoxCollider>().enabled = false;
		}
		else
		{
			this.m_OrderListButton.GetComponent<exSprite>().color = Color.white;
			this.m_OrderListButton.FindChild("Icon").GetComponent<exSprite>().color = Color.white;
			this.m_OrderListButton.GetComponent<BoxCollider>().enabled = true;
		}
	}

	/// <summary>
	/// Skips the rest of the clear countdown without closing the dialog itself.
	/// </summary>
	public void TouchShopOrderButton()
	{
		if (this.m_ClearDelayFlag)
		{
			OrderAddMoney.sInstance.AddMoneyCounter();
			ShopOrderManager.sInstance.ClearOrderFieldAction();
			this.m_ClearDelayFlag = false;
		}
	}

	public override bool IsMoneyEnable()
	{
		return false;
	}
}
