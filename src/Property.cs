using UnityEngine;

/// <summary>
/// Build settings: whether this is a release build, and the language whose column GameString reads.
/// </summary>
public static class Property
{
	public enum LANGUAGES
	{
		JA,
		EN,
	}

	public static bool release = true;

	public static LANGUAGES LanguageIndex = Application.systemLanguage == SystemLanguage.Japanese ? LANGUAGES.JA : LANGUAGES.EN;

	public static bool IsJP()
	{
		return LanguageIndex == LANGUAGES.JA;
	}

	public static bool IsEN()
	{
		return LanguageIndex == LANGUAGES.EN;
	}
}
