// The boot from first play to the game scene, function notes, GameString and Encryption.
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit makes a new instance for every test, so each test runs between Harness.New in the
/// constructor and Harness.End in Dispose, and starts with the server-parameter flag cleared.
/// </summary>
public class BootTests : IDisposable
{
	public BootTests()
	{
		Harness.New();
		FunctionCheckState.m_HasServerParamLoaded = false;
	}

	public void Dispose()
	{
		Harness.End();
	}

	static bool Shown(string path)
	{
		return Program.Find(path) != null;
	}

	/// <summary>
	/// Brings a first play through to the game. Start(true) shows the agreement dialog, as the
	/// first test checks; agreeing, starting and 30 waits then end the boot, leaving an account for
	/// the test to build on.
	/// </summary>
	static void FirstPlay()
	{
		Harness.Start(true);
		Harness.Run("tap AgreeButton", "wait 3", "tap StartButton", "wait 30");
	}

	/// <summary>
	/// Only the loop and the flag are reset here, and users.json is not touched, so an edit made
	/// between FirstPlay and Restart is in place when the second boot, started with false, runs.
	/// </summary>
	static void Restart()
	{
		PlayerLoop.Quit();
		FunctionCheckState.m_HasServerParamLoaded = false;
		Harness.Start(false);
	}

	[Fact]
	public void FirstPlayAgreesCreatesTheAccountAndEndsTheBootInTheGame()
	{
		Harness.Start(true);
		Assert.True(Shown("DialogAgreement"));
		Assert.False(Shown("StartButton"));
		Harness.Run("tap AgreeButton", "wait 3");
		// Agreeing alone, before the start button is tapped, already leaves a uuid entry in
		// users.json under the server directory.
		Assert.Contains("\"uuid\"", File.ReadAllText(Path.Combine(Harness.ServerDir, "users.json")));
		Assert.False(Shown("DialogAgreement"));
		// Run hands back its log as text, which is checked at the end for the start button's
		// release animation.
		string played = Harness.Run("tap StartButton", "wait 30");
		// After the 30 waits the boot has quit: none of the boot objects below is found, and the
		// game controller exists.
		Assert.True(BootController.QuitBootScene);
		foreach (string name in new[] { "Title", "Loading", "Opening", "BootController", "TitleCamera" })
			Assert.False(Shown(name));
		Assert.NotNull(GameController.sInstance);
		Assert.Equal(20f, GameObject.Find("GameCamera").camera.orthographicSize);
		Assert.Equal(568f, GameObject.Find("UICamera").camera.orthographicSize);
		Assert.True(TouchController.m_TouchableFlag);
		Assert.Contains("[anim] StartButton Release", played);
	}

	[Fact]
	public void LaterPlaySkipsTheAgreementOpensAdvancedForARecommendedUserAndFalls()
	{
		FirstPlay();
		string users = Path.Combine(Harness.ServerDir, "users.json");
		// Turning on the stored user's advanced flag is the only change from the first play, and
		// the second boot then shows DialogAdvanced.
		File.WriteAllText(users, File.ReadAllText(users).Replace("\"advanced\": false", "\"advanced\": true"));
		Restart();
		Assert.False(Shown("DialogAgreement"));
		Assert.Contains("Set up an advanced account", Harness.Run("show DialogAdvanced"));
		// One wait after closing the dialog and tapping start, the opening shows FallCat and not
		// Story1; the boot still ends 30 waits later.
		Harness.Run("tap CloseButton", "tap StartButton", "wait 1");
		Assert.False(Shown("DialogAdvanced"));
		Assert.True(Shown("Opening/FallCat"));
		Assert.False(Shown("Story1"));
		Harness.Run("wait 30");
		Assert.True(BootController.QuitBootScene);
		Assert.NotNull(GameController.sInstance);
	}

	[Fact]
	public void FunctionNotesAreKeptAndALaterPlayWithoutTheServerStillEnds()
	{
		FirstPlay();
		Assert.True(FunctionCheckState.m_IsServerRequestSuccess);
		Assert.True(FunctionController.I.HasPrefsAccessorFunction(FunctionType.EXPLORER));
		// The second boot runs with the server stopped. It still ends, the success flag is false,
		// and the EXPLORER note saved by the first play is still in prefs.
		Harness.StopServer();
		Restart();
		Harness.Run("tap StartButton", "wait 30");
		Assert.True(BootController.QuitBootScene);
		Assert.False(FunctionCheckState.m_IsServerRequestSuccess);
		Assert.Contains("EXPLORER", PrefsAccessor.GetFunctionNote());
	}

	[Fact]
	public void TheBootWaitsForTheFunctionNotes()
	{
		FirstPlay();
		Restart();
		// The test sets the flag itself. While it is false, the boot does not quit even after 30
		// waits; once it is true, 10 more waits are enough.
		FunctionCheckState.m_HasServerParamLoaded = false;
		Harness.Run("tap StartButton", "wait 30");
		Assert.False(BootController.QuitBootScene);
		FunctionCheckState.m_HasServerParamLoaded = true;
		Harness.Run("wait 10");
		Assert.True(BootController.QuitBootScene);
	}

	/// <summary>
	/// GameString is added to an inactive object and is activated only after Strings is filled, so
	/// the rows are in place when activation comes.
	/// </summary>
	static void Strings(Property.LANGUAGES language, params GameString.LocalStrings[] strings)
	{
		PlayerLoop.Reset();
		Property.LanguageIndex = language;
		GameObject go = new GameObject("GameString");
		go.SetActive(false);
		go.AddComponent<GameString>().Strings = strings;
		go.SetActive(true);
	}

	/// <summary>
	/// Index 0 holds the JA text and index 1 the EN text, which are the columns the tests read when
	/// they pick those languages.
	/// </summary>
	static GameString.LocalStrings Row(string id, bool word, string ja, string en)
	{
		GameString.LocalStrings row = new GameString.LocalStrings { ID = id, IsWord = word };
		row.Strings[0] = ja;
		row.Strings[1] = en;
		return row;
	}

	[Fact]
	public void GameStringReadsTheColumnOfTheLanguageWithTheKanaVariant()
	{
		try
		{
			// CAT_r is the variant of CAT. With true, GetString takes "neko(cat)" and wraps the
			// bracketed part, giving "neko<size='24'>(cat)</size>"; adding a third argument of
			// false returns the variant as stored.
			Strings(Property.LANGUAGES.JA, Row("CAT", false, "neko", "cat"), Row("CAT_r", false, "neko(cat)", "cat"));
			Assert.Equal("neko", GameString.GetString("CAT"));
			Assert.Equal("neko<size='24'>(cat)</size>", GameString.GetString("CAT", true));
			Assert.Equal("neko(cat)", GameString.GetString("CAT", true, false));
			// An ID with no row gives null.
			Assert.Null(GameString.GetString("DOG"));
		}
		finally
		{
			// The language is static, so it is set back to EN even when an assertion fails.
			Property.LanguageIndex = Property.LANGUAGES.EN;
		}
	}

	[Fact]
	public void GameStringUpperCasesEnglishWordsWithoutPluralMarks()
	{
		// For the word "Apple(s)", GetString upper-cases it and drops the plural mark to give
		// "APPLE", while GetStringInSentence keeps it as written. In HINT, a written backslash-n
		// becomes a newline and <C> becomes a comma, and the JA text "a_b" comes back with the
		// underscore turned into a carriage return and line feed.
		Strings(Property.LANGUAGES.EN, Row("APPLE", true, "ringo", "Apple(s)"), Row("HINT", false, "a_b", "Line\\nnext<C> more"));
		Assert.Equal("APPLE", GameString.GetString("APPLE"));
		Assert.Equal("Apple(s)", GameString.GetStringInSentence("APPLE"));
		Assert.Equal("Line\nnext, more", GameString.GetString("HINT"));
		Assert.Equal("a\r\nb", GameString.GetJpString("HINT"));
	}

	[Fact]
	public void EncryptionRoundTrip()
	{
		string text = "nyanko shop 123 ねこ";
		string cipher = Encryption.EncryptRJ256(text);
		Assert.NotEqual(text, cipher);
		Assert.Equal(text, Encryption.DecryptRJ256(cipher));
		Assert.Equal(text, Encryption.DecryptRJ256(cipher.Replace("+", " ")));
	}

	[Fact]
	public void AnOpenDialogHoldsTheTouchUntilItCloses()
	{
		FirstPlay();
		bool closed = false;
		UIController.OpenDialog("DialogAdvanced");
		Harness.Run("wait 1");
		ButtonManager close = Program.Find("DialogAdvanced/CloseButton").GetComponent<ButtonManager>();
		// While the dialog is open, only its own children are touchable, so the game camera is
		// not.
		Assert.True(DialogBase.IsTouchable(close.transform));
		Assert.False(DialogBase.IsTouchable(GameObject.Find("GameCamera").transform));
		// The callback records whether the dialog is already gone when it runs. After one wait it
		// has run, and the game camera is touchable again.
		UIController.CloseDialog("DialogAdvanced", () => closed = !Shown("DialogAdvanced"));
		Harness.Run("wait 1");
		Assert.True(closed);
		Assert.True(DialogBase.IsTouchable(GameObject.Find("GameCamera").transform));
	}
}
