/*
 * Drives one visiting cat in the order shop: a per-frame state machine moves it along queued
 * waypoints, plays direction-based sprite clips on the body and its option parts, and runs timed
 * glad and goodbye poses before the cat walks off. SetCatParam loads an order, appearance and
 * waypoint list and picks the starting state. Each Update then advances that state, and reaching
 * the last waypoint switches to the state held in m_AfterMoveState. When no presents are supplied,
 * the cat rolls up to two special presents from shop-level rate tables and, for fish orders, from
 * a weighted lottery over a static pool shared by all cats. GetSaveData and the CatLooks class let
 * a cat's order, position, looks and presents be saved and restored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class OrderShopCatManager : MonoBehaviour
{
	private const float m_GetAxRate = 0.04f;
	private const float m_GetPickaxeRate = 0.04f;
	private const int SPECIAL_ITEM_MAX_COUNT = 2;
	/// <summary>
	/// State entered once the final waypoint is reached; SetCatParam sets it to WAITSHOP except for
	/// clear and goodbye states, and ClearMotion and ByeByeMotion set WAITDEFAULT before the cat
	/// leaves.
	/// </summary>
	private OrderShopCatManager.CatState m_AfterMoveState = OrderShopCatManager.CatState.WAITSHOP;

	public int m_VoiceId;

	/// <summary>
	/// Index into the game order table; stays -1 until the full SetCatParam assigns an order.
	/// </summary>
	public int m_OrderId = -1;

	public int m_Id;

	public bool m_IsFishOrder;

	public bool m_IsFlowerOrder;

	public OrderShopCatManager.CatState m_CatState;

	/// <summary>
	/// Waypoints still to visit after m_TargetPos; SetCatParam replaces it with the caller's list,
	/// and items are removed from that list as legs complete.
	/// </summary>
	private List<Vector3> m_TargetPosList = new List<Vector3>();

	public Transform m_OptionList;

	private exSprite m_CatSprite;

	private exSpriteAnimation m_CatSpriteAnimation;

	private Vector3 m_LastPos;

	private Vector3 m_TargetPos;

	/// <summary>
	/// Seconds before the first idle facing change in WaitShop; after that it is redrawn between 2
	/// and 10.
	/// </summary>
	private float m_ChangeTime = 5f;

	public OrderShopCatManager.CatLooks m_CatLooks;

	/// <summary>
	/// Shared progress value: a 0-to-1 lerp factor in MoveStart but elapsed seconds in WaitShop,
	/// ClearMotion and ByeByeMotion, so the state changes in this class reset it to 0.
	/// </summary>
	private float m_AnimationTimer;

	/// <summary>
	/// When set, movement uses walk clips at one unit per second instead of run clips at three.
	/// </summary>
	private bool m_ByeByeFlag;

	/// <summary>
	/// Point the idle cat is turned toward; only its offset from the current position matters,
	/// choosing left or right and front or back.
	/// </summary>
	private Vector3 m_RandomVector;

	public int m_RndSeed;

	private exSpriteAnimClip m_NowPlaying;

	public List<OrderShopModel.SpecialPresent> m_SpecialItemList = new List<OrderShopModel.SpecialPresent>();

	/// <summary>
	/// Lottery pool shared by all cats; SetLotItemList fills it, and SetSpecialItem loads the
	/// defaults if it is still null.
	/// </summary>
	public static List<ServerParameterModel.LotItem> LotItemList;

	/// <summary>
	/// Divisors for the two lottery draws in SetSpecialItem; a value of zero or less disables that
	/// draw.
	/// </summary>
	public static float LOT_1_WEIGHT;

	public static float LOT_2_WEIGHT;

	public static bool m_certainlyGetSpecialItem = false;

	/// <summary>
	/// Builds a save snapshot. SpecialItems holds the cat's own list object, so later changes to
	/// that list show in the snapshot. The looks fields keep their defaults when m_CatLooks is
	/// null.
	/// </summary>
	public OrderShopModel.VisitorData GetSaveData()
	{
		OrderShopModel.VisitorData visitorData = new OrderShopModel.VisitorData();
		visitorData.OrderId = this.m_OrderId;
		Vector3 localPosition = base.transform.localPosition;
		visitorData.x = localPosition.x;
		visitorData.y = localPosition.y;
		visitorData.z = localPosition.z;
		if (this.m_CatLooks != null)
		{
			visitorData.CatColor = this.m_CatLooks.COROL;
			visitorData.OptionList = this.m_CatLooks.OptionList;
			visitorData.FlowerColor = this.m_CatLooks.FlowerColor;
		}
		visitorData.SpecialItems = this.m_SpecialItemList;
		return visitorData;
	}

	/// <summary>
	/// Caches the sprite and animation components, which SetCatParam and the animation helpers use
	/// without null checks.
	/// </summary>
	private void Awake()
	{
		this.m_CatSprite = base.GetComponent<exSprite>();
		this.m_CatSpriteAnimation = base.GetComponent<exSpriteAnimation>();
	}

	private void Update()
	{
		// WAITDEFAULT and MOVEEND do nothing, so the cat stays still until a caller sets a new
		// state.
		switch (this.m_CatState)
		{
		case OrderShopCatManager.CatState.WAITDEFAULT:
			break;
		case OrderShopCatManager.CatState.MOVESTART:
			this.MoveStart();
			break;
		case OrderShopCatManager.CatState.WAITSHOP:
			this.WaitShop();
			break;
		case OrderShopCatManager.CatState.CLEARMOTION:
			this.ClearMotion();
			break;
		case OrderShopCatManager.CatState.BYEBYEMOTION:
			this.ByeByeMotion();
			break;
		case OrderShopCatManager.CatState.MOVEEND:
			break;
		default:
			break;
		}
	}

	public OrderShopCatManager.CatState GetCatParam()
	{
		return this.m_CatState;
	}

	/// <summary>
	/// Queues one more waypoint, passed through CharacterStateBase.NormalizePosition unless
	/// noNormalize is set. Points queued before a SetCatParam call are lost, because that call
	/// replaces the list.
	/// </summary>
	public void AddTargetPos(Vector3 position, bool noNormalize = false)
	{
		if (!noNormalize)
		{
			position = CharacterStateBase.NormalizePosition(position);
		}
		this.m_TargetPosList.Add(position);
	}

	/// <summary>
	/// Re-targets an existing cat without touching its order or looks. The list must hold at least
	/// one point: its first entry becomes the current target and is removed, and the rest become
	/// later legs. A CLEARMOTION call leaves m_AfterMoveState as it was, because ClearMotion sets
	/// it itself.
	/// </summary>
	public void SetCatParam(OrderShopCatManager.CatState state, List<Vector3> positions)
	{
		this.m_AnimationTimer = 0f;
		this.SetState(state);
		this.m_LastPos = base.transform.localPosition;
		this.m_TargetPosList = positions;
		this.m_TargetPos = this.m_TargetPosList[0];
		this.m_TargetPosList.RemoveAt(0);
		if (state == OrderShopCatManager.CatState.CLEARMOTION)
		{
		}
		else if (state == OrderShopCatManager.CatState.BYEBYEMOTION)
		{
			// The goodbye move walks slowly, and the flag on the MABUTA part lets SetOptionVector
			// animate it as a special part.
			this.m_ByeByeFlag = true;
			this.m_OptionList.FindChild("MABUTA").GetComponent<CatOptionManager>().m_ViewSpecialFlag = true;
		}
		else
		{
			this.m_AfterMoveState = OrderShopCatManager.CatState.WAITSHOP;
		}
	}

	/// <summary>
	/// Full setup for a new or restored cat. The fish and flower flags are computed before any new
	/// CatLooks is built, because its constructor reads them. Passing looks restores a saved
	/// appearance, and passing specialPresents reuses that list instead of rolling new presents. As
	/// in the short overload, the first position becomes the target and is removed from the list.
	/// </summary>
	public void SetCatParam(int orderId, OrderShopCatManager.CatState state, List<Vector3> positions, OrderShopCatManager.CatLooks looks, List<OrderShopModel.SpecialPresent> specialPresents = null)
	{
		this.m_OrderId = orderId;
		OrderList.InnerClass order = GameController.sInstance.m_OrderList.Param[this.m_OrderId];
		this.m_IsFishOrder = this._IsFishOrder(order);
		this.m_IsFlowerOrder = this._IsFlowerOrder(order);
		if (looks != null)
		{
			this.m_CatLooks = looks;
			this.m_CatLooks.SetLooks(this.m_OptionList);
		}
		else
		{
			this.m_CatLooks = new OrderShopCatManager.CatLooks(this);
		}
		// Clearing first means SetSpecialItem's cap of two counts only presents for this order.
		this.m_SpecialItemList.Clear();
		if (specialPresents == null)
		{
			this.SetSpecialItem();
		}
		else
		{
			this.m_SpecialItemList = specialPresents;
		}
		this.m_CatSprite.color = this.m_CatLooks.COROL;
		this.m_OptionList.FindChild("MABUTA").GetComponent<exSprite>().color = this.m_CatLooks.COROL;
		this.SetState(state);
		this.m_LastPos = base.transform.localPosition;
		this.m_TargetPosList = positions;
		this.m_TargetPos = this.m_TargetPosList[0];
		this.m_TargetPosList.RemoveAt(0);
		this.m_AfterMoveState = OrderShopCatManager.CatState.WAITSHOP;
		// Random.value spans 0 to 1 inclusive, so the seed lands between 0 and 1000.
		this.m_RndSeed = Mathf.CeilToInt(1000f * UnityEngine.Random.value);
	}

	/// <summary>
	/// State changes go through here so that entering WAITSHOP refreshes the order line UI through
	/// UIController.SetOrderLineList.
	/// </summary>
	private void SetState(OrderShopCatManager.CatState state)
	{
		this.m_CatState = state;
		if (this.m_CatState == OrderShopCatManager.CatState.WAITSHOP)
		{
			UIController.SetOrderLineList();
		}
	}

	public static void SetCertainlyGetSpecialItem()
	{
		OrderShopCatManager.m_certainlyGetSpecialItem = true;
	}

	private float _GetAxRate()
	{
		return this._GetSpecialItemGetRate(ItemList.AX);
	}

	private float _GetPickaxeRate()
	{
		return this._GetSpecialItemGetRate(ItemList.PICKAX);
	}

	private float _GetFlowerSeedRate()
	{
		return FlowerBedSettings.ORDER_SEED_RATE;
	}

	private float _GetExplorerScoopRate()
	{
		return ExplorerParameterSettings.ORDER_SCOOP_RATE;
	}

	private float _GetEventCurrencyRate()
	{
		return this._GetSpecialItemGetRate(ItemList.SNOOPYCOIN);
	}

	private float _GetEventCurrencyCount()
	{
		return this._GetSpecialItemGetCount(ItemList.SNOOPYCOIN);
	}

	/// <summary>
	/// Returns 0 until the tutorial step named "Ax" is finished, so shop-level rates apply only
	/// after it.
	/// </summary>
	private float _GetSpecialItemGetRate(ItemList item)
	{
		if (TutorialController.IsTutorialEnd("Ax"))
		{
			return this.GetItemRate(item);
		}
		return 0f;
	}

	/// <summary>
	/// Looks up the item's single rate row (SingleOrDefault throws if two rows match) and indexes
	/// its RateList by shop level, so level 2 reads RateList[2]. A negative level yields 0.
	/// </summary>
	private float GetItemRate(ItemList item)
	{
		SpecialPresentRateParam specialPresentRateList = GameController.sInstance.m_SpecialPresentRateList;
		SpecialPresentRateParam.InnerClass rateRow = specialPresentRateList.Param.SingleOrDefault((SpecialPresentRateParam.InnerClass c) => c.ItemName == item);
		int shopLevel = ShopLevelController.GetShopLevel();
		if (shopLevel < 0)
		{
			return 0f;
		}
		return rateRow.RateList[shopLevel];
	}

	private float _GetSpecialItemGetCount(ItemList item)
	{
		if (TutorialController.IsTutorialEnd("Ax"))
		{
			return this.GetItemCount(item);
		}
		return 0f;
	}

	/// <summary>
	/// Uses the same row lookup as GetItemRate, but draws a count with integer Random.Range, whose
	/// upper bound is exclusive: a minimum of 2 and a maximum of 5 give 2, 3 or 4.
	/// </summary>
	private float GetItemCount(ItemList item)
	{
		SpecialPresentRateParam specialPresentRateList = GameController.sInstance.m_SpecialPresentRateList;
		SpecialPresentRateParam.InnerClass rateRow = specialPresentRateList.Param.SingleOrDefault((SpecialPresentRateParam.InnerClass c) => c.ItemName == item);
		int shopLevel = ShopLevelController.GetShopLevel();
		if (shopLevel < 0)
		{
			return 0f;
		}
		return (float)UnityEngine.Random.Range(rateRow.MinCountList[shopLevel], rateRow.MaxCountList[shopLevel]);
	}

	/// <summary>
	/// Per frame, progress grows by deltaTime times speed divided by the leg length, so speed is in
	/// units per second. A running leg of length 6 gains 3/6 = 0.5 per second and ends after 2
	/// seconds, while the goodbye walk at speed 1 takes 6. Lerp clamps progress past 1.
	/// </summary>
	private void MoveStart()
	{
		this.m_AnimationTimer += Time.deltaTime * (float)((!this.m_ByeByeFlag) ? 3 : 1) / Vector3.Distance(this.m_LastPos, this.m_TargetPos);
		base.transform.localPosition = Vector3.Lerp(this.m_LastPos, this.m_TargetPos, this.m_AnimationTimer);
		this.SetCatAnimationVector(this.m_LastPos, this.m_TargetPos, (!this.m_ByeByeFlag) ? OrderShopCatManager.CatAnimationType.RUN : OrderShopCatManager.CatAnimationType.WALK);
		if (this.m_AnimationTimer >= 1f)
		{
			// If waypoints remain, the reached point becomes the start of the next leg. Otherwise
			// the look target is set down and to the left, so the first idle pose faces front and
			// unmirrored, and the follow-up state is entered.
			if (this.m_TargetPosList.Count > 0)
			{
				this.m_LastPos = this.m_TargetPos;
				this.m_TargetPos = this.m_TargetPosList[0];
				this.m_TargetPosList.RemoveAt(0);
				this.SetState(OrderShopCatManager.CatState.MOVESTART);
			}
			else
			{
				this.m_TargetPos = default(Vector3);
				this.m_RandomVector = new Vector3(base.transform.localPosition.x - 1f, base.transform.localPosition.y - 1f, this.m_LastPos.z);
				this.SetState(this.m_AfterMoveState);
				this.m_ByeByeFlag = false;
			}
			// Stopping the clip lets SetCatAnimationVector choose a new clip and facing for the
			// next leg or state, since it does nothing while a clip plays.
			this.m_CatSpriteAnimation.Stop();
			this.m_AnimationTimer = 0f;
		}
	}

	/// <summary>
	/// Refreshes the waiting pose each frame and, every m_ChangeTime seconds, picks a new look
	/// direction and a new interval between 2 and 10 seconds.
	/// </summary>
	private void WaitShop()
	{
		this.m_AnimationTimer += Time.deltaTime;
		this.SetCatAnimationVector(base.transform.localPosition, this.m_RandomVector, OrderShopCatManager.CatAnimationType.WAIT);
		if (this.m_AnimationTimer >= this.m_ChangeTime)
		{
			this.m_AnimationTimer = 0f;
			this.m_ChangeTime = UnityEngine.Random.Range(2f, 10f);
			Vector3 localPosition = base.transform.localPosition;
			// The cat at the head of the visit list (matched by name) looks up and right on each
			// axis 95 percent of the time, which gives a back-facing pose, and
			// SetCatAnimationVector keeps it from mirroring right. Other cats look down and left
			// 95 percent of the time, facing front.
			if (ShopLineManager.sInstance.m_VisitCatList.Count > 0 && base.name == ShopLineManager.sInstance.m_VisitCatList[0].name)
			{
				this.m_RandomVector = new Vector3(localPosition.x + ((UnityEngine.Random.value >= 0.05f) ? 1f : -1f), localPosition.y + ((UnityEngine.Random.value >= 0.05f) ? 1f : -1f), localPosition.z);
			}
			else
			{
				this.m_RandomVector = new Vector3(localPosition.x + ((UnityEngine.Random.value >= 0.05f) ? -1f : 1f), localPosition.y + ((UnityEngine.Random.value >= 0.05f) ? -1f : 1f), localPosition.z);
			}
		}
	}

	/// <summary>
	/// Plays the glad clip for 4 seconds, then sets off toward the target already loaded by
	/// SetCatParam and ends in WAITDEFAULT.
	/// </summary>
	private void ClearMotion()
	{
		this.m_AnimationTimer += Time.deltaTime;
		Vector3 localPosition = base.transform.localPosition;
		this.SetCatAnimationVector(localPosition, new Vector3(localPosition.x - 1f, localPosition.y - 1f, localPosition.z), OrderShopCatManager.CatAnimationType.GLAD);
		if (this.m_AnimationTimer >= 4f)
		{
			this.m_AnimationTimer = 0f;
			this.m_AfterMoveState = OrderShopCatManager.CatState.WAITDEFAULT;
			this.SetState(OrderShopCatManager.CatState.MOVESTART);
		}
	}

	/// <summary>
	/// Holds a front-facing wait pose for 3 seconds, then walks off at goodbye speed and ends in
	/// WAITDEFAULT.
	/// </summary>
	private void ByeByeMotion()
	{
		this.m_AnimationTimer += Time.deltaTime;
		Vector3 localPosition = base.transform.localPosition;
		this.SetCatAnimationVector(localPosition, new Vector3(localPosition.x - 1f, localPosition.y - 1f, localPosition.z), OrderShopCatManager.CatAnimationType.WAIT);
		if (this.m_AnimationTimer >= 3f)
		{
			this.m_AnimationTimer = 0f;
			this.m_ByeByeFlag = true;
			this.m_AfterMoveState = OrderShopCatManager.CatState.WAITDEFAULT;
			this.SetState(OrderShopCatManager.CatState.MOVESTART);
		}
	}

	/// <summary>
	/// Chooses a clip from the animation type and the direction from fromPos to toPos. Moving right
	/// gives a positive x scale and moving down (y decreasing) picks the front clip. For example,
	/// (0,0) to (-1,-1) with WAIT gives "waitflont" with a negative x scale. GLAD ignores
	/// direction.
	/// </summary>
	private void SetCatAnimationVector(Vector3 fromPos, Vector3 toPos, OrderShopCatManager.CatAnimationType type)
	{
		// Nothing changes while the animation reports playing, so facing and clip update only
		// between clips.
		if (this.m_CatSpriteAnimation.IsPlaying(string.Empty))
		{
			return;
		}
		bool headWaitingAtShop = false;
		if (ShopLineManager.sInstance.m_VisitCatList.Count > 0)
		{
			// The head cat waiting at the shop is never mirrored to face right.
			headWaitingAtShop = (ShopLineManager.sInstance.m_VisitCatList[0] == base.gameObject && this.m_CatState == OrderShopCatManager.CatState.WAITSHOP);
		}
		bool turnRight = fromPos.x < toPos.x && !headWaitingAtShop;
		this.m_CatSprite.scale = ((!turnRight) ? new Vector2(-0.01062f, 0.01062f) : new Vector2(0.01062f, 0.01062f));
		bool isFront = fromPos.y > toPos.y;
		string animationName = string.Empty;
		switch (type)
		{
		case OrderShopCatManager.CatAnimationType.WAIT:
			animationName = ((!isFront) ? "waitback" : "waitflont");
			break;
		case OrderShopCatManager.CatAnimationType.WALK:
			animationName = ((!isFront) ? "backwalk" : "walk");
			break;
		case OrderShopCatManager.CatAnimationType.RUN:
			animationName = ((!isFront) ? "runBack" : "runFlont");
			break;
		case OrderShopCatManager.CatAnimationType.GLAD:
			animationName = "glad";
			break;
		default:
			animationName = ((!isFront) ? "waitback" : "waitflont");
			break;
		}
		this.m_CatSpriteAnimation.Play(animationName);
		this.SetOptionVector(isFront, turnRight, animationName);
	}

	/// <summary>
	/// Plays the chosen clip and mirroring on each option part named in the cat's looks. Special
	/// parts follow only once their m_ViewSpecialFlag is set, and listed children without a
	/// CatOptionManager are deactivated.
	/// </summary>
	private void SetOptionVector(bool isFront, bool isRight, string animationName)
	{
		foreach (Transform child in this.m_OptionList)
		{
			if (this.m_CatLooks.OptionList.Contains(child.name))
			{
				CatOptionManager part = child.GetComponent<CatOptionManager>();
				if (part != null)
				{
					if (part.m_OptionType != CatOptionManager.PartType.SPECIAL || part.m_ViewSpecialFlag)
					{
						part.SetAnimation(isFront, animationName);
						child.GetComponent<exSprite>().scale = ((!isRight) ? new Vector2(-0.01062f, 0.01062f) : new Vector2(0.01062f, 0.01062f));
					}
				}
				else
				{
					child.gameObject.SetActive(false);
				}
			}
		}
	}

	private void SetOptionFrame(float second)
	{
	}

	/// <summary>
	/// Fills the shared lottery pool. With no argument it loads the default list and leaves the
	/// weights unchanged. Otherwise entries whose id maps to no known item are dropped, a null
	/// server list keeps the previous pool, and both weights are overwritten.
	/// </summary>
	public static void SetLotItemList(ServerParameterModel presentInfo = null)
	{
		if (presentInfo == null)
		{
			OrderShopCatManager.LotItemList = ServerParameterModel.GetDefaultItemList();
		}
		else
		{
			if (presentInfo.LotItemList != null)
			{
				List<ServerParameterModel.LotItem> lotItems = new List<ServerParameterModel.LotItem>();
				foreach (ServerParameterModel.LotItem lotItem in presentInfo.LotItemList)
				{
					if (ItemUtility.GetItemListById(lotItem.itemId) != ItemList.NONE)
					{
						lotItems.Add(lotItem);
					}
				}
				OrderShopCatManager.LotItemList = lotItems;
			}
			OrderShopCatManager.LOT_1_WEIGHT = presentInfo.LotRate_1;
			OrderShopCatManager.LOT_2_WEIGHT = presentInfo.LotRate_2;
		}
	}

	/// <summary>
	/// Rolls this order's presents in a fixed sequence: AX and PICKAX each independently, then the
	/// event currency, flower seed and explorer scoop only while fewer than two presents are held,
	/// then the fish-order lottery, and finally a placeholder with ItemId -1 if nothing was won.
	/// Each roll uses its own Random.value, so a rate of 0.04 is a 4 percent chance.
	/// </summary>
	private void SetSpecialItem()
	{
		OrderList.InnerClass order = GameController.sInstance.m_OrderList.Param[this.m_OrderId];
		if (UnityEngine.Random.value < this._GetAxRate())
		{
			this.m_SpecialItemList.Add(new OrderShopModel.SpecialPresent
			{
				ItemId = (int)ItemList.AX,
				ItemCount = 1
			});
		}
		if (UnityEngine.Random.value < this._GetPickaxeRate())
		{
			this.m_SpecialItemList.Add(new OrderShopModel.SpecialPresent
			{
				ItemId = (int)ItemList.PICKAX,
				ItemCount = 1
			});
		}
		// Runs only while the event campaign flag is set; the count comes from the shop-level
		// MinCountList/MaxCountList range.
		if (EventController.IS_SNOOPY_COIN_CAMPAIGN && this.m_SpecialItemList.Count < OrderShopCatManager.SPECIAL_ITEM_MAX_COUNT && UnityEngine.Random.value < this._GetEventCurrencyRate())
		{
			this.m_SpecialItemList.Add(new OrderShopModel.SpecialPresent
			{
				ItemId = (int)ItemList.SNOOPYCOIN,
				ItemCount = (int)this._GetEventCurrencyCount()
			});
		}
		// Requires the "LetsFlower" tutorial to be finished; FlowerBedSettingsUtil.LotOrderSeed
		// supplies the seed kind and count.
		if (this.m_SpecialItemList.Count < OrderShopCatManager.SPECIAL_ITEM_MAX_COUNT && TutorialController.IsTutorialEnd("LetsFlower") && UnityEngine.Random.value < this._GetFlowerSeedRate())
		{
			Pair<ItemList, int> seed = FlowerBedSettingsUtil.I.LotOrderSeed();
			this.m_SpecialItemList.Add(new OrderShopModel.SpecialPresent
			{
				ItemId = (int)seed.Key,
				ItemCount = seed.Value
			});
		}
		if (FunctionController.I.IsFunctionUnlocked(FunctionType.EXPLORER) && this.m_SpecialItemList.Count < OrderShopCatManager.SPECIAL_ITEM_MAX_COUNT && TutorialController.IsTutorialEnd("LetsExplorer") && UnityEngine.Random.value < this._GetExplorerScoopRate())
		{
			Pair<ItemList, int> scoop = ExplorerParameterSettingsUtil.I.LotOrderScoop();
			this.m_SpecialItemList.Add(new OrderShopModel.SpecialPresent
			{
				ItemId = (int)scoop.Key,
				ItemCount = scoop.Value
			});
		}
		int shopLevel = ShopLevelController.GetShopLevel();
		// The lottery runs only for orders containing a fish item and when the shop level is not
		// negative.
		if (shopLevel > -1 && this._IsFishOrder(order))
		{
			if (OrderShopCatManager.LotItemList == null)
			{
				OrderShopCatManager.SetLotItemList(null);
			}
			// Only lot items whose item entry exists and is unlocked take part, so totalRate sums
			// only their rates.
			List<ServerParameterModel.LotItem> lotItems = (from lot in OrderShopCatManager.LotItemList
			where GameController.sInstance.m_ItemList.Param[GameController.GetEnumCountByObjectId(lot.itemId)] != null
			where GameController.sInstance.m_ItemList.Param[GameController.GetEnumCountByObjectId(lot.itemId)].IsUnlocked()
			select lot).ToList<ServerParameterModel.LotItem>();
			float totalRate = 0f;
			using (List<ServerParameterModel.LotItem>.Enumerator enumerator = lotItems.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					ServerParameterModel.LotItem lotItem = enumerator.Current;
					totalRate += lotItem.rate;
				}
			}
			// Two-draw lottery over the summed weights of unlocked lot items. For example, with
			// rates summing to 10 and LOT_1_WEIGHT 0.5, the first draw falls in [0, 20), so it
			// lands on an item about half the time. A weight of zero or less forces the draw to
			// twice the sum, so that draw never hits.
			float firstDraw = (OrderShopCatManager.LOT_1_WEIGHT <= 0f) ? (totalRate * 2f) : UnityEngine.Random.Range(0f, totalRate / OrderShopCatManager.LOT_1_WEIGHT);
			// The second draw starts at the first draw's value, so it never lands on an earlier
			// item than the first. For example, with a sum of 10, a first draw of 3 and
			// LOT_2_WEIGHT 0.25, the second draw falls in [3, 40).
			float secondDraw = (OrderShopCatManager.LOT_2_WEIGHT <= 0f) ? (totalRate * 2f) : UnityEngine.Random.Range(firstDraw, totalRate / OrderShopCatManager.LOT_2_WEIGHT);
			// An empty pool sums to 0, so neither draw falls below it and nothing is added.
			if (firstDraw < totalRate || secondDraw < totalRate)
			{
				float cumulativeRate = 0f;
				bool firstPicked = false;
				using (List<ServerParameterModel.LotItem>.Enumerator enumerator = lotItems.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						ServerParameterModel.LotItem lotItem = enumerator.Current;
						cumulativeRate += lotItem.rate;
						if (this.m_SpecialItemList.Count >= OrderShopCatManager.SPECIAL_ITEM_MAX_COUNT)
						{
							break;
						}
						// Walking the running sums, the first pick is the item whose span contains
						// firstDraw, and the second goes to the first item at or after it whose
						// sum exceeds secondDraw. Both can land on the same item: rates 5 and 5
						// with draws 3 and 4 add the first item twice. A first-draw weight of zero
						// or less adds nothing, because the second pick waits for the first. The
						// walk stops at two presents.
						if (this.m_SpecialItemList.Count < OrderShopCatManager.SPECIAL_ITEM_MAX_COUNT && firstDraw < cumulativeRate && !firstPicked)
						{
							this.m_SpecialItemList.Add(new OrderShopModel.SpecialPresent
							{
								ItemId = GameController.GetEnumCountByObjectId(lotItem.itemId),
								ItemCount = lotItem.count,
								HideIcon = true
							});
							firstPicked = true;
						}
						if (this.m_SpecialItemList.Count < OrderShopCatManager.SPECIAL_ITEM_MAX_COUNT && secondDraw < cumulativeRate && firstPicked)
						{
							this.m_SpecialItemList.Add(new OrderShopModel.SpecialPresent
							{
								ItemId = GameController.GetEnumCountByObjectId(lotItem.itemId),
								ItemCount = lotItem.count,
								HideIcon = true
							});
						}
					}
				}
			}
		}
		// The placeholder means the list is not empty after rolling.
		if (this.m_SpecialItemList.Count == 0)
		{
			this.m_SpecialItemList.Add(new OrderShopModel.SpecialPresent
			{
				ItemId = -1
			});
		}
	}

	/// <summary>
	/// True when any of the six order slots, looked up by its enum name, is an item of ShopType
	/// FISH; slots with no matching item are skipped.
	/// </summary>
	private bool _IsFishOrder(OrderList.InnerClass order)
	{
		List<ItemList> list = new List<ItemList>();
		list.Add(order.Order_0);
		list.Add(order.Order_1);
		list.Add(order.Order_2);
		list.Add(order.Order_3);
		list.Add(order.Order_4);
		list.Add(order.Order_5);
		foreach (ItemList itemName in list)
		{
			ItemListParam.InnerClass item;
			if (GameController.TryGetItemByName(itemName.ToString(), out item) && item.ShopType == ShopType.FISH)
			{
				return true;
			}
		}
		return false;
	}

	private bool _IsFlowerOrder(OrderList.InnerClass order)
	{
		List<ItemList> list = new List<ItemList>();
		list.Add(order.Order_0);
		list.Add(order.Order_1);
		list.Add(order.Order_2);
		list.Add(order.Order_3);
		list.Add(order.Order_4);
		list.Add(order.Order_5);
		foreach (ItemList itemName in list)
		{
			ItemListParam.InnerClass item;
			if (GameController.TryGetItemByName(itemName.ToString(), out item) && item.ShopType == ShopType.FLOWER)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Fisher–Yates shuffle in place: from the end, each slot swaps with a random index at or below
	/// it, and the same list is returned. Lists of zero or one entry come back unchanged.
	/// </summary>
	private List<SpecialPresentRateParam.InnerClass> ListShuffle(List<SpecialPresentRateParam.InnerClass> presentList)
	{
		System.Random random = new System.Random();
		int i = presentList.Count;
		while (i > 1)
		{
			i--;
			int index = random.Next(i + 1);
			SpecialPresentRateParam.InnerClass value = presentList[index];
			presentList[index] = presentList[i];
			presentList[i] = value;
		}
		return presentList;
	}

	private void AnimeEvent()
	{
	}

	/// <summary>
	/// Appearance record holding the body color, flower color and names of active option parts,
	/// either restored from saved values or drawn at random from a cat's option children.
	/// </summary>
	public class CatLooks
	{
		private static Color[] m_CatColor = new Color[]
		{
			new Color(1f, 0.91f, 0f, 1f),
			new Color(1f, 0.54f, 0.99f, 1f),
			new Color(0f, 0.78f, 1f, 1f),
			new Color(0.62f, 0.53f, 0.3f, 1f),
			new Color(0.9f, 0.82f, 0.24f, 1f),
			new Color(0.96f, 0.83f, 0.47f, 1f),
			new Color(1f, 0.51f, 0.73f, 1f),
			new Color(1f, 0.68f, 0.09f, 1f),
			new Color(0.84f, 1f, 0f, 1f),
			new Color(0.73f, 0.91f, 1f, 1f),
			new Color(0.69f, 0.63f, 0.95f, 1f),
			new Color(1f, 0.68f, 0.8f, 1f),
			new Color(0.95f, 1f, 0.09f, 1f),
			new Color(0.99f, 0.76f, 0.87f, 1f),
			new Color(0.71f, 0.93f, 1f, 1f),
			new Color(0.66f, 0.46f, 0.94f, 1f),
			new Color(1f, 0.92f, 0f, 1f)
		};

		public Color COROL = Color.white;

		private Color[] m_FlowerColor = new Color[]
		{
			new Color(1f, 0.298f, 0.349f, 1f),
			new Color(0f, 0.611f, 1f, 1f),
			new Color(0.808f, 0.565f, 0.961f, 1f),
			new Color(1f, 0.537f, 0.745f, 1f),
			new Color(1f, 0.816f, 0.086f, 1f),
			new Color(1f, 0.184f, 0.078f, 1f)
		};

		public List<string> OptionList;

		public Color FlowerColor;

		/// <summary>
		/// Restores saved looks, keeping the given option list as is.
		/// </summary>
		public CatLooks(Color color, List<string> optionList, Color flowerColor)
		{
			this.COROL = color;
			this.OptionList = optionList;
			this.FlowerColor = flowerColor;
		}

		/// <summary>
		/// Random looks: every option part is hidden first, then one head, eye and mouth part are
		/// each chosen by a roulette over m_PartRate. For example, head rates 0.3 and 0.2 with a
		/// roll of 0.4 pick the second part, and a roll above the total picks none. Parts are
		/// matched by name, so every child with the chosen name is listed and shown.
		/// </summary>
		public CatLooks(OrderShopCatManager cat)
		{
			Transform optionList = cat.m_OptionList;
			bool isFishOrder = cat.m_IsFishOrder;
			bool isFlowerOrder = cat.m_IsFlowerOrder;
			this.COROL = OrderShopCatManager.CatLooks.m_CatColor[UnityEngine.Random.Range(0, OrderShopCatManager.CatLooks.m_CatColor.Length - 1)];
			this.FlowerColor = this.m_FlowerColor[UnityEngine.Random.Range(0, this.m_FlowerColor.Length - 1)];
			this.OptionList = new List<string>();
			List<CatOptionManager> parts = new List<CatOptionManager>();
			foreach (Transform child in optionList)
			{
				CatOptionManager part = child.GetComponent<CatOptionManager>();
				if (part != null)
				{
					part.gameObject.SetActive(false);
					parts.Add(part);
				}
			}
			string hachimakiName = "HACHIMAKI";
			// Integer Random.Range excludes its upper bound, so sexType is 1 or 2; fish orders fix
			// it at 1.
			int sexType = UnityEngine.Random.Range(1, 3);
			if (isFishOrder)
			{
				sexType = 1;
			}
			float headRoll = UnityEngine.Random.value;
			float headRate = 0f;
			foreach (CatOptionManager catOptionManager in from i in parts
			where i.m_OptionType == CatOptionManager.PartType.HEAD
			select i)
			{
				headRate += catOptionManager.m_PartRate;
				// Fish orders skip the roulette and take only the part named HACHIMAKI; if no head
				// part has that name, the cat gets no head part.
				if (isFishOrder && catOptionManager.name == hachimakiName)
				{
					using (IEnumerator<GameObject> enumerator = (from c in parts
					where c.name == catOptionManager.name
					select c).Select((CatOptionManager c) => c.gameObject).GetEnumerator())
					{
						while (enumerator.MoveNext())
						{
							GameObject partObject = enumerator.Current;
							this.OptionList.Add(partObject.name);
							partObject.SetActive(true);
						}
					}
					break;
				}
				if (!isFishOrder && headRoll < headRate)
				{
					// A rolled part whose sex type is neither FREE nor sexType ends the search,
					// leaving the cat without that kind of part instead of rolling again.
					if (catOptionManager.m_PartSexType != CatOptionManager.SexType.FREE && (int)catOptionManager.m_PartSexType != sexType)
					{
						break;
					}
					// FLOWER_BASE is tinted with the flower color and shown together with
					// FLOWER_INNER.
					if (catOptionManager.name == "FLOWER_BASE")
					{
						catOptionManager.GetComponent<exSprite>().color = this.FlowerColor;
						using (IEnumerator<GameObject> enumerator = (from c in parts
						where c.name == catOptionManager.name || c.name == "FLOWER_INNER"
						select c).Select((CatOptionManager c) => c.gameObject).GetEnumerator())
						{
							while (enumerator.MoveNext())
							{
								GameObject partObject = enumerator.Current;
								this.OptionList.Add(partObject.name);
								partObject.SetActive(true);
							}
						}
					}
					else
					{
						using (IEnumerator<GameObject> enumerator = (from c in parts
						where c.name == catOptionManager.name
						select c).Select((CatOptionManager c) => c.gameObject).GetEnumerator())
						{
							while (enumerator.MoveNext())
							{
								GameObject partObject = enumerator.Current;
								this.OptionList.Add(partObject.name);
								partObject.SetActive(true);
							}
						}
					}
					break;
				}
			}
			float eyeRoll = UnityEngine.Random.value;
			float eyeRate = 0f;
			foreach (CatOptionManager catOptionManager in from i in parts
			where i.m_OptionType == CatOptionManager.PartType.EYE
			select i)
			{
				eyeRate += catOptionManager.m_PartRate;
				if (eyeRoll < eyeRate && catOptionManager.name != hachimakiName)
				{
					if (catOptionManager.m_PartSexType != CatOptionManager.SexType.FREE && (int)catOptionManager.m_PartSexType != sexType)
					{
						break;
					}
					using (IEnumerator<GameObject> enumerator = (from c in parts
					where c.name == catOptionManager.name
					select c).Select((CatOptionManager c) => c.gameObject).GetEnumerator())
					{
						while (enumerator.MoveNext())
						{
							GameObject partObject = enumerator.Current;
							this.OptionList.Add(partObject.name);
							partObject.SetActive(true);
						}
					}
					break;
				}
			}
			float mouthRoll = UnityEngine.Random.value;
			float mouthRate = 0f;
			foreach (CatOptionManager catOptionManager in from i in parts
			where i.m_OptionType == CatOptionManager.PartType.MOUTH
			select i)
			{
				mouthRate += catOptionManager.m_PartRate;
				if (mouthRoll < mouthRate && catOptionManager.name != hachimakiName)
				{
					if (catOptionManager.m_PartSexType != CatOptionManager.SexType.FREE && (int)catOptionManager.m_PartSexType != sexType)
					{
						break;
					}
					using (IEnumerator<GameObject> enumerator = (from c in parts
					where c.name == catOptionManager.name
					select c).Select((CatOptionManager c) => c.gameObject).GetEnumerator())
					{
						while (enumerator.MoveNext())
						{
							GameObject partObject = enumerator.Current;
							this.OptionList.Add(partObject.name);
							partObject.SetActive(true);
						}
					}
					break;
				}
			}
			// Special parts are all listed but hidden with their view flag cleared, so
			// SetOptionVector skips them until the flag is set.
			foreach (CatOptionManager catOptionManager in from i in parts
			where i.m_OptionType == CatOptionManager.PartType.SPECIAL
			select i)
			{
				this.OptionList.Add(catOptionManager.name);
				catOptionManager.gameObject.SetActive(false);
				catOptionManager.m_ViewSpecialFlag = false;
			}
		}

		public static Color GetRandomCatColor()
		{
			return OrderShopCatManager.CatLooks.m_CatColor[UnityEngine.Random.Range(0, OrderShopCatManager.CatLooks.m_CatColor.Length - 1)];
		}

		/// <summary>
		/// Applies restored looks to an option transform: a part is shown only if listed,
		/// FLOWER_BASE gets the flower color, and a MABUTA part is hidden. A null option list
		/// leaves every part as it is.
		/// </summary>
		public void SetLooks(Transform option)
		{
			if (this.OptionList != null)
			{
				foreach (Transform child in option)
				{
					CatOptionManager part = child.GetComponent<CatOptionManager>();
					if (part != null)
					{
						if (part.name != "MABUTA")
						{
							part.gameObject.SetActive(this.OptionList.Contains(part.name));
							if (part.name == "FLOWER_BASE")
							{
								part.GetComponent<exSprite>().color = this.FlowerColor;
							}
						}
						else
						{
							child.gameObject.SetActive(false);
						}
					}
				}
			}
		}
	}

	public enum CatState
	{
		NONE = -1,
		WAITDEFAULT,
		MOVESTART,
		WAITSHOP,
		MOVEEND,
		CLEARMOTION,
		BYEBYEMOTION
	}

	private enum CatAnimationType
	{
		NONE = -1,
		WAIT,
		WALK,
		RUN,
		GLAD
	}

	private enum SEX
	{
		MALE = 1,
		FEMALE
	}
}
