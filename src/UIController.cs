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

	// Shown over the field when a facility is tapped; the caution leaves the shutter alone while it shows.
	public GameObject m_FacilityPopUp;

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

	/// <summary>Closes the dialog playing clipName; callback runs once it has closed.</summary>
	public static void CloseDialog(string name, string clipName, Action callback)
	{
		DialogBase dialog = FindDialog(name);
		dialog.PlayCloseAnimation(clipName, dialog, callback);
	}

	/// <summary>Opens "DialogOk" with the message (line feeds by autoLineFeed) once it is free; action runs on its OK.</summary>
	public static void OpenOkDialogStartCoroutine(string title, string message, Action action, Action cancel, bool autoLineFeed = true)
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
