/*
 * Serves localized text from the Strings rows set on this singleton. Initialize indexes the rows
 * by ID and picks the language slot from Property.LanguageIndex; the text getters read that map,
 * except GetAllString, which walks the raw rows. _GetString does the shared lookup and text
 * conversion. GetString also simplifies words for English, and the other getters read slot 0,
 * lengths or all rows.
 */
using System;
using UnityEngine;

public class GameString : EL_Singleton< GameString> {

    [Serializable]
    public class LocalStrings : EL_IDMapValue< string> , IComparable< LocalStrings> {
        /// <summary>
        /// Marks a single word, which GetString strips of (s) and (es) and upper-cases in English.
        /// </summary>
        public bool IsWord;
        public string ID;
        /// <summary>
        /// One text per language slot chosen by sIndex; an index at or past the array length makes
        /// the getters return null or -1.
        /// </summary>
        public string[] Strings = new string[5];
        public LocalStrings() {
            ID = "";
            for ( int i = 0; i < 5; ++i ) {
                Strings[i] = "";
            }
        }

        public string GetID() {
            return ID;
        }
        public int CompareTo( LocalStrings other ) {
            return ID.CompareTo( other.ID );
        }
    }

	public float[] characterSpacings;
	public float[] lineSpacings;

    public LocalStrings[] Strings;
    static LocalStrings[] sStrings = null;
    static EL_IDMap< string, LocalStrings> sStringMap;
    static int sIndex;

    public static void SetIndex( int iIndex ) {
        sIndex = iIndex;
    }
    public static int GetIndex() {
        return sIndex;
    }

    public static string GetString(string iID, bool useKana = false, bool size = true) {
        bool isWord;
        string str = _GetString( iID, out isWord, useKana, size );

        // Example in English: a word row holding apple(s) becomes APPLE, while GetStringInSentence
        // keeps the text as stored.
        if( Property.IsEN() == true && isWord == true ) {            
            str = str.Replace("(s)", "");
            str = str.Replace( "(es)", "" );
            str = str.ToUpper();
        }

        return str;
    }
    public static string GetStringInSentence(string iID, bool useKana = false, bool size = true) {
        bool isWord;
        return _GetString( iID, out isWord, useKana, size );
    }

    static string _GetString(string iID, out bool isWord, bool useKana, bool size) {
        isWord = false;
        if(sStringMap.ContainsKey(iID)==false) {
            return null;
        }
        // The kana variant is the same ID with _r appended; it is used only when asked for and
        // present, otherwise the plain row is read.
        useKana = useKana && sStringMap.ContainsKey( iID + "_r" );
        LocalStrings strings = sStringMap[useKana ? iID + "_r" : iID];
        isWord = strings.IsWord;
        if(sIndex >= strings.Strings.Length) {
            return null;
        }
        // Conversions in order: the two characters backslash and n become a newline, <C> becomes a
        // comma, the text is trimmed, then each underscore becomes CR LF. For example, A_B<C>C
        // becomes A, a line break, then B,C.
        string str = strings.Strings[sIndex].Replace("\\n", "\n").Replace("<C>", ",").Trim();
		str = str.Replace ("_", "\r\n");
        // For kana text in Japanese with size true, everything from the first ( onward is wrapped
        // in a size 24 tag, so X(y) becomes X<size='24'>(y)</size>.
        if ( useKana == true && Property.IsJP() == true ) {
            int index = str.IndexOf( "(" );
            if ( index >=0 ) {
                if ( size == true ) {
                    str = str.Insert( index, "<size='24'>" ) + "</size>";
                }
            }
        }
        return str;
    }

    public static string GetJpString(string iID) {
        if(sStringMap.ContainsKey(iID)==false) {
            return null;
        }
        // Always reads slot 0, ignoring sIndex and kana rows.
        LocalStrings strings = sStringMap[iID];
        string str = strings.Strings[0].Replace("\\n", "\n").Replace("<C>", ",").Trim();
        str = str.Replace ("_", "\r\n");
        return str;
    }

    public static string GetAllString(){
        string str = "";
        // Walks the raw array, so rows the map left out for an empty or repeated ID are included
        // too.
        foreach ( LocalStrings strings in sStrings ) {
            str += strings.Strings[0];
        }
        return str;
    }

    protected override void Initialize() {
        sStrings = Strings;
        // The empty string is the invalid ID, so rows without an ID are left out, and for a
        // repeated ID the first row wins.
        sStringMap = new EL_IDMap<string, LocalStrings>( sStrings, "" );
        sIndex = (int)Property.LanguageIndex;
        // Turns off this component's updates; the text is read through the static methods.
        enabled = false;
    }

    public static int GetStringLength(string iID) {
        if(sStringMap.ContainsKey(iID)==false) {
            return -1;
        }
        LocalStrings strings = sStringMap[iID];
        if(sIndex >= strings.Strings.Length) {
            return -1;
        }
        // Counts after the newline, comma and trim conversions but before underscores become CR
        // LF, so a_b gives 3 while GetString returns 4 characters.
        return strings.Strings[sIndex].Replace("\\n", "\n").Replace("<C>", ",").Trim().Length;
    }
}
