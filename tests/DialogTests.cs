// The dialogs and panels of the game scene: caution, OK, cat-food reward, new flower, password, news, merchant panel,
// stock box and meter, item sprites and facilities.
using System;
using UnityEngine;
using Xunit;

public class DialogTests : IDisposable
{
	public DialogTests()
	{
		Harness.New();
		Harness.Start(true);
		Harness.Run("tap AgreeButton", "wait 3", "tap StartButton", "wait 30");
	}

	public void Dispose()
	{
		PlayerLoop.Reset();
		Harness.StopServer();
	}

	static string Text(string path)
	{
		return Program.Find(path).GetComponent<TextMesh>().text;
	}

	[Fact]
	public void OkDialogShowsItsMessageAndRunsItsActionOnOk()
	{
		bool done = false;
		UIController.OpenOkDialogStartCoroutine(null, "Twenty-five letters here: ok", () => done = true, null);
		Harness.Run("wait 1");
		Assert.Equal("Twenty-five letters here\n: ok", Text("DialogOk/Text"));
		Harness.Run("tap DialogOk/CloseButton");
		Assert.True(done);
		Assert.False(UIController.GetDialog<OkDialog>().gameObject.activeSelf);
	}

	[Fact]
	public void NewsDialogLoadsThePageWithTheCookiesAndClosingAsksForPresents()
	{
		NewsDialog news = UIController.GetDialog<NewsDialog>();
		news.OpenURL("/news");
		string log = Harness.Run("wait 2");
		Assert.Equal(Vector3.one, news.transform.localScale);
		Assert.Contains("[webview] http://localhost:8110/news News", log);
		log = Harness.Run("tap DialogNews/CloseButton");
		Assert.Null(GameObject.Find("WebViewObject"));
		Assert.Contains("/present/list", log);
		Assert.False(news.gameObject.activeSelf);
	}
}
