// Cookies, requests, the image cache, AssetBundleManager, network trouble and GameService.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class NetworkTests : IDisposable
{
	public NetworkTests()
	{
		Harness.New();
		// The flag is static and would otherwise carry over from the last test, so it is cleared
		// here and the game's first start loads the server params again.
		FunctionCheckState.m_HasServerParamLoaded = false;
	}

	public void Dispose()
	{
		Harness.End();
	}

	/// <summary>Quits the game and starts it again on the same prefs: a later play.</summary>
	public static string Restart()
	{
		// The game quits before the new start. The flag is cleared for the same reason as in the
		// constructor, so the later play loads params as a real launch does.
		PlayerLoop.Quit();
		FunctionCheckState.m_HasServerParamLoaded = false;
		// Passing false reuses play.prefs in the same folder, so whatever the first play saved,
		// such as the cookie or the created user, is read back.
		return Harness.Start(false);
	}

	/// <summary>What the game prints while the call runs, then frames for seconds.</summary>
	public static string Output(Action call, float seconds = 0)
	{
		// Carriage returns are dropped so the asserts can match "\n" inside the printed tree
		// whatever line ending the output uses.
		return Harness.Capture(() => { call(); PlayerLoop.Run(seconds); }).Replace("\r", "");
	}

	static bool Shown(string path)
	{
		return Program.Find(path) != null;
	}

	[Fact]
	public void TheServersCookieIsSentWithLaterRequestsAndKeptAcrossRuns()
	{
		Harness.Start(true);
		Harness.Run("tap AgreeButton", "wait 3");
		// After the agreement tap, the server's cookie is stored under COOKIE_STORE_KEY. Here
		// "%3A" is the URL-encoded colon, so the value begins "1:".
		string cookie = PlayerPrefs.GetString(CookieManager.COOKIE_STORE_KEY);
		Assert.Contains("nyankouspt=1%3A", cookie);
		Restart();
		Assert.Equal(cookie, CookieManager.GetCookie());
		// GetPtCookieValue returns the nyankouspt value of the cookie now set, so it reads the one
		// saved by the first play.
		Assert.StartsWith("1%3A", Singleton<CookieManager>.I.GetPtCookieValue());
		// Changing the cookie to user 2 changes the value read, so the value is taken from the
		// current cookie each time.
		CookieManager.SetCookie(cookie.Replace("nyankouspt=1%3A", "nyankouspt=2%3A"));
		Assert.StartsWith("2%3A", Singleton<CookieManager>.I.GetPtCookieValue());
		// The original cookie goes back so the user-data request below is sent as user 1.
		CookieManager.SetCookie(cookie);
		UserDataModel data = null;
		PlayerController.AddRuby(7);
		// The callback only runs as frames run, which is why "wait 1" comes before data is read.
		// The reply's ruby must equal the local count after adding 7.
		WebRequest.sInstance.GetUserData(d => data = d, null, true);
		Harness.Run("wait 1");
		Assert.Equal("1", data.userId);
		Assert.Equal(data.ruby, PlayerController.GetRuby());
	}

	[Fact]
	public void ACookieOfAnotherDomainOrExpiredIsRefused()
	{
		Harness.Start(true);
		CookieManager cookies = Singleton<CookieManager>.I;
		// "R" gives the RFC 1123 date that a cookie's expires attribute uses: one day ahead and
		// one day back.
		string later = DateTime.UtcNow.AddDays(1).ToString("R"), earlier = DateTime.UtcNow.AddDays(-1).ToString("R");
		Assert.True(cookies.IsValidCookie("nyankouspt=1%3Aa; domain=localhost; expires=" + later + "; path=/"));
		Assert.False(cookies.IsValidCookie("nyankouspt=1%3Aa; domain=game.example; expires=" + later + "; path=/"));
		Assert.False(cookies.IsValidCookie("nyankouspt=1%3Aa; domain=localhost; expires=" + earlier + "; path=/"));
		// A cookie with no domain and no expires is refused as well, so only a localhost domain
		// with a future expiry passes.
		Assert.False(cookies.IsValidCookie("nyankouspt=1%3Aa; path=/"));
	}

	static int Tries(string output, string api)
	{
		// One line is counted for each try that the HTTP layer prints for the URL, so a request
		// that is never retried gives 1.
		return Regex.Matches(output, "URL:http://localhost:8110" + api + " LEFT TRY").Count;
	}

	[Fact]
	public void ARequestFailsAtOnceOn404And403AndIsRetriedWhenTheServerIsDown()
	{
		Harness.Start(true);
		Harness.Run("wait 15");
		List<string> failed = new List<string>();
		string output = Output(() => {
			HTTP.RequestJson<RegisterModel>("/user/none", false, null, null, null, e => failed.Add(e));
			HTTP.RequestJson<RegisterModel>("/user/data", false, null, null, null, e => failed.Add(e));
		});
		// The failure callbacks get the status text, in request order: 404 for the unknown path
		// and 403 for user data sent with no cookie.
		Assert.Equal(new[] { "404 Not Found", "403 Forbidden" }, failed);
		// One try shows that a 404 fails at once, with no retry.
		Assert.Equal(1, Tries(output, "/user/none"));
		Output(() => HTTP.Request(HTTP.CreateURL(false, "/log/send"), new UserDataModel { ruby = 3 }, null, null, null), 1);
		Assert.Contains("{\"userId\":\"\",\"ruby\":\"3\"}", File.ReadAllText(Path.Combine(Harness.ServerDir, "logs.txt")));
		Harness.StopServer();
		bool down = false;
		output = Output(() => Singleton<HTTPRequest2>.I.RequestAPI<RegisterModel>("/user/checkadvanced", r => { }, () => down = true), 4);
		Assert.False(down);
		output += Harness.Run("wait 3");
		// With the server stopped, the down callback has not run after 4 seconds of frames but has
		// after 3 more. By then 11 tries are printed.
		Assert.True(down);
		Assert.Equal(11, Tries(output, "/user/checkadvanced"));
	}

	[Fact]
	public void AnImageIsCachedAndReadBackFromTheCache()
	{
		Harness.Start(true);
		string image = Path.Combine(Harness.ServerDir, "images", "cat.png");
		Directory.CreateDirectory(Path.GetDirectoryName(image));
		File.WriteAllBytes(image, new byte[] { 1, 2, 3 });
		List<string> urls = new List<string>();
		WWWResponce got = (www, bytes) => { urls.Add(www.url); Assert.Equal(new byte[] { 1, 2, 3 }, bytes); };
		// The first request fetches from the server and writes the image cache. The file is then
		// deleted on the server, so the second request can only be served from the cache, which
		// the second URL shows as its file URL.
		HTTP.Request("http://localhost:8110/images/cat.png", null, null, got, null);
		File.Delete(image);
		HTTP.Request("http://localhost:8110/images/cat.png", null, null, got, null);
		Harness.Run("wait 1");
		Assert.Equal(new[] { "http://localhost:8110/images/cat.png", ImageCache.URLToFileUrl("http://localhost:8110/images/cat.png") }, urls);
	}

	[Fact]
	public void LoadAssetBundleTakesBundlesFromTheServerMemoryOrFileAndKeepsTheirVersions()
	{
		Harness.Start(true);
		Harness.Run("wait 15");
		// The bundle holds a text asset named Sign, which the callback asserts reads "hi".
		File.WriteAllText(Path.Combine(Harness.ServerDir, "assets/dev/4.5/Shop01.android.unity3d"), "AssetBundle 1\ntext Sign aGk=\n");
		Func<float, string> load = version => Output(() => AssetBundleManager.LoadAssetBundle(new List<AssetVersion> { new AssetVersion("Shop01", version) }, null, null, (bundles, code) => {
			Assert.Equal(ErrorCode.NON_ERROR, code);
			Assert.Equal("hi", ((TextAsset)bundles["Shop01"].Load("Sign")).text);
		}), 1);
		// The first load asks for ?v=1, taken from the AssetVersion. It stores the version as a
		// float pref under the bundle name and caches the file.
		Assert.Contains("GET /assets/dev/4.5/Shop01.android.unity3d?v=1 200", load(1));
		Assert.Equal(1f, PlayerPrefs.GetFloat("Shop01"));
		Assert.True(AssetBundleManager.IsFileCached("Shop01"));
		// Loading the same version again while the bundle is held sends no GET, because the bundle
		// comes from memory.
		Assert.DoesNotContain("GET", load(1));
		AssetBundleManager.UnLoadAsset("Shop01");
		Assert.Contains("URL:file://", load(1));
		// A higher version downloads again with ?v=2 and raises the stored pref to 2.
		Assert.Contains("GET /assets/dev/4.5/Shop01.android.unity3d?v=2 200", load(2));
		Assert.Equal(2f, PlayerPrefs.GetFloat("Shop01"));
	}

	[Fact]
	public void LoadAssetBundleOfSeveralBundlesKeepsItsProgressToOneAndReportsAFailedLoad()
	{
		Harness.Start(true);
		Harness.Run("wait 15");
		foreach (string name in new[] { "Sign01", "Sign02", "Sign03", "sub/Sign05" }) {
			string file = Path.Combine(Harness.ServerDir, "assets/dev/4.5/" + name + ".android.unity3d");
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllText(file, "AssetBundle 1\ntext Sign aGk=\n");
		}
		List<float> progress = new List<float>();
		List<ErrorCode> codes = new List<ErrorCode>();
		Action<string[]> load = names => AssetBundleManager.LoadAssetBundle(names.Select(n => new AssetVersion(n, 1)).ToList(), null, p => progress.Add(p), (bundles, code) => codes.Add(code));
		Output(() => load(new[] { "Sign01", "Sign02", "Sign03" }), 1);
		// Three bundles give one completion with NON_ERROR, and every progress value reported
		// stays within 0 to 1.
		Assert.Equal(new[] { ErrorCode.NON_ERROR }, codes.ToArray());
		Assert.All(progress, p => Assert.InRange(p, 0f, 1f));
		codes.Clear();
		Output(() => load(new[] { "Sign04" }), 1);
		Output(() => load(new[] { "sub/Sign05" }), 1);
		// Sign04 has no file on the server and ends in ERROR_FATAL. sub/Sign05 has a file but ends
		// in ERROR_UNKNOWN.
		Assert.Equal(new[] { ErrorCode.ERROR_FATAL, ErrorCode.ERROR_UNKNOWN }, codes.ToArray());
		bool done = false;
		// An empty list still calls back, with no WWWs and NON_ERROR.
		Output(() => HTTP.RequestAssetBundles2(new List<string>(), null, null, (wwws, code) => done = wwws.Count == 0 && code == ErrorCode.NON_ERROR, 1), 1);
		Assert.True(done);
	}

	[Fact]
	public void ABundleOfANestedPathIsCachedInItsFolders()
	{
		Harness.Start(true);
		Harness.Run("wait 15");
		string file = Path.Combine(Harness.ServerDir, "assets/dev/4.5/shop/sign/Shop06.android.unity3d");
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllText(file, "AssetBundle 1\ntext Sign aGk=\n");
		Output(() => Singleton<ResourceManager>.I.Load(new List<LoadCommand> { new LoadCommand("shop/sign/Shop06", 1) }, null), 1);
		Assert.False(Singleton<ResourceManager>.I.DiskError);
		// The nested name loads without a disk error, and the cached file is then found under its
		// folders.
		Assert.True(Singleton<ResourceManager>.I.CheckFileExists("shop/sign/Shop06", 1));
	}

	[Fact]
	public void WithTheServerDownTheIconAndTheErrorDialogShowAndClosingItLetsTheGameGoOn()
	{
		Harness.Start(true);
		Harness.Run("tap AgreeButton", "wait 15");
		Harness.StopServer();
		// The agreement was done while the server ran, so this later play starts with a known user
		// but no server.
		Restart();
		// Right after the restart the connecting icon shows. Six seconds later it is gone and the
		// error dialog shows code 1001.
		Assert.Contains("NetworkIcon\n  Text \"Connecting...\"", Harness.Run("show NetworkIcon").Replace("\r", ""));
		Harness.Run("wait 6");
		Assert.False(Shown("NetworkIcon"));
		string dialog = Harness.Run("show DialogNetworkError");
		Assert.Contains("A network error occurred", dialog);
		Assert.Contains("1001\"", dialog);
		Harness.Run("tap DialogNetworkError/CloseButton", "wait 1");
		Assert.False(Shown("DialogNetworkError"));
		// Closing the dialog leaves the game usable: the title's start button still takes it out
		// of the boot scene.
		Harness.Run("tap StartButton", "wait 30");
		Assert.True(BootController.QuitBootScene);
	}

	[Fact]
	public void AFirstPlayWithTheServerDownEndsInTheErrorDialogAndARestartAgreesAgain()
	{
		Harness.StopServer();
		Harness.Start(true);
		Harness.Run("tap AgreeButton", "wait 15");
		Assert.True(Shown("DialogNetworkError"));
		Assert.False(Shown("NetworkIcon"));
		// The params flag is set even though the requests failed.
		Assert.True(FunctionCheckState.m_HasServerParamLoaded);
		Harness.Run("tap DialogNetworkError/CloseButton");
		Assert.True(Shown("AgreeButton"));
		// Closing returns to the agreement, and the user is not marked created.
		Assert.False(PrefsAccessor.GetUserCreateSccess());
		Harness.StartServer();
		// A later play with no created user sends no checkadvanced request. Tapping agree again
		// then registers.
		Assert.DoesNotContain("checkadvanced", Restart() + Harness.Run("wait 3"));
		Assert.Contains("POST /user/register 200", Harness.Run("tap AgreeButton", "wait 3"));
		Assert.False(Shown("DialogAgreement"));
		Assert.True(PrefsAccessor.GetUserCreateSccess());
	}

	[Fact]
	public void TheErrorDialogShowsTheCodeAndTextOfTheFailedRequest()
	{
		Harness.Start(true);
		Harness.Run("tap AgreeButton", "wait 15");
		File.Delete(Path.Combine(Harness.ServerDir, "users.json"));
		Restart();
		string dialog = Harness.Run("wait 1", "show DialogNetworkError");
		Assert.Contains("Text \"Forbidden\"", dialog);
		Assert.Contains("Error code:403\"", dialog);
	}

	[Fact]
	public void OfflineBuyingRubiesShowsTheNoConnectionNoticeForRubies()
	{
		Harness.FirstPlay();
		UIController.OpenDialog("DialogAddRuby");
		// Reachability is cut only around the buy tap and restored in finally, so the later frames
		// and tests see a network again.
		Application.internetReachability = NetworkReachability.NotReachable;
		try { Harness.Run("wait 1", "tap BuyButton", "wait 1"); }
		finally { Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; }
		string notice = Harness.Run("show DialogNetworkNoConnection").Replace("\r", "");
		Assert.Contains("Ruby\n    Text \"Buying rubies\"", notice);
		Assert.DoesNotContain("LoginBonus", notice);
	}

	[Fact]
	public void GameServiceKeepsTheAutoLoginChoiceAndNeverHasASignedInUser()
	{
		Harness.Start(true);
		// A successful sign-in saves the auto-login choice, which survives the restart, but no
		// user counts as signed in. A failed sign-in writes 0 under GS_AUTOLOGIN, and the default
		// of -1 tells that apart from a missing key.
		GameService.I.OnSignInSucceeded();
		Restart();
		Assert.True(GameService.I.IsAutoLoginEnable());
		Assert.False(GameService.I.IsUserAuthenticated());
		GameService.I.OnSignInFailed();
		Assert.Equal(0, PlayerPrefs.GetInt("GS_AUTOLOGIN", -1));
	}
}
