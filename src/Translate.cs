using UnityEngine;

/// <summary>
/// The text language: 0 English, 1 Russian.
/// </summary>
public class Translate
{
	public static int language = Application.systemLanguage == SystemLanguage.Russian ? 1 : 0;

	public static bool IsNeedArticle()
	{
		return language == 0;
	}
}
