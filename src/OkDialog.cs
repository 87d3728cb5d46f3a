/*
 * Message dialog with a single close button. SetMessage fills the text, optionally breaking it
 * into fixed-width lines. SetAction stores an action that FinishClose runs after the dialog is
 * deactivated; the action is never cleared, so it runs on every close.
 */
using System;
using UnityEngine;

/// <summary>
/// 確認を行う確認ダイアログ
/// </summary>
public class OkDialog : DialogBase
{
    #region 定数
    #endregion 定数

    #region 変数
    public TextMeshHelper Text;

    private Action action;
    #endregion 変数

    #region プロパティ
    #endregion プロパティ

    #region 関数

    /// <summary>
    /// 内容を設定する
    /// </summary>
    /// <param name="message">OKボタンの他に表示するメッセージ</param>
    /// <param name="autoLineFeed">true 自動改行する</param>
    public void SetMessage(string message, bool autoLineFeed)
    {
        // With autoLineFeed false, the message is shown exactly as passed.
        Text.text = autoLineFeed ? AutoLineFeed(message) : message;
    }
    public void SetAction(Action act)
    {
        action = act;
    }
    public override void ButtonReleased(ButtonManager iButton)
    {
        switch (iButton.name)
        {
            case "CloseButton":
                UIController.CloseDialog(base.name);
                break;
        }
    }
    //---------------------------------------------------------------------------------------------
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
    }

    protected override void Close()
    {
    }

    protected override void FinishClose()
    {
        this.gameObject.SetActive(false);

        if (action != null)
        {
            action();
        }
    }
    //---------------------------------------------------------------------------------------------
    private string AutoLineFeed(string text)
    {
        int DefaultLength = 12;		// 日本語版の文字数
        int LF_Space = 1;
        string LFText = "\n";

        // 英語
        if (Property.LanguageIndex != Property.LANGUAGES.JA)
        {
            // Non-Japanese text breaks every 24 characters instead of every 12.
            DefaultLength *= 2;	// 12 * 2 = 24
        }

        while (true)
        {
            // Each break point counts the newlines already inserted. For a 30-character Japanese
            // text, the first newline goes at 12 (length 31), the second at 24 + 1 = 25 (length
            // 32), and the next offset, 38, is past the end, so the loop ends. A text of exactly
            // 12 characters gets a newline at its end.
            int offset = DefaultLength * LF_Space + (LF_Space - 1) * LFText.Length;
            if (text.Length >= offset)
            {
                text = text.Insert(offset, LFText);
            }
            else
            {
                break;
            }
            LF_Space++;
        }

        return text;
    }
    #endregion 関数
    public override bool IsMoneyEnable ()
    {
        return false;
    }
}
