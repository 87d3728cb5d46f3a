/*
 * Lists the shop's waiting order line. StartOpen fills one scroll child per visiting cat and then
 * one per wait timer, resets the scroll position and turns on the child particle emitters. Opened
 * refreshes the view through UpdateReverb and OverLimitCheck. FinishClose stops the emitters,
 * returns focus to the shop order dialog when it is open with a cat selected, and deactivates the
 * dialog.
 */
using UnityEngine;
using System;

/// <summary>
/// オーダー対応待ちをするダイアログ
/// </summary>
public class OrderLineDialog : DialogBase
{
    // メインテキスト
    public TextMeshHelper m_TitleText;
    public GameObject m_OrderLineMenuObj;

    private void Awake()
    {
        // Cached once so that SwitchEmmitter can toggle emission on open and close without
        // searching again.
        m_ParticleEmitters = GetComponentsInChildren<ParticleEmitter>();
    }

    public void TextureRelease()
    {
        _UnloadTexture();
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
    protected override void StartOpen()
    {
        Debug.Log("StartOpen SwitchEmmitter");
        SetOrderLineDialog(ShopLineManager.sInstance);
        // Resets the scroll to the start each time the dialog opens.
        m_ScrollObj.transform.localPosition = new Vector3(0f, 0f, -1f);
        SwitchEmmitter(true);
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
        UpdateReverb();
        OverLimitCheck();
    }

    protected override void StartClose()
    {
    }

    protected override void Close()
    {
    }

    protected override void FinishClose()
    {
        ShopOrderDialog shopOrderDialog = UIController.GetDialog<ShopOrderDialog>();
        // Focus goes back to the order dialog only when it is active and has a selected cat name.
        if (shopOrderDialog.gameObject.activeSelf && shopOrderDialog.m_SelectCatName != string.Empty)
        {
            Singleton<DialogManager>.I.ForefrontPanel = shopOrderDialog;
        }
        SwitchEmmitter(false);
        gameObject.SetActive(false);
    }

    private ParticleEmitter[] m_ParticleEmitters;

    private void SwitchEmmitter(bool visible)
    {
        foreach (var p in m_ParticleEmitters)
        {
            p.emit = visible;
        }
    }

    /// <summary>
    /// オーダー状態
    /// </summary>
    public void SetOrderLineDialog(ShopLineManager lineMng)
    {
        // On a friend's island, the list is left as it was last filled.
        if (FriendIslandController.In())  return;
        m_TitleText.SetTextByKeyString("ORDERLINETEXT");

        int nMaxOrderList = 0;
        // Cats come first in the list, followed by the wait timers.
        nMaxOrderList = ShopLineManager.sInstance.m_VisitCatList.Count + ShopLineManager.sInstance.m_WaitTimeList.Count;

        int i = 0;
        foreach (Transform child in m_ScrollObj.transform)
        {
            // 繰り返し数
            if (i < nMaxOrderList)
            {
                child.gameObject.SetActive(true);
                // Active entries sit 380 units apart along x, the same step that the scroll limit
                // uses.
                child.localPosition = (new Vector3((i) * 380, 0f, 0f));
                child.localScale = Vector3.one;

                // 猫の待ち
                if (i < ShopLineManager.sInstance.m_VisitCatList.Count)
                {
                    OrderShopCatManager catMng = lineMng.m_VisitCatList[i].GetComponent<OrderShopCatManager>();

                    // A cat still waiting at the shop shows its order menu; any other state shows
                    // the moving display.
                    if (catMng.m_CatState == OrderShopCatManager.CatState.WAITSHOP)
                    {
                        child.GetComponent<OrderLineMenu>().SetOrderLineMenu(catMng);
                    }
                    else
                    {
                        child.GetComponent<OrderLineMenu>().SetOrderLineMove();
                    }
                }
                // 時間待ち
                else
                {
                    // Converts the child index to a timer index; with 2 cats, the child at index 3
                    // shows timer 1.
                    int nextOrderLine = i - ShopLineManager.sInstance.m_VisitCatList.Count;
                    if (ShopLineManager.sInstance.m_WaitTimeList.Count >= nextOrderLine)
                    {
                        child.GetComponent<OrderLineMenu>().SetOrderLineWait(nextOrderLine);
                    }
                }
            }
            else
            {
                child.gameObject.SetActive(false);
            }

            i++;
        }

        // Three entries fit without scrolling. With 5 entries the limit is 2 × −380 = −760, and 3
        // or fewer entries give 0.
        int exceededCountValue = nMaxOrderList - 3;
        float elasticLimit =  exceededCountValue > 0 ? exceededCountValue * -380 : 0;
            
        SetLimit(elasticLimit);
    }
    public override bool IsMoneyEnable ()
    {
        return false;
    }
}
