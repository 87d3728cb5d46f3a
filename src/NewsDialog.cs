/*
 * News dialog that slides and bounces in with its own tweens, loads a web page once the entrance
 * ends, and tears the web view down before tweening out. OpenURL stores the address and starts
 * opening. StartOpen drives position and scale through two iTween value tweens on separate host
 * objects, and the second tween's completion calls LoadWebPage. StartClose destroys the web view,
 * plays the exit tweens, sets a closing flag that a timed Invoke clears, and requests the present
 * list. Page messages arrive in OnEvent as "name::argument", and only "OpenURL" is acted on.
 */
using System.Collections;
using UnityEngine;

public class NewsDialog : DialogBase
{
    #region 定数
    #endregion 定数
    #region 変数
    // WebページのView
    public WebViewObject m_WebViewObject;
    public MarginSet m_WebViewViewportLandscape;

    // ロードするページのURL
    private string m_Url;

    // Tween用のGameObject
    private GameObject _tweenHost1;
    private GameObject _tweenHost2;

    // Close中かどうかの判定
    private bool _isCloseAnimationPlaying = false;
    #endregion 変数

    #region プロパティ

    /// <summary>
    /// Returns true so the base class skips its stock animation; the tweens in StartOpen and
    /// StartClose replace it.
    /// </summary>
    protected override bool DontPlayOpenAnimation
    {
        get
        {
            return true;
        }
    }

    protected override bool DontPlayCloseAnimation
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Reports the flag raised in StartClose and lowered by OnCloseAnimationStop.
    /// </summary>
    protected override bool IsCloseAnimationPlaying
    {
        get
        {
            return _isCloseAnimationPlaying;
        }
    }

    /// <summary>
    /// Created on first use as a child of the dialog, and Unity's null check also recreates it
    /// after it has been destroyed. Each tween owns one host, so iTween.Stop on a host cancels only
    /// that tween.
    /// </summary>
    GameObject tweenHost1
    {
        get
        {
            if (!_tweenHost1)
            {
                _tweenHost1 = new GameObject("TweenHost1");
                _tweenHost1.transform.parent = this.transform;
            }

            return _tweenHost1;
        }
    }

    GameObject tweenHost2
    {
        get
        {
            if (!_tweenHost2)
            {
                _tweenHost2 = new GameObject("TweenHost2");
                _tweenHost2.transform.parent = this.transform;
            }

            return _tweenHost2;
        }
    }
    #endregion プロパティ
    
    #region 関数
    #region パブリック関数
    /// <summary>
    /// ロードするURLをセットしてダイアログを開く
    /// </summary>
    /// <param name="url"></param>
    public void OpenURL(string url)
    {
        // ロードするURLをセットしてDialog OPEN
        m_Url = url;
        this.PlayOpenAnimation("OpenDialog", this);
    }

    /// <summary>
    /// Only stores the address; LoadWebPage uses it when the next open finishes.
    /// </summary>
    public void SetURL(string url)
    {
        m_Url = url;
    }
    #endregion パブリック関数

    #region ダイアログ別関数
    /// <summary>
    /// DialogのOPEN開始
    /// </summary>
    protected override  void StartOpen()
    {
        // ClosingAnimation中ならReturn
        if (_isCloseAnimationPlaying)
        {
            // An open requested while the exit is still marked as running is ignored.
            return;
        }
        
        float localZ = this.transform.localPosition.z;

        // TweenでOPEN
        this.transform.localPosition = new Vector3(0f, -1000f, localZ);

        // TransformのポジションをTweenで変化(速度)
        iTween.Stop(tweenHost1);

        // Drives t from 0 to 1 over 0.4 s; OpenTween1 maps it to a slide up from y −1000 and a
        // scale from 0 to 0.7.
        iTween.ValueTo(tweenHost1, new Hashtable
                        {
                            { "from", 0f },
                            { "to", 1f },
                            { "onupdatetarget", this.gameObject },
							{ "onupdate", "OpenTween1" },
                            { "time", 0.4f },
							{ "easetype", iTween.EaseType.easeInQuad }
                        }
        );

        // ScaleをTweenで変化(弾み)
        Invoke("PlayStarParticles", 0.3f);

        iTween.Stop(tweenHost2);

        // Starts 0.4 s in, as the slide ends, and bounces the scale from 0.7 to 1 over 0.7 s, so
        // the page loads about 1.1 s after StartOpen.
        iTween.ValueTo(tweenHost2, new Hashtable
                        {
                            { "from", new Vector3(0.7f, 0.7f, 1f) },
                            { "to", new Vector3(1f, 1f, 1f) },
                            { "onupdatetarget", this.gameObject },
							{ "onupdate", "OpenTween2" },
							{ "oncompletetarget", this.gameObject },
							{ "oncomplete", "OpenTween2Complete" },
                            { "delay", 0.4f },
                            { "time",  0.7f },
                            { "easetype", iTween.EaseType.easeOutElastic },
                        }
        );
    }

    private void OnEvent(string msg)
    {
        Debug.Log("*** WebView OnEvent : " + msg);

        // 引数のフォーマットは "メソッド名::引数" で渡ってくる
        string[] parts = msg.Split(new[] { "::" }, System.StringSplitOptions.None);
        // Split never returns an empty array, and a message without "::" makes parts[1] throw on
        // OpenURL.
        if (parts.Length == 0)
        {
            return;
        }

        switch (parts[0])
        {
            /// URLを開く
            case "OpenURL":
                Debug.Log("OpenURL:" + parts[1]);
                Application.OpenURL(parts[1]);
                break;
        }
    }

    protected override void Open()
    {
    }

    protected override void FinishOpen()
    {
    }

    protected override void Opened()
    {
        this.CheckTouch();
    }

    protected override void StartClose()
    {
        // The web view is destroyed before any exit tween starts, and the field is nulled so a
        // second close skips this block.
        if (m_WebViewObject != null)
        {
            m_WebViewObject.SetVisibility(false);
            Destroy(m_WebViewObject);
            Destroy(m_WebViewObject.gameObject);
            m_WebViewObject = null;
        }

        _isCloseAnimationPlaying = true;

        // ScaleをTweenで変化(弾み)
        iTween.Stop(tweenHost1);

        // Squashes the scale to 0.9 by 1.4 over 0.2 s; the second tween then slides the dialog
        // down to y −1000 over the next 0.2 s.
        iTween.ValueTo(tweenHost1, new Hashtable
                        {
                            { "from", Vector3.one },
                            { "to", new Vector3(0.9f, 1.4f, 1f) },
                            { "onupdatetarget", this.gameObject },
							{ "onupdate", "CloseTween1" },
                            { "time",  0.2f },
							{ "easetype", iTween.EaseType.easeOutCubic }
                        }
        );

        // TransformのポジションをTweenで変化(速度)
        float localZ = this.transform.localPosition.z;

        iTween.Stop(tweenHost2);

        iTween.ValueTo(tweenHost2, new Hashtable
                        {
                            { "from", new Vector3(0f, 0f, localZ) },
                            { "to", new Vector3(0f, -1000f, localZ) },
                            { "onupdatetarget", this.gameObject },
							{ "onupdate", "CloseTween2" },
                            { "delay", 0.2f },
                            { "time",  0.2f },
							{ "easetype", iTween.EaseType.easeInCubic }
                        }
        );

        // ScaleをTweenで変化(弾み)
        Invoke("PlayStarParticles", 0.2f);

        // Clears the closing flag at 0.3 s, while the slide-out still has 0.1 s to run.
        Invoke("OnCloseAnimationStop", 0.3f);

        // Requests the present list on each close, with no callbacks.
        WebRequest.sInstance.GetPresentList(null, null);
    }

    protected override void Close()
    {
    }

    protected override void FinishClose()
    {
        // Clears the news tutorial stop flag on each close.
        TutorialLine.StopTutorialByNews = false;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// ButtonがClickされた時に呼ばれる
    /// </summary>
    /// <param name="iButton"></param>
    public void ButtonPressed(ButtonManager iButton)
    {
    }

    /// <summary>
    /// ButtonがReleaseされた時に呼ばれる
    /// </summary>
    /// <param name="iButton"></param>
    public override void ButtonReleased(ButtonManager iButton)
    {
        switch (iButton.name)
        {
            case "CloseButton":
                UIController.CloseDialog(base.name);
                break;
        }
    }
    #endregion ダイアログ別関数

    #region プライベート関数
    /// <summary>
    /// OPEN開始_Animation
    /// </summary>
    private void OnEnable()
    {
        // Starts from zero scale so nothing shows before the open tween sets the scale.
        this.transform.localScale = new Vector3(0f, 0f, 1f);
    }

    /// <summary>
    /// Webページのロード
    /// </summary>
    private void LoadWebPage()
    {
        m_WebViewObject = new GameObject("WebViewObject").AddComponent<WebViewObject>();
        // Routes messages from the page to OnEvent.
        m_WebViewObject.Init(
              OnEvent
            , string.Empty
            , string.Empty
            , string.Empty
        );

        // Margins are fractions of the screen converted to pixels; a left margin of 0.05 on a
        // screen 1280 pixels wide gives 64.
        m_WebViewObject.SetMargins(
              left: (int)(m_WebViewViewportLandscape.left * Screen.width)
            , top: (int)(m_WebViewViewportLandscape.top * Screen.height)
            , right: (int)(m_WebViewViewportLandscape.right * Screen.width)
            , bottom: (int)(m_WebViewViewportLandscape.bottom * Screen.height)
        );

        // The session cookie is added only when one exists; the "X-Apv" cookie carrying the native
        // version code is set every time.
        if (CookieManager.HasCookie())
        {
            m_WebViewObject.SetCookie(
                  HTTP.GetHost()
                , Singleton<CookieManager>.I.getPtCookieName()
                , Singleton<CookieManager>.I.GetPtCookieValue()
            );
        }

        m_WebViewObject.SetCookie(
                  HTTP.GetHost()
              , "X-Apv"
              , NetworkNative.getNativeVersionCode().ToString()
          );
        m_WebViewObject.LoadURL(HTTP.CreateNonAjaxURL(false, m_Url));
        m_WebViewObject.SetVisibility(true);
    }

    /// <summary>
    /// Open中1のTween
    /// </summary>
    /// <param name="t"></param>
    private void OpenTween1(float t)
    {
        float localZ = this.transform.localPosition.z;
        this.transform.localPosition = Vector3.Lerp(new Vector3(0f, -1000f, localZ), new Vector3(0f, 0f, localZ), t);
        // The scale reaches 0.7 exactly where OpenTween2 starts, so the two tweens join without a
        // jump.
        this.transform.localScale = Vector3.Lerp(new Vector3(0f, 0f, 1f), new Vector3(0.7f, 0.7f, 1f), t);
    }
    
    /// <summary>
    /// Open中2のTween
    /// </summary>
    /// <param name="scale"></param>
    private void OpenTween2(Vector3 scale)
    {
        this.transform.localScale = scale;
    }
    
    /// <summary>
    /// Open中2のTween完了
    /// </summary>
    private void OpenTween2Complete()
    {
        LoadWebPage();
    }

    /// <summary>
    /// Close中1のTween
    /// </summary>
    /// <param name="scale"></param>
    private void CloseTween1(Vector3 scale)
    {
        this.transform.localScale = scale;
    }
    
    /// <summary>
    /// Close中2のTween
    /// </summary>
    /// <param name="pos"></param>
    private void CloseTween2(Vector3 pos)
    {
        this.transform.localPosition = pos;
    }

    /// <summary>
    /// Close中のAnimation時間が経過したらCloseAnimationをオフにしておく
    /// </summary>
    private void OnCloseAnimationStop()
    {
        // Lowering this flag lets StartOpen run again.
        _isCloseAnimationPlaying = false;
    }

    /// <summary>
    /// OPEN時のTweenが分くなったタイミングでキラキラのParticle呼び出し
    /// </summary>
    private void PlayStarParticles()
    {
        // Each call spawns a fresh particle system that destroys itself after 2 s, so overlapping
        // calls do not interfere.
        var prefab = Resources.Load("Prefabs/DialogNewsStarParticles", typeof(ParticleSystem));
        var particles = (ParticleSystem)Instantiate(prefab);
        particles.Play();
        Destroy(particles.gameObject, 2.0f);
    }
    #endregion プライベート関数
    #endregion 関数
    public override bool IsMoneyEnable ()
    {
        return false;
    }
}
