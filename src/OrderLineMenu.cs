/*
 * Drives one entry in an order line list. The entry shows either a cat's order memo (items,
 * counts, reward, experience, special presents and cat looks) or a revisit countdown for a waiting
 * slot, and it forwards button presses to dialogs. SetOrderLineMenu, SetOrderLineWait and
 * SetOrderLineMove switch between these states by setting m_TimeCountFlag and m_MovingFlag and by
 * toggling child objects by name. Update advances the countdown from m_RevisitTime every frame and
 * moves the entry to the moving state once the countdown ends. Skipping writes the current time
 * into m_RevisitTime and into ShopLineManager's shared wait list at m_WaitId, so SetOrderLineWait
 * must assign a slot first.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using UnityEngine;

////////////////////////////////////////////////////////////////////////////////
// 
//  MENU___OrderLineMenu
//  OrderLine側で使うメニュークラス
// 
////////////////////////////////////////////////////////////////////////////////
public class OrderLineMenu : MonoBehaviour
{
	public int m_OrderId;
	public exAtlas m_MainAtlas;
	public TextMeshHelper m_TimerTextMesh;
	public exSpriteBorder m_TimerMeter;
	public GameObject m_ShortageButton;
	public exSpriteAnimation m_CatAnimation;
	public Transform m_CatOptionList;
	/// <summary>
	/// Full countdown length, 300 in the units GetDiffTime returns. Update divides by it to get the
	/// meter fraction, so a zero here makes that fraction non-finite.
	/// </summary>
	public long m_RevisitWaitTime = 5*60;
	/// <summary>
	/// True only while a waiting slot counts down; ButtonReleased then sends taps to the ruby skip
	/// dialog instead of the order dialogs.
	/// </summary>
	public bool m_TimeCountFlag;

	/// <summary>
	/// Timestamp at which the waiting slot is due, copied from
	/// ShopLineManager.m_WaitTimeList[m_WaitId] by SetOrderLineWait.
	/// </summary>
	private long m_RevisitTime;
	/// <summary>
	/// Parallel to m_OrderItemCount: entry i here needs m_OrderItemCount[i] pieces, and
	/// SetOrderLineMenu refills both lists together.
	/// </summary>
	private List<ItemList> m_OrderItem = new List<ItemList>();
	private List<int> m_OrderItemCount = new List<int>();
	/// <summary>
	/// Set once the countdown has ended; OK taps are then ignored.
	/// </summary>
	private bool m_MovingFlag;
	private OrderShopCatManager m_CatMng;

	private bool m_FlashFlag;
	public exSpriteAnimation m_FlashAnimation;

	public exGUIBorder m_NormalMemoBorder;
	public exGUIBorder m_SpecialMemoBorder;

	/// <summary>
	/// Index into ShopLineManager.m_WaitTimeList; -1 means no slot, and it is reset to -1 when the
	/// countdown ends.
	/// </summary>
	private int m_WaitId = -1;

	private Color NORMAL_TEXT_COLOR = new Color(0.596f, 0.525f, 0.443f);
	private Color FISH_TEXT_COLOR = new Color(1, 0.267f, 0.447f);
	private Color NORMAL_OUTLINE_COLOR = Color.clear;
	private Color FISH_OUTLINE_COLOR = new Color(0.66f, 0.337f, 0.019f, 1f);

	private Color NORMAL_TITLE_COLOR = new Color(0.757f, 0.714f, 0.647f);
	private Color FISH_TITLE_COLOR = new Color(0.353f, 0.678f, 1);

	private Color NORMAL_PAPER_COLOR = Color.white;
	private Color FISH_PAPER_COLOR = new Color(0.631f, 0.929f, 0.988f);

	private Color DEFAULT_SHOP_LABEL_COLOR_BLUE = new Color(77f/255, 196f/255, 255/255f);
	private Color DEFAULT_SHOP_LABEL_COLOR_RED = new Color(1, 98f/255, 146f/255);
	private Color EVENT_SHOP_LABEL_COLOR       = new Color(1, 150f/255, 72f/255);

	////////////////////////////////////////////////////////////////
	// build-in methods
	
	//==============================
	/*! @brief     ボタン取得時
		@param     
		@retval    
	 */
	public void ButtonReleased(ButtonManager iButton)
	{
		// The checks run in order: a counting entry opens the skip dialog, a moving entry ignores
		// the tap, the already selected cat closes the order line dialog, and any other cat
		// reopens the shop order dialog.
		if(iButton.GetComponent<OrderLineMenu>() != null || iButton.name == "ButtonOK")
		{
			//花コンボ注文書枚数増加中のアニメーションを止める
			if(OrderAddMoney.sInstance != null)
				OrderAddMoney.sInstance.ResetAnimation();
			
			//流れるお客さんに対して、スキップボタンが押された時
			if(m_TimeCountFlag)
			{
				// The raw GameController difference, the negation of this class's GetDiffTime,
				// sets the ruby cost; the dialog gets this object and the "skiptime" key.
				int wDiffTime = GameController.GetDiffTime(this.m_RevisitTime);
				UIController.OpenUseRubyDialog(GameController.getShortageRubyCount(wDiffTime), this.gameObject, "skiptime");
				return;
			}

			//待機中のお客さんに対してはスルー
			if(m_MovingFlag)
			{
				return;
			}

			//同じキャットの場合はダイアログを閉じる
			if(m_CatMng.transform.name == UIController.GetDialog<ShopOrderDialog>().m_SelectCatName)
			{
				UIController.CloseDialog("DialogOrderLine");
				return;
			}

			//違うキャットの場合はOrderダイアログを開く
			OrderLineDialog wOrderDialog = null;
			// Every dialog named DialogOrderLine is hidden by zero scale and deactivation, and
			// background, forefront panel and touch are restored; the last one found keeps its
			// component so its textures are released only after the shop order dialog has opened.
			foreach(var wObj in UIController.DialogList)
			{
				if(wObj.name == "DialogOrderLine")
				{
					wObj.transform.localScale = Vector3.zero;

					wOrderDialog = wObj.GetComponent<OrderLineDialog>();
					BackGroundAnimation.sInstance.SetBg(false);
					DialogManager.I.ForefrontPanel = ShopOrderDialog.sInstance;
					TouchController.m_TouchableFlag = true;

					//ダイアログを非アクティブにする
					wObj.SetActive(false);
				}
			}
			
			DialogManager.I.ClearStack();
			
			UIController.OpenShopOrderDialog(m_CatMng);
			if(wOrderDialog != null)
				wOrderDialog.TextureRelease();
		}
		else if(iButton.name == "ButtonByeBye")
		{
			// Registers the leaving cat with ShopLineManager before the close. The close callback
			// also closes DialogShopOrder when that dialog shows this cat or money has already
			// been added.
			TutorialController.CatByebye();
			ShopLineManager.sInstance.SetByeByeCat(m_CatMng);
			
			UIController.CloseDialog("DialogOrderLine", 
            () => {
								var wOrderDialog = UIController.GetDialog<ShopOrderDialog>();
			    				if (m_CatMng.transform.name == wOrderDialog.m_SelectCatName ||
									(OrderAddMoney.sInstance != null && OrderAddMoney.sInstance.m_AlreadyAddMoneyFlag) )
								{
				    				UIController.CloseDialog("DialogShopOrder");
								}
			    			}
			);

            TutorialController.OnCancelOrder(m_CatMng);

			if( GameController.sInstance.m_OrderList.IsFishingOrder( m_CatMng.m_OrderId ) )
			{
				// 釣り注文中に帰って行ってもらったらチュートリアル完了する
				Tutorial_FishingOrderComplete.OnFinishFishingOrder();
			}
		}
		else if(iButton.name == "ShortageButton")
		{
			// Outside the countdown this button press does nothing.
			if(m_TimeCountFlag)
			{
				int wDiffTime = GameController.GetDiffTime(this.m_RevisitTime);
				UIController.OpenUseRubyDialog(GameController.getShortageRubyCount(wDiffTime), this.gameObject, "skiptime");
			}
		}
	}
	
	//==============================
	/*! @brief     最初の1フレーム目に呼ばれる
		@param     
		@retval    
	 */
	void Start()
	{
	}
	
	//==============================
	void Update()
	{
		//タイマーのカウント
		if(m_TimeCountFlag)
		{
			// Remaining time, for example 240 of 300 gives (300-240)/300 = 0.2, so the meter fills
			// as time passes; only the upper end is clamped to 1.
			long wDiffTime = this.GetDiffTime();
			float value = (float)(m_RevisitWaitTime -  wDiffTime) / (float)m_RevisitWaitTime;
			m_TimerMeter.scale = new Vector2(value < 1.0f ? value : 1.0f, 1);

			//タイムの時間表示を更新
			m_TimerTextMesh.SetText(GameController.sInstance.ConvertTimer((int)wDiffTime));
			
			//時間が過ぎたら0にする
			if(wDiffTime <= 0)
			{
				// Switches to the same moving layout as SetOrderLineMove. Clearing m_WaitId is
				// harmless because SkipTime checks m_TimeCountFlag, now false, before it indexes
				// the list.
				m_TimerTextMesh.SetText(GameString.GetString("ORDERLINEMOVE"));
				m_ShortageButton.SetActive(false);
				m_TimeCountFlag = false;
				m_MovingFlag = true;
				
				m_WaitId = -1;
			}
		}

		//待機時にキャラがループしていたらループアニメーションさせる
		if(m_CatAnimation.gameObject.activeSelf && !m_CatAnimation.IsPlaying())
		{
			// Restarts the "waitflont" idle whenever the visible cat animation stops, and re-syncs
			// every option child each time.
			m_CatAnimation.Play("waitflont");
			
			foreach(Transform wOptionObj in m_CatOptionList)
			{
				wOptionObj.GetComponent<CatOptionAnimationManager>().SetAnimation();
			}
		}
	}

	/// <summary>
	/// Waits a random 0.5 to 3.0 seconds, shows the flash for 0.4 seconds, then hides it;
	/// m_FlashFlag stays true for the whole run.
	/// </summary>
	private IEnumerator FlashAnimation()
	{
		this.m_FlashFlag = true;
		yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 3.0f));
		
		this.m_FlashAnimation.gameObject.SetActive(true);
		this.m_FlashAnimation.Play("FlashAnimation");
		yield return new WaitForSeconds(0.4f);
		
		m_FlashAnimation.gameObject.SetActive(false);
		
		this.m_FlashFlag = false;
	}
	#region LogicMethods
	////////////////////////////ー/////////////////////////////////
	// LogicMethods
	
	//==============================
	public long GetDiffTime()
	{
		// Negated so that a positive result means time still remains and zero or less means the
		// slot is due.
		return -GameController.GetDiffTime(this.m_RevisitTime);
	}
	
	//==============================
	public void SkipTime()
	{
		// Setting the revisit time to now makes the next Update see no remaining time and move the
		// entry. Writing the shared list keeps the slot skipped when SetOrderLineWait rebuilds the
		// entry.
		if(m_TimeCountFlag)
		{
			this.m_RevisitTime = GameController.GetNowTime();
			ShopLineManager.sInstance.m_WaitTimeList[m_WaitId] = GameController.GetNowTime();
		}
	}
	
	//==============================
	public void SkipTimeAll()
	{
		// Covers only active siblings under the same parent; SkipTime itself ignores entries that
		// are not counting.
		foreach(Transform wOrderLineBase in this.transform.parent)
		{
			OrderLineMenu wOrderLineMenu = wOrderLineBase.GetComponent<OrderLineMenu>();
			if(wOrderLineMenu != null && wOrderLineBase.gameObject.activeSelf)
				wOrderLineMenu.SkipTime();
		}
	}
	#endregion
	
	//==============================
	public void SendSkipTimeActionLog(bool isSkipAll, string useRuby)
	{
		// For skip-all, counts entries under StartPoint/ScrollObj that are counting and have a
		// positive wait length; if that path is missing the count stays 0. A single skip logs 1.
		int wSkipNum = 0;
		if(isSkipAll)
		{
			Transform wParentObj = UIController.GetDialog<OrderLineDialog>().transform.FindChild("StartPoint/ScrollObj");
			if(wParentObj != null)
			{
				foreach(Transform wChild in wParentObj)
				{
					OrderLineMenu wLineMenu = wChild.GetComponent<OrderLineMenu>();
					if(wLineMenu != null &&  wLineMenu.m_TimeCountFlag && 0 < wLineMenu.m_RevisitWaitTime)
					{
						wSkipNum++;
					}
				}
			}
		}
		else
		{
			wSkipNum = 1;
		}
		
		WebRequest.sInstance.sendSkiptimeActionLog(UseRubyType.skiptime_visitor.ToString(), "", "", wSkipNum, useRuby);
	}
	
	//==============================
	public void SetOrderLineMenu(OrderShopCatManager order)
	{
		// Resets both flags for the order state; m_WaitId keeps its value.
		m_CatMng = order;
		m_OrderId = m_CatMng.m_OrderId;
		m_MovingFlag = false;
		m_TimeCountFlag = false;

		OrderList wOrderList = GameController.sInstance.m_OrderList;

		//▼ 魚コン判定
		bool wIsFishOrder = false;
		// An order counts as fish if any of its four slots names an item whose ShopType is FISH.
		if( IsFishOrder(wOrderList.Param[m_OrderId].Order_0) ||
			IsFishOrder(wOrderList.Param[m_OrderId].Order_1) ||
			IsFishOrder(wOrderList.Param[m_OrderId].Order_2) ||
			IsFishOrder(wOrderList.Param[m_OrderId].Order_3) )
		{
			wIsFishOrder = true;
		}

		// With the colors used below, flower-bed orders get the same title and paper colors as
		// normal ones.
		bool wIsFlowerBedOrder = false;
		if( IsFlowerBedOrder(wOrderList.Param[m_OrderId].Order_0) ||
			IsFlowerBedOrder(wOrderList.Param[m_OrderId].Order_1) ||
			IsFlowerBedOrder(wOrderList.Param[m_OrderId].Order_2) ||
			IsFlowerBedOrder(wOrderList.Param[m_OrderId].Order_3) )
		{
			wIsFlowerBedOrder = true;
		}
		//▲ 魚コン判定

		m_OrderItem.Clear();
		m_OrderItemCount.Clear();

		// NONE slots are skipped, so slots A, NONE, B give [A, B]; Item_1 then shows B and Item_2
		// is hidden.
		if(wOrderList.Param[m_OrderId].Order_0 != ItemList.NONE)
		{
			m_OrderItem.Add(wOrderList.Param[m_OrderId].Order_0);
			m_OrderItemCount.Add(wOrderList.Param[m_OrderId].OrderCount_0);
		}
		
		if(wOrderList.Param[m_OrderId].Order_1 != ItemList.NONE)
		{
			m_OrderItem.Add(wOrderList.Param[m_OrderId].Order_1);
			m_OrderItemCount.Add(wOrderList.Param[m_OrderId].OrderCount_1);
		}
		if(wOrderList.Param[m_OrderId].Order_2 != ItemList.NONE)
		{
			m_OrderItem.Add(wOrderList.Param[m_OrderId].Order_2);
			m_OrderItemCount.Add(wOrderList.Param[m_OrderId].OrderCount_2);
		}
		if(wOrderList.Param[m_OrderId].Order_3 != ItemList.NONE)
		{
			m_OrderItem.Add(wOrderList.Param[m_OrderId].Order_3);
			m_OrderItemCount.Add(wOrderList.Param[m_OrderId].OrderCount_3);
		}

		// Children without a case keep their active state, so MemoTitle stays as SetOrderLineWait
		// or SetOrderLineMove left it.
		foreach(Transform child in transform)
		{
			switch(child.name)
			{

			case "ButtonByeBye":
			case "ButtonOK":
			case "CatParent":
			case "Lines":
				child.gameObject.SetActive(true);
				break;
			case "Exp":
				child.gameObject.SetActive(true);
				TextMeshHelper wExpText = child.FindChild("Text").GetComponent<TextMeshHelper>();
				wExpText.Color = NORMAL_TEXT_COLOR;
				wExpText.OutlineColor = NORMAL_OUTLINE_COLOR;
				wExpText.SetText(wOrderList.Param[m_OrderId].ExperiencePoint.ToString());
				break;
			// Requires at least one order item, because SetUpItem indexes m_OrderItem[0].
			case "Item_0":
				SetUpItem(child, 0);
				break;
			case "Item_1":
				// Slot 1 exists only when Count is at least 2.
				if(1 < m_OrderItem.Count)
				{
					SetUpItem(child, 1);
				}
				else
				{
					child.gameObject.SetActive(false);
				}
				break;
			case "Item_2":
				if(2 < m_OrderItem.Count)
				{
					SetUpItem(child, 2);
				}
				else
				{
					child.gameObject.SetActive(false);
				}
				break;
			case "Item_3":
				if(3 < m_OrderItem.Count)
				{
					SetUpItem(child, 3);

				}
				else
				{
					child.gameObject.SetActive(false);
				}
				break;
			case "Money":
				child.gameObject.SetActive(true);
				int wMoney = ShopOrderManager.sInstance.GetOrderMoney(m_OrderId);
				string wMoneyString = wMoney.ToString();
				TextMeshHelper wMoneyText = child.FindChild("Text").GetComponent<TextMeshHelper>();
				// Five digits or fewer use size 9 and six or more use 8: 12345 gives 9, 123456
				// gives 8.
				wMoneyText.GetComponent<TextMesh>().characterSize = wMoneyString.Length < 6 ? 9 : 8;
				wMoneyText.Color = NORMAL_TEXT_COLOR;
				if ( EventController.IS_COIN_INCREASE_CAMPAIGN ||
					(EventController.IS_ORDER_REWARD_BONUS_EVENT && EventController.IsOrderRewardBonusEvent(m_OrderId)) )
				{
					wMoneyText.Color = FISH_TEXT_COLOR;
				}
				wMoneyText.OutlineColor = NORMAL_OUTLINE_COLOR;
				wMoneyText.SetText(wMoneyString);

				break;
			case "SpecialItems":
				child.gameObject.SetActive(true);

				int wIndex = 0;
				ItemListParam wItemListParam = GameController.sInstance.m_ItemList;
				// The nth child pairs with the nth special present; a missing entry or an ItemId
				// of -1 hides that child but still advances wIndex.
				foreach(Transform wItemObj in child)
				{
					//表示するアイテムがない時は非表示にする
					if(m_CatMng.m_SpecialItemList.Count <= 0 + wIndex || m_CatMng.m_SpecialItemList[wIndex].ItemId == -1)
					{
						wItemObj.gameObject.SetActive(false);
						wIndex++;
						continue;
					}
					else
					{
						wItemObj.gameObject.SetActive(true);
					}

					OrderShopModel.SpecialPresent wSpecialItem = m_CatMng.m_SpecialItemList[wIndex];
					// ItemId indexes the item table to get the item enum, and the enum's int value
					// indexes it again below.
					ItemList wItemList = wItemListParam.Param[wSpecialItem.ItemId].ObjectName;

					Transform wItemIconObj = wItemObj.FindChild("Item");
					ItemIconSprite wIconSprite = wItemIconObj.GetComponent<ItemIconSprite>();
					// Hidden presents show a 50x50 present box instead of the 60x60 item icon.
					if(!wSpecialItem.HideIcon)
					{
						wIconSprite.SetSprite(wItemList, new Vector2(60, 60));
					}
					else
					{
						wIconSprite.SetImage("PresentBoxRed", new Vector2(50, 50));
					}

					var wInnerClass = GameController.sInstance.m_ItemList.Param[(int)wItemList];
					int wEventId = wInnerClass.EventId;
					DateTimeOffset wNow = DateTime.Now;
					DateTimeOffset wEndDate = DateTimeOffset.Parse(EventController.SNOOPY_COIN_CAMPAIGN_END_DATE);
					// Event items get the event label color and a 57 icon and are hidden after the
					// campaign end date or while the campaign is off; other items are blue for
					// Item_0 and red otherwise.
					if(wEventId > 0)
					{
						wItemObj.GetComponent<exSprite>().color = EVENT_SHOP_LABEL_COLOR;
						wIconSprite.SetScale(new Vector2(57, 57));
						if(wNow > wEndDate || !EventController.IS_SNOOPY_COIN_CAMPAIGN)
							wItemObj.gameObject.SetActive(false);
					}
					else
					{
						wItemObj.GetComponent<exSprite>().color = wItemObj.name == "Item_0" ?
							DEFAULT_SHOP_LABEL_COLOR_BLUE : DEFAULT_SHOP_LABEL_COLOR_RED;
					}

					// Under the same condition that deactivated wItemObj, its icon child is
					// switched on; it shows only if the parent is activated again.
					if(wEventId > 0)
					{
						if(wNow > wEndDate || !EventController.IS_SNOOPY_COIN_CAMPAIGN)
							wItemIconObj.gameObject.SetActive(true);
					}

					wItemObj.FindChild("Item_Coin").gameObject.SetActive(false);

					wIndex++;
				}

				break;
			case "Timer":
				// The countdown timer is hidden in the order state.
				child.gameObject.SetActive(false);
				break;
			case "Title":
				child.gameObject.SetActive(true);
				TextMeshHelper wTitleText = child.GetComponent<TextMeshHelper>(); 
				if(wIsFishOrder)
					wTitleText.Color = FISH_TITLE_COLOR;
				else if (wIsFlowerBedOrder)
					wTitleText.Color = NORMAL_TITLE_COLOR;
				else
					wTitleText.Color = NORMAL_TITLE_COLOR;
				wTitleText.SetTextByKeyString("NORMAL_MEMO_TITLE", true, "");
				break;
			}
		}

		//▼ Memo か SpecialMemo の画像を選択
		exSpriteBorder wSpriteBorder = this.GetComponent<exSpriteBorder>();
		// Fish orders tint the paper; every branch then uses the normal memo border with the
		// "order_paper" sprite.
		if(wIsFishOrder)
		{
			wSpriteBorder.color = FISH_PAPER_COLOR;
		}
		else if ( wIsFlowerBedOrder )
		{
			wSpriteBorder.color = NORMAL_PAPER_COLOR;
		}
		else
		{
			wSpriteBorder.color = NORMAL_PAPER_COLOR;
		}
		wSpriteBorder.SetBorder(m_NormalMemoBorder, wSpriteBorder.atlas, wSpriteBorder.atlas.GetIndexByName("order_paper"));
		//▲ Memo か SpecialMemo の画像を選択

		
		//▼ 猫の設定
		this.m_CatAnimation.GetComponent<exSprite>().color = order.m_CatLooks.COROL;
		
		// Each option child is active only if its name is in OptionList; MABUTA takes the cat
		// color and FLOWER_BASE takes the flower color.
		Transform wOptionParent = m_CatAnimation.transform.FindChild("Option");
		foreach( Transform wOptionObj in wOptionParent )
		{
			if( order.m_CatLooks.OptionList.Contains(wOptionObj.name) )
			{
				wOptionObj.gameObject.SetActive(true);
				if( wOptionObj.name == "MABUTA" )
				{
					wOptionObj.GetComponent<exSprite>().color = order.m_CatLooks.COROL;
				}
				//花の色
				if( wOptionObj.name == "FLOWER_BASE" )
				{
					wOptionObj.GetComponent<exSprite>().color = order.m_CatLooks.FlowerColor;
				}
			}
			else
			{
				wOptionObj.gameObject.SetActive(false);
			}
		}
		//▲ 猫の設定
	}

	public void SetOrderLineWait(int id)
	{
		// id must be a valid index into m_WaitTimeList; the countdown starts from the time stored
		// there.
		m_WaitId = id;
		
		m_RevisitTime = ShopLineManager.sInstance.m_WaitTimeList[m_WaitId];
		m_MovingFlag = false;
		m_TimeCountFlag = true;
		
		m_ShortageButton.SetActive(true);
		
		foreach(Transform child in transform)
		{
			switch(child.name)
			{
			case "Lines":
			case "MemoTitle":
			case "Timer":
				child.gameObject.SetActive(true);
				break;
			default:
				child.gameObject.SetActive(false);
				break;
			}
		}
		
		// The half-alpha paper marks the entry as a placeholder; SetOrderLineMenu sets the color
		// again.
		this.GetComponent<exSpriteBorder>().color = new Color(1,1,1,0.5f);
	}

	public void SetOrderLineMove()
	{
		
		// Leaves m_WaitId and m_RevisitTime unchanged; only the flags and the layout change.
		m_TimeCountFlag = false;
		m_MovingFlag = true;
		
		m_ShortageButton.SetActive(false);
		
		foreach(Transform child in transform)
		{
			switch(child.name)
			{
			case "Lines":
			case "MemoTitle":
			case "Timer":
				child.gameObject.SetActive(true);
				break;
			default:
				child.gameObject.SetActive(false);
				break;
			}
		}
		// Shows a full meter without waiting for Update, which stops updating it once counting is
		// off.
		m_TimerMeter.scale = Vector2.one;
		m_TimerTextMesh.SetText(GameString.GetString("ORDERLINEMOVE"));
		
		this.GetComponent<exSpriteBorder>().color = new Color(1,1,1,0.5f);
	}

	private bool IsFishOrder(ItemList item)
	{
		ItemListParam.InnerClass wInnerClass;
		// Looks up by enum name; a name the table does not have, such as NONE, gives false.
		if( GameController.TryGetItemByName(item.ToString(), out wInnerClass) )
		{
			return wInnerClass.ShopType == ShopType.FISH;
		}
		return false;
	}

	private bool IsFlowerBedOrder(ItemList item)
	{
		ItemListParam.InnerClass wInnerClass;
		if( GameController.TryGetItemByName(item.ToString(), out wInnerClass) )
		{
			return wInnerClass.ShopType == ShopType.FLOWER;
		}
		return false;
	}

	private void SetUpItem(Transform child, int i)
	{
		child.gameObject.SetActive(true);
		child.GetComponent<ItemIconSprite>().SetSprite(m_OrderItem[i]);
		TextMeshHelper wCountText = child.FindChild("Count").GetComponent<TextMeshHelper>();
		wCountText.SetText(m_OrderItemCount[i].ToString());
		// The check mark appears when the player holds at least the required count: needing 3 and
		// holding 3 shows it.
		child.FindChild("Check").gameObject.SetActive(PlayerController.GetItemCount(m_OrderItem[i]) >= m_OrderItemCount[i]);
	}
}
