/*
 * Groups the settings of the campaigns and events: for each one, an on flag, its remaining time
 * and its own values. Some fields start with defaults from their initializers.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The event and campaign parameters the server sends (event_campaign.json); times are seconds left.
/// </summary>
[Serializable]
public class ServerParameterModel
{
	public bool IS_CAMPAIGN;
	public float MIN_RATE;
	public float MAX_RATE;
	public int LEVEL_ENABLE_TO_PARTICIPATE_CAMPAIGN;
	public float TIME_REMAINING;

	public bool IS_FISHING_CAMPAIGN;
	public int FISHING_EVENT_VERSION;
	public float FISHING_EVENT_TIME_REMAINING;
	/// <summary>
	/// Starts from EventController's default aim values, so Json.NET keeps them when the JSON has
	/// no such key.
	/// </summary>
	public int[] FISHING_EVENT_AIM_VALUE_ARRAY = EventController.getDefaultAimValueArray();

	public bool IS_ACTIVE_SNOOPY_DECOPARTS;
	public float SNOOPY_DECOPARTS_TIME_REMAINING;
	public string SNOOPY_DECOPARTS_END_DATE = string.Empty;
	public List<CampaignDecoPartsModel> SNOOPY_DECOPARTS_ITEM_LIST;
	public bool IS_SNOOPY_COIN_CAMPAIGN;
	public int SNOOPY_COIN_CAMPAIGN_ID;

	public bool IS_ORDER_REWARD_BONUS_EVENT;
	public float ORDER_REWARD_BONUS_EVENT_REMAINING;
	public List<OrderItemModel> ORDER_REWARD_BONUS_TARGET_ITEMS;

	public List<ShopDecoPartsModel> SHOP_DECOPARTS;
	/// <summary>
	/// Created up front, so the point event models exist before any data is read in.
	/// </summary>
	public FlowerPointEventModel FLOWER_POINT_EVENT = new FlowerPointEventModel();
	public ExplorerPointEventModel EXPLORER_POINT_EVENT = new ExplorerPointEventModel();
	public bool IS_EVENT_BOARD_ENABLE;
	public bool IS_EVENT_BALLOON_ENABLE;

	// The lottery of the presents a fishing order cat brings.
	public List<LotItem> LotItemList;
	public float LotRate_1;
	public float LotRate_2;

	[Serializable]
	public class LotItem
	{
		public int itemId;
		public float rate;
		public int count;
	}

	/// <summary>
	/// A fallback lottery of an axe and a pickaxe, each with rate 1 and count 1; every call builds
	/// a new list.
	/// </summary>
	public static List<LotItem> GetDefaultItemList()
	{
		return new List<LotItem>
		{
			new LotItem { itemId = (int)ItemList.AX, rate = 1f, count = 1 },
			new LotItem { itemId = (int)ItemList.PICKAX, rate = 1f, count = 1 }
		};
	}
}
