using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's API requests: a JSON answer for success, the failure callback once HTTP has given up (a caller
/// without one gets the network error dialog). m_NetworkIcon shows while requests are under way.
/// </summary>
public class HTTPRequest2 : Singleton<HTTPRequest2>
{
	public GameObject m_NetworkIcon;

	int m_Connecting;

	public void RequestAPI<T>(string path, Action<T> success, Action failure) where T : new()
	{
		RequestAPI<T>(path, null, success, failure, null);
	}

	public void RequestAPI<T>(string path, Dictionary<string, string> form, Action<T> success, Action failure, WWWProgressChanged progress) where T : new()
	{
		StartCoroutine(Send<T>(path, form == null ? null : new Hashtable(form), success, failure, progress));
	}

	IEnumerator Send<T>(string path, Hashtable form, Action<T> success, Action failure, WWWProgressChanged progress) where T : new()
	{
		// HTTP takes its host name in Start, so a request made while the scene awakes waits for it.
		while (string.IsNullOrEmpty(HTTP.GetHost()))
			yield return null;
		Connecting(1);
		HTTP.RequestJson<T>(path, false, form, progress, (www, data) => {
			Connecting(-1);
			if (success != null)
				success(data);
		}, error => {
			Connecting(-1);
			if (failure != null)
				failure();
			else
				UIController.OpenNetworkErrorDialog(error);
		});
	}

	void Connecting(int change)
	{
		m_Connecting += change;
		if (m_NetworkIcon != null)
			m_NetworkIcon.SetActive(m_Connecting > 0);
	}
}
