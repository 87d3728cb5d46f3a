/// <summary>
/// The music clips, in the order of BGMClipPair.TABLE; the name is the clip's file and bundle name.
/// </summary>
public enum BGMClips
{
	BGM_Game,
	BGM_Opening,
	BGM_MainTitle,
	BGM_FriendIsland,
	BGM_Dummy,
	BGM_Fishing,
	BGM_FishFight,
	BGM_FishDictionary,
	BGM_Fishing_DL,
	BGM_FishFight_DL,
	BGM_FishDictionary_DL,
	BGM_FriendIsland_DL,
	BGM_Game_DL,
}
