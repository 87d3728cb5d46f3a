using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Runs the game scene.
/// </summary>
public class GameController : MonoBehaviour
{
	public static GameController sInstance;

	void Awake()
	{
		sInstance = this;
	}

	public static void OpenLogInBonus(bool open)
	{
	}

	private const string SAVE_KEY = "SAVE_DATA";
	private static readonly long sStartTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds();

	public OrderList m_OrderList;
	public ItemListParam m_ItemList;
	public SpecialPresentRateParam m_SpecialPresentRateList;
	public Camera m_MainCamera;
	public GameObject m_OpenEffectsPrefab;
	// The atlases holding the items' "Item####" sprites, and their "_SimpleColor" materials.
	public exAtlas[] itemAtlasList = new exAtlas[0];
	public Material[] itemSimpleColorMaterialList = new Material[0];

	/// <summary>
	/// What SaveAll keeps: the player, the order shop and the functions unlocked.
	/// </summary>
	[Serializable]
	public class SaveData
	{
		public PlayerController.SaveData Player = new PlayerController.SaveData();
		public OrderShopModel OrderShop = new OrderShopModel();
		public FunctionNoteSaveModel Function = new FunctionNoteSaveModel();
		// The event currency; EventCurrency is the old form, converted on load.
		public EventCurrencyModel EventCurrency = new EventCurrencyModel();
		public NewEventCurrencyModel NewEventCurrency = new NewEventCurrencyModel();
	}

	/// <summary>
	/// Puts back what SaveAll kept; a first play starts from the data "Data/FirstSave".
	/// </summary>
	void Start()
	{
		string json = PlayerPrefs.GetString(SAVE_KEY, ((TextAsset)Resources.Load("Data/FirstSave")).text);
		SaveData data = JSONSerializer.Deserialize<SaveData>(json);
		PlayerController.Load(data.Player);
		OrderShopModel shop = data.OrderShop;
		ShopLevelController.Initialize(shop.MaxShopLevel, shop.Opened, shop.TotalExperience, null, shop.YetCountItems);
		FunctionController.I.m_FunctionNoteSaveData = data.Function;
		FunctionController.I.OnSaveDataLoaded();
		EventController.SetEventCurrencyModel(data.EventCurrency);
		EventController.SetNewEventCurrencyModel(data.NewEventCurrency);
		EventController.ConvertRecord();
		WebRequest.sInstance.GetEventParameters();
		foreach (OrderShopModel.VisitorData visitor in shop.Visitors)
		{
			ShopLineManager.sInstance.SetVisitor(new Vector3(visitor.x, visitor.y, visitor.z), visitor.OrderId, true,
				new OrderShopCatManager.CatLooks(visitor.CatColor, visitor.OptionList, visitor.FlowerColor), visitor.SpecialItems);
		}
	}

	void OnApplicationQuit()
	{
		SaveAll();
	}

	public static void SaveAll()
	{
		SaveData data = new SaveData();
		data.Player = PlayerController.GetSaveData();
		OrderShopModel shop = data.OrderShop;
		shop.MaxShopLevel = ShopLevelController.GetMaxShopLevel();
		shop.Opened = ShopLevelController.IsOpened();
		shop.TotalExperience = ShopLevelController.GetTotalExpByOrder();
		foreach (KeyValuePair<ItemList, int> item in ShopLevelController.GetYetCountItems())
		{
			shop.YetCountItems.Add(item.Key.ToString(), item.Value);
		}
		foreach (GameObject cat in ShopLineManager.sInstance.m_VisitCatList)
		{
			shop.Visitors.Add(cat.GetComponent<OrderShopCatManager>().GetSaveData());
		}
		data.Function = FunctionController.I.m_FunctionNoteSaveData;
		data.NewEventCurrency = EventController.GetNewEventCurrencyModel();
		PlayerPrefs.SetString(SAVE_KEY, JSONSerializer.Serialize(data));
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Now, in seconds; the clock runs with the game's time.
	/// </summary>
	public static long GetNowTime()
	{
		return sStartTime + (long)Time.time;
	}

	/// <summary>
	/// Seconds since time: negative while time is still ahead.
	/// </summary>
	public static int GetDiffTime(long time)
	{
		return (int)(GetNowTime() - time);
	}

	public static long GetAfterTime(int seconds)
	{
		return GetNowTime() + seconds;
	}

	/// <summary>
	/// Rubies that make up for a wait: one for each 5 minutes begun.
	/// </summary>
	public static int getShortageRubyCount(int diffTime)
	{
		return (Mathf.Abs(diffTime) + 299) / 300;
	}

	public string ConvertTimer(int seconds)
	{
		return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
	}

	public static bool TryGetItemByName(string name, out ItemListParam.InnerClass item)
	{
		item = sInstance.m_ItemList.Param.FirstOrDefault(row => row != null && row.ObjectName.ToString() == name);
		return item != null;
	}

	/// <summary>
	/// The table row of the item with the given ObjectId, or -1.
	/// </summary>
	public static int GetEnumCountByObjectId(int objectId)
	{
		return (int)ItemUtility.GetItemListById(objectId);
	}

	public static ItemListParam.InnerClass GetItemParam(ItemList item)
	{
		return sInstance.m_ItemList.Param[(int)item];
	}

	public static ItemListParam.InnerClass GetItemParamByObjectId(int objectId)
	{
		return sInstance.m_ItemList.Param.First(row => row != null && row.ObjectId == objectId);
	}

	/// <summary>
	/// How many of the item stand on the field: the active objects named after it.
	/// </summary>
	public static int GetFieldItemCount(ItemList item)
	{
		return FindObjectsOfType(typeof(Transform)).Count(t => t.name == item.ToString() && ((Transform)t).gameObject.activeInHierarchy);
	}

	public static int GetEventCurrencyPrice(ItemList item)
	{
		return GetItemParam(item).EventCurrencyPrice;
	}

	/// <summary>
	/// Tints the sprite of a decoration shown in one of its colour variations.
	/// </summary>
	public static void ColorVariationDeco(ItemList item, exSprite sprite)
	{
		sprite.color = GetItemParam(item).VariationColor;
	}

	public static int GetCoinPrice(ItemList item)
	{
		return GetItemParam(item).CoinPrice;
	}

	public static int GetRubyPrice(ItemList item)
	{
		return GetItemParam(item).RubyPrice;
	}

	/// <summary>
	/// The field camera, off while a dialog covers the field.
	/// </summary>
	public static void CameraFarOn()
	{
		sInstance.m_MainCamera.enabled = true;
	}

	public static void CameraFarOff()
	{
		sInstance.m_MainCamera.enabled = false;
	}
}
