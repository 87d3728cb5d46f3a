/*
 * Shows the item won from a cat-food can. SetItemInfo records the item and count, lays out the
 * count badge, picks either the coin object or an item sprite, and starts the can animation. The
 * close button is disabled in StartOpen and only re-enabled by FinishEffects, so the dialog cannot
 * be dismissed before then. Closing refreshes user data for rubies, closes with a follow-up OK
 * message and removes the cat food. FinishClose then destroys any spawned star particle and
 * deactivates the object.
 */
using UnityEngine;
using System.Collections.Generic;
using TELRONEX;

public class NekocanItemDialog : DialogBase
{
    //=============================================
    //変数

    public ItemIconSprite m_ItemSprite;
    public Transform m_Crackers;
    public BoxCollider m_CloseButton;

    public TextMeshHelper m_ItemCountFont;
    public exSpriteBorder m_ItemCountBg;

    public GameObject m_StarParticleBase;
    /// <summary>
    /// Instance created by ShowStarParticle; it stays null until then and is destroyed in
    /// FinishClose.
    /// </summary>
    private GameObject m_StarParticle;

    private ItemList m_Item;
    private int m_ItemCount;
    //=============================================
    //関数
    //-------------------------------------
    protected override void StartOpen()
    {
        // Stays disabled until FinishEffects runs; ButtonReleased ignores the close button while
        // it is off.
        m_CloseButton.enabled = false;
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
        HideClackerParticle();
    }

    protected override void Close()
    {
    }

    protected override void FinishClose()
    {
        if (m_StarParticle != null)
        {
            GameObject.Destroy(m_StarParticle);
        }
        base.gameObject.SetActive(false);
    }

    public override void ButtonReleased(ButtonManager iButton)
    {
        switch (iButton.name)
        {
            case "CloseButton":
                // Presses that arrive before the effects finish are dropped here, not queued.
                if (m_CloseButton.enabled)
                {
                    switch (m_Item)
                    {
                        case ItemList.COIN:
                            break;

                        case ItemList.RUBY:
                            // Only rubies trigger a fresh user data fetch; coins and every other
                            // item skip it.
                            WebRequest.sInstance.GetUserData(null, null, true);
                            break;
                    }
                    // The OK message with the cat-food text is opened from the close callback, so
                    // it appears only once this dialog has finished closing.
                    UIController.CloseDialog(base.name, "CloseNekocanItemDialog", delegate
                    {
                        UIController.OpenOkDialogStartCoroutine(string.Empty, GameString.GetString("CATFOOD_GET_TEXT"), null, null, false);
                    });
                    // Runs right after the close request, without waiting for the close callback.
                    CatFood.sInstance.Remove();
                }
                break;
        }
    }
    //-------------------------------------
    /// <summary>
    /// 貰ったアイテムの情報を保持
    /// </summary>
    public void SetItemInfo(CatfoodGetItemModel result)
    {
        m_Item = result.GetItemType();
        m_ItemCount = result.count;
        m_ItemCountFont.SetText(m_ItemCount.ToString());
        // Widens the badge by 31 for each extra digit over a base of 90; a count of 150 has 3
        // digits, giving 90 + 2 × 31 = 152.
        m_ItemCountBg.width = (90f + ((m_ItemCount.ToString().Length - 1) * 31f));
        // Coins use a dedicated child object instead of the item sprite, so the sprite is hidden
        // and the coin shown; every other item reverses both.
        if (m_Item == ItemList.COIN)
        {
            m_ItemSprite.GetComponent<exSprite>().enabled =  false;
            m_ItemSprite.SetEnabled(false);
            this.transform.Find("NekocanBase/Item/Coin").gameObject.SetActive(true);
        }
        else
        {
            m_ItemSprite.GetComponent<exSprite>().enabled =  true;
            m_ItemSprite.SetSprite(m_Item);
            m_ItemSprite.SetEnabled(true);
            this.transform.Find("NekocanBase/Item/Coin").gameObject.SetActive(false);
        }
        this.transform.Find("NekocanBase").animation.Play("NekocanAnimation");
    }

    /// <summary>
    /// 猫缶貰うエフェクト終了のイベント
    /// </summary>
    public void FinishEffects()
    {
        m_CloseButton.enabled = true;
    }

    /// <summary>
    /// クラッカーのパーティクル
    /// </summary>
    private void ShowClackerParticle()
    {
        UIController.sInstance.ShowClackerParticle();
    }

    /// <summary>
    /// クラッカーのパーティクル
    /// </summary>
    private void HideClackerParticle()
    {
        UIController.sInstance.HideClackerParticle();
    }

    /// <summary>
    /// スターのパーティクル
    /// </summary>
    private void ShowStarParticle()
    {
        // Parented to this dialog at its local origin so that it moves with the dialog.
        m_StarParticle = (Instantiate(m_StarParticleBase) as GameObject);
        m_StarParticle.transform.parent = base.transform;
        m_StarParticle.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// ドラムロールの再生
    /// </summary>
    private void PlayDrumroll()
    {
        EL_Singleton<SoundManager>.GetInstance().Play(SoundManager.SE.DRUMROLLSHORT, -1);
    }
    public override bool IsMoneyEnable ()
    {
        return false;
    }
}
