/*
 * Password entry dialog. StartOpen clears the input, the InputPassword button opens the keyboard,
 * and OKButton sends the entered text to a server check. On an "OK" status it records the success
 * and calls CheckSuccess, which closes the dialog and runs the action from SetAction. Any other
 * status shows an error message and records the failure, and a request failure opens the network
 * error dialog.
 */
using System;
using UnityEngine;

/// <summary>
/// パスワードを入力するダイアログ
/// </summary>
public class PasswordDialog : DialogBase
{
    #region 定数
    #endregion 定数

    #region 変数
    public Keyboard m_Password;
    private Action action;
    #endregion 変数

    #region プロパティ
    #endregion プロパティ

    #region 関数
    public void SetAction(Action act)
    {
        action = act;
    }

    /// <summary>
    /// ダイアログを開くとき
    /// </summary>
    protected override void StartOpen()
    {
        // Clears any text left over from an earlier open.
        m_Password.Clear();
    }

    /// <summary>
    /// ボタンが押されたとき
    /// </summary>
    public override void ButtonReleased(ButtonManager iButton)
    {
        Debug.Log("RELEASED BUTTON : " + iButton.name);
        switch (iButton.name)
        {
            case "CloseButton":
                UIController.CloseDialog(base.name);
                break;
            case "InputPassword":
                // The callback takes no action; the entered text stays in m_Password and is read
                // when OKButton is pressed.
                m_Password.Open(delegate(Keyboard.RESULT result, string text)
                {
                    if (result == Keyboard.RESULT.SUCCESS)
                    {
                    }
                });
                break;
            case "OKButton":
                CheckPassword();
                break;
        }
    }

    private void CheckPassword()
    {
        // Sends the current keyboard text as "nowpassword", the only parameter in the request.
        Singleton<HTTPRequest2>.I.RequestAPI<UserSettingCheckPasswordModel>(
            "/usersetting/checkpassword",
            HTTP.MakePostParams2("nowpassword", m_Password.GetText()),
            delegate(UserSettingCheckPasswordModel result)
            {
                Debug.Log("result:" + result);
                // Only an exact "OK" status counts as success.
                if (result.status.CompareTo("OK") == 0)
                {
                    Native.TrackPageView("/InputPasswordSccess");

                    WebRequest.sInstance.sendLogData("[" + LogController.GenerateLogDataJson(GameLogDefine.LOG_KEY_PLAYIN_AFF_ID.PASSWORD, 0, 0, "/InputPasswordSccess") + "]");

                    CheckSuccess();
                }
                else
                {
                    // The dialog stays open after a mismatch, so the password can be entered
                    // again.
                    UIController.OpenOkDialogStartCoroutine(null, GameString.GetString("SAFETY_ERROR_PASSWORD_COMPARE"), null, null);

                    Native.TrackPageView("/InputPasswordFailure");

                    WebRequest.sInstance.sendLogData("[" + LogController.GenerateLogDataJson(GameLogDefine.LOG_KEY_PLAYIN_AFF_ID.PASSWORD, 0, 0, "/InputPasswordFailure") + "]");
                }
            },
            delegate
            {
                UIController.OpenNetworkErrorDialog();
            }, null
        );
    }

    private void CheckSuccess()
    {
        // The action runs right after the close request, not from FinishClose, so it fires before
        // the dialog has finished closing.
        UIController.CloseDialog(base.name);
        if (action != null)
            action();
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
    }

    protected override void Close()
    {
    }

    protected override void FinishClose()
    {
        this.gameObject.SetActive(false);
    }
    #endregion 関数
    public override bool IsMoneyEnable ()
    {
        return false;
    }
}
