/// <summary>
/// The jingles, in the order of JingleClipPair.TABLE (JIN + the SoundManager.JINGLE number).
/// </summary>
public enum JingleClips
{
	JIN000,
	JIN001,
	JIN002,
	JIN000_DL,
	JIN001_DL,
	JIN002_DL,
	ERROR,
}
