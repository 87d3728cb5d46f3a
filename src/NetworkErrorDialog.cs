/*
 * Error dialog for failed network calls. One SetErrorText overload fills the message and error
 * code from a log list, and the other shows a plain message with no code. Opened starts the
 * looping wait icon animation if it is not already running. FinishClose deactivates the dialog and
 * then runs the callback stored by SetCallback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NetworkErrorDialog : DialogBase
{
    //=============================================
	//変数

    private const string IconAnimationName = "waitflont";	// リトライアイコンアニメーション

    public TextMeshHelper m_MainText;
    public TextMeshHelper m_ErrorCordText;
    public exSpriteAnimation m_IconAnimation;

    // 再接続完了後、実行されるコールバック
    private Action m_Callback;
    //=============================================
	//関数
	//-------------------------------------
    /// <summary>
    /// ボタンの通知(ButtonManagerから)
    /// </summary>
    public override void ButtonReleased(ButtonManager iButton)
    {
        switch (iButton.name)
        {
         	case "CloseButton": 

                UIController.CloseDialog(base.name);
                break;
        }
    }
    //-------------------------------------
    protected override void Open()
    {
    }

    protected override void FinishOpen()
    {
    }

    protected override void Opened()
    {
        this.CheckTouch();

        // Checking first avoids restarting the animation from its first frame when it is already
        // playing.
        if (m_IconAnimation.IsPlaying(IconAnimationName) == false)
        {
            m_IconAnimation.Play(IconAnimationName);
        }
    }

    protected override void StartClose()
    {
    }

    protected override void Close()
    {
    }

    protected override void FinishClose()
    {
        gameObject.SetActive(false);

        // The callback is kept after running, so it fires again on each later close until
        // SetCallback replaces it.
        if (m_Callback != null)
        {
            m_Callback();
        }
    }
    //-------------------------------------
    /// <summary>
    /// 文章を設定する
    /// </summary>
    public void SetErrorText(List<string> errorLog = null)
    {
        // Index 1 holds the message and index 0 holds the error code; a null list or a null entry
        // falls back to the localized fatal text and code 1001.
        if (errorLog != null && errorLog[1] != null)
        {
            m_MainText.SetText(AutoLineFeed(errorLog[1]));
        }
        else
        {
            m_MainText.SetTextByKeyString("NETWORK_ERROR_FATAL");
        }
        //ErrorCodeを設定する
        if (errorLog != null && errorLog[0] != null)
        {
            m_ErrorCordText.SetText(GameString.GetString("NETWORK_ERRORCODE") + errorLog[0]);
        }
        else
        {
            m_ErrorCordText.SetText(GameString.GetString("NETWORK_ERRORCODE") + "1001");
        }
    }
    //-------------------------------------
    /// <summary>
    /// 文章を設定する
    /// </summary>
    public void SetErrorText(string errorText)
    {
        if (errorText != null)
        {
            m_MainText.SetText(errorText);
        }
        else
        {
            m_MainText.SetText(string.Empty);
        }

        // Clears the code line, so a code from an earlier list-based call does not linger.
        m_ErrorCordText.SetText(string.Empty);
    }
    /// <summary>
    /// 再接続完了後、実行されるコールバックを設定する
    /// </summary>
    /// <param name="callback"></param>
    public void SetCallback(Action callback)
    {
        m_Callback = callback;
    }
    #region AutoLineFeed
    private string AutoLineFeed(string text)
    {
        // The separator is the literal four characters backslash, r, backslash, n, not a real line
        // break, so escaped breaks in the text become newlines; typed text A\r\nB yields A, a
        // newline, then B.
        string[] lines = text.Split(new[] { "\\r\\n" }, StringSplitOptions.None);
        return string.Join("\n", lines);
    }
    #endregion
    public override bool IsMoneyEnable ()
    {
        return false;
    }
}
