using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Text keys and their lookup in Resources/texts.txt (lines "KEY english;russian").
/// </summary>
public class Texts
{
	public const string AVAILABLE = "AVAILABLE";
	public const string XP_SEPARATOR = "XP_SEPARATOR";
	public const string FOUND = "FOUND";
	public const string MODE = "MODE_";
	public const string BONUS = "BONUS";
	public const string VERSION = "VERSION";
	public const string LEVEL_LOCKED = "LEVEL_LOCKED";
	public const string LEVEL_UP = "LEVEL_UP";

	// Index 0 is unused: faces and levels count from 1.
	public static readonly string[] HEROES = Keys("HERO_", 0, 11);
	public static readonly string[] PROMO = Keys("PROMO_", 1, 6);
	public static readonly string[] LevelName = Keys("LEVEL_", 0, 25);

	static Dictionary<string, string> table;

	static string[] Keys(string prefix, int from, int to)
	{
		string[] keys = new string[to - from + 1];
		for (int i = from; i <= to; i++)
		{
			keys[i - from] = prefix + i;
		}
		return keys;
	}

	public static string Get(string key)
	{
		return Get(key, Translate.language);
	}

	/// <summary>
	/// A key missing from the table is itself the "english;russian" text, as quest subjects are.
	/// </summary>
	public static string Get(string key, int language)
	{
		if (table == null)
		{
			table = new Dictionary<string, string>();
			TextAsset asset = Resources.Load("texts") as TextAsset;
			foreach (string line in asset.text.Split('\n'))
			{
				int space = line.IndexOf(' ');
				if (space > 0)
				{
					table[line.Substring(0, space)] = line.Substring(space + 1).TrimEnd('\r');
				}
			}
		}
		string entry;
		if (!table.TryGetValue(key, out entry))
		{
			entry = key;
		}
		string[] parts = entry.Split(';');
		return language < parts.Length ? parts[language] : parts[0];
	}
}
