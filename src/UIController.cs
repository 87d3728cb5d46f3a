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
