/*
 * Holds timed campaign and event state in static fields, plus the player's event currency
 * balances. SetServerEventParameters copies one server parameter model into those fields. It also
 * pushes the changes to the decoration, fishing-sign and point-event controllers, and stores the
 * shop decoration list in prefs so ShopDecoPartsUpdateForOffline can replay it. Each frame, Update
 * counts the remaining times down and then re-derives the campaign flags from them, so a flag set
 * by the server is overwritten on the next frame by what the timers and player level allow. The
 * static currency helpers read through sInstance, which Initialize sets.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using ex2D;
using UnityEngine;

public class EventController : EL_Singleton<EventController>
{
    /// <summary>
    /// Starting values for the coin campaign; SetServerEventParameters overwrites all five from the
    /// server model.
    /// </summary>
    public static float COIN_INCREASE_MIN_RATE = 0.0f;
    public static float COIN_INCREASE_MAX_RATE = 0.0f;
    public static bool IS_COIN_INCREASE_CAMPAIGN = false;
    public static float CAMPAIGN_TIME_REMAINING = 0.0f;
    public static float LEVEL_ENABLE_TO_PARTICIPATE_CAMPAIGN = 10.0f;

    public static bool IS_FISHING_CAMPAIGN = false;
    public static int FISHING_EVENT_VERSION = 0;
    public static float FISHING_EVENT_TIME_REMAINING = 0.0f;
    /// <summary>
    /// Null until resetCampaignParameter fills it from getDefaultAimValueArray, then replaced by
    /// whatever array the server sends.
    /// </summary>
    public static int[] FISHING_EVENT_AIM_VALUE_ARRAY;
    
	public static int Fishing_Event_Score = 0;
	/// <summary>
	/// Builds a new five-entry array on each call, so changing one result never affects another.
	/// </summary>
	public static int[] getDefaultAimValueArray()
	{
		return new int[] {1000000000,1000000000,1000000000,1000000000,1000000000};
	}

    public static bool IS_ACTIVE_NEW_YEAR_DECOPARTS = false;

    public static bool IS_ACTIVE_SNOOPY_DECOPARTS = false;
    public static float SNOOPY_DECOPARTS_TIME_REMAINING = 0.0f;
    public static string SNOOPY_DECOPARTS_END_DATE = string.Empty;
    public static List<CampaignDecoPartsModel> SNOOPY_DECOPARTS_ITEM_LIST = null;

    public static bool IS_SNOOPY_COIN_CAMPAIGN = false;
    public static string SNOOPY_COIN_CAMPAIGN_END_DATE = "2015-03-09 16:00:00";
    public static int TICKET_EVENT_ID = 0;

    public static bool IS_ORDER_REWARD_BONUS_EVENT = false;
	public static float ORDER_REWARD_BONUS_EVENT_REMAINING = 0.0f;
	public static List<OrderItemModel> ORDER_REWARD_BONUS_TARGET_ITEMS = null;
    
    public static FlowerPointEventModel FLOWER_POINT_EVENT = new FlowerPointEventModel();
	
	public static ExplorerPointEventModel EXPLORER_POINT_EVENT = new ExplorerPointEventModel();
	
    public static bool IS_EVENT_BOARD_ENABLE = false;
	public static bool IS_EVENT_BALLOON_ENABLE = false;
	

    /// <summary>
    /// The static currency methods and SetServerEventParameters reach the instance through this
    /// field, which Initialize sets.
    /// </summary>
    public static EventController sInstance;

    //ID(int)、value(int) の辞書　たとえばid=1000 value=50
    public Dictionary<int, int> m_CurrencyData = new Dictionary<int, int>();
    //id(string)、value(int) の辞書　たとえばid="1000" value=50
    public Dictionary<string, int> m_NewCurrencyData = new Dictionary<string, int>();

    /// <summary>
    /// Adds count to the id's balance under its string key, refreshes the UI counter, and schedules
    /// a save only when count is negative. For example, balance 50 with count -30 stores 20 and
    /// saves next frame, while count +30 stores 80 with no save scheduled here.
    /// </summary>
    public static void AddEventCurrency(int id, int count)
    {
        string a_id = id.ToString ();
		int total = count + GetEventCurrency (id);

        if (sInstance.m_NewCurrencyData.ContainsKey(a_id))
        {
			sInstance.m_NewCurrencyData [a_id] = total;
        }
        else
        {
            // For a new key, total already equals count, because GetEventCurrency returned 0.
            sInstance.m_NewCurrencyData.Add(a_id, count);
        }

        UIController.SetEventCurrency(id);

		if (count < 0)
		{
			AutoSave.SaveWhenNextFrame();
		}
    }

    /// <summary>
    /// Returns 0 for an id with no entry, so an absent currency reads as empty instead of throwing.
    /// </summary>
    public static int GetEventCurrency(int id)
    {
        string a_id = id.ToString();

        if (sInstance.m_NewCurrencyData.ContainsKey(a_id))
        {
            return sInstance.m_NewCurrencyData[a_id];
        }

        return 0;
    }

    /// <summary>
    /// True when balance plus price is zero or more: balance 50 with price -30 gives 20, which is
    /// true, while price -60 gives -10, which is false. An id with no entry returns false, even for
    /// a price of zero.
    /// </summary>
    public static bool HasEventCurrency(int id, int price)
    {
        string a_id = id.ToString();

        if (sInstance.m_NewCurrencyData.ContainsKey(a_id))
        {
            if (0 <= sInstance.m_NewCurrencyData[a_id] + price) return true;
        }

        return false;
    }

    /// <summary>
    /// イベント通貨のデータをセットする(旧仕様用)
    /// </summary>
    /// <param name="model"></param>
    public static void SetEventCurrencyModel(EventCurrencyModel model)
    {
        // Stores the model's dictionary object itself, so later changes to m_CurrencyData also
        // show in model.data.
        sInstance.m_CurrencyData = model.data;
    }

    /// <summary>
    /// セーブ用にイベント通貨のデータをModelにパックする(旧仕様用)
    /// </summary>
    public static EventCurrencyModel GetEventCurrencyModel()
    {
        EventCurrencyModel param = new EventCurrencyModel();

        // The returned model wraps the live dictionary rather than a copy, so it reflects changes
        // made after this call.
        param.data = sInstance.m_CurrencyData;

        return param;
    }

    
    /// <summary>
    /// イベント通貨のデータをセットする(新仕様用)
    /// </summary>
    /// <param name="model"></param>
    public static void SetNewEventCurrencyModel(NewEventCurrencyModel model)
    {
        // Same sharing as the old-format setter: the model's dictionary becomes the live store.
        sInstance.m_NewCurrencyData = model.data;
    }

    /// <summary>
    /// セーブ用にイベント通貨のデータをModelにパックする(新仕様用)
    /// </summary>
    public static NewEventCurrencyModel GetNewEventCurrencyModel()
    {
        NewEventCurrencyModel param = new NewEventCurrencyModel();

        // As with GetEventCurrencyModel, the returned model wraps the live dictionary.
        param.data = sInstance.m_NewCurrencyData;

        return param;
    }

    /// <summary>
    /// 以前のイベント通貨の記録をコンバートする。
    /// </summary>
    public static void ConvertRecord()
    {
        //int型keyをstring型に変換して新規の辞書に詰め込む
        foreach (KeyValuePair<int,int> entry in sInstance.m_CurrencyData)
        {
            // A key already in the new store keeps its value and is never overwritten by the old
            // record; old {1000:50} with new {"1000":20} leaves 20.
            if (!sInstance.m_NewCurrencyData.ContainsKey(entry.Key.ToString()))
            {
                sInstance.m_NewCurrencyData.Add(entry.Key.ToString(), entry.Value);
            }
        }

        //古い辞書を初期化
        sInstance.m_CurrencyData = new Dictionary<int, int>();
    }

    /// <summary>
    /// Returns the campaign statics to idle values and has the decoration controller re-check after
    /// its flag and list are cleared. IS_ACTIVE_NEW_YEAR_DECOPARTS, Fishing_Event_Score and the
    /// coin campaign end-date string are left unchanged.
    /// </summary>
    public void resetCampaignParameter()
    {
        COIN_INCREASE_MIN_RATE = 0.0f;
        COIN_INCREASE_MAX_RATE = 0.0f;
        IS_COIN_INCREASE_CAMPAIGN = false;
        CAMPAIGN_TIME_REMAINING = 0.0f;
        LEVEL_ENABLE_TO_PARTICIPATE_CAMPAIGN = 10.0f;

        IS_FISHING_CAMPAIGN = false;
        FISHING_EVENT_VERSION = 0;
        FISHING_EVENT_TIME_REMAINING = 0.0f;
        // Replaces the null starting value with the default array, using a fresh array on each
        // reset.
        FISHING_EVENT_AIM_VALUE_ARRAY = getDefaultAimValueArray();

        IS_ACTIVE_SNOOPY_DECOPARTS = false;
        SNOOPY_DECOPARTS_TIME_REMAINING = 0.0f;
        SNOOPY_DECOPARTS_END_DATE = string.Empty;
        SNOOPY_DECOPARTS_ITEM_LIST = null;

        IS_SNOOPY_COIN_CAMPAIGN = false;
        TICKET_EVENT_ID = 0;

        IS_ORDER_REWARD_BONUS_EVENT = false;
        ORDER_REWARD_BONUS_EVENT_REMAINING = 0.0f;
        // Runs after the campaign decoration flag and item list above are cleared, so the
        // controller checks against the cleared state.
        CampaignDecoPartsController.CheckSnoopyDecoparts();

        FlowerBedSettingsModel.IsEnable = false;
        ORDER_REWARD_BONUS_TARGET_ITEMS = null;

        FLOWER_POINT_EVENT = new FlowerPointEventModel();
        EXPLORER_POINT_EVENT = new ExplorerPointEventModel();
		
		IS_EVENT_BOARD_ENABLE = false;
		IS_EVENT_BALLOON_ENABLE = false;
    }

    /// <summary>
    /// Applies one server response in a fixed order: coin campaign, fishing event and its sign
    /// board, seasonal decorations, the decoration campaign and its badge, order bonus, shop
    /// decorations, then the point events and the currency UI.
    /// </summary>
    public static void SetServerEventParameters(ServerParameterModel parameters)
    {
        COIN_INCREASE_MIN_RATE = parameters.MIN_RATE;
        COIN_INCREASE_MAX_RATE = parameters.MAX_RATE;
        LEVEL_ENABLE_TO_PARTICIPATE_CAMPAIGN = parameters.LEVEL_ENABLE_TO_PARTICIPATE_CAMPAIGN;
        // Remaining times are in seconds, as the log shows, and Update subtracts Time.deltaTime
        // from each one.
        CAMPAIGN_TIME_REMAINING = parameters.TIME_REMAINING;

        Debug.Log("[Coin Order Event]Time Remaining:" + CAMPAIGN_TIME_REMAINING + "[sec]");


        // The next Update recomputes this flag in CheckCampaignFlag from rates, level and
        // remaining time, so this value lasts only until then.
        IS_COIN_INCREASE_CAMPAIGN = parameters.IS_CAMPAIGN;

        IS_FISHING_CAMPAIGN = parameters.IS_FISHING_CAMPAIGN;
        FISHING_EVENT_VERSION = parameters.FISHING_EVENT_VERSION;
        FISHING_EVENT_TIME_REMAINING = parameters.FISHING_EVENT_TIME_REMAINING;
        FISHING_EVENT_AIM_VALUE_ARRAY = parameters.FISHING_EVENT_AIM_VALUE_ARRAY;
        FishingController.CheckFishingEventNumber(FISHING_EVENT_VERSION);
		// The sign board is shown without its particle, and the camera moves to it, only when the
		// event is on and the fishing tutorial is done; otherwise the board's children are hidden.
		if(parameters.IS_FISHING_CAMPAIGN && 
		   TutorialController.IsTutorialEnd("LetsFishing")){
			Transform sign = FishingController.GetSignBoard ();
			

			if(sign != null){
				SignboardController signController = sign.GetComponent<SignboardController>();
				if(signController != null){
					signController.SetEnabledAllChildren(true);
	                signController.SetEnabledParticle(false);
					FishingController.EventMoveCamera();
				}
				else{
					Debug.Log("sign is Null");
				}
			}else{
				Debug.Log("FishingController.GetSignBoard is Null");
			}
		}else{
			Transform sign = FishingController.GetSignBoard();
			if(sign != null){
				SignboardController signController = sign.GetComponent<SignboardController>();
				if(signController != null){
					signController.SetEnabledAllChildren(false);
				}
			}
		}



        Debug.Log("[Fishing Event]Time Remaining:" + FISHING_EVENT_TIME_REMAINING + "[sec]");
        
        // Non-season state is applied before season state on each call.
        CampaignDecoPartsController.NewYearDecoPartsToNonSeason();
        CampaignDecoPartsController.NewYearDecoPartsToSeason();

        IS_ACTIVE_SNOOPY_DECOPARTS = parameters.IS_ACTIVE_SNOOPY_DECOPARTS;
        Debug.Log("IS_ACTIVE_SNOOPY_DECOPARTS:" + IS_ACTIVE_SNOOPY_DECOPARTS);

        SNOOPY_DECOPARTS_TIME_REMAINING = parameters.SNOOPY_DECOPARTS_TIME_REMAINING;
        Debug.Log("SNOOPY_DECOPARTS_TIME_REMAINING:" + SNOOPY_DECOPARTS_TIME_REMAINING);

        SNOOPY_DECOPARTS_END_DATE = parameters.SNOOPY_DECOPARTS_END_DATE;
        Debug.Log("SNOOPY_DECOPARTS_END_DATE:" + SNOOPY_DECOPARTS_END_DATE);

        // The list is stored before the decoration check below, so that check reads the new list.
        SNOOPY_DECOPARTS_ITEM_LIST = parameters.SNOOPY_DECOPARTS_ITEM_LIST;
        CampaignDecoPartsController.CheckSnoopyDecoparts();

        IS_SNOOPY_COIN_CAMPAIGN = parameters.IS_SNOOPY_COIN_CAMPAIGN;
        Debug.Log("IS_SNOOPY_COIN_CAMPAIGN:" + IS_SNOOPY_COIN_CAMPAIGN);
        TICKET_EVENT_ID = parameters.SNOOPY_COIN_CAMPAIGN_ID;
        Debug.Log("TICKET_EVENT_ID:" + TICKET_EVENT_ID);


        // Shows the shop badge once: only when FriendIslandController.In() is false, at level 10
        // or above, while the decoration campaign is active, and while prefs say it has not been
        // shown. The prefs flag is set first, so later responses skip this block.
        if (!FriendIslandController.In() &&
            10 <= PlayerController.GetLevel() &&
            IS_ACTIVE_SNOOPY_DECOPARTS &&
            !PrefsAccessor.HasSnoopyBadgeShown())
        {
            PrefsAccessor.EnableSnoopyBadgeShown();
            UIController.ShopSnoopyBadgeOn();
        }

		IS_ORDER_REWARD_BONUS_EVENT = parameters.IS_ORDER_REWARD_BONUS_EVENT;
		ORDER_REWARD_BONUS_EVENT_REMAINING = parameters.ORDER_REWARD_BONUS_EVENT_REMAINING;
		ORDER_REWARD_BONUS_TARGET_ITEMS = parameters.ORDER_REWARD_BONUS_TARGET_ITEMS;

        // Each shop decoration is applied now and also serialized, so the same list can be
        // replayed offline.
        List<ShopDecoPartsModel> shopDecoPartsList = parameters.SHOP_DECOPARTS;

        List<string> jsonList = new List<string>();

        if (shopDecoPartsList != null)
        {
            foreach (ShopDecoPartsModel decoParts in shopDecoPartsList)
            {
                CampaignDecoPartsController.ShopDecoPartsUpdate(decoParts.id, decoParts.isSeason);

                jsonList.Add(
                    JSONSerializer.Serialize(decoParts));

            }
        }

        // Entries are joined with white space, which the offline reader splits on.
        PrefsAccessor.SetShopDecoPartsList(String.Join(" ", jsonList.ToArray()));
        
        FLOWER_POINT_EVENT = parameters.FLOWER_POINT_EVENT;
        EXPLORER_POINT_EVENT = parameters.EXPLORER_POINT_EVENT;

		IS_EVENT_BOARD_ENABLE = parameters.IS_EVENT_BOARD_ENABLE;
		IS_EVENT_BALLOON_ENABLE = parameters.IS_EVENT_BALLOON_ENABLE;
		
        // Runs after both point-event models are replaced, since IsFlowerPointEventEnable and
        // IsExplorerPointEventEnable read them.
        sInstance.UpdateFlowerPointEventObjects ();
        sInstance.UpdateExplorerPointEventObjects ();
        
        // The currency UI is left alone while FriendIslandController.In() is true.
        if (!FriendIslandController.In())
        {
            UIController.sInstance.SetEventCurrencyUI();
        }
    }

    /// <summary>
    /// Reapplies the shop decoration list saved by SetServerEventParameters. Split() with no
    /// arguments splits on white space, and empty pieces are skipped, so an empty stored string
    /// applies nothing.
    /// </summary>
    public void ShopDecoPartsUpdateForOffline()
    {
        List<string> jsonList = new List<string>(PrefsAccessor.GetShopDecoPartsList().Split());
        List<ShopDecoPartsModel> decoPartsList = new List<ShopDecoPartsModel>();

        if (jsonList != null && jsonList.Count > 0)
        {
            foreach (string json in jsonList)
            {
                if (json != null && json != string.Empty)
                {
                    decoPartsList.Add(JSONSerializer.Deserialize<ShopDecoPartsModel>(json));
                }
            }
        }

        if (decoPartsList != null)
        {
            foreach (ShopDecoPartsModel decoParts in decoPartsList)
            {
                Debug.Log("[ShopDecoParts]:" + decoParts);

                CampaignDecoPartsController.ShopDecoPartsUpdate(decoParts.id, decoParts.isSeason);
            }
        }
    }


    /// <summary>
    /// Timers are counted down before the checks, so each flag is judged on this frame's remaining
    /// time.
    /// </summary>
    void Update()
    {
        CountDownTimer(ref CAMPAIGN_TIME_REMAINING);
        CountDownTimer(ref FISHING_EVENT_TIME_REMAINING);
        CountDownTimer(ref SNOOPY_DECOPARTS_TIME_REMAINING);
        CountDownTimer(ref ORDER_REWARD_BONUS_EVENT_REMAINING);
        CountDownTimer(ref FLOWER_POINT_EVENT.e_remaining);
        CountDownTimer(ref FLOWER_POINT_EVENT.b_remaining);
        CountDownTimer(ref EXPLORER_POINT_EVENT.e_remaining);
        CountDownTimer(ref EXPLORER_POINT_EVENT.b_remaining);

        CheckCampaignFlag();
        CheckFishingEventFlag();
        CheckSnoopyDecopartsFlag();
        CheckOrderRewardBonusEventFlag();
        CheckFlowerPointEventFlag();
		CheckExplorerPointEventFlag();
    }

    /// <summary>
    /// Subtracts frame time while the timer is zero or more and sets it to zero once it is
    /// negative. For example, 0.01 with a 0.016 frame becomes -0.006, then 0 on the next frame,
    /// then -0.016 again. The checks treat all of these as over because they require the timer to
    /// be above zero.
    /// </summary>
    public void CountDownTimer(ref float timer)
    {
        if (0.0f <= timer)
        {
            timer -= Time.deltaTime;
        }
        else
        {
            timer = 0.0f;
        }
    }

    /// <summary>
    /// Publishes the instance, then puts the campaign statics into their idle state.
    /// </summary>
    protected override void Initialize()
    {
        sInstance = this;
        resetCampaignParameter();
    }

    /// <summary>
    /// All three conditions must hold: both rates above zero, player level at least the
    /// participation level, and time left. For example, rates 1.2 and 1.5, level 12 against 10, and
    /// 30 s left gives true; a rate of 0 gives false at the first test.
    /// </summary>
    public void CheckCampaignFlag()
    {
        IS_COIN_INCREASE_CAMPAIGN = false;

        if (0.0f < COIN_INCREASE_MIN_RATE &&
            0.0f < COIN_INCREASE_MAX_RATE)
        {
            IS_COIN_INCREASE_CAMPAIGN = true;
        }
        else
        {
            IS_COIN_INCREASE_CAMPAIGN = false;
            return;
        }

        if (PlayerController.GetLevel() >= LEVEL_ENABLE_TO_PARTICIPATE_CAMPAIGN)
        {
            IS_COIN_INCREASE_CAMPAIGN = true;
        }
        else
        {
            IS_COIN_INCREASE_CAMPAIGN = false;
            return;
        }

        if (0.0f < CAMPAIGN_TIME_REMAINING)
        {
            IS_COIN_INCREASE_CAMPAIGN = true;
        }
        else
        {
            IS_COIN_INCREASE_CAMPAIGN = false;
            return;
        }
    }

    /// <summary>
    /// The flag needs both time left and the fishing tutorial finished; clearing it first means
    /// either one missing turns it off.
    /// </summary>
    public void CheckFishingEventFlag()
    {
        IS_FISHING_CAMPAIGN = false;

        if (0.0f < FISHING_EVENT_TIME_REMAINING &&
			TutorialController.IsTutorialEnd("LetsFishing"))
        {
            IS_FISHING_CAMPAIGN = true;
            return;
        }
    }
	
	/// <summary>
	/// True only while the bonus timer is above zero.
	/// </summary>
	public void CheckOrderRewardBonusEventFlag()
	{
		IS_ORDER_REWARD_BONUS_EVENT = false;
		
		if(0.0f < ORDER_REWARD_BONUS_EVENT_REMAINING)
		{
			IS_ORDER_REWARD_BONUS_EVENT = true;
			return;
		}
	}

	/// <summary>
	/// True when any of the order's six item slots matches any target item id. A null target list
	/// returns false before the order is looked up; otherwise orderId indexes Param directly.
	/// </summary>
	public static bool IsOrderRewardBonusEvent(int orderId)
	{
        if (ORDER_REWARD_BONUS_TARGET_ITEMS == null)
        {
            return false;
        }

        OrderList.InnerClass order = GameController.sInstance.m_OrderList.Param[orderId];

        foreach (OrderItemModel item in ORDER_REWARD_BONUS_TARGET_ITEMS)
        {
            if (
				  (int)order.Order_0 == item.id ||
				(int)order.Order_1 == item.id ||
				(int)order.Order_2 == item.id ||
				(int)order.Order_3 == item.id ||
				(int)order.Order_4 == item.id ||
				(int)order.Order_5 == item.id 
			)
            {
                return true;
            }
        }

        return false;
	}

    /// <summary>
    /// Requires time left and level 10 or above. The decoration check runs only when the state
    /// changes, but the inactive path clears the coin campaign flag and hides the event currency UI
    /// on every frame it runs.
    /// </summary>
    public void CheckSnoopyDecopartsFlag()
    {
        // The campaign decorations move between the shops whenever the flag turns.
        bool wasActive = IS_ACTIVE_SNOOPY_DECOPARTS;
        IS_ACTIVE_SNOOPY_DECOPARTS = false;

        if (0.0f < SNOOPY_DECOPARTS_TIME_REMAINING &&
            PlayerController.GetLevel() >= 10)
        {
            IS_ACTIVE_SNOOPY_DECOPARTS = true;
            if (!wasActive)
                CampaignDecoPartsController.CheckSnoopyDecoparts();
            return;
        }
        if (wasActive)
            CampaignDecoPartsController.CheckSnoopyDecoparts();
        
        IS_SNOOPY_COIN_CAMPAIGN = false;
        if (!FriendIslandController.In())
        {
            UIController.sInstance.DisableEventCurrencyUI();
        }
        
    }

    /// <summary>
    /// True when any of the order's six slots holds an item accepted by CheckFishSushiOrder.
    /// </summary>
    public static bool isFishSushiOrder(int orderId)
    {
        
        // orderId is used as a direct index; an out-of-range id throws.
        OrderList.InnerClass order = GameController. sInstance.m_OrderList.Param [orderId];
        if(CheckFishSushiOrder(order.Order_0) || 
           CheckFishSushiOrder(order.Order_1) ||
           CheckFishSushiOrder(order.Order_2) ||
           CheckFishSushiOrder(order.Order_3) ||
           CheckFishSushiOrder(order.Order_4) ||
           CheckFishSushiOrder(order.Order_5)){
            return true;
        }
        return false;
        
    }
    /// <summary>
    /// Returns true for the listed fish items and four sushi items, and false for everything else;
    /// each call logs the item.
    /// </summary>
    public static bool CheckFishSushiOrder(ItemList item)
    {
        bool isFishOrder = false;
       
        Debug.Log("Check FIsh or Sushi:" + item);
       switch(item)
        {
            case ItemList.FISHFISHAORIIKA:
                case ItemList.FISHFISHAKAIKA:
                case ItemList.FISHFISHAKAEI:
                case ItemList.FISHFISHAKIKAN:
                case ItemList.FISHFISHIIDAKO:
                case ItemList.FISHFISHINDOMAGURO:
                case ItemList.FISHFISHUTSUBO:
                case ItemList.FISHFISHOKAMIUO:
                case ItemList.FISHFISHONIBE:
                case ItemList.FISHFISHOMEJIROZAME:
                case ItemList.FISHFISHOJISAN:
                case ItemList.FISHFISHONIKAMASU:
                case ItemList.FISHFISHOBIBUDAI:
                case ItemList.FISHFISHOHYO:
                case ItemList.FISHFISHKAJIKI:
                case ItemList.FISHFISHKATAKUCHIIWASHI:
                case ItemList.FISHFISHKATSUO:
                case ItemList.FISHFISHKANPACHI:
                case ItemList.FISHFISHKINKI:
                case ItemList.FISHFISHKOIKA:
                case ItemList.FISHFISHSABA:
                case ItemList.FISHFISHSANMA:
                case ItemList.FISHFISHSHIIRA:
                case ItemList.FISHFISHSHISHAMO:
                case ItemList.FISHFISHSUKETODARA:
                case ItemList.FISHFISHSURUMEIKA:
                case ItemList.FISHFISHZUWAIGANI:
                case ItemList.FISHFISHDAIOIKA:
                case ItemList.FISHFISHTATSUNOTOSHIGO:
                case ItemList.FISHFISHTARABAGANI:
                case ItemList.FISHFISHTEPPOUO:
                case ItemList.FISHFISHDENKIUNAGI:
                case ItemList.FISHFISHTORAFUGU:
                case ItemList.FISHFISHNAGAGUTSU:
                case ItemList.FISHFISHNAPOREONFISSHU:
                case ItemList.FISHFISHNOKOGIRIZAME:
                case ItemList.FISHFISHHAIGYO:
                case ItemList.FISHFISHHAKOFUGU:
                case ItemList.FISHFISHBURI:
                case ItemList.FISHFISHMAIWASHI:
                case ItemList.FISHFISHMANBO:
                case ItemList.FISHFISHMUTSU:
                case ItemList.FISHFISHMEBARU:
                case ItemList.FISHFISHYARIIKA:
                case ItemList.FISHFISHANKO:
                case ItemList.FISHFISHISHIDAI:
                case ItemList.FISHFISHKASAGO:
                case ItemList.FISHFISHKAREI:
                case ItemList.FISHFISHKUE:
                case ItemList.FISHFISHSAKE:
                case ItemList.FISHFISHSAYORI:
                case ItemList.FISHFISHHATAHATA:
                case ItemList.FISHFISHHIRAME:
                case ItemList.FISHFISHHOKKE:
                case ItemList.FISHFISHMEJINA:
                case ItemList.FISHFISHGOLD1:
                case ItemList.FISHFISHGOLD2:
                case ItemList.FISHFISHKINGUSAMON:
                case ItemList.FISHFISHSHIRUBASAAMON:
                case ItemList.FISHFISHAKAHATA:
                case ItemList.FISHFISHITOHIKIAJI:
                case ItemList.FISHFISHKUROMAGURO:
                case ItemList.FISHFISHDATSU:
                case ItemList.FISHFISHTENGUDAI:
                case ItemList.FISHFISHNISHIN:
                case ItemList.FISHFISHHAMO:
                case ItemList.FISHFISHHIRAMASA:
                case ItemList.FISHFISHHOSHIGISU:
                case ItemList.FISHFISHMADARA:
                case ItemList.FISHFISHMINAMIKURODAI:
                case ItemList.FISHFISHMEBACHIMAGURO:
                case ItemList.FISHFISHREDDOSAMON:
                case ItemList.SUSHISABA:
                case ItemList.SUSHITAMAGO:
                case ItemList.SUSHIIKA:
                case ItemList.SUSHIBURI:
                isFishOrder=true;
                break;
            default:
                isFishOrder=false;
                break;
        }
        return isFishOrder;
    }
    
    /// <summary>
    /// All four conditions must pass: level at least FlowerBedSettings.FLOWERBED_UNLOCK_LV, a model
    /// present, a non-empty key, and e_remaining above zero.
    /// </summary>
    public static bool IsFlowerPointEventEnable()
    {
        if( PlayerController.GetLevel() < FlowerBedSettings.FLOWERBED_UNLOCK_LV ||
            FLOWER_POINT_EVENT == null ||
            string.IsNullOrEmpty( FLOWER_POINT_EVENT.key ) ||
            FLOWER_POINT_EVENT.e_remaining <= 0
        )
        {
            return false;
        }
        
        return true;
    }
	
    /// <summary>
    /// Same as IsFlowerPointEventEnable but tests b_remaining, so the two can end at different
    /// times.
    /// </summary>
    public static bool IsFlowerPointEventBoardEnable()
    {
        if( PlayerController.GetLevel() < FlowerBedSettings.FLOWERBED_UNLOCK_LV ||
            FLOWER_POINT_EVENT == null ||
            string.IsNullOrEmpty( FLOWER_POINT_EVENT.key ) ||
            FLOWER_POINT_EVENT.b_remaining <= 0
        )
        {
            return false;
        }
        
        return true;
    }
	
    /// <summary>
    /// Explorer counterpart of IsFlowerPointEventEnable, gated by
    /// ExplorerParameterSettings.EXPLORER_UNLOCK_LV.
    /// </summary>
    public static bool IsExplorerPointEventEnable()
    {
        if( PlayerController.GetLevel() < ExplorerParameterSettings.EXPLORER_UNLOCK_LV ||
            EXPLORER_POINT_EVENT == null ||
            string.IsNullOrEmpty( EXPLORER_POINT_EVENT.key ) ||
            EXPLORER_POINT_EVENT.e_remaining <= 0
        )
        {
            return false;
        }
        
        return true;
    }
	
    /// <summary>
    /// Explorer version of the board check, testing b_remaining.
    /// </summary>
    public static bool IsExplorerPointEventBoardEnable()
    {
        if( PlayerController.GetLevel() < ExplorerParameterSettings.EXPLORER_UNLOCK_LV ||
            EXPLORER_POINT_EVENT == null ||
            string.IsNullOrEmpty( EXPLORER_POINT_EVENT.key ) ||
            EXPLORER_POINT_EVENT.b_remaining <= 0
        )
        {
            return false;
        }
        
        return true;
    }
    
    /// <summary>
    /// While the flower event is not enabled, this hides the event currency UI on every frame
    /// unless FriendIslandController.In() is true; an enabled event leaves the UI alone.
    /// </summary>
    public void CheckFlowerPointEventFlag()
    {
        if( IsFlowerPointEventEnable() )
        {
            return;
        }
        
        if (!FriendIslandController.In())
        {
            UIController.sInstance.DisableEventCurrencyUI();
        }
    }
    
    /// <summary>
    /// Same rule for the explorer event. Because each check can hide the shared UI, an inactive
    /// explorer event hides it even while the flower event is active.
    /// </summary>
    public void CheckExplorerPointEventFlag()
    {
        if( IsExplorerPointEventEnable() )
        {
            return;
        }
        
        if (!FriendIslandController.In())
        {
            UIController.sInstance.DisableEventCurrencyUI();
        }
    }

    /// <summary>
    /// Polls every half second until the counter manager exists, then shows the saved flower point
    /// total.
    /// </summary>
    private IEnumerator _ReSetFlowerEventCurrencyText()
    {
        while( EventCurrencyCounterManager.sInstance == null )
        {
            yield return new WaitForSeconds( 0.5f );
        }

        EventCurrencyCounterManager.sInstance.SetEventCurrencyText( FlowerPointEventController.I.m_SaveData.point.ToString() );

        yield return null;
    }
    
    /// <summary>
    /// Explorer counterpart, showing ExplorerPointEventController's saved points.
    /// </summary>
    private IEnumerator _ReSetExplorerEventCurrencyText()
    {
        while( EventCurrencyCounterManager.sInstance == null )
        {
            yield return new WaitForSeconds( 0.5f );
        }

        EventCurrencyCounterManager.sInstance.SetEventCurrencyText( ExplorerPointEventController.I.m_SaveData.point.ToString() );

        yield return null;
    }

    /// <summary>
    /// Only when the flower event is enabled: it initializes the controller when IsNewEvent reports
    /// the key as new, so a key already seen is not initialized again, then refreshes the counter
    /// text.
    /// </summary>
    private void UpdateFlowerPointEventObjects()
    {
        if (IsFlowerPointEventEnable())
        {
            if (FlowerPointEventController.I.IsNewEvent(FLOWER_POINT_EVENT.key))
            {
                FlowerPointEventController.I.Initialize(FLOWER_POINT_EVENT.key);
            }

            sInstance.StartCoroutine(sInstance._ReSetFlowerEventCurrencyText());
        }
    }
    
    /// <summary>
    /// Explorer counterpart in the same order: initialize on a new key, then refresh the text.
    /// </summary>
    private void UpdateExplorerPointEventObjects()
    {
        if (IsExplorerPointEventEnable())
        {
            if (ExplorerPointEventController.I.IsNewEvent(EXPLORER_POINT_EVENT.key))
            {
                ExplorerPointEventController.I.Initialize(EXPLORER_POINT_EVENT.key);
            }

            sInstance.StartCoroutine(sInstance._ReSetExplorerEventCurrencyText());
        }
    }

    /// <summary>
    /// Repeats the point-event and currency UI steps of SetServerEventParameters using the values
    /// already stored.
    /// </summary>
    public void UpdateEventUI()
    {
        UpdateFlowerPointEventObjects();
        UpdateExplorerPointEventObjects();

        if( !FriendIslandController.In() )
        {
            UIController.sInstance.SetEventCurrencyUI();
        }
    }
}
