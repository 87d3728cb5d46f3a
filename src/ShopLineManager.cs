/*
 * Runs the order shop's queue of visiting cats from a fixed pool of child objects named "Cat_".
 * Once per second, TimerAction compares free queue slots with pending spawn times in
 * m_WaitTimeList and calls SetVisitor when one is due. _SetVisitor moves a pooled cat from
 * m_WaitCatList to m_VisitCatList, gives it a path, and picks an order type. Clearing or
 * dismissing a cat sends it back toward the spawner, returns it to the wait list, re-forms the
 * queue with UpformLine, and schedules a replacement spawn time.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class ShopLineManager : MonoBehaviour
{
	private const float FISH_ORDER_RATE = 0.5f;
	public static ShopLineManager sInstance;
	public ShopOrderManager m_ShopOrderManager;
	public List<OrderShopCatManager> m_CatList;
	public Transform m_LineStartBox;
	public Transform m_SpownerBox;
	public Transform m_Mat;

	public List<GameObject> m_WaitCatList;
	public List<GameObject> m_VisitCatList;
	/// <summary>
	/// Queue slot positions: index i is where the i-th visiting cat stands.
	/// </summary>
	public List<Vector3> m_VisitorPosition = new List<Vector3>();   //並び場所
	/// <summary>
	/// Approach points just behind each slot, indexed like m_VisitorPosition.
	/// </summary>
	public List<Vector3> m_VisitorPrePosition = new List<Vector3>();   //更に後ろ並び場所
	/// <summary>
	/// Pending spawn times from GameController.GetAfterTime; one entry per queue slot still to be
	/// filled.
	/// </summary>
	public List<long> m_WaitTimeList = new List<long>();
	public OrderShopCatManager m_SelectCat;
	public GameObject m_ExpObj;
	public GameObject m_MoneyObj;

	private float m_DeltaTime;
	private float m_NextSpownTime = 2;
	/// <summary>
	/// Queue capacity per shop level, indexed by ShopLevelController.GetShopLevel().
	/// </summary>
	private int[] m_MaxVisitorCount = new int[]{3,5,7,9,11};
	private int m_ClearOrderId; // 現在処理中のOrderに合わせて報酬に合致するTextureを表示する

	/// <summary>
	/// Builds the cat pool; every child whose name starts with "Cat_" goes into both the wait list
	/// and m_CatList.
	/// </summary>
	void Awake ()
	{
		sInstance = this;

		foreach( Transform child in transform )
		{
			//リストにいれる
			if(child.name.IndexOf("Cat_")==0)
			{
				m_WaitCatList.Add(child.gameObject);	
				m_CatList.Add(child.GetComponent<OrderShopCatManager>());
			}
		}	
	}

	void Update ()
	{
		TimerAction();
	}

	/// <summary>
	/// 可視範囲の猫カウントを返す
	/// </summary>
	public static int MaxVisitorCount()
	{
		// Fishing orders unlock after the "FishingOrderComplete" tutorial or at fishing level 4;
		// for example, at shop level 1 with a fishing limit of 2, capacity is 5 + 2 = 7.
		if (TutorialController.IsTutorialEnd("FishingOrderComplete") || FishingController.GetLevel() >= 4)
		{
			return sInstance.m_MaxVisitorCount[ShopLevelController.GetShopLevel()] + FishingController.GetFishingOrderLimit();
		}
		else
        {
			return sInstance.m_MaxVisitorCount[ShopLevelController.GetShopLevel()];
		}
	}

	/// <summary>
	/// オーダー猫が来る判定
	/// </summary>
	public bool _UnlockVisitor()
	{
		return PlayerController.GetLevel () >= 5 && ShopLevelController.GetShopLevel () >= 0;
	}

	private void TimerAction()
	{
		m_DeltaTime += Time.deltaTime;
		// Checks at most about once per second, not every frame.
		if (m_DeltaTime > 1f)
       {
            if (_UnlockVisitor () && m_VisitCatList.Count < MaxVisitorCount()) //買い物予約猫判定
            {
				// For example, with capacity 5 and 2 visitors, 3 slots are open and need 3 pending
				// times.
				int spawnCount = MaxVisitorCount () - m_VisitCatList.Count;
				// When every open slot already has a time, one visitor is spawned once GetDiffTime
				// is positive for any pending entry.
				if (spawnCount == m_WaitTimeList.Count)
				{ //時間待ち配列を
					for (int i = 0; i < m_WaitTimeList.Count; i++)
					{ //修正する
						if (GameController.GetDiffTime (m_WaitTimeList [i]) > 0)
						{
							SetVisitor ();
							break;
						}
					}
				} else if (spawnCount > m_WaitTimeList.Count)
				{ //至急 待ち時間判定
					// Adds the missing times 3*x apart, so with an empty list and 3 open slots it
					// adds GetAfterTime(0), (3) and (6).
					for (int x = m_WaitTimeList.Count; x < spawnCount; x++)
					{
						m_WaitTimeList.Add(GameController.GetAfterTime(3 * x));
					}
				} else
				{
					// Surplus times are dropped from the end, with at most m_CatList.Count + 1
					// removals per pass.
					int errorCount = 0;
					while (spawnCount < m_WaitTimeList.Count)
					{
						m_WaitTimeList.RemoveAt(m_WaitTimeList.Count - 1);
						errorCount++;
						if (errorCount > m_CatList.Count) break;
					}

				}
            }
			m_DeltaTime = 0;
       }
	}

	/// <summary>
	/// オーダー猫セット
	/// </summary>
	/// <param name="orderId"></param>
	/// <returns></returns>
	private OrderShopCatManager _SetVisitor( Vector3? startPos, int orderId = -1, bool skipLineStart = false, OrderShopCatManager.CatLooks looks = null, List<OrderShopModel.SpecialPresent> specialPresents = null)
	{
		// Returns null when every queue slot is already taken.
		if (m_VisitorPosition.Count <= m_VisitCatList.Count)
        {
			return null;
        }

		foreach (var catObject in m_WaitCatList)
		{
			var cat = catObject.GetComponent<OrderShopCatManager>();
			//設定情報を調べて空いてるかどうか調べる
			if (cat != null && cat.GetCatParam() == OrderShopCatManager.CatState.WAITDEFAULT)
			{
				//空いてたら設定して来る
				m_VisitCatList.Add (catObject);
				// Changes the list being enumerated; the method returns before the foreach moves
				// on.
				m_WaitCatList.Remove (catObject);

				if( startPos != null )
				{
					catObject.transform.localPosition = startPos.Value;
				}

				var wayPoints = new List<Vector3> ();
				wayPoints.Add (catObject.transform.localPosition);
				if( !skipLineStart )
				{
					wayPoints.Add( m_LineStartBox.localPosition );
				}
				// The new count minus one is this cat's slot, so a first visitor uses index 0.
				wayPoints.Add (m_VisitorPrePosition [m_VisitCatList.Count - 1]);
				wayPoints.Add (m_VisitorPosition [m_VisitCatList.Count - 1]);
				// An explicit order id wins; otherwise fishing, then flower bed, then a regular
				// order is tried in that order.
				if (orderId > -1)
				{
					cat.SetCatParam (orderId, OrderShopCatManager.CatState.MOVESTART, wayPoints, looks, specialPresents);
				}
				else if (IsFishingOrder())
				{
					cat.SetCatParam(m_ShopOrderManager.GetFishOrderId(), OrderShopCatManager.CatState.MOVESTART, wayPoints, looks, specialPresents);
				}
				else if (IsFlowerBedOrder())
				{
					cat.SetCatParam(m_ShopOrderManager.GetReceptionFlowerBedOrderId(), OrderShopCatManager.CatState.MOVESTART, wayPoints, looks, specialPresents);
				}
				else
				{
					cat.SetCatParam (m_ShopOrderManager.GetOrderId (), OrderShopCatManager.CatState.MOVESTART, wayPoints, looks, specialPresents);
				}
				if (m_WaitTimeList.Count > 0)
				{
					// Removes every entry equal to the smallest pending time, so tied times are
					// all consumed together.
					m_WaitTimeList = m_WaitTimeList.Where (c => c != m_WaitTimeList.Min ()).ToList ();
				}
				return cat;
			}
		}
		return null;
	}

	/// <summary>
	/// オーダー猫セット
	/// </summary>
	/// <param name="orderId"></param>
	/// <returns></returns>
	public OrderShopCatManager SetVisitor()
	{
		return _SetVisitor (null);
	}

	public OrderShopCatManager SetVisitor( Vector3 startPos )
	{
		return _SetVisitor (startPos);
	}

	public OrderShopCatManager SetVisitor( int orderId )
	{
		return _SetVisitor (null, orderId);
	}

	public OrderShopCatManager SetVisitor( Vector3 startPos, int orderId )
	{
		return _SetVisitor (startPos, orderId);
	}

    public OrderShopCatManager SetVisitor(Vector3 startPos, int orderId, bool skipLineStart, OrderShopCatManager.CatLooks looks, List<OrderShopModel.SpecialPresent> specialPresents)
    {
        return _SetVisitor(startPos, orderId, skipLineStart, looks, specialPresents);
    }

	//オーダークリア時
	public void SetClearCat (int expNum, int orderId)
	{
		OrderShopCatManager shopCat = null;
		GameObject cat = null;

		//選んだオーダーを探す
		foreach (var poolCat in m_CatList) 
		{
			if (poolCat == m_SelectCat) 
			{
				shopCat = poolCat;
				cat = poolCat.gameObject;
			}
		}
		//見つけた場合設定
		if (shopCat != null) 
		{
			//場所をすらす
			cat.transform.localPosition = new Vector3 (
				cat.transform.localPosition.x+1f,
				cat.transform.localPosition.y-1f,
				cat.transform.localPosition.z-1f);
			var wayPoints = new List<Vector3> ();
			wayPoints.Add ( cat.transform.localPosition );
			wayPoints.Add ( m_LineStartBox.localPosition );
			wayPoints.Add ( m_SpownerBox.localPosition );
			shopCat.SetCatParam( OrderShopCatManager.CatState.CLEARMOTION, wayPoints );
			// Set before CreateExp, which copies it into the star so the matching reward texture
			// is shown.
			m_ClearOrderId = orderId;
			CreateExp ( expNum, cat.transform);
		}

		UpformLine ();
	}

	/// <summary>
	/// Returns the selected cat to the pool and schedules the next arrival 3 units later if the
	/// queue plus pending times is below capacity.
	/// </summary>
	public void ClearCat()
	{
		GameObject cat = null;

		//選んだオーダーを探す
		foreach( var poolCat in m_CatList )
		{
			if( poolCat == m_SelectCat )
			{
				cat = poolCat.gameObject;
			}
		}

		m_WaitCatList.Add(cat);
		m_VisitCatList.Remove(cat);
		int totalCatCount = ShopLineManager.sInstance.m_VisitCatList.Count + ShopLineManager.sInstance.m_WaitTimeList.Count;
		if (totalCatCount < MaxVisitorCount())
        {
			m_WaitTimeList.Add (GameController.GetAfterTime (3));
		}
	}

	/// <summary>
	/// Matches by object name, moves the cat back to the pool at once, and schedules a replacement
	/// 300 units later.
	/// </summary>
	public void SetByeByeCat( OrderShopCatManager mng ) {
		OrderShopCatManager shopCat = null;
		GameObject cat = null;

		//選んだオーダーを探す
		foreach( OrderShopCatManager poolCat in m_CatList )
		{
			if( poolCat.name == mng.name )
			{
				shopCat = poolCat;
				cat = poolCat.gameObject;
			}
		}
		//見つけた場合設定
		if( shopCat != null )
		{
			m_WaitCatList.Add(cat);
			m_VisitCatList.Remove(cat);
			//場所をすらす
			cat.transform.localPosition = new Vector3 (
				cat.transform.localPosition.x+1f,
				cat.transform.localPosition.y-1f,
				cat.transform.localPosition.z-1f);
			var wayPoints = new List<Vector3> ();
			wayPoints.Add ( cat.transform.localPosition );
			wayPoints.Add ( m_LineStartBox.localPosition );
			wayPoints.Add ( m_SpownerBox.localPosition );
			shopCat.SetCatParam( OrderShopCatManager.CatState.BYEBYEMOTION, wayPoints );
		}

		UpformLine ();
		int totalCatCount =  ShopLineManager.sInstance.m_VisitCatList.Count +  ShopLineManager.sInstance.m_WaitTimeList.Count;
		if (totalCatCount <  MaxVisitorCount()) {
			m_WaitTimeList.Add (GameController.GetAfterTime (300));
		}
	}

	public void ByeByeAllCat()
	{
		// Ends because each SetByeByeCat call removes the first visitor from m_VisitCatList.
		while (m_VisitCatList.Count > 0)
		{
			SetByeByeCat(m_VisitCatList [0].GetComponent<OrderShopCatManager>());
		}
	}

	/// <summary>
	/// 列整理猫用
	/// </summary>
	public void UpformLine ()
	{
		for( int i=0;i<m_VisitCatList.Count;i++ )
		{
			var wayPoints = new List<Vector3> ();
			OrderShopCatManager mng = m_VisitCatList [i].GetComponent<OrderShopCatManager> ();
			if (mng.GetCatParam () == OrderShopCatManager.CatState.WAITSHOP)
			{
				if( mng.transform.localPosition != m_VisitorPosition[i] )
				{
					wayPoints.Add( mng.transform.localPosition );
					wayPoints.Add ( m_VisitorPosition [i] );
					mng.SetCatParam (OrderShopCatManager.CatState.MOVESTART, wayPoints);
				}
			} else {
				mng.AddTargetPos (m_VisitorPosition [i], true);
			}
		}
	}

	public void CreateExp(int expPoint,Transform cat)
	{
		var exp = (GameObject)Instantiate (m_ExpObj);
		var camera = GameController.sInstance.m_MainCamera;
		exp.transform.parent = UIController.sInstance.m_ExperienceGauge.transform;
		// Projects the cat with the main camera, then back through the UI camera so the star
		// starts over the cat on screen.
		Vector3 pos = camera.WorldToScreenPoint (cat.position);
		exp.transform.position = UIController.sInstance.m_UICamera.ScreenToWorldPoint (new Vector3 (pos.x, pos.y, 0));
		// Fixes local z at -6 under the experience gauge.
		exp.transform.localPosition = new Vector3 (exp.transform.localPosition.x, exp.transform.localPosition.y, -6);
		exp.GetComponent<UIExpStarAnimation> ().m_AddExpPoint = expPoint;
		exp.GetComponent<UIExpStarAnimation> ().m_OrderFlag = true;
		exp.GetComponent<UIExpStarAnimation> ().m_OrderId = m_ClearOrderId;
	}

	private bool IsFishingOrder()
	{
		if (!TutorialController.IsTutorialEnd("FishingOrderComplete") && FishingController.GetLevel() < 4)
		{
			return false;
		}
		
		// 釣りオーダーが FishingController.GetFishingOrderLimit() を超えないかチェック.
		var fishingOrderCount = 0;
		// Counts fishing orders already in the queue; it returns false as soon as the count
		// reaches the fishing limit.
		for (var i = 0; i < m_VisitCatList.Count; i++)
		{
			var cat = m_VisitCatList[i].GetComponent<OrderShopCatManager>();
			if (GameController.sInstance.m_OrderList.IsFishingOrder(cat.m_OrderId))
			{
				fishingOrderCount++;
				if (fishingOrderCount >= FishingController.GetFishingOrderLimit())
				{
					return false;
				}
			}
		}
		
		// 釣りオーダーが 0 人なら必ず、それ以外は 1 / 2 で釣りオーダー猫出現.
		if (fishingOrderCount == 0)
		{
			return true;
		}
		else
		{
			return UnityEngine.Random.value < 0.5f;
		}
	}

	private bool IsFlowerBedOrder()
	{
		// Flower bed orders only appear inside the player level window given by FlowerBedSettings.
		if (PlayerController.GetLevel() < FlowerBedSettings.ORDER_UNLOCK_MIN_LEVEL
		    || FlowerBedSettings.ORDER_UNLOCK_MAX_LEVEL < PlayerController.GetLevel())
		{
			return false;
		}

		// 花壇オーダーが FlowerBedSettings.ORDER_MAX_CAT_COUNT を超えないかチェック.
		var flowerBedOrderCount = 0;
		for (var i = 0; i < m_VisitCatList.Count; i++)
		{
			var cat = m_VisitCatList[i].GetComponent<OrderShopCatManager>();
			if (GameController.sInstance.m_OrderList.IsFlowerBedOrder(cat.m_OrderId))
			{
				flowerBedOrderCount++;
				if (FlowerBedSettings.ORDER_MAX_CAT_COUNT <= flowerBedOrderCount)
				{
					return false;
				}
			}
		}

		// When no flower bed cat is present, one always appears; otherwise the chance is
		// FlowerBedSettings.ORDER_RATE.
		if (flowerBedOrderCount == 0)
		{
			return true;
		}
		else
		{
			return UnityEngine.Random.value < FlowerBedSettings.ORDER_RATE;
		}
	}
}
