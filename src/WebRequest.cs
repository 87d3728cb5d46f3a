/*
 * Wraps the game's server calls in one instance reached through sInstance, which Singleton finds
 * or creates. API calls go through HTTPRequest2.RequestAPI with a path, optional post parameters,
 * and success and failure handlers. The log calls instead post a form through HTTP.Request and
 * pass no handlers, so their results are never read.
 */
using System;
using System.Collections;
using UnityEngine;

public class WebRequest : Singleton<WebRequest>
{
	public bool m_CreateFlag = false;

	public static WebRequest sInstance
	{
		get { return I; }
	}

	public void RegisterUser(Action<bool> callback)
	{
		// Posts the device's unique identifier. On success, m_CreateFlag and the saved
		// user-created flag are set before the callback runs. Without a callback, no failure
		// handler is passed.
		Singleton<HTTPRequest2>.I.RequestAPI<RegisterModel>("/user/register", HTTP.MakePostParams2("uuid", SystemInfo.deviceUniqueIdentifier), result => {
			m_CreateFlag = true;
			PrefsAccessor.SetUserCreateSccess(true);
			if (callback != null)
				callback(true);
		}, callback == null ? (Action)null : () => callback(false), null);
	}

	public void CheckAdvancedAccount(Action<RegisterModel> callback)
	{
		Singleton<HTTPRequest2>.I.RequestAPI<RegisterModel>("/user/checkadvanced", callback, null);
	}

	public void GetFunctionNote(Action<FunctionNoteModel> success, Action failure)
	{
		Singleton<HTTPRequest2>.I.RequestAPI<FunctionNoteModel>("/user/functionnote", success, failure);
	}

	public void GetUserData(Action<UserDataModel> success, Action failure, bool updateRuby)
	{
		Singleton<HTTPRequest2>.I.RequestAPI<UserDataModel>("/user/data", result => {
			// Adds the difference so the local count ends equal to the server's: with 50 locally
			// and 80 on the server, 30 is added.
			if (updateRuby)
				PlayerController.AddRuby(result.ruby - PlayerController.GetRuby());
			if (success != null)
				success(result);
		}, failure);
	}

	/// <summary>Rubies spent in play come off the server's count, which GetUserData hands back.</summary>
	public void UseRuby(int ruby, string type)
	{
		// No handlers are passed, so the reply is not read.
		Singleton<HTTPRequest2>.I.RequestAPI<UserDataModel>("/user/useruby", HTTP.MakePostParams2("ruby", ruby.ToString(), "type", type), null, null, null);
	}

	/// <summary>The event parameters (the server's event_campaign.json); without the server the shop deco parts kept last apply.</summary>
	public void GetEventParameters()
	{
		// EventController.sInstance must exist here, because its method is bound now, and binding
		// a method on null throws.
		Singleton<HTTPRequest2>.I.RequestAPI<ServerParameterModel>("/event/campaign", EventController.SetServerEventParameters, EventController.sInstance.ShopDecoPartsUpdateForOffline);
	}

	public void GetPresentList(Action<PresentListModel> success, Action failure)
	{
		Singleton<HTTPRequest2>.I.RequestAPI<PresentListModel>("/present/list", success, failure);
	}

	public void sendLogData(string logData)
	{
		SendLog("/log/send", HTTP.MakePostParams("data", logData));
	}

	public void sendGetMoneyActionLog(int money, string detail)
	{
		SendLog("/log/money", HTTP.MakePostParams("money", money, "detail", detail));
	}

	public void sendSkiptimeActionLog(string type, string target, string detail, int skipNum, string useRuby)
	{
		SendLog("/log/skiptime", HTTP.MakePostParams("type", type, "target", target, "detail", detail, "skipNum", skipNum, "useRuby", useRuby));
	}

	void SendLog(string api, Hashtable form)
	{
		HTTP.Request(HTTP.CreateURL(false, api), form, null, null, null);
	}
}
