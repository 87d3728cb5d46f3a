// Stands in for the native web view plug-in: fetches the page over HTTP with the cookies set and prints its address and title; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using UnityEngine;

public class WebViewObject : MonoBehaviour {
	public bool visibility;
	public int marginLeft, marginTop, marginRight, marginBottom;
	public string url;
	public string title;

	private Action<string> callback;
	private readonly Dictionary<string, string> cookies = new Dictionary<string, string>();

	// The callback receives the messages the page sends to the game.
	public void Init(Action<string> cb, params string[] options) {
		callback = cb;
	}

	public void SetCookie(string host, string name, string value) {
		cookies[host.Split(':')[0] + "\n" + name] = value;
	}

	public void SetMargins(int left, int top, int right, int bottom) {
		marginLeft = left;
		marginTop = top;
		marginRight = right;
		marginBottom = bottom;
	}

	public void SetVisibility(bool v) {
		visibility = v;
	}

	public void LoadURL(string url) {
		this.url = url;
		var host = new Uri(url).Host;
		var sent = new List<string>();
		foreach (var cookie in cookies) {
			var key = cookie.Key.Split('\n');
			if (key[0] == host) sent.Add(key[1] + "=" + cookie.Value);
		}
		var headers = new Dictionary<string, string>();
		if (sent.Count > 0) headers["Cookie"] = string.Join("; ", sent.ToArray());
		var page = new WWW(url, null, headers);
		if (page.error != null) {
			title = "(" + page.error + ")";
		} else {
			var match = Regex.Match(page.text, "<title[^>]*>(.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
			title = match.Success ? WebUtility.HtmlDecode(match.Groups[1].Value.Trim()) : string.Empty;
		}
		Debug.Log("[webview] " + url + " " + title);
	}
}
