/*
 * Picks the order each cat joining the shop line brings, and settles an order once the dialog has
 * collected all of its items. GetOrderId, GetFishOrderId and GetReceptionFlowerBedOrderId filter
 * the shared order table by level ranges and draw at random. They keep the filtered lists in
 * static caches keyed on the level each was built for, and steer away from the difficulties and
 * item sets of cats already in line. AddItem fills the four slots of the order set by SelectOrder;
 * once every slot is full it takes the items from stock, pays the rewards and hands the cat back
 * to ShopLineManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;

public class ShopOrderManager : MonoBehaviour {

    public ShopOrderDialog m_ShopOrderDialog;
    public ShopLineManager m_ShopLineManager;

    private OrderList m_OrderList;

    public int m_SelectOrderId;

    /// <summary>
    /// Items placed so far in each of the selected order's four slots, compared with OrderCount_0
    /// through OrderCount_3; ResetItemCount zeroes them after a completed order.
    /// </summary>
    private int[] m_SetItemCount = new int[4];
    
    /// <summary>
    /// Player level that m_CachedOrders was built for. It is static, so all instances share one
    /// cache, and it starts at 0, so any other level forces the first build.
    /// </summary>
    static protected int m_CachedPlayerLv;
    /// <summary>
    /// Fishing level that m_CachedFishOrders was built for, kept apart from the next field so the
    /// fish list and the normal list are rebuilt independently.
    /// </summary>
    static protected int m_CachedPlayerFishingLv;
    /// <summary>
    /// Fishing level that m_CachedOrders was built for; GetOrderId rebuilds when either this or
    /// m_CachedPlayerLv no longer matches.
    /// </summary>
    static protected int m_CachedPlayerFishingLvFromNormalOrder;
	/// <summary>
	/// 花壇ランクのキャッシュ
	/// </summary>
	static protected int m_CachedFlowerBedLv;

	private static readonly long SPECIAL_ORDER_TIME_SPAN = 12 * 60 * 60;
	/// <summary>
	/// These two orders come only from GetSpecialFishOrderId, because GetFishOrderId leaves them
	/// out of its random pool.
	/// </summary>
	private static readonly int FishFishGold1_OrderId = 3748;
	private static readonly int FishFishGold2_OrderId = 3749;

	/// <summary>
	/// Normal orders within the cached player and fishing levels whose items all have unlocked
	/// functions; on a level change the list is replaced, not filtered in place.
	/// </summary>
	static protected List<OrderList.InnerClass> m_CachedOrders = null;
	/// <summary>
	/// 釣り注文のリストのキャッシュ
	/// </summary>
	static protected List<OrderList.InnerClass> m_CachedFishOrders = null;
	/// <summary>
	/// 花壇注文のリストのキャッシュ
	/// </summary>
	static protected List<OrderList.InnerClass> m_CachedFlowerBedOrders = null;

    public static ShopOrderManager sInstance = null;

    void Awake() {
        sInstance = this;
    }

	void Start()
	{
		m_OrderList = GameController.sInstance.m_OrderList;
		// 花壇に関してはキャッシュしていない(花壇落ち前にキャッシュする)
	}

	void Update () {
	}

	/// <summary>
	/// Only CATHOUSE acts. It opens the order dialog for the first cat in line if that cat is
	/// waiting at the shop; otherwise it shows the CAUTION4 text six units above the button.
	/// </summary>
	public void ButtonReleased(ButtonManager iButton) {
        List<GameObject> visitCat = m_ShopLineManager.m_VisitCatList;
		switch(iButton.name) {
		case "CATHOUSE":
                if (visitCat.Count > 0 && visitCat[0].GetComponent<OrderShopCatManager>().m_CatState == OrderShopCatManager.CatState.WAITSHOP) {
                    UIController.OpenShopOrderDialog(visitCat[0].GetComponent<OrderShopCatManager>());
				EL_Singleton<SoundManager>.GetInstance().Play(SoundManager.SE.CommonTap, -1);
				} else {
                    TouchController.sInstance.CreateFieldCaution(iButton.transform, GameString.GetString("CAUTION4", false, true), Color.black, -1, iButton.transform.position + new Vector3(0, 6.0f, 0));
				}
			break;
        default:
				break;
		}
	}

	/// <summary>
	/// Runs the save, level and tutorial steps at once, then plays the opening sequence in
	/// _OpenShop over about seven seconds.
	/// </summary>
	public void OpenShop() {
        TutorialSaveManager.SetShopOpenData();
        ShopLevelController.Open();
		TutorialController.OnPreOpenPlayerShop();
		StartCoroutine(_OpenShop());
	}

    /// <summary>
    /// Touch stays disabled until the end, after the 5 second drumroll and the 2 second stars. The
    /// shop moves -300 on z during the effect and +300 back before the stars, so its resting
    /// position is unchanged.
    /// </summary>
    IEnumerator _OpenShop() {
		TouchController.m_TouchableFlag = false;
		TutorialController.sInstance.SetMoveCamera(transform.position + new Vector3(0,3.5f,0), 8f);

		UIController.sInstance.ShowClackerParticle(null);

		transform.localPosition += new Vector3(0,0,-300);

		GameObject effect = (GameObject)GameObject.Instantiate(GameController.sInstance.m_OpenEffectsPrefab);
		effect.transform.parent = transform;
		effect.transform.position = transform.position + new Vector3(0,3.0f,3);
		EL_Singleton<SoundManager>.GetInstance().Play(SoundManager.SE.DRUMROLL, -1);

        OrderShopPositionManager.sInstance.GladShopCat();
		yield return new WaitForSeconds(5.0f);

        OrderShopPositionManager.sInstance.SetShop(false);

		TutorialController.OnOpenPlayerShop();
		transform.localPosition += new Vector3(0,0,300);
		UIController.InstantiateParticle(UIController.sInstance.m_ColorfulStarParticle,transform, new Vector3(0.0f,0.0f,5.0f), 1.5f);

		yield return new WaitForSeconds(2.0f);
		UIController.sInstance.HideClackerParticle();
        
        ShopDialog.m_BuyExtendShop = false;
		TouchController.m_TouchableFlag = true;
		GameObject.Destroy(effect);
	}

    /// <summary>
    /// Returns 0 on a friend's island, and ignores cats playing their clear or goodbye motion.
    /// Example: if cats in line hold difficulties 1 and 2 and the pool has difficulties 1, 2 and 3,
    /// only difficulty 3 orders are drawn; if every difficulty is taken, the whole pool is used.
    /// Orders whose item set matches a visitor's are then dropped, and if that drops everything the
    /// draw falls back to the pool.
    /// </summary>
    public int GetOrderId() {
        if (FriendIslandController.In()) {
            return 0;
        }

        var visitCat = ShopLineManager.sInstance.m_VisitCatList;
        var orderIdList = visitCat.Select(g => g.GetComponent<OrderShopCatManager>()).Where(cat => cat.m_CatState != OrderShopCatManager.CatState.CLEARMOTION && cat.m_CatState != OrderShopCatManager.CatState.BYEBYEMOTION).Select(cat => cat.m_OrderId).ToList();
	    Debug.Log("Visitor count:" + orderIdList.Count);
        var difficultyList = orderIdList.Select(id => m_OrderList.Param[id].Difficulty).Distinct().ToList();
        int playerLv = PlayerController.GetLevel();
        int fishingLv = FishingController.GetLevel();

        // An order with OrderFishMinLevel 0 ignores the fishing level.
        if (playerLv != m_CachedPlayerLv || fishingLv != m_CachedPlayerFishingLvFromNormalOrder) {
            m_CachedOrders = m_OrderList.Param.Where(c => (c.OrderMinLevel <= playerLv && playerLv <= c.OrderMaxLevel &&
		                            (c.OrderFishMinLevel == 0 || (c.OrderFishMinLevel <= fishingLv && fishingLv <= c.OrderFishMaxLevel)) &&
		                            IsOrderItemFunctionEnable(c)))
                                .Select(c => c)
                                .ToList();

            m_CachedPlayerLv = playerLv;
            m_CachedPlayerFishingLvFromNormalOrder = fishingLv;
        }

        var orders = m_CachedOrders;
        var difficultOrder = m_CachedOrders.Where(c => !difficultyList.Contains(c.Difficulty)).Select(c => c).ToList();
        if (difficultOrder.Count > 0) {
            orders = difficultOrder;
        }

        var notSameOrders = GetNotSameOrders(orders, orderIdList);

        if (notSameOrders.Count == 0) {
            int number = UnityEngine.Random.Range(0, orders.Count);
            return orders[number].OrderId;
        }

	    return notSameOrders[UnityEngine.Random.Range(0, notSameOrders.Count)].OrderId;

    }

    /// <summary>
    /// Returns false as soon as any of the six slots that is not NONE names an item whose
    /// FunctionType is locked; an order with every slot NONE passes.
    /// </summary>
    private bool IsOrderItemFunctionEnable(OrderList.InnerClass order) {
        ItemListParam itemParam = GameController.sInstance.m_ItemList;

        if (order.Order_0 != ItemList.NONE) {
            if (!FunctionController.I.IsFunctionUnlocked(itemParam.Param[(int)order.Order_0].FunctionType)) {
                return false;
            }
        }
        if (order.Order_1 != ItemList.NONE) {
            if (!FunctionController.I.IsFunctionUnlocked(itemParam.Param[(int)order.Order_1].FunctionType)) {
                return false;
            }
        }
        if (order.Order_2 != ItemList.NONE) {
            if (!FunctionController.I.IsFunctionUnlocked(itemParam.Param[(int)order.Order_2].FunctionType)) {
                return false;
            }
        }
        if (order.Order_3 != ItemList.NONE) {
            if (!FunctionController.I.IsFunctionUnlocked(itemParam.Param[(int)order.Order_3].FunctionType)) {
                return false;
            }
        }
        if (order.Order_4 != ItemList.NONE) {
            if (!FunctionController.I.IsFunctionUnlocked(itemParam.Param[(int)order.Order_4].FunctionType)) {
                return false;
            }
        }
        if (order.Order_5 != ItemList.NONE) {
            if (!FunctionController.I.IsFunctionUnlocked(itemParam.Param[(int)order.Order_5].FunctionType)) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Get the fish order identifier.
    /// </summary>
    /// <returns>The fish order identifier.</returns>
    public int GetFishOrderId() {
        // Falls back to GetOrderId until fishing has been extended. Otherwise a pending gold fish
        // order wins. Failing that, the draw is from orders with OrderMinLevel 999 whose fishing
        // range holds the current level, without the visitor checks GetOrderId applies.
        if (FriendIslandController.In()) {
            return 0;
        }

        if (!FishingController.sInstance.HasExtended()) {
            return GetOrderId();
        }

        var visitCat = ShopLineManager.sInstance.m_VisitCatList;
        var orderIdList = visitCat.Select(g => g.GetComponent<OrderShopCatManager>()).Where(cat => cat.m_CatState != OrderShopCatManager.CatState.CLEARMOTION && cat.m_CatState != OrderShopCatManager.CatState.BYEBYEMOTION).Select(cat => cat.m_OrderId).ToList();

        var specialOrder = GetSpecialFishOrderId(orderIdList);
        if (specialOrder > 0) {
            return specialOrder;
        }

        if (m_CachedPlayerFishingLv != FishingController.GetLevel()) {
            m_CachedFishOrders =
                    m_OrderList.Param.Where(c => ( c.OrderFishMinLevel <= FishingController.GetLevel()
                                                   && c.OrderFishMaxLevel >= FishingController.GetLevel()
                                                   && (c.OrderMinLevel == 999 )
                                                   && c.OrderId != FishFishGold1_OrderId
                                                   && c.OrderId != FishFishGold2_OrderId)).ToList();

            m_CachedPlayerFishingLv = FishingController.GetLevel();
        }
        var orders = m_CachedFishOrders;

        int number = UnityEngine.Random.Range(0, orders.Count);
        return orders[number].OrderId;
    }

	/// <summary>
	/// 入島受付カウンター用の花壇OrderIDを返す
	/// </summary>
	/// <returns>接客登場する花壇用のORDERID</returns>
	public int GetReceptionFlowerBedOrderId()
	{
        // Outside the flower-bed level range this defers to GetOrderId. Inside it, a gold fish
        // order still comes first, and then flower-bed orders the player can at least half supply
        // from stock are preferred.
        if (FriendIslandController.In()) {
            return 0;
        }

		// 花壇ランクが未解放ならOrderを返す
		if (PlayerController.GetLevel() < FlowerBedSettings.ORDER_UNLOCK_MIN_LEVEL || FlowerBedSettings.ORDER_UNLOCK_MAX_LEVEL < PlayerController.GetLevel()) {
			return GetOrderId();
		}

		// 受付カウンターに来てる猫を調べる
		var visitCat = ShopLineManager.sInstance.m_VisitCatList;
        var orderIdList = visitCat.Select(g => g.GetComponent<OrderShopCatManager>()).Where(cat => cat.m_CatState != OrderShopCatManager.CatState.CLEARMOTION && cat.m_CatState != OrderShopCatManager.CatState.BYEBYEMOTION).Select(cat => cat.m_OrderId).ToList();

		// イベント系なら、そちらをなるべく優先して返す
		var specialOrder = GetSpecialFishOrderId(orderIdList);
		if (specialOrder > 0) {
			return specialOrder;
		}
		// 花壇の受付で扱うオーダーを抽出する
		var flowerBedOrders = ExtractionFlowerBedOrder();
		var acceptableOrder = new List<OrderList.InnerClass>();

		// Counts the used slots among the first four and how many of them the current stock
		// covers. Example: three used slots with enough stock for two gives about 0.67, so the
		// order is kept; enough for one gives 0.33 and it is not. With no used slots the result is
		// 0/0, which is NaN in float, so the comparison is false.
		foreach(var o in flowerBedOrders) {

			int itemCount = 0;
			int acceptableCount = 0;

			if (o.Order_0 != ItemList.NONE) {
				itemCount++;
				if (o.OrderCount_0 <= PlayerController.GetItemCount(o.Order_0)) {
					acceptableCount++;
				}
			}
			if (o.Order_1 != ItemList.NONE) {
				itemCount++;
				if (o.OrderCount_1 <= PlayerController.GetItemCount(o.Order_1)) {
					acceptableCount++;
				}
			}
			if (o.Order_2 != ItemList.NONE) {
				itemCount++;
				if (o.OrderCount_2 <= PlayerController.GetItemCount(o.Order_2)) {
					acceptableCount++;
				}
			}
			if (o.Order_3 != ItemList.NONE) {
				itemCount++;
				if (o.OrderCount_3 <= PlayerController.GetItemCount(o.Order_3)) {
					acceptableCount++;
				}
			}
			// あつめられそうなオーダー
			if ((((float)acceptableCount) / (float)itemCount) >= 0.5f) {
				acceptableOrder.Add(o);
			}
		}

		if (acceptableOrder.Count == 0) {
			// あつめられそうな花壇オーダーが見つからなかったらランダムで返せるオーダーを返す
			return flowerBedOrders[UnityEngine.Random.Range(0, flowerBedOrders.Count)].OrderId;
		}

		// あつめられそうな花壇オーダーからランダムで返す
		return acceptableOrder[UnityEngine.Random.Range(0, acceptableOrder.Count)].OrderId;
	}

	/// <summary>
	/// 花壇の花屋の受付で使用するオーダーを取得、抽出する
	/// </summary>
	/// <returns>花壇ランク、オーダーの種類に応じてフィルターされたリスト</returns>
	private List<OrderList.InnerClass> ExtractionFlowerBedOrder() {
		// The cache is keyed on the player level, which is the value tested against the flower-bed
		// range, and only orders with OrderMinLevel 999 qualify. An empty result is logged as an
		// error and still returned.
		int playerFlowerBedLv = PlayerController.GetLevel();
		if (m_CachedFlowerBedLv != playerFlowerBedLv) {
			m_CachedFlowerBedLv = playerFlowerBedLv;
			m_CachedFlowerBedOrders = m_OrderList.Param.Where(c => (c.OrderFlowerBedMinLevel <= playerFlowerBedLv
						&& playerFlowerBedLv <= c.OrderFlowerBedMaxLevel
						&& c.OrderMinLevel == 999)).ToList();
		}
		if (0 == m_CachedFlowerBedOrders.Count) {
			Debug.LogError("Order list is invalid.");
		}

		return m_CachedFlowerBedOrders;
	}

	/// <summary>
	/// Static, so sInstance must be set and its Start must have run. Returns true if any entry with
	/// this id has Difficulty 1000 or more; an unknown id gives false.
	/// </summary>
	public static bool IsSpecialOrder(int orderId) {
		bool isSpecialOrder = false;
		var difficulties = sInstance.m_OrderList.Param.Where(c => c.OrderId == orderId).Select(c => c.Difficulty);
		foreach (var d in difficulties) {
			if (d >= 1000) {
				isSpecialOrder = true;
			}
		}
		return isSpecialOrder;
	}
    
	public void SelectOrder(int id) {
        m_SelectOrderId = id;
    }
    
    /// <summary>
    /// A slot already at its required count rejects the item with false. Otherwise count is added
    /// in full: with count 2, a slot needing 3 that holds 2 ends at 4, which still counts as
    /// complete. Every accepted item returns true, whether or not it finished the order.
    /// </summary>
    public bool AddItem(int orderNum, ItemList item, int count = 1) {
        OrderList.InnerClass selectOrder = GameController.sInstance.m_OrderList.Param[m_SelectOrderId];
        switch (orderNum) {
            case 0:
                if (selectOrder.OrderCount_0 <= m_SetItemCount[orderNum]) {
                    return false;
                }
                break;
            case 1:
                if (selectOrder.OrderCount_1 <= m_SetItemCount[orderNum]) {
                    return false;
                }
                break;
            case 2:
                if (selectOrder.OrderCount_2 <= m_SetItemCount[orderNum]) {
                    return false;
                }
                break;
            case 3:
                if (selectOrder.OrderCount_3 <= m_SetItemCount[orderNum]) {
                    return false;
                }
                break;
        }
        
        m_SetItemCount[orderNum] += count;

        m_ShopOrderDialog.AddItemCount(orderNum, m_SetItemCount[orderNum]);

        // Stock loses each slot's full required count, not the amount in m_SetItemCount, and the
        // slots are zeroed before the rewards are paid.
        if (IsCompleate(selectOrder)) {
            if (selectOrder.Order_0 != ItemList.NONE) {
                PlayerController.AddItemCount(selectOrder.Order_0, -selectOrder.OrderCount_0);
            }
            if (selectOrder.Order_1 != ItemList.NONE) {
                PlayerController.AddItemCount(selectOrder.Order_1, -selectOrder.OrderCount_1);
            }
            if (selectOrder.Order_2 != ItemList.NONE) {
                PlayerController.AddItemCount(selectOrder.Order_2, -selectOrder.OrderCount_2);
            }
            if (selectOrder.Order_3 != ItemList.NONE) {
                PlayerController.AddItemCount(selectOrder.Order_3, -selectOrder.OrderCount_3);
            }            
            ResetItemCount();

		    // AddPresent returns 4, or 8 once any special item is granted; the value goes to
		    // SetClearAnimation with the order id.
		    float getCoinTime = AddPresent();
		    m_ShopOrderDialog.SetClearAnimation(getCoinTime, m_SelectOrderId);
            
            AchievementController.sInstance.CountUp("TOTAL_CLEAR_ORDER", 1);

            int addPoint = selectOrder.ExperiencePoint;

			PlayerController.AddExperience(addPoint);

			int addMoney;

			Debug.Log("[Flag]:" + EventController.IS_COIN_INCREASE_CAMPAIGN + ", " + EventController.IS_FISHING_CAMPAIGN + ", " + EventController.isFishSushiOrder(this.m_SelectOrderId));
			Debug.Log("[Flag]:" + EventController.IS_ORDER_REWARD_BONUS_EVENT);

            // The campaign amount is paid during a coin increase campaign, or during an order
            // reward bonus event for the orders it covers; otherwise the table's Money is paid.
            if (EventController.IS_COIN_INCREASE_CAMPAIGN || (EventController.IS_ORDER_REWARD_BONUS_EVENT && EventController.IsOrderRewardBonusEvent(m_SelectOrderId))) {
				addMoney = GetCampaignOrderMoney();
			} else {
				addMoney = GetOrderMoney();
			}

			Debug.Log("Not dummy " + addMoney);

			PlayerController.AddMoney(addMoney, false);
            
			// The money log is sent only when the table's Money is nonzero, and it records
			// addMoney.
			if (selectOrder.Money != 0) {
				WebRequest.sInstance.sendGetMoneyActionLog(addMoney, "OrderId:" + this.m_SelectOrderId);
			}
            
            m_ShopLineManager.ClearCat();

			TutorialController.OnClearOrder(ShopLineManager.sInstance.m_SelectCat);

            if (GameController.sInstance.m_OrderList.IsFishingOrder(m_SelectOrderId)) {
                Tutorial_FishingOrderComplete.OnFinishFishingOrder();
            }

            WebRequest.sInstance.sendLogData("[" + LogController.GenerateLogDataJson(4, this.m_SelectOrderId, 0, String.Empty, null) + "]");
        }
        return true;
    }
    
    /// <summary>
    /// Complete when each of the four slot counts reaches its required count; a slot needing 0
    /// passes with nothing placed.
    /// </summary>
    bool IsCompleate(OrderList.InnerClass selectOrder) {
        if (selectOrder.OrderCount_0 > m_SetItemCount[0] ||
            selectOrder.OrderCount_1 > m_SetItemCount[1] ||
            selectOrder.OrderCount_2 > m_SetItemCount[2] ||
            selectOrder.OrderCount_3 > m_SetItemCount[3]) {
            return false;
        }
        return true;
    }

    public void ResetItemCount() {
        for (int i = 0; i < m_SetItemCount.Length; ++i) {
            m_SetItemCount[i] = 0;
        }
    }

    /// <summary>
    /// Grants and shows the cat's special items. If the fortune-cat flag is set, the first pass
    /// instead grants one of each of two fixed items, clears the flag and leaves the loop, so the
    /// flag pays out only when m_SpecialItemList has at least one entry. Null entries and those
    /// with ItemId -1 are skipped.
    /// </summary>
    float AddPresent() {
        int itemCount = 0;
        float getCoinTime = 4.0f;

        List<Pair<ItemList, int>> present = new List<Pair<ItemList, int>>();
        OrderShopCatManager shopCat = ShopLineManager.sInstance.m_SelectCat.GetComponent<OrderShopCatManager>();

        // 特別報酬
        foreach (OrderShopModel.SpecialPresent special in shopCat.m_SpecialItemList) {

            // フォーチュンキャットからの注文達成の場合
            if (OrderShopCatManager.m_certainlyGetSpecialItem) {
                for (int i = 0; i < 2; i++) {
                    var specialItem = i == 0 ? ItemList.PLATINUMLUCKYCATAXE : ItemList.PLATINUMLUCKYCATPAIL;
                    GameObject obj = (GameObject)GameObject.Instantiate(m_ShopOrderDialog.m_GetSpecialItemObj);
                    obj.transform.parent = m_ShopOrderDialog.transform;
                    obj.transform.localPosition = Vector3.zero;
                    obj.GetComponent<UISpecialItemManager>().SetItem(specialItem, 1, i);
                    m_ShopOrderDialog.m_SpecialItems.Add(obj);

                    // Save
                    ItemUtility.AddItem(specialItem, 1);
                }
                getCoinTime = 8.0f;
                OrderShopCatManager.m_certainlyGetSpecialItem = false;

                break;
            }
            
            if (special != null && special.ItemId != -1) {
                ItemList specialItem = GameController.sInstance.m_ItemList.Param[special.ItemId].ObjectName;                
                int count = special.ItemCount;

                GameObject obj = (GameObject)GameObject.Instantiate(m_ShopOrderDialog.m_GetSpecialItemObj);
                obj.transform.parent = m_ShopOrderDialog.transform;
                obj.transform.localPosition = Vector3.zero;
                obj.GetComponent<UISpecialItemManager>().SetItem(specialItem, count, itemCount);
                m_ShopOrderDialog.m_SpecialItems.Add(obj);

                // Save
                ItemUtility.AddItem(specialItem, count);

                present.Add(new Pair<ItemList, int>(specialItem, count));
                getCoinTime = 8.0f;
                itemCount++;
            }
        }

        return getCoinTime;
    }

    public void ClearOrderFieldAction() {
        OrderList orderList = GameController.sInstance.m_OrderList;        
        int addPoint = orderList.Param[m_SelectOrderId].ExperiencePoint;

        m_ShopLineManager.SetClearCat(addPoint, m_SelectOrderId);
    }
    
    public int GetOrderMoney() {
        OrderList orderList = GameController.sInstance.m_OrderList;        
        return orderList.Param[m_SelectOrderId].Money;
    }

    public int GetOrderMoney(int orderId) {
        OrderList orderList = GameController.sInstance.m_OrderList;        
        return orderList.Param[orderId].Money;
    }

    /// <summary>
    /// Seeds Unity's shared random generator with the cat's m_RndSeed, so the same cat yields the
    /// same rate each time. Example: base 100 with a rate of 0.301 gives 100 + ceil(30.1) = 131.
    /// </summary>
    public int GetCampaignOrderMoney() {
        OrderList orderList = GameController.sInstance.m_OrderList;
        OrderShopCatManager shopCat = ShopOrderDialog.sInstance.GetOrderCat();
        UnityEngine.Random.seed = shopCat.m_RndSeed;
        float randomRate = UnityEngine.Random.Range(EventController.COIN_INCREASE_MIN_RATE, EventController.COIN_INCREASE_MAX_RATE);
        int orderMoney = GetOrderMoney();
        return orderMoney + Mathf.CeilToInt(orderMoney * randomRate);
    }

    public int GetOrderDifficulty(int orderId) {
        OrderList orderList = GameController.sInstance.m_OrderList;        
        return orderList.Param[orderId].Difficulty;
    }

    public void ByeByeFieldAction() {
    }

    /// <summary>
    /// Builds a key from the four item slots that ignores slot order and counts: the items are
    /// sorted, then folded as hash = item + hash * 1299. Example with values 3, 1, 0, 0: the sorted
    /// 0, 0, 1, 3 give 0, 0, 1, then 3 + 1 * 1299 = 1302.
    /// </summary>
    static private ulong _GenerateOrderHash(OrderList.InnerClass order) {
        var items = new[]{ order.Order_0, order.Order_1, order.Order_2, order.Order_3 };
        Array.Sort(items);
        ulong hash = 0;
        foreach (var i in items) {
            hash = (unchecked((ulong)i) + (hash * 1299));
        }
        return hash;
    }

    /// <summary>
    /// Keeps, in their list order, the orders whose item key matches no visitor's; an empty visitor
    /// list keeps all of them.
    /// </summary>
    private List<OrderList.InnerClass> GetNotSameOrders (List<OrderList.InnerClass> orders, List<int> visitorOrderIdList) {
        var dest = new List<OrderList.InnerClass>();
        var visitorOrderHashSet = new HashSet<ulong>();
        foreach (var orderId in visitorOrderIdList) {
            visitorOrderHashSet.Add(_GenerateOrderHash(m_OrderList.Param[orderId]));
        }

        foreach (var order in orders) {
            if (!visitorOrderHashSet.Contains(_GenerateOrderHash(order))) {
                dest.Add(order);
            }
        }

        return dest;
    }

    /// <summary>
    /// FISHFISHGOLD1 is checked first. Holding one returns its order, unless a visitor already has
    /// that order; then the result is -1 and FISHFISHGOLD2 is never checked. -1 means no special
    /// order, which callers test with &gt; 0.
    /// </summary>
    public int GetSpecialFishOrderId(List<int> visitorOrderIdList) {
        if (PlayerController.GetItemCount(ItemList.FISHFISHGOLD1) > 0) {
            foreach (var orderId in visitorOrderIdList) {
                if (orderId == FishFishGold1_OrderId) {
                    return -1;
                }
            }
            return FishFishGold1_OrderId;
        }
        if (PlayerController.GetItemCount(ItemList.FISHFISHGOLD2) > 0) {
            foreach (var orderId in visitorOrderIdList) {
                if (orderId == FishFishGold2_OrderId) {
                    return -1;
                }
            }
            return FishFishGold2_OrderId;
        }
        return -1;
    }
}
