using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Static facade over one scene instance; every static member dereferences sInstance, so none may
/// be called before Awake has run.
/// </summary>
public class ShopLevelController : MonoBehaviour
{
	/// <summary>
	/// Sentinel returned instead of a point count once the displayed level has reached the limit
	/// level.
	/// </summary>
	public const int MAX_LEVEL_EXPERIENCE = -1;

	[SerializeField]
	private ShopLevelParam param;

	private int shopLevel;					// オーダー屋のレベル

	/// <summary>
	/// The dummy fields are the level shown to the player; they trail the real values and only
	/// catch up through AddDummyShopExperience.
	/// </summary>
	private int dummyShopLevel;				// ダミーのレベル.
	private int dummyMaxShopLevel;			// ダミー最大レベル.
	private int dummyTotalExperience;		// ダミートータル経験値.

	private int maxShopLevel;				// 最大レベル.
	private int totalExperience;			// トータル経験値.

	private bool opened;					// オーダー屋が開いてるか.

	private static ShopLevelController sInstance;
	private Dictionary<ItemList, int> yetCountItems = new Dictionary<ItemList, int>();			// オーダー猫がまだカウントして無いアイテム.

	public static string GetRankTitleKeyString()
	{
		var lv = GetDummyShopLevel();
		// Title keys are one-based, so level 0 maps to "RANKTITLE1"; a closed shop gives -1 and so
		// "RANKTITLE0".
		return "RANKTITLE" + (lv + 1);
	}

	/// <summary>
	/// 最大レベル取得.
	/// </summary>
	/// <returns>The limit level.</returns>
	public static int GetLimitLevel()
	{
		return sInstance.param.GetLimitLevel();
	}

	/// <summary>
	/// カウントしていないアイテムを登録
	/// </summary>
	/// <param name="item">Item.</param>
	/// <param name="n">N.</param>
	public static void AddYetCountItem( ItemList key, int n = 1 )
	{
		var items = sInstance.yetCountItems;

		int count;
		// A key is added on first sight and accumulated afterwards, so n is summed per item rather
		// than replacing the stored count.
		if( !items.TryGetValue( key, out count ) )
		{
			items.Add( key, n );
		}
		else
		{
			items[ key ] = count + n;
		}
	}

	/// <summary>
	/// 未カウント情報取得.
	/// </summary>
	/// <returns>The yet count items.</returns>
	public static Dictionary<ItemList, int> GetYetCountItems()
	{
		// The live dictionary is returned, so callers that modify it change the pending counts
		// directly.
		return sInstance.yetCountItems;
	}

	/// <summary>
	/// 未カウントアイテムソース削
	/// </summary>
	/// <returns><c>true</c>, if increment if yet count was decimented, <c>false</c> otherwise.</returns>
	/// <param name="key">Key.</param>
	public static bool DecrimentIfYetCount( ItemList key )
	{
		var items = sInstance.yetCountItems;

		int count;
		if( !items.TryGetValue( key, out count ) )
		{
			return false;
		}

		// Entries reaching zero are removed, so the dictionary never holds a zero or negative
		// count from this path.
		if( --count <= 0 )
		{
			items.Remove( key );
		}
		else
		{
			items[ key ] = count;
		}

		return true;
	}

	/// <summary>
	/// アイテムから経験値取得.
	/// </summary>
	/// <returns>The experience point by item.</returns>
	/// <param name="item">Item.</param>
	public static int GetExperiencePointByItem( ItemList item )
	{
		var itemParams = GameController.sInstance.m_ItemList.Param;
		var id = (int)item;
		// Items outside the parameter table are worth 0 experience instead of throwing.
		return (id < 0 || itemParams.Length <= id) ? 0 : itemParams[id].ShopExperiencePoint;
	}

	/// <summary>
	/// ダミー経験値追加
	/// </summary>
	/// <param name="point">Point.</param>
	public static void AddDummyShopExperience( int point )
	{
		Debug.Log ("adddummy:" + point);
		sInstance._AddDummyShopExperience( point );
	}

	/// <summary>
	/// 経験値追加
	/// </summary>
	/// <param name="point">Point.</param>
	/// <returns>The shop experience.</returns>
	public static void AddShopExperience( int point )
	{
		sInstance.totalExperience += point;
		sInstance._SetExperience( sInstance.totalExperience );
	}

	/// <summary>
	/// 経験値によるレベルアップ処理
	/// </summary>
	/// <param name="level">Level.</param>
	private static void _OnDummyLevelUp( int level )
	{
		// チュートリアル遷移.
		TutorialController.OnLevelUp();
	}

	/// <summary>
	/// ショップレベル取得
	/// </summary>
	/// <returns>The shop level.</returns>
	public static int GetShopLevel()
	{
		// Returns -1 while closed; callers using this as an array index must check IsOpened first.
		return sInstance.opened ? sInstance.shopLevel : -1;
	}

	/// <summary>
	/// ダミーショップレベル取得
	/// </summary>
	/// <returns>The shop level.</returns>
	public static int GetDummyShopLevel()
	{
		return sInstance.opened ? sInstance.dummyShopLevel : -1;
	}

	/// <summary>
	/// 次のレベルまであと何ポイント必要か
	/// </summary>
	/// <returns>The remain experience to next level.</returns>
	public static int GetRemainExperienceToNextLevel()
	{
		if (sInstance.dummyShopLevel == sInstance.param.GetLimitLevel())
		{
			return MAX_LEVEL_EXPERIENCE;
		}

		// Measured against the displayed level and dummy total, not the real ones.
		return sInstance._GetRemainExperience(sInstance.dummyShopLevel, sInstance.dummyTotalExperience);
	}

	/// <summary>
	/// ダミー経験値
	/// </summary>
	/// <returns>The dummy total experience.</returns>
	public static int GetDummyTotalExperience()
	{
		return sInstance.dummyTotalExperience;
	}

	/// <summary>
	/// 最大ショップレベル取得
	/// </summary>
	/// <returns>The max shop level.</returns>
	public static int GetMaxShopLevel()
	{
		return sInstance.dummyMaxShopLevel;
	}

	/// <summary>
	/// 順番に並べた経験値取得
	/// </summary>
	/// <returns>The exp by order.</returns>
	public static int GetTotalExpByOrder()
	{
		return sInstance.totalExperience;
	}

	public static bool IsOpened()
	{
		return sInstance.opened;
	}
	/// <summary>
	/// 初期化
	/// </summary>
	public static void Initialize( int maxLevel, bool opened, int totalExp, Dictionary<int, int> yetCount, Dictionary<string, int> yetCountByName )
	{
		
		sInstance.maxShopLevel = maxLevel;
		sInstance.totalExperience = totalExp;
		// Player level 3 or above forces the shop open even when the saved flag is false.
		sInstance.opened = ( opened || PlayerController.GetLevel () >= 3 );//オーダー屋がレベル上がった時に開かない現象を回避.
		sInstance.yetCountItems = new Dictionary<ItemList, int>();
		// The integer-keyed table wins; the string-keyed one is read only when the table is empty
		// or null.
		if (yetCount != null && yetCount.Count > 0) {
			foreach( var kvp in yetCount )
			{
				sInstance.yetCountItems.Add( (ItemList)kvp.Key, kvp.Value );
			}
		} else if (yetCountByName != null && yetCountByName.Count > 0) {				// テーブルの方がなければ。
			foreach (var kvp in yetCountByName) {
				try
				{
					// Names that no longer parse as an ItemList, or duplicates, are skipped one by
					// one so one bad entry cannot stop the load.
					var key = (ItemList)Enum.Parse(typeof(ItemList), kvp.Key);
					sInstance.yetCountItems.Add(key, kvp.Value);
				} catch (Exception)
				{
				}
			}
		}
		// Must run after totalExperience and maxShopLevel are set, since it derives the real and
		// displayed levels from them.
		sInstance._Reset();
		OrderShopPositionManager.sInstance.SetShop(true);
	}

	public static void Initialize()
	{
		// With no save data, starting experience is rebuilt from the objects already placed on the
		// map.
		Initialize( 0, false, sInstance._CalculateExperiencePointByMap(), new Dictionary<int, int>(), new Dictionary<string, int>() );
	}

	public static void Open()
	{
		sInstance.opened = true;
	}

	/// <summary>
	/// 経験値取得
	/// </summary>
	/// <returns>The experience.</returns>
	public static int GetExperience()
	{
		return sInstance._GetExperience();
	}

	public static int GetNextLevelExperience()
	{
		return sInstance.param.GetNeedLevelUpExperience( sInstance.shopLevel );
	}

	public static float GetExperiencePersent()
	{
		// Progress within the current real level, clamped to 0..1 for the gauge.
		return Mathf.Clamp01( (float)GetExperience() / GetNextLevelExperience() );
	}

	/// <summary>
	/// 現在のレベルでの経験値取得
	/// </summary>
	/// <returns>The experience.</returns>
	private int _GetExperience()
	{
		var exp = totalExperience;
		// Subtracts each completed level's requirement, leaving experience earned inside the
		// current level.
		for( int idx = 0; idx < shopLevel; ++idx )
		{
			exp -= param.GetNeedLevelUpExperience( idx );
		}

		return exp;
	}

	/// <summary>
	/// ダミー経験値
	/// </summary>
	/// <param name="point">Point.</param>
	private void _AddDummyShopExperience( int point )
	{
		dummyTotalExperience += point;

		int lv = _GetLevelByTotalExperience( dummyTotalExperience );
		if( dummyShopLevel == lv )
		{
			return;
		}

		int prevMaxLv = dummyMaxShopLevel;
		// The displayed maximum only grows, so dropping back below it and rising again does not
		// fire the level-up a second time.
		dummyMaxShopLevel = Mathf.Max( dummyMaxShopLevel, lv );
		dummyShopLevel = lv;

		if( lv > prevMaxLv )
		{
			_OnDummyLevelUp( lv );
		}
	}

	/// <summary>
	/// 総経験値からレベルを作る
	/// </summary>
	/// <returns>The level by total experience P.</returns>
	/// <param name="e">E.</param>
	private int _GetLevelByTotalExperience( int e )
	{
		int lv = 0;
		// Walks the per-level requirements; e.g. needs 10, 20 with e = 25 gives level 1, remainder
		// 5. The result never exceeds the limit level.
		for( ; lv < param.GetLimitLevel(); ++lv )
		{
			int needPoint = param.GetNeedLevelUpExperience( lv );

			if( e < needPoint )
			{
				return lv;
			}	
	
			e -= needPoint;
		}

		return lv;
	}

	private int _GetRemainExperience( int level, int total )
	{
		if( level == param.GetLimitLevel() )
		{
			return MAX_LEVEL_EXPERIENCE;
		}

		// Includes the current level's requirement, so the negated rest is the points still
		// missing; e.g. needs 10, 20, level 1, total 25 gives 5.
		for( int i = 0; i <= level; ++i )
		{
			total -= param.GetNeedLevelUpExperience ( i );
		}

		return -total;
	}

	/// <summary>
	/// 経験値設定.
	/// </summary>
	/// <param name="e">E.</param>
	private void _SetExperience( int e )
	{
		// Computed before the assignment; when called from _Reset e equals totalExperience, so
		// diff is 0.
		int diff = e - totalExperience;
		totalExperience = e;
		if( shopLevel >= 0 ) {
			shopLevel = _GetLevelByTotalExperience ( totalExperience );
			maxShopLevel = Mathf.Max( maxShopLevel, shopLevel );
		}
	
		// Only losses are mirrored into the displayed total; gains reach it separately through
		// AddDummyShopExperience.
		if( diff < 0 )
		{
			dummyTotalExperience += diff;
		}
	}

	private int _CalculateExperiencePointByMap()
	{
		var sum = 0;

		foreach( var grid in MapController.m_MapGrid )
		{
			sum += GetExperiencePointByItem( (ItemList)grid.m_ObjectType );
		}
	
		return sum;
	}

	private void _Reset()
	{
		_SetExperience( totalExperience );
		dummyTotalExperience = totalExperience;
		dummyMaxShopLevel = maxShopLevel;
		dummyShopLevel = shopLevel;
	}

	private void Awake()
	{
		sInstance = this;
	}
	public static void DebugAddShopLevel()
	{
		AddShopLevel ();
	}

	/// <summary>
	/// 本番スーパーハウスバグ用.
	/// </summary>
	public static void AddShopLevel()
	{
		// Adds exactly the shortfall of the displayed level to both real and displayed totals so
		// they advance together.
		int addPoint = GetRemainExperienceToNextLevel ();
		// At the limit level there is no next level to add.
		if (addPoint == MAX_LEVEL_EXPERIENCE)
		{
			return;
		}

		AddShopExperience (addPoint);
		AddDummyShopExperience (addPoint);

		AchievementController.sInstance.Overwrite ("EXTEND_SHOP_HOUSE", GetShopLevel ());
	}
}
