/*
 * Static registry that keeps every added game in games and the ones not yet installed in newGames.
 * Add fills both lists and GetGameByName searches games, while Size, Get and Shuffle work only on
 * newGames, so their indexes refer to uninstalled games. Clear empties both lists. Each game
 * carries a server path and a local file name; the full constructor uses name as local_path.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

using UnityEngine;

public class HiddenObjectGame
{
    //--- list of games ---
    public static List<HiddenObjectGame> games = new List<HiddenObjectGame>();
    public static List<HiddenObjectGame> newGames = new List<HiddenObjectGame>();
	
	public string name;
	public string server_path;
	public string local_path;
	
	public string package_name;
	public string ean;
	public string price;	
	
	public bool enabled;
	public bool installed;
	
	public bool useLocalIcon;

	public HiddenObjectGame(string name, string server_path, string package_name, string ean, string price, bool enabled, bool installed) {
		this.name = name;
		this.server_path = server_path;
		this.package_name = package_name;
		this.ean = ean;
		this.local_path = name;
		this.price = price;		
		this.enabled = enabled;
		this.installed = installed;
	}
	
	public HiddenObjectGame(string name, string local_path) {
		this.name = name;
		this.local_path = local_path;
	}
	
	public HiddenObjectGame(string local_path) {
		this.local_path = local_path;
	}
	
	//--- match support ---
	public static HiddenObjectGame GetGameByName(string name)
	{
		// Returns the first game with a matching name, or null when there is none.
		foreach (HiddenObjectGame game in games)
  			if (game.name == name)
				return game;
		return null;
	}

    public static int Size()
    {
        return newGames.Count;
    }
	
	public static void Add(HiddenObjectGame game)
	{
		games.Add(game);
		if(!game.installed)
			newGames.Add(game);
	}
	
	public static HiddenObjectGame Get(int index)
	{
        // Past the end this gives null; a negative index still throws from the list indexer.
        if (index < newGames.Count) return newGames[index];
        else return null;
	}

    public static void Clear()
    {
        games.Clear();
        // Both lists start again empty, so games can be added after Clear.
        games = new List<HiddenObjectGame>();
        newGames.Clear();
        newGames = new List<HiddenObjectGame>();
    }
	
	public static void Shuffle () {
		//--- random ---
		int seed = RND.Range (1, 10000);
		System.Random r = new System.Random (seed);
		int n = newGames.Count;
		// Fisher–Yates from the end. With three games, n=2 swaps slot 2 with a random slot 0..2,
		// then n=1 swaps slot 1 with slot 0 or 1; lists of 0 or 1 stay unchanged.
		while (n > 1) {
			n--;
			int k = r.Next(n + 1);
            HiddenObjectGame t = newGames[k];
            newGames[k] = newGames[n];
            newGames[n] = t;
		}
	}
}
