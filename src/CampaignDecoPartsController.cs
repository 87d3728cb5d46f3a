/*
 * Switches decoration items between the seasonal and non-seasonal shop by writing ShopType into
 * GameController's item list. Entries are indexed by the ItemList value, or by a raw ID. The New
 * Year table is filled once in the static constructor. Its Left subset is what gets moved into the
 * season shop, while the whole table is moved out. The Snoopy table is rebuilt from
 * EventController data in CheckSnoopyDecoparts, which then applies the season flag.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class CampaignDecoPartsController : MonoBehaviour {
	
	/**
	 * 初めてのお正月アイテムリスト
	 */
	private static HashSet<ItemList> newYearDecoPartsTable = new HashSet<ItemList>();
	/// <summary>
	/// Subset of the New Year table: the only items that NewYearDecoPartsToSeason marks as
	/// seasonal.
	/// </summary>
	private static HashSet<ItemList> newYearDecoPartsLeftTable = new HashSet<ItemList>();
	/**
	 * スヌーピーの冬アイテムリスト
	 */
	private static HashSet<ItemList> snoopyDecoPartsTable = new HashSet<ItemList>();
	/// <summary>
	/// Returns the live set, which CheckSnoopyDecoparts may replace with a new instance.
	/// </summary>
	public static HashSet<ItemList> SnoopyDecoPartsTable{
		get{
			return snoopyDecoPartsTable;
		}
	}
	
	/// <summary>
	/// Runs once, before the class is first used, so both New Year tables are ready for the switch
	/// methods.
	/// </summary>
	static CampaignDecoPartsController(){
		//初めてのお正月で置くアイテムを列挙
		newYearDecoPartsTable.Add( ItemList.FUJISAN );
		newYearDecoPartsTable.Add( ItemList.SHRINE );
		newYearDecoPartsTable.Add( ItemList.TURRET2 );
		newYearDecoPartsTable.Add( ItemList.KADOMATSU );
		newYearDecoPartsTable.Add( ItemList.STUFFEDSHEEP );
		newYearDecoPartsTable.Add( ItemList.MORTARANDMALLET2 );
		newYearDecoPartsTable.Add( ItemList.REDANDWHITECURTAIN );
		newYearDecoPartsTable.Add( ItemList.KOTATSU );
		newYearDecoPartsTable.Add( ItemList.TATAMI );
		newYearDecoPartsTable.Add( ItemList.TATAMI2 );
		newYearDecoPartsTable.Add( ItemList.ROUNDRICECAKE );
		
		newYearDecoPartsLeftTable.Add( ItemList.FUJISAN );
		newYearDecoPartsLeftTable.Add( ItemList.TATAMI );
		newYearDecoPartsLeftTable.Add( ItemList.TATAMI2 );
	}

	public static void NewYearDecoPartsToSeason(){
		
		var itemList = GameController.sInstance.m_ItemList;
		foreach(var item in newYearDecoPartsLeftTable) {
			Debug.Log("SEASON:" + item);
			// The enum value is used directly as the index into Param, so each ItemList value must
			// match its entry's position.
			itemList.Param[(int) item].ShopType = ShopType.SEASON;
		}
	}
	
	/// <summary>
	/// Covers the whole table of eleven items, not only the three Left items.
	/// </summary>
	public static void NewYearDecoPartsToNonSeason(){
		var itemList = GameController.sInstance.m_ItemList;
		foreach(var item in newYearDecoPartsTable) {
			Debug.Log("NONSEASON:" + item);
			itemList.Param[(int) item].ShopType = ShopType.NONSEASON;
		}
	}
	
	public static void SnoopyDecoPartsToSeason(){
		var itemList = GameController.sInstance.m_ItemList;
		foreach(var item in snoopyDecoPartsTable){
			Debug.Log("SEASON:" + item);
			itemList.Param[(int) (item)].ShopType = ShopType.SEASON;
		}
	}
	
	public static void SnoopyDecoPartsToNonSeason(){
		var itemList = GameController.sInstance.m_ItemList;
		foreach(var item in snoopyDecoPartsTable){
			Debug.Log("NONSEASON:" + item);
			itemList.Param[(int) item].ShopType = ShopType.NONSEASON;
		}
		
	}
	
	/// <summary>
	/// event_campaign.json よりshoptype変更を行う。
	/// </summary>
	/// <param name="itemId">Item identifier.</param>
	/// <param name="isSeason">If set to <c>true</c> is season.</param>
	public static void ShopDecoPartsUpdate(int itemId, bool isSeason){
		var itemList = GameController.sInstance.m_ItemList;

		if(isSeason){
			Debug.Log ("SEASON:" + itemId);
			// itemId indexes Param directly and must lie within its bounds.
			itemList.Param[itemId].ShopType = ShopType.SEASON;
		}else{
			Debug.Log("NONSEASON:" + itemId);
			itemList.Param[itemId].ShopType = ShopType.NONSEASON;
		}
	}
	
	
	
	
	/// <summary>
	/// プロダクト上でのデータチェック
	/// </summary>
	public static void SaveDataCheck () {
	}


	public static void CheckSnoopyDecoparts(){
		//EventControllerにデータがなく、リストも空の場合はreturn
		if(EventController.SNOOPY_DECOPARTS_ITEM_LIST == null && snoopyDecoPartsTable.Count == 0){
			return;
		}

		//スヌーピーのキャンペーン限定アイテムをEventCtonrollerからリストに追加。
		if(EventController.SNOOPY_DECOPARTS_ITEM_LIST != null){
			var itemList = GameController.sInstance.m_ItemList;
			// A new set replaces the old one, so items dropped from the event list no longer
			// change.
			snoopyDecoPartsTable = new HashSet<ItemList>();
			foreach(var model in EventController.SNOOPY_DECOPARTS_ITEM_LIST) {
				// Null entries are skipped. Every entry whose ObjectId equals the model's id adds
				// its ObjectName; the set removes duplicates.
				foreach(var item in itemList.Param.Where(c => c != null && c.ObjectId == model.id).Select(c => c.ObjectName)) {
					Debug.Log("item:" + item);
					snoopyDecoPartsTable.Add(item);
				}
			}
		}

		//シーズンアイテム判断
		Debug.Log("EventController.IS_ACTIVE_SNOOPY_DECOPARTS:" + EventController.IS_ACTIVE_SNOOPY_DECOPARTS);
		// The flag decides which way the whole Snoopy table is switched on every call.
		if(EventController.IS_ACTIVE_SNOOPY_DECOPARTS){
			SnoopyDecoPartsToSeason();
		}else{
			SnoopyDecoPartsToNonSeason();
		}
	}
}
