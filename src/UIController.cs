using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The UI: opens and closes the dialogs by name. DialogList holds every dialog object; m_Dialogs are those
/// this UI holds from the start.
/// </summary>
public class UIController : MonoBehaviour
{
	public static UIController sInstance;

	public static List<GameObject> DialogList = new List<GameObject>();

	public GameObject[] m_Dialogs = new GameObject[0];
	public Camera m_UICamera;
	public GameObject m_ExperienceGauge;
	public GameObject m_ColorfulStarParticle;
	public GameObject m_ClackerParticle;

	void Awake()
	{
		sInstance = this;
		DialogList = new List<GameObject>(m_Dialogs);
	}

	public static void OpenDialog(string name)
	{
		DialogBase dialog = FindDialog(name);
		dialog.PlayOpenAnimation("OpenDialog", dialog);
	}

	public static void OpenDialog(string name, Action onOpen)
	{
		OpenDialog(name);
		if (onOpen != null)
			onOpen();
	}

	/// <summary>Opens "DialogShopOrder" for cat: it becomes the selected cat, its order the selected order.</summary>
	public static void OpenShopOrderDialog(OrderShopCatManager cat)
	{
		ShopLineManager.sInstance.m_SelectCat = cat;
		ShopOrderManager.sInstance.SelectOrder(cat.m_OrderId);
		OpenDialog("DialogShopOrder");
		GetDialog<ShopOrderDialog>().SetOrder(cat);
	}

	/// <summary>Opens "DialogCaution" for an order item the player has too few of.</summary>
	public static void OpenCautionDialog(ItemList item, int needCount)
	{
		OpenDialog("DialogCaution");
	}

	/// <summary>Opens "DialogUseRuby": its OK spends rubyCount rubies for type and calls back target.</summary>
	public static void OpenUseRubyDialog(int rubyCount, GameObject target, string type)
	{
		GetDialog<UseRubyDialog>().SetParam(rubyCount, target, type);
		OpenDialog("DialogUseRuby");
	}

	/// <summary>Shows the cats in line again in "DialogOrderLine" while it is open.</summary>
	public static void SetOrderLineList()
	{
		OrderLineDialog dialog = GetDialog<OrderLineDialog>();
		if (dialog != null && dialog.gameObject.activeSelf)
			dialog.SetOrderLineDialog(ShopLineManager.sInstance);
	}

	/// <summary>The buttons of the screen: "OrderLineButton" opens "DialogOrderLine".</summary>
	public void ButtonReleased(ButtonManager iButton)
	{
		if (iButton.name == "OrderLineButton")
			OpenDialog("DialogOrderLine");
	}

	/// <summary>A copy of particle under parent, destroyed after lifeTime seconds.</summary>
	public static void InstantiateParticle(GameObject particle, Transform parent, Vector3 localPosition, float lifeTime)
	{
		GameObject go = (GameObject)Instantiate(particle);
		go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		Destroy(go, lifeTime);
	}

	public void ShowClackerParticle(Transform parent)
	{
		m_ClackerParticle.SetActive(true);
	}

	public void HideClackerParticle()
	{
		m_ClackerParticle.SetActive(false);
	}

	/// <summary>Counts text up from from to to at speed counts a frame step, after delay; onComplete runs at the end.</summary>
	public static void SetCountText(TextMeshHelper text, float speed, float from, float to, Action<float> onCount, Action onComplete, float delay)
	{
		sInstance.StartCoroutine(CountText(text, speed, from, to, onCount, onComplete, delay));
	}

	static System.Collections.IEnumerator CountText(TextMeshHelper text, float speed, float from, float to, Action<float> onCount, Action onComplete, float delay)
	{
		yield return new WaitForSeconds(delay);
		for (float count = from; count < to; count += speed)
		{
			text.SetText(((int)count).ToString());
			if (onCount != null)
				onCount(count);
			yield return null;
		}
		text.SetText(((int)to).ToString());
		if (onComplete != null)
			onComplete();
	}

	public static void CloseDialog(string name, Action callback = null)
	{
		DialogBase dialog = FindDialog(name);
		dialog.PlayCloseAnimation("CloseDialog", dialog, callback);
	}

	/// <summary>Opens "DialogNetworkError" with the general network error text and code.</summary>
	public static void OpenNetworkErrorDialog()
	{
		NetworkErrorDialog dialog = GetDialog<NetworkErrorDialog>();
		dialog.SetErrorText();
		OpenDialog(dialog.name);
	}

	public static T GetDialog<T>() where T : DialogBase
	{
		foreach (GameObject go in DialogList)
		{
			T dialog = go.GetComponent<T>();
			if (dialog != null)
				return dialog;
		}
		return null;
	}

	static DialogBase FindDialog(string name)
	{
		return DialogList.Find(go => go.name == name).GetComponent<DialogBase>();
	}
}
