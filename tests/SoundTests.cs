// The sound download at boot, playback of the title music, sound effects and jingles, and the version checks.
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class SoundTests : IDisposable
{
	public SoundTests()
	{
		Harness.New();
		FunctionCheckState.m_HasServerParamLoaded = false;
	}

	public void Dispose()
	{
		Harness.End();
	}

	/// <summary>
	/// Counts asset requests by matching each "GET /assets/" line in the logged output.
	/// </summary>
	static int Downloads(string output)
	{
		return Regex.Matches(output, "GET /assets/").Count;
	}

	[Fact]
	public void SoundsAreDownloadedOnceThenReadFromTheCacheAndARaisedVersionAgain()
	{
		string run = Harness.Start(true) + Harness.Run("wait 15");
		Assert.Equal(141, Downloads(run));
		Assert.Contains("[audio] BGM_MainTitle", run);
		Assert.True(File.Exists(Path.Combine(ImageCache.CACHE_PATH, "assets", "JIN001_DL")));
		// The downloaded bundle's version is recorded in PlayerPrefs under the bundle's own name,
		// here 0.
		Assert.Equal(0, PlayerPrefs.GetInt("JIN001_DL", -1));

		run = NetworkTests.Restart() + Harness.Run("wait 15");
		// A restart with every bundle already cached makes no asset request.
		Assert.Equal(0, Downloads(run));
		Assert.True(Singleton<ResourceManager>.I.CheckResource("JIN001_DL"));

		string versions = Path.Combine(Harness.ServerDir, "versions.json");
		// Raising only JIN001_DL from 0 to 1 in the server's versions.json makes exactly one
		// request, tagged v=1, after which the recorded version is 1.
		File.WriteAllText(versions, File.ReadAllText(versions).Replace("\"JIN001_DL\": 0", "\"JIN001_DL\": 1"));
		run = NetworkTests.Restart() + Harness.Run("wait 15");
		Assert.Equal(1, Downloads(run));
		Assert.Contains("GET /assets/dev/4.5/sound/jingle/JIN001_DL.android.unity3d?v=1 200", run);
		Assert.Equal(1, PlayerPrefs.GetInt("JIN001_DL"));
	}

	[Fact]
	public void TitleMusicSoundEffectAndJingleLowerAndRestoreTheMusicAndAreMutedWhenOff()
	{
		Harness.Start(true);
		Harness.Run("wait 15");
		SoundManager sound = SoundManager.GetInstance();
		string played = NetworkTests.Output(() => {
			sound.Play(SoundManager.SE.CommonTap);
			sound.PlayJingle(SoundManager.JINGLE.DailyBonus);
		}, 1);
		// The music is lowered to 0.25 while the effect plays at 0.8 and the jingle plays, in that
		// logged order.
		Assert.Equal("[audio] BGM_MainTitle volume 0.25\n[audio] SE043_DL volume 0.8\n[audio] JIN001_DL\n", played);
		// Carriage returns are stripped so the "\n" match holds with either line ending.
		Assert.Contains("[audio] BGM_MainTitle\n", Harness.Run("wait 3").Replace("\r", ""));
		sound.PlayJingle(SoundManager.JINGLE.DailyBonus);
		sound.PlayJingle(SoundManager.JINGLE.LevelUp);
		// A second jingle started during the first keeps the music lowered, and four seconds later
		// it is back at 1.
		Assert.Equal(0.25f, sound.GetBGMVolume());
		Harness.Run("wait 4");
		Assert.Equal(1f, sound.GetBGMVolume());

		// With both settings at 0, the sounds are still logged after a restart, but marked muted.
		PlayerPrefs.SetInt("UseBGM", 0);
		PlayerPrefs.SetInt("UseSE", 0);
		played = NetworkTests.Restart() + Harness.Run("wait 15");
		played += NetworkTests.Output(() => SoundManager.GetInstance().Play(SoundManager.SE.CommonTap), 1);
		Assert.Contains("[audio] BGM_MainTitle (muted)", played);
		Assert.Contains("[audio] SE043_DL volume 0.8 (muted)", played);
	}

	[Fact]
	public void ACachedBundleIsCurrentUnlessItsRecordedVersionIsLower()
	{
		Harness.Start(true);
		Harness.Run("wait 15");
		ResourceManager resources = Singleton<ResourceManager>.I;
		// With version 0 recorded, asking for 0 passes and asking for 1 fails. Once the record is
		// deleted, the cached file passes for 1, and a bundle never downloaded fails.
		Assert.True(resources.CheckFileExists("JIN001_DL", 0));
		Assert.False(resources.CheckFileExists("JIN001_DL", 1));
		PlayerPrefs.DeleteKey("JIN001_DL");
		Assert.True(resources.CheckFileExists("JIN001_DL", 1));
		Assert.False(resources.CheckFileExists("JIN009_DL", 0));
	}
}
