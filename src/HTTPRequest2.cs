using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HTTPRequest2 : Singleton<HTTPRequest2>
{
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
		HTTP.RequestJson<T>(path, false, form, progress, (www, data) => {
			if (success != null)
				success(data);
		}, error => {
			if (failure != null)
				failure();
		});
	}
}
