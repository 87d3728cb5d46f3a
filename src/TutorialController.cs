/*
 * Creates each listed tutorial once the player reaches its levels and relays game events to the
 * running ones. Awake keeps the entries not yet recorded as ended. Every frame, and at once on
 * OnLevelUp, _CreateReached builds the entries whose levels are reached and starts each one after
 * its delay. The static event methods and EndTutorial reach only RUNNING tutorials, through _Pass,
 * and do nothing when no controller exists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*!
 @brief チュートリアル管理: 一覧のチュートリアルをレベルに達したら作って動かし、ゲームの出来事を渡す
 */
public class TutorialController : MonoBehaviour
{
	public static TutorialController sInstance;

	// 終わったチュートリアルを記録する PlayerPrefs のキー（後ろに名前）
	public const string END_KEY = "TutorialEnd_";

	// カメラの移動時間
	private const float CAMERA_MOVE_TIME = 1.0f;

	public TutorialList m_TutorialList;

	private TutorialLine m_Line = new TutorialLine();

	// まだ作っていないチュートリアル
	private List<TutorialList.InnerClass> m_Waiting;

	void Awake()
	{
		sInstance = this;
		TutorialBase.ResetStaticValues();
		// Entries marked as ended in an earlier session never enter m_Waiting, so they are never
		// created again.
		m_Waiting = m_TutorialList.Param.FindAll(p => !IsTutorialEnd(p.Name));
	}

	void Update()
	{
		// 起動中に止めたチュートリアルは起動が終われば進める
		if (BootController.QuitBootScene)
		{
			// Once the boot is over, this clears StopTutorial every frame, so that flag can only
			// hold tutorials back during the boot; StopTutorialByNews is left alone.
			TutorialLine.StopTutorial = false;
		}
		_CreateReached();
	}

	// レベルとショップレベルに達したチュートリアルを作り、待ち時間の後に始める
	private void _CreateReached()
	{
		if (TutorialLine.StopTutorial || TutorialLine.StopTutorialByNews)
		{
			return;
		}
		// FindAll returns a new list, so entries can be removed from m_Waiting inside the loop. A
		// negative UnlockShopLevel drops the shop level check: with UnlockLevel 3 and
		// UnlockShopLevel -1, the entry starts at player level 3 whatever the shop level is.
		foreach (TutorialList.InnerClass param in m_Waiting.FindAll(p => PlayerController.GetLevel() >= p.UnlockLevel && (p.UnlockShopLevel < 0 || ShopLevelController.GetShopLevel() >= p.UnlockShopLevel)))
		{
			// The entry is removed before the tutorial is built, so each entry is created at most
			// once.
			m_Waiting.Remove(param);
			TutorialBase tutorial = TutorialBase.CreateFromParam(param);
			tutorial.transform.parent = transform;
			tutorial.Initialize(m_Line);
			m_Line.Tutorials.Add(tutorial);
			StartCoroutine(_Start(tutorial));
		}
	}

	private IEnumerator _Start(TutorialBase tutorial)
	{
		yield return new WaitForSeconds(tutorial.Delay);
		tutorial.CurrentState = TutorialBase.State.RUNNING;
		tutorial.OnTutorialStart();
	}

	public static bool IsTutorialEnd(string name)
	{
		return PlayerPrefs.GetInt(END_KEY + name, 0) == 1;
	}

	// 注文のチュートリアル中か（その間は注文画面を閉じられない）
	public static bool PlayingOrderTutorial()
	{
		return sInstance != null && sInstance.m_Line.Running().Exists(t => t is Tutorial_ExtendsOrder);
	}

	// 実行中の名前のチュートリアルを終える
	public static void EndTutorial(string name)
	{
		// Running() returns a copy, so End can take the tutorial out of the line during the loop.
		_Pass(t => { if (t.Name == name) sInstance.m_Line.End(t); });
	}

	// ゲームカメラを位置とサイズへ動かす
	public void SetMoveCamera(Vector3 position, float size)
	{
		StartCoroutine(_MoveCamera(position, size));
	}

	private IEnumerator _MoveCamera(Vector3 position, float size)
	{
		Camera gameCamera = Camera.main;
		Transform cameraTransform = gameCamera.transform;
		Vector3 beginPosition = cameraTransform.position;
		float beginSize = gameCamera.orthographicSize;
		// The camera keeps its own depth; only x, y and the orthographic size move.
		position.z = beginPosition.z;
		for (float t = 0f; t < CAMERA_MOVE_TIME; t += Time.deltaTime)
		{
			cameraTransform.position = Vector3.Lerp(beginPosition, position, t / CAMERA_MOVE_TIME);
			gameCamera.orthographicSize = Mathf.Lerp(beginSize, size, t / CAMERA_MOVE_TIME);
			yield return null;
		}
		cameraTransform.position = position;
		gameCamera.orthographicSize = size;
	}

	private static void _Pass(Action<TutorialBase> action)
	{
		if (sInstance != null)
		{
			sInstance.m_Line.Running().ForEach(action);
		}
	}

	public static void OnLevelUp()
	{
		if (sInstance != null)
		{
			sInstance._CreateReached();
		}
	}

	public static void CatByebye()
	{
		_Pass(t => t.OnTapButton(Tutorial.ButtonType.BYEBYE));
	}

	public static void OnPreOpenPlayerShop()
	{
		_Pass(t => t.OnPreOpenPlayerShop());
	}

	public static void OnOpenPlayerShop()
	{
		_Pass(t => t.OnOpenPlayerShop());
	}

	public static void OnOrderShopFinishOpen(OrderShopCatManager cat)
	{
		_Pass(t => t.OnOrderShopFinishOpen(cat));
	}

	public static void OnCloseShopOrderDialog()
	{
		_Pass(t => t.OnCloseShopOrderDialog());
	}

	public static void OnClearOrder(OrderShopCatManager cat)
	{
		_Pass(t => t.OnClearOrder(cat));
	}

	public static void OnCancelOrder(OrderShopCatManager cat)
	{
		_Pass(t => t.OnCancelOrder(cat));
	}
}
