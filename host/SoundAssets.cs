// The sound as the Resources folder and the "Boot" scene hold it: blank placeholder clips of the built-in
// sounds under "Sound/BGM", "Sound/SE" and "Sound/Jingle", the prefabs "Prefabs/Sound/BGM", "SE" and "Jingle",
// and SoundManager with ResourceManager, which fetches the downloaded sounds.
using System;
using UnityEngine;

public static class SoundAssets
{
	public static void Register()
	{
		foreach (BGMClipPair pair in BGMClipPair.TABLE)
			if (pair.is_builtin) Clip("Sound/BGM/" + pair.main, 60);
		foreach (SEClipPair pair in SEClipPair.TABLE)
			if (pair.is_builtin) Clip("Sound/SE/" + pair.main, 1);
		foreach (JingleClipPair pair in JingleClipPair.TABLE)
			if (pair.is_builtin) Clip("Sound/Jingle/" + pair.main, 3);
		using (Resources.BuildingAssets())
		{
			GameObject bgm = new GameObject("BGM", typeof(AudioSource));
			bgm.audio.loop = true;
			Resources.Register("Prefabs/Sound/BGM", bgm);
			Resources.Register("Prefabs/Sound/SE", new GameObject("SE", typeof(AudioSource), typeof(OneShotSE)));
			Resources.Register("Prefabs/Sound/Jingle", new GameObject("Jingle", typeof(AudioSource), typeof(OneShotSE)));
		}
	}

	static void Clip(string path, float length)
	{
		Resources.Register(path, AudioClip.Create(path.Substring(path.LastIndexOf('/') + 1), length));
	}

	public static void Build()
	{
		BootScene.Node("SoundManager", null, typeof(SoundManager));
		BootScene.Node("ResourceManager", null, typeof(ResourceManager));
	}
}
