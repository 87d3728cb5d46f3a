/*
 * Runs the boot sequence from title to game. Awake prepares the title, or the white screen on
 * first play. Start launches LoadingStart, which on first play shows the agreement dialog and
 * picture story, and otherwise the title. It then waits for title.StartGame and loads the "game"
 * scene additively, holding activation until the title step is done, and waits for server
 * parameters. StartGame then runs in parallel: it parks the game camera offset and zoomed out,
 * waits until the opening fall clears startGameBlocked, and eases the camera in. Next it pops the
 * UI camera in, re-enables touch and destroys the boot objects. CheckTouch dispatches taps on
 * boot-scene buttons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BootController : MonoBehaviour
{
	
	/// <summary>
	/// Assigned in Awake to the most recent instance.
	/// </summary>
	public  static BootController sInstance;
	
	public  TextMeshHelper m_LoadingPercentText; 
	
	public GameObject  m_LoadingBg;
	public GameObject  m_LoadingMeter;
	
	public GameObject m_LoadingString;
	public exSpriteBorder  m_Meter;

	public Opening m_opening;
	
	/// <summary>
	/// Set by GameStartLineMatching; makes StartGame show the UI camera at once, with no zoom
	/// effect.
	/// </summary>
	private bool	m_InLineMatching = false;

	public	GameObject	m_whiteBg;

	/**
	 * タイトルBG
	 */
	public exSprite titleBg;
	
	/**
	 * オープニング
	 */
	[SerializeField]
	private float startMoveCameraPersent = 0.8f;
	/// <summary>
	/// Fall progress (0 to 1) past which the game camera may start moving. The entries ending in 2
	/// apply when this is not the first play.
	/// </summary>
	[SerializeField]
	private float gameCameraMoveTime = 2.0f;
	[SerializeField]
	private Vector3 gameCameraMove = new Vector3(0, 0, 0);
	[SerializeField]
	private float gameCameraSize = 15.0f;
	[SerializeField]
	private float startMoveCameraPersent2 = 0.6f;
	[SerializeField]
	private float gameCameraMoveTime2 = 2.0f;
	[SerializeField]
	private Vector3 gameCameraMove2 = new Vector3(0, 25, 0);
	[SerializeField]
	private float gameCameraSize2 = 15.0f;
	[SerializeField]
	private float uiFadeinTime = 3.0f;
	
	[SerializeField]
	private float firstPlayTitleFadeoutTime = 2.0f;
	[SerializeField]
	private float secondPlayTitleFadeoutTime = 1.0f;
	/// <summary>
	/// When true, the second-play title fadeout finishes before the opening fall starts. Otherwise
	/// they overlap.
	/// </summary>
	[SerializeField]
	private bool syncSecondFadeout = true;
	
	/// <summary>
	/// Holds StartGame before the camera move; LoadingStart clears it during or after the fall.
	/// </summary>
	private bool startGameBlocked = true;
	
	[SerializeField]
	private iTween.EaseType cameraPositionEase = iTween.EaseType.linear;
	[SerializeField]
	private iTween.EaseType cameraSizeEase = iTween.EaseType.linear;
	
	/**
	 * カメラ
	 */
	public Camera openingCamera;
	
	public GameObject Loading;
	public GameObject Opening;

	/// <summary>
	/// Mouse position at the last press, used to tell a held mouse apart from a moving one.
	/// </summary>
	Vector3 m_PrevInputPosition;
	
	public AgreementDialog m_AgreementDialog;

	public GameObject NetWorkIcon;
	public GameObject m_FriendButton;
	/// <summary>
	/// Read from prefs in Awake; it picks the first-play or repeat branch throughout.
	/// </summary>
	public static bool firstPlay;
	/**
	 * A非同期ロード
	 */
	private AsyncOperation loadingAsyncOperation;
	
	/**
	 * その他
	 */
	[SerializeField]
	private Title title;
	[SerializeField]
	private Camera titleCamera;

	public float loadingProgress;
	[SerializeField]
	private Material[] useMaterials;
	
	void Awake()
	{
		sInstance = this;
		
		// Retained here and released in _Quit, so the materials stay held for exactly the boot
		// scene's life.
		TextureManager.Retains( useMaterials );
		
		this.Opening.SetActive(false);
		NetWorkIcon.SetActive(false);
		m_AgreementDialog.gameObject.SetActive (false);
		
		// First play goes through the white screen, agreement dialog and picture story. Later
		// plays check the account and may open the advanced-user dialog.
		firstPlay =  PrefsAccessor.GetFirstActive ();
		
		m_LoadingString.SetActive(false);
		m_LoadingMeter.SetActive(false);
		if( firstPlay )
		{
			title.SetEnabledObject( false );
			m_whiteBg.SetActive (true);
		}
		else
		{
			WebRequest.sInstance.CheckAdvancedAccount(result =>{
				OpenAdvancedDialogEncourage(result);
			});
		}
	}
	
	/**
	 * 初期化
	 */
	void Start()
	{
		TutorialLine.StopTutorial = true;
		StartCoroutine(LoadingStart());
		// Stays false until StartGame finishes and sets it back to true.
		QuitBootScene = false;
	}
	
	private IEnumerator _WaitStartGame()
	{
		// With no title there is nothing to wait for, so the game starts straight away.
		if( title == null)
			yield break;
		
		while( ! title.StartGame )yield return null;
		
		yield return null; // なぜか一フレームはさまないとタイトルが表示されたままになることがある
	}
	
	public static bool QuitBootScene = true;
	
	/**
	 * ローディング開始
	 */
	private IEnumerator LoadingStart()
	{
		// <!> ローディング中は画面タッチ不可能を意味するため、他ローディングを使用する場合は、留意してください.
		title.CloseUI();
		// Touch stays off from here until StartGame restores it.
		TouchController.m_TouchableFlag = false;
		
		if( firstPlay )
		{
			if(Native.CheckReferrerSendToAppBrowser()) yield return null;
			
			m_whiteBg.SetActive (false);
			yield return null; 
			
			title.PlayBGM();
			// The agreement dialog is shown only until a user has been created. The loop waits for
			// the server's create flag, then for the close animation, before hiding the dialog.
			if(!PrefsAccessor.GetUserCreateSccess())
			{
				m_AgreementDialog.gameObject.SetActive (true);
				m_AgreementDialog.OpenAnimation ();
				
				while(! WebRequest.sInstance.m_CreateFlag )yield return null;
				
				m_AgreementDialog.CloseAnimation();
				while( m_AgreementDialog.animation.IsPlaying( "CloseDialog" ) ) yield return null;
				
				m_AgreementDialog.gameObject.SetActive (false);
				yield return new WaitForSeconds(0.5f);
			}
			
			title.SetEnabledObject( true );
			
			yield return new WaitForSeconds(1.5f);
			
			if(title != null ) title.OpenUI();
			
			GameController.OpenLogInBonus(false);
			
			if( ! firstPlay ){ 
				m_LoadingBg.SetActive(true);
				m_opening.SetupFall();
				yield return null;
			}else{
				
				m_opening.SetupPictureStory();
				
				yield return StartCoroutine(_WaitStartGame());
			}
		}
		else
		{

			GameController.OpenLogInBonus(false);
			
			m_LoadingBg.SetActive(true);
			m_opening.SetupFall();
			yield return null;
		}
		
		Loading.SetActive(true);
		this.Opening.SetActive(true);

		// Loading starts early, but with activation off Unity keeps isDone false until activation
		// is allowed again.
		loadingAsyncOperation = Application.LoadLevelAdditiveAsync("game");
		loadingAsyncOperation.allowSceneActivation = false;
		
		// フェードアウトとオープニングストーリ
		if(firstPlay ){
			
			title.StopShootingStarEmit();
			
			m_LoadingMeter.SetActive(false);
			// フェードアウト
			var sprites = m_LoadingBg.GetComponentsInChildren<exSprite>();
			// The title fades out together with the loading background's sprites before the
			// picture story plays.
			yield return StartCoroutine( title.Fadeout( firstPlayTitleFadeoutTime, sprites ));
			
			// ストーリー演出
			m_opening.PlayPictureStory();
			
			while( m_opening.IsPictureStoryPlaying )
				yield return null;
		}
		else
		{
			title.PlayBGM();
			title.SetEnabledObject( true );
			
			yield return new WaitForSeconds(1.0f);
			
			if(title != null ) title.OpenUI();
			
			yield return new WaitForSeconds(1.0f);
			m_LoadingMeter.SetActive(true);
		
			yield return StartCoroutine(_WaitStartGame());	
		}
		
		_InactiveDialog();
		
		// シーンロード開始
		loadingAsyncOperation.allowSceneActivation = true; 
		
		yield return StartCoroutine( _WaitLoadGameScene() );

		// Set before StartGame starts, so the camera waits for the fall to clear it.
		startGameBlocked = true;
		
		// ゲーム開始
		float fallTime = firstPlay ? gameCameraMoveTime : gameCameraMoveTime2;
		bool immediateUIEnable = false;
		if (m_InLineMatching) {
			immediateUIEnable = true;
		}
		// Runs alongside the rest of this coroutine, which keeps driving the fall and releases the
		// block.
		StartCoroutine( StartGame( fallTime, immediateUIEnable ) );

		// 二週目以降のタイトル消去について
		if( ! firstPlay ){
			var routine = title.Fadeout( secondPlayTitleFadeoutTime, m_LoadingBg.GetComponentsInChildren<exSprite>() );
			
			if( syncSecondFadeout ){
				yield return StartCoroutine( routine );
			}else{
				StartCoroutine( routine );
			}
		}
		
		// オープニング演出
		m_opening.PlayFall(firstPlay);
		// Releases the camera as soon as progress passes the threshold, e.g. above 0.8 on first
		// play. The flag is cleared again after the loop in case the threshold was never crossed.
		while(m_opening.IsFalling){
			
			// カメラ移動の割合が格納されている
			float progress = m_opening.FallingProgress;
			if(progress > (firstPlay ? startMoveCameraPersent : startMoveCameraPersent2) ){
				startGameBlocked = false;
			}
			
			yield return null; // m_opening.FallingProgress
		}
		
		startGameBlocked = false;
	}
	
	/**
	 * 仮のローディング処理
	 */
	void _UpdateLoadingParsent( float per )
	{
		// Only the vertical scale changes. The text shows the truncated percentage, e.g. 0.987
		// shows "98".
		m_Meter.scale  = new Vector2( 1.0f, per );
		
		m_LoadingPercentText.SetText ( ((int)(per * 100.0f)).ToString() );
		
	}
	
	public void ShowLoading2()
	{
		m_LoadingMeter.SetActive(true);
		m_LoadingString.SetActive(true);		
	}

	public void ProgressLoading2( float per )
	{
		_UpdateLoadingParsent( per );
	}

	/**
	 * ゲームローディング終了まち
	 */
	private IEnumerator _WaitLoadGameScene() 
	{
		if( loadingAsyncOperation == null )
			yield break;
		
		m_LoadingMeter.SetActive(true);
		m_LoadingString.SetActive(true);
		
		// シーンのロード状態
		do {
			
			// Example: progress 0 shows 95%. Progress 0.9, while activation is held, gives 0.995,
			// clamped to 99%. The meter therefore stays between 95 and 99.
			_UpdateLoadingParsent(
				Mathf.Clamp(
					loadingAsyncOperation.progress * 0.05f + 0.95f			, 
					0.0f													, 
					0.99f
				)
			);
			
			yield return null;
			
		} while(! loadingAsyncOperation.isDone );
		
		// サーバーパラメータの読み込み状態
		while( ! FunctionCheckState.m_HasServerParamLoaded )
		{
			Debug.Log("@@@ Wait Loading....");
			yield return null;
		}
		
		m_LoadingMeter.SetActive(false);
		m_LoadingString.SetActive(false);
	}
	
	private void _DestoryTitleObject()
	{
		if( title != null)
		{
			GameObject.Destroy( title.gameObject );
		}
	}
	
	/**
	 * ゲーム開始
	 */
	private IEnumerator StartGame( float time, bool immdiateUIEnable )
	{
		// Both cameras are found by name in the loaded game scene, so it must have finished
		// loading first.
		GameObject uiCamera	= GameObject.Find("UICamera");
		GameObject gameCamera 	= GameObject.Find("GameCamera");
		
		if( ! immdiateUIEnable )
			uiCamera.SetActive(false);
		
		// ゲームカメラのパラメータ設定
		if( titleCamera != null)
		{
			GameObject.Destroy( titleCamera.gameObject );
		}

		// カメラ移動演出
		Vector3 endPosition			= gameCamera.transform.position;
		// The camera starts at its scene position plus the offset and zoom, then eases back to the
		// scene values captured here.
		Vector3 beginPosition		= endPosition + ( firstPlay? gameCameraMove : gameCameraMove2 );
		float endCameraSize		= gameCamera.camera.orthographicSize;
		float beginCameraSize 	= endCameraSize + ( firstPlay? gameCameraSize : gameCameraSize2 );
		
		Tween.EasingFunctionVector3 positionEaseFunction = Tween.GetEasingFunctionVector3( cameraPositionEase );
		Tween.EasingFunction sizeEaseFunction = Tween.GetEasingFunction( cameraSizeEase );
			
		gameCamera.transform.position = beginPosition;
		gameCamera.camera.orthographicSize = beginCameraSize;
		
		//タイトル消去の演出が終わるまでブロック
		while( startGameBlocked )yield return null;
		
		float t = 0;
		// The ratio can pass 1 on the last frame; the assignments after the loop snap to the exact
		// end values.
		while( t < time )
		{
			t += Time.deltaTime;
			
			float r = t / time;
			
			gameCamera.transform.position = positionEaseFunction( beginPosition, endPosition, r );
			gameCamera.camera.orthographicSize = sizeEaseFunction( beginCameraSize, endCameraSize, r );
			
			yield return null;
		}
		gameCamera.transform.position = endPosition;
		gameCamera.camera.orthographicSize = endCameraSize;
		
		uiCamera.SetActive(true);
		
		// The UI camera starts at size 150 and bounces elastically to its scene size over
		// uiFadeinTime.
		float uiCameraSizeBegin = 150.0f;
		float uiCameraSizeEnd = uiCamera.camera.orthographicSize;
		
		uiCamera.camera.orthographicSize = uiCameraSizeBegin;
		
		// UIカメラのエフェクトの演出を待つ
		if( ! immdiateUIEnable )
		{
			t = 0;
			while( t < uiFadeinTime )
			{
				// The ratio is taken before t advances, so the first frame starts exactly at 150.
				float r = Mathf.Clamp01( t / uiFadeinTime );
				
				t += Time.deltaTime;
				uiCamera.camera.orthographicSize = Tween.easeOutElastic( uiCameraSizeBegin, uiCameraSizeEnd, r );
				
				yield return null;
			}
		}
		
		uiCamera.camera.orthographicSize = uiCameraSizeEnd;
		// From here input works again, the background renders through the UI camera, and the boot
		// objects are destroyed.
		TouchController.m_TouchableFlag = true;
		
		((exPlane) GameObject.Find("BgParent").GetComponentsInChildren<exSpriteBorder>( true )[0]).renderCamera = uiCamera.camera;
		
		_DestoryTitleObject();
		QuitBootScene = true;
		_Quit();
	}
	
	private void _Quit()
	{
		// Removes the boot UI and this object, and releases the materials retained in Awake.
		Destroy (Loading);
		Destroy (Opening);
		Destroy (NetWorkIcon);
		Destroy (m_AgreementDialog.gameObject);
		TextureManager.Releases( useMaterials );
		
		Destroy (gameObject);
	}

	private void _InactiveDialog()
	{
		// Hides any of these named dialogs that are still active before the game scene starts,
		// then resets DialogBase's static state.
		string[] dialogList = new string[]{
			"DialogAgreement", 
			"DialogChargeProtection", 
			"DialogConfig", 
			"DialogFriend",
			"DialogNetworkError",
			"DialogNetworkNoConnection",
			"DialogOk",
			"DialogSerialInput",
			"DialogWebView",
		};
		
		for( int i = 0; i < dialogList.Length; ++i )
		{
			GameObject go = GameObject.Find( dialogList[ i ] );
			if( go == null || ! go.activeSelf )
				continue;
			
			go.SetActive( false );
		}
		
		DialogBase.ResetStaticValues();
	}
	
	/// <summary>
	/// Only acts when the ray hits a collider. The phase comes from the first touch, or from the
	/// mouse state compared with m_PrevInputPosition. Only Began and Ended are dispatched, by tag.
	/// </summary>
	public void CheckTouch ()
	{
		//Raycast
		var ray = openingCamera.ScreenPointToRay (Input.mousePosition);
		RaycastHit hitInfo;
		
		//Buttonのみ
		if (Physics.Raycast (ray, out hitInfo)) {
			//判定（TouchesArrayを一つに統一したためこの記述も統一した）
			//Ray判定時にtouchの場所を代入
			TouchPhase touchType = TouchPhase.Canceled;
			Vector3 touchPos = Vector3.zero;
			
			//タッチ状態の変化を取得
			if (Input.touchCount > 0) {
				touchType = Input.GetTouch (0).phase;
				touchPos = Input.GetTouch (0).position;
			} else if (Input.GetMouseButtonDown (0)) {
				touchType = TouchPhase.Began;
				m_PrevInputPosition = Input.mousePosition;
			} else if (m_PrevInputPosition == Input.mousePosition && Input.GetMouseButton (0)) {
				touchType = TouchPhase.Stationary;
				touchPos = Input.mousePosition;
			} else if (m_PrevInputPosition != Input.mousePosition && Input.GetMouseButton (0)) {
				touchType = TouchPhase.Moved;
				touchPos = Input.mousePosition;
			} else if (Input.GetMouseButtonUp (0)) {
				touchType = TouchPhase.Ended;
			}
			
			if (touchType == TouchPhase.Began) {
			
				ButtonManager buttonManager = hitInfo.transform.GetComponent<ButtonManager>();
					
				// For real touches, the press position is stored here, because the mouse branch is
				// skipped.
				if(Input.touchCount > 0) m_PrevInputPosition = touchPos;
				
				switch (hitInfo.transform.tag) {
	
				case "Button":
				case "ScrollerButton":
					//buttonが押されたとき、
	
					if (buttonManager != null) {
						ButtonCheck (buttonManager, "Began");
					}
					break;
					
				case "NonAnimButton":
					if(buttonManager != null){
						ButtonCheck(buttonManager, "Began", true);
					}
					break;
					
				case "TransparentButton":
					if (buttonManager != null) {
						buttonManager.OnTouchBeganCallBack ();
					}
					break;

				case "UIObject" :
					break;
				}
			} 
			else if (touchType == TouchPhase.Ended) {
				ButtonManager buttonManager = hitInfo.transform.GetComponent<ButtonManager>();
				switch (hitInfo.transform.tag) {
				case "Button":
					if(buttonManager != null) ButtonCheck (buttonManager, "Ended");
					break;
				case "NonAnimButton":
					if(buttonManager != null) ButtonCheck (buttonManager, "Ended", true);
					break;
				case "ScrollerButton":
					// No null check here: ButtonCheck itself ignores a null button.
					ButtonCheck (buttonManager, "Ended");
					break;
				case "TransparentButton":
					if (buttonManager != null) {
						buttonManager.OnTouchEndCallBack ();
					}
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Each callback runs only when its matching Method field is set. The Press and Release
	/// animations play unless nonAnim is true.
	/// </summary>
	public void ButtonCheck (ButtonManager button, string touchType, bool nonAnim = false)
	{
		if (button != null) {
			switch (touchType) {
			case "Began":
				if(button.MethodToInvoke != null){
					button.OnTouchBeganCallBack ();
				}
				
				if(!nonAnim) button.StartAnimation ("Press");
				break;
				
			case "Moved":
				if(button.MethodToMoved != null){
					button.OnTouchMoveCallBack ();
				}
				if(!nonAnim) button.StartAnimation ("Release");
				break;
				
			case "Ended":
				if(button.MethodToEnded != null){
				button.OnTouchEndCallBack ();
				}
				if(!nonAnim) button.StartAnimation ("Release");
				break;
			}
		}
		return;
	}
	
	
	//====================================================
	// フレンドシップID入力についで追加したメソッド
	//====================================================
	
	
	public void CanInviteSccess()
	{
		FrindButtonOn();
	}
	
	public void FrindButtonOn()
	{
		m_FriendButton.SetActive(true);
	}

	public void FrindButtonOff()
	{
		m_FriendButton.SetActive(false);
	}


	public  void  OpenAdvancedDialogEncourage(RegisterModel result)
	{
		if( result.isRecommendedAdvancedUser)
		{
			AdvancedDialog.m_EncourageFlag = true;
			UIController.OpenDialog("DialogAdvanced");
		}	
	}


	/// <summary>
	/// Setting StartGame releases _WaitStartGame, and the flag makes StartGame skip the UI zoom.
	/// </summary>
	public void GameStartLineMatching( string userId, FriendListDetailModel detail ){

		m_InLineMatching = true;

		// ラインマッチング時はセーブデータがないため。
			title.StartGame = true;


		FriendIslandController.MoveIsland(userId , detail);

	}
}
