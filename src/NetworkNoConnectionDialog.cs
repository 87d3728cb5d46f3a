/*
 * Notice shown when there is no connection. StartOpen reloads the localized main text and the
 * three feature captions on every open. SetDialog chooses which feature group is visible.
 * FinishClose releases both tutorial stop flags before deactivating the dialog.
 */
using UnityEngine;


public class NetworkNoConnectionDialog : DialogBase
{
    //=============================================
    //変数

    public TextMeshHelper m_MainText;
    public GameObject m_RubyObject;
    public GameObject m_LoginBonusObject;
    public GameObject m_TwitterObject;
    public TextMeshHelper m_RubyText;
    public TextMeshHelper m_LoginBonusText;
    public TextMeshHelper m_TwitterText;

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
    //---------------------------------------------------------------------------------------------
    protected override void StartOpen()
    {
        // All four texts are looked up again on each open, not once at load.
        m_MainText.SetTextByKeyString("NETWORK_NO_CONNECTION");
        m_RubyText.SetTextByKeyString("NETWORK_NO_CONNECTION_ADDRUBY");
        m_LoginBonusText.SetTextByKeyString("NETWORK_NO_CONNECTION_LOGINBONUS");
        m_TwitterText.SetTextByKeyString("NETWORK_NO_CONNECTION_TWITTER");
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
        // Both flags are cleared on every close, whichever of them was set.
        TutorialLine.StopTutorial = false;
        TutorialLine.StopTutorialByNews = false;
        gameObject.SetActive(false);
    }
    //---------------------------------------------------------------------------------------------
    /// <summary>
    /// セットするオブジェクトの選択
    /// </summary>
    public void SetDialog(string type)
    {
        // Exactly one of the three groups is made active; any other string leaves all three as
        // they were, so a group shown by an earlier call stays visible.
        switch (type)
        {
            case "Ruby":
                m_RubyObject.SetActive(true);
                m_LoginBonusObject.SetActive(false);
				m_TwitterObject.SetActive(false);
                break;

            case "LoginBonus":
                m_RubyObject.SetActive(false);
                m_LoginBonusObject.SetActive(true);
				m_TwitterObject.SetActive(false);
                break;

            case "Twitter":
                m_RubyObject.SetActive(false);
                m_LoginBonusObject.SetActive(false);
				m_TwitterObject.SetActive(true);
                break;
        }
    }
    public override bool IsMoneyEnable ()
    {
        return false;
    }
}
