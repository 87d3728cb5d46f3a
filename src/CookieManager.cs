/*
 * Keeps the session cookie string in memory and in PlayerPrefs under COOKIE_STORE_KEY, and parses
 * it into name/value pairs on demand. GetCookie loads the stored string when the in-memory copy is
 * empty and re-extracts MainToken on every call. SetCookie replaces the string, empties the parsed
 * cache and saves at once. IsValidCookie vets a raw cookie by its domain and expiry before it is
 * accepted.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class CookieManager : Singleton<CookieManager>
{
    public const string COOKIE_STORE_KEY = "COOKIE_STORE";
    string m_Cookie = string.Empty;
    public string Cookie
    {
        get { return m_Cookie; }
        private set { m_Cookie = value; }
    } 
    //値格納時のキー

    const string DOMAIN_KEY_PT = "game.example";
    const string COOKIE_KEY_DOMAIN = "domain";
    const string COOKIE_KEY_EXPIRES = "expires";
    const string COOKIE_KEY_PATH = "path";
    const string COOKIE_KEY_PT = "nyankouspt";

    public string MainToken = string.Empty;
    /// <summary>
    /// Static parse cache that GetCookieValue fills lazily and SetCookie empties.
    /// </summary>
    static Dictionary<string, string> cookieDictionary = new Dictionary<string, string>();
    

    protected override void Initialize()
    {
        CookieManager.GetCookie();        
    }
    public bool IsValidCookie(string rawCookie)   {

            Dictionary<string, string> dic = new Dictionary<string, string>();

            GenerateCookieDictionary(rawCookie,dic);

            if (!dic.ContainsKey(COOKIE_KEY_DOMAIN))
            {
                Debug.LogError("CookieManager IsValidCookie Error domain is null");

                return false;
            }
            // Exact, case-sensitive match: "localhost" under the LOCAL host type, otherwise
            // DOMAIN_KEY_PT, so "domain=game.example" passes and ".game.example" fails.
            if (!Singleton<CookieManager>.I.GetCookieDomain().Equals(dic[COOKIE_KEY_DOMAIN]))
            {
                Debug.LogError("CookieManager IsValidCookie Error domain is inValid" + "\t" + "rowCookieDomain=" + dic[COOKIE_KEY_DOMAIN] + "\t" + "correctCookie=" + Singleton<CookieManager>.I.GetCookieDomain());
                
                return false;   
            }
            DateTime expires;

            // A missing or unparsable expires value is accepted; only a parsed date earlier than
            // local now rejects the cookie.
            if (dic.ContainsKey(COOKIE_KEY_EXPIRES) && DateTime.TryParse(dic[COOKIE_KEY_EXPIRES], out expires) && DateTime.Now > expires)
            {
                Debug.LogError("CookieManager Error expires over" + " " + "rowCookieExpired=" + expires.ToString() + "\t" + "currentDateTime=" + DateTime.Now.ToString());
            
                return false;   
            
            }

            return true;
        
    }

    private static void GenerateCookieDictionary(string rawCookie , Dictionary<string, string> dic)
    {
        foreach (string cookieNode in rawCookie.Split(';'))
        {
            if (string.IsNullOrEmpty(cookieNode))
                continue;

            // Splits at the first '=' only, so "a=b=c" gives key "a" and value "b=c"; flag pieces
            // such as "Secure" have no '=' and are dropped.
            string[] cookieValue = cookieNode.Split(new[] { '=' }, 2);

            if (2 <= cookieValue.Length)
                dic.Add(cookieValue[0].Trim(), cookieValue[1].Trim());
        }
    }
    private string GetCookieDomain()
    {
        if (Singleton<HTTP>.I.HttpHostType == HTTP_HOST.LOCAL)
            return "localhost";

        return DOMAIN_KEY_PT; 
    }

    public static string ExtractMainToken()
    {
        // The greedy ".+" makes one match run from the first '=' to the last "%3A", so
        // "k=abc%3Adef" yields "abc". MainToken keeps the last non-empty match, and the method
        // returns null.
        MatchCollection matches = Regex.Matches(Singleton<CookieManager>.I.Cookie, @"=(?<mainToken>.+)%3A");
        foreach (Match match in matches)
        {
            string value = match.Groups["mainToken"].Value;
            if (!string.IsNullOrEmpty(value))
                Singleton<CookieManager>.I.MainToken = value;
        }
        return null;
    }

    public static void SetCookie(string cookie)
    {
        Singleton<CookieManager>.I.Cookie = cookie;
        // The values read from the cookie before are read again from the new one.
        cookieDictionary.Clear();
        PlayerPrefs.SetString(COOKIE_STORE_KEY, cookie);
        PlayerPrefs.Save();

    }

    public string GetCookieValue(string name)
    {
        // An empty cache means parse now, which happens on first use and after each SetCookie.
        if (0 >= cookieDictionary.Count)
        {
            GenerateCookieDictionary(Singleton<CookieManager>.I.Cookie, cookieDictionary);
        }

        if (!cookieDictionary.ContainsKey(name))
        {
            return null;
        }

        return cookieDictionary[name];
    }


    public string getPtCookieName()
    {
        return CookieManager.COOKIE_KEY_PT;
        
    }

    public string GetPtCookieValue()
    {
        return GetCookieValue(CookieManager.COOKIE_KEY_PT);

    }

    public static bool HasCookie()
    {
        return CookieManager.GetCookie().Length > 0;
    }

    public static string GetCookie()
    {
        // If nothing is stored either, Cookie stays empty and HasCookie reports false.
        if (string.IsNullOrEmpty(Singleton<CookieManager>.I.Cookie))
        {
            Singleton<CookieManager>.I.Cookie = PlayerPrefs.GetString(CookieManager.COOKIE_STORE_KEY, string.Empty);
        }
        CookieManager.ExtractMainToken();
        return Singleton<CookieManager>.I.Cookie;
    }

    public void OnApplicationQuit()
    {
        // Writes the current cookie back to PlayerPrefs when the application quits.
        PlayerPrefs.SetString(CookieManager.COOKIE_STORE_KEY, Singleton<CookieManager>.I.Cookie);
        PlayerPrefs.Save();
    }
}
