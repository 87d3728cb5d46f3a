/*
 * Holds a fixed lookup table that pairs each background-music clip with a second clip and a flag
 * for whether the clip ships with the app. Entries that ship with the app name themselves as the
 * second clip. The download-only entries name BGM_Dummy instead and are marked as not built in.
 * The table is a public static array built once with the class, and its entries stay writable.
 */
using UnityEngine;

public class BGMClipPair
{

    public BGMClips main;
    /// <summary>
    /// Alternative clip paired with main; the built-in entries repeat main here.
    /// </summary>
    public BGMClips fall_back;
    /// <summary>
    /// False exactly for the entries in TABLE whose main clip is one of the _DL values.
    /// </summary>
    public bool is_builtin;
    /// <summary>
    /// The constructor always starts this at 0 and nothing in this class changes it, so every table
    /// entry carries version 0 until other code writes it.
    /// </summary>
    public int version;


    /// <summary>
    /// Stores the three given values as they are and resets version, so every pair begins at
    /// version 0.
    /// </summary>
    public BGMClipPair(
            BGMClips _main,
            BGMClips _fallback,
            bool builtin )
    {
        main = _main;
        fall_back = _fallback;
        is_builtin = builtin;
        version = 0;
    }


    // ダウンロードファイルのため
    // for 釣り残り
    // fb -> Dummy_BGM(無音BGM)
    // 効果音はBuiltinのみとする
    // 資料での例：　BGM::JIN001 = builtin::JIN001 , downloaded::JIN001-002
    public static BGMClipPair[] TABLE = {

        // 本編も含めて全部登録
        new BGMClipPair(BGMClips.BGM_Game
                        , BGMClips.BGM_Game
                        , true),

        new BGMClipPair(BGMClips.BGM_Opening
                        , BGMClips.BGM_Opening
                        , true),

        new BGMClipPair(BGMClips.BGM_MainTitle
                        , BGMClips.BGM_MainTitle
                        , true),


        new BGMClipPair(BGMClips.BGM_FriendIsland
                        , BGMClips.BGM_FriendIsland
                        , true),

        new BGMClipPair(BGMClips.BGM_Dummy
                        , BGMClips.BGM_Dummy
                        , true),


        new BGMClipPair(BGMClips.BGM_Fishing
                        , BGMClips.BGM_Fishing
                        , true),

        new BGMClipPair(BGMClips.BGM_FishFight
                        , BGMClips.BGM_FishFight
                        , true),


        new BGMClipPair(BGMClips.BGM_FishDictionary
                        , BGMClips.BGM_FishDictionary
                        , true),


        // ダウンロードのみ
        //釣り残りのBGM
        new BGMClipPair(BGMClips.BGM_Fishing_DL
                            , BGMClips.BGM_Dummy
                            , false),
		//一騎打ちのBGM
        new BGMClipPair(BGMClips.BGM_FishFight_DL
                            , BGMClips.BGM_Dummy
                            , false),
        //図鑑BGM
        new BGMClipPair(BGMClips.BGM_FishDictionary_DL
                            , BGMClips.BGM_Dummy
                            , false),
		
        //本編マイルームBGM
        new BGMClipPair(BGMClips.BGM_FriendIsland_DL
                            , BGMClips.BGM_Dummy
                            , false),

        //料理中のBGM
        new BGMClipPair(BGMClips.BGM_Game_DL
                            , BGMClips.BGM_Dummy
                            , false),
    };
}
