using System;

/// <summary>
/// Works like BGMClipPair, but for sound effects: each SoundManager.SE has a built-in clip and a downloaded
/// one (_DL) that falls back to the built-in clip.
/// </summary>
public class SEClipPair
{
	public SEClips main;
	public SEClips fall_back;
	public bool is_builtin;
	public int version;

	public SEClipPair(SEClips _main, SEClips _fallback, bool builtin)
	{
		main = _main;
		fall_back = _fallback;
		is_builtin = builtin;
		version = 0;
	}

	public static SEClipPair[] TABLE = CreateTable();

	static SEClipPair[] CreateTable()
	{
		int count = Enum.GetValues(typeof(SoundManager.SE)).Length;
		SEClipPair[] table = new SEClipPair[count * 2];
		for (int i = 0; i < count; i++)
		{
			table[i] = new SEClipPair((SEClips)i, (SEClips)i, true);
			table[count + i] = new SEClipPair((SEClips)(count + i), (SEClips)i, false);
		}
		return table;
	}
}
