using System;
using System.Collections;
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

	public GameObject m_ShopSnoopyBadge;
	// Shown over the field when a facility is tapped.
	public GameObject m_FacilityPopUp;

	void Awake()
	{
		sInstance = this;
		DialogList = new List<GameObject>(m_Dialogs);
	}

	public static void ShopSnoopyBadgeOn()
	{
		sInstance.m_ShopSnoopyBadge.SetActive(true);
	}

	/// <summary>The event currency counter shows while an event with a currency runs.</summary>
	public void SetEventCurrencyUI()
	{
		EventCurrencyCounterManager counter = EventCurrencyCounterManager.sInstance;
		if (counter == null)
			return;
		counter.gameObject.SetActive(IsEventCurrencyShown());
		if (EventController.IS_SNOOPY_COIN_CAMPAIGN)
			SetEventCurrency(EventController.TICKET_EVENT_ID);
	}

	public void DisableEventCurrencyUI()
	{
		if (EventCurrencyCounterManager.sInstance != null && !IsEventCurrencyShown())
			EventCurrencyCounterManager.sInstance.gameObject.SetActive(false);
	}

	static bool IsEventCurrencyShown()
	{
		return EventController.IS_SNOOPY_COIN_CAMPAIGN || EventController.IsFlowerPointEventEnable() || EventController.IsExplorerPointEventEnable();
	}

	public static void SetEventCurrency(int id)
	{
		if (EventCurrencyCounterManager.sInstance != null)
			EventCurrencyCounterManager.sInstance.SetEventCurrencyText(EventController.GetEventCurrency(id).ToString());
	}

	public static void OpenDialog(string name, Action onOpen = null)
	{
		DialogBase dialog = FindDialog(name);
		dialog.PlayOpenAnimation("OpenDialog", dialog);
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
		OpenCautionDialog(CautionDialog.CautionType.SHORTAGE_ORDER_ITEM, new Dictionary<string, int> { { "ItemId", (int)item }, { "NeedCount", needCount } });
	}

	/// <summary>Opens "DialogCaution" set for the type from data; callback runs when its close button is tapped.</summary>
	public static void OpenCautionDialog(CautionDialog.CautionType type, Dictionary<string, int> data = null, Action callback = null)
	{
		GetDialog<CautionDialog>().SetDialogType(type, data, callback);
		OpenDialog("DialogCaution");
	}

	/// <summary>Opens "DialogUseRuby": its OK spends rubyCount rubies for type and calls back target.</summary>
	public static void OpenUseRubyDialog(int rubyCount, GameObject target, string type, int option = 0)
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
		GameObject copy = (GameObject)Instantiate(particle);
		copy.transform.parent = parent;
		copy.transform.localPosition = localPosition;
		Destroy(copy, lifeTime);
	}

	public void ShowClackerParticle(Transform parent = null)
	{
		m_ClackerParticle.SetActive(true);
	}

	public void HideClackerParticle()
	{
		m_ClackerParticle.SetActive(false);
	}

	/// <summary>Counts text up from from to to by speed a frame.</summary>
	public static void SetCountText(TextMeshHelper text, float speed, float from, float to, Action<float> onCount, Action onComplete, float delay)
	{
		sInstance.StartCoroutine(CountText(text, speed, from, to));
	}

	static IEnumerator CountText(TextMeshHelper text, float speed, float from, float to)
	{
		for (float count = from; count < to; count += speed)
		{
			text.SetText(((int)count).ToString());
			yield return null;
		}
		text.SetText(((int)to).ToString());
	}

	public static void CloseDialog(string name, Action callback = null)
	{
		CloseDialog(name, "CloseDialog", callback);
	}

	/// <summary>Closes the dialog playing clipName; callback runs once it has closed.</summary>
	public static void CloseDialog(string name, string clipName, Action callback)
	{
		DialogBase dialog = FindDialog(name);
		dialog.PlayCloseAnimation(clipName, dialog, callback);
	}

	/// <summary>Opens "DialogOk" with the message (line feeds by autoLineFeed) once it is free; action runs on its OK.</summary>
	public static void OpenOkDialogStartCoroutine(string title, string message, Action action, Action cancel, bool autoLineFeed = false)
	{
		sInstance.StartCoroutine(OpenOkDialog(message, action, autoLineFeed));
	}

	static IEnumerator OpenOkDialog(string message, Action action, bool autoLineFeed)
	{
		OkDialog dialog = GetDialog<OkDialog>();
		while (dialog.gameObject.activeSelf)
			yield return null;
		dialog.SetMessage(message, autoLineFeed);
		dialog.SetAction(action);
		OpenDialog(dialog.name);
	}

	/// <summary>Opens "DialogNetworkError" with the general network error text and code.</summary>
	public static void OpenNetworkErrorDialog()
	{
		OpenNetworkErrorDialog(null);
	}

	/// <summary>Opens "DialogNetworkError" for a request's error: an HTTP status ("403 Forbidden") gives the code and
	/// the text; any other error (a timeout, no answer) the general text and code.</summary>
	public static void OpenNetworkErrorDialog(string error)
	{
		NetworkErrorDialog dialog = GetDialog<NetworkErrorDialog>();
		string[] status = (error ?? string.Empty).Split(new[] { ' ' }, 2);
		int code;
		dialog.SetErrorText(status.Length == 2 && int.TryParse(status[0], out code) ? new List<string>(status) : null);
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
