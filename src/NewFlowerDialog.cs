/*
 * Announces a newly obtained flower. SetItem sets the sprite and builds the name label, choosing a
 * smaller character size for long names. SetCallback stores an action that FinishClose runs once,
 * after deactivating the dialog.
 */
using TELRONEX;
using System;
using UnityEngine;

public class NewFlowerDialog : DialogBase
{
    //=============================================
    //変数

    // TextMesh
    public TextMeshHelper m_NameText;
    public exSprite m_FlowerSprite;
    public Action m_OnClose;

    //=============================================
    //関数

    public void SetItem(ItemList item)
    {
        SpriteUtility.SetItemSprite(m_FlowerSprite, item);

        // Prefers the "_r" variant of the item's string; when it is missing, the plain item string
        // is tried and then the enum name.
        string itemStr = GameString.GetString(item.ToString() + "_r");
        // Names shorter than this threshold get the larger character size: 14 characters for
        // English and 7 for every other language.
        int sizeCheck = (Property.LanguageIndex == Property.LANGUAGES.EN) ? 14 : 7;

        if (itemStr != null)
        {
            int insertPosition = 0;
            if (Property.LanguageIndex == Property.LANGUAGES.JA)
            {
                // For Japanese, the part from the parenthesis onward moves to a smaller second
                // line, and only the part before it counts toward the size check; a name with no
                // parenthesis counts whole.
                insertPosition = itemStr.IndexOf("(");
                if (0 <= insertPosition)
                {
                    // A name with "(" at index 4 becomes its first four characters, then a size-24
                    // tag and a newline, then the rest closed by the end tag; 4 is below 7, so
                    // character size 8 is used.
                    itemStr = itemStr.Insert(insertPosition, "<size='24'>\n") + "</size>";
                }
                else
                {
                    insertPosition = itemStr.Length;
                }
            }
            else
            {
                insertPosition = itemStr.Length;
            }

            this.m_NameText.GetComponent<TextMesh>().characterSize = (insertPosition < sizeCheck) ? 8 : 7;
        }
        else
        {
            itemStr = GameString.GetString(item.ToString());
            if (itemStr == null)
            {
                itemStr = item.ToString();
            }

            // The fallback strings count their full length against the same threshold.
            this.m_NameText.GetComponent<TextMesh>().characterSize = (itemStr.Length < sizeCheck) ? 8 : 7;
        }

        m_NameText.SetText(itemStr);
    }

    public void SetCallback(Action onClose)
    {
        m_OnClose = onClose;
    }
    //---------------------------------------------------------------------------------------------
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
        gameObject.SetActive(false);

        if (m_OnClose != null)
        {
            m_OnClose();
            // Cleared after running, so one SetCallback produces at most one call.
            m_OnClose = null;
        }
    }
    public override bool IsMoneyEnable ()
    {
        return false;
    }
}
