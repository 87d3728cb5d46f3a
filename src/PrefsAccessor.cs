using UnityEngine;

/// <summary>
/// The values the game keeps in PlayerPrefs.
/// </summary>
public static class PrefsAccessor
{
	const string FIRST_ACTIVE = "FirstActive";
	const string USER_CREATE_SUCCESS = "UserCreateSuccess";
	const string FUNCTION_NOTE = "FunctionNote";
	const string SNOOPY_BADGE_SHOWN = "SnoopyBadgeShown";
	const string SHOP_DECO_PARTS_LIST = "ShopDecoPartsList";

	/// <summary>True on the first start of the game, and on each later one until the account has been made.</summary>
	public static bool GetFirstActive()
	{
		bool first = !PlayerPrefs.HasKey(FIRST_ACTIVE) || !GetUserCreateSccess();
		PlayerPrefs.SetInt(FIRST_ACTIVE, 1);
		return first;
	}

	public static bool GetUserCreateSccess()
	{
		return PlayerPrefs.GetInt(USER_CREATE_SUCCESS, 0) == 1;
	}

	public static void SetUserCreateSccess(bool success)
	{
		PlayerPrefs.SetInt(USER_CREATE_SUCCESS, success ? 1 : 0);
	}

	public static bool HasSnoopyBadgeShown()
	{
		return PlayerPrefs.GetInt(SNOOPY_BADGE_SHOWN, 0) == 1;
	}

	public static void EnableSnoopyBadgeShown()
	{
		PlayerPrefs.SetInt(SNOOPY_BADGE_SHOWN, 1);
	}

	/// <summary>The shop deco parts the server last sent, as JSON entries.</summary>
	public static string GetShopDecoPartsList()
	{
		return PlayerPrefs.GetString(SHOP_DECO_PARTS_LIST, string.Empty);
	}

	public static void SetShopDecoPartsList(string list)
	{
		PlayerPrefs.SetString(SHOP_DECO_PARTS_LIST, list);
	}

	public static string GetFunctionNote()
	{
		return PlayerPrefs.GetString(FUNCTION_NOTE, string.Empty);
	}

	public static void SetFunctionNote(string json)
	{
		PlayerPrefs.SetString(FUNCTION_NOTE, json);
	}

	/// <summary>Music on (the default) or off.</summary>
	public static bool GetUseBGM()
	{
		return PlayerPrefs.GetInt("UseBGM", 1) == 1;
	}

	/// <summary>Sound effects on (the default) or off.</summary>
	public static bool GetUseSE()
	{
		return PlayerPrefs.GetInt("UseSE", 1) == 1;
	}
}
