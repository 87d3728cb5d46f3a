/*
 * Shows shop-level progress in a dialog. Text is filled when opening starts: a
 * remaining-experience counter or a max-level message, fixed labels, and a refresh of the
 * extension-shop and rank sub-UIs. Once fully opened it calls CheckTouch, and when closing
 * finishes it deactivates its GameObject.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopLevelDialog : DialogBase 
{
	public TextMeshHelper m_ShopPopularityText;
	public TextMeshHelper m_ShopNyankoCountText;
	public TextMeshHelper m_ShopCatLineText;
	public TextMeshHelper m_ShopHintText;
	public TextMeshHelper m_HintText;
	public TextMeshHelper m_ShopLevelText;
	public TextMeshHelper m_ShopLevelMeterText;
	public exSpriteBorder m_ShopLevelMeter;
	public ExtendShopIconManager m_ExtendShop;
	public TextMeshHelper m_RankText;
	public RankObjectManager m_RankObject;
	public TextMeshHelper m_Ato;
	public TextMeshHelper m_De;
	public TextMeshHelper m_AddVisitorText;
	public TextMeshHelper m_ExtendFiendText;
	public TextMeshHelper m_CountText;
	public TextMeshHelper m_MaxText;
	public GameObject m_CountObjects;
	public GameObject m_NextOpenObjects;

	/// <summary>
	/// Buttons are matched by GameObject name; only "CloseButton" acts, closing this dialog through
	/// UIController by the dialog's own name.
	/// </summary>
	public override void ButtonReleased(ButtonManager iButton) {
		switch(iButton.name) {
		case "CloseButton":
			UIController.CloseDialog(base.name);
			break;
		}
	}

	protected override void StartOpen() {
		TextSet();
		UISet();
	}

	protected override void Open() {
	}

	protected override void FinishOpen() {
	}

	protected override void Opened() {
		CheckTouch();
	}

	protected override void StartClose() {
	}

	protected override void Close() {
	}

	protected override void FinishClose() {
		gameObject.SetActive(false);
	}

	void TextSet()
	{
		int level = ShopLevelController.GetShopLevel();

		m_NextOpenObjects.SetActive(true);
		// Below the limit level the remaining-experience counter shows. At exactly the limit the
		// max message replaces it and the next-open group hides. Above the limit neither branch
		// runs, so only the next-open group is reset.
		if(level < ShopLevelController.GetLimitLevel())
		{
			m_CountObjects.SetActive(true);
			m_MaxText.gameObject.SetActive(false);
		}
		else if(level == ShopLevelController.GetLimitLevel())
		{
			m_MaxText.gameObject.SetActive(true);
			m_CountObjects.SetActive(false);
			m_NextOpenObjects.SetActive(false);
			m_MaxText.SetTextByKeyString(
				"SHOPLEVEL_MAX",true);
		}

		m_AddVisitorText.SetTextByKeyString(
			"SHOPLEVEL_ADD_VISITOR",true);
		m_ExtendFiendText.SetTextByKeyString(
			"SHOPLEVEL_EXTEND_FIELD",true);
		m_De.SetTextByKeyString(
			"SHOPLEVEL_DE",true);
		m_Ato.SetTextByKeyString(
			"SHOPLEVEL_REST",true);
		// The remaining experience is written even at max level, when its container is hidden.
		m_CountText.SetText(
			ShopLevelController.GetRemainExperienceToNextLevel().ToString());
			
		m_ExtendShop.UISet();
		m_RankObject.RankObjectUISet();
	}

	void UISet()
	{
	}

	static private Dictionary<string, int> bjs;

	public override bool IsMoneyEnable()
	{
		return false;
	}
}
