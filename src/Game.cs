/*
 * Serializable save state for one player: level, xp, three hint timestamps, the open quests and
 * per-location progress. Game.current holds the active instance. Location numbers index levels and
 * run from 1 to 25, and the per-level calls read or change that Level's found flags, difficulty
 * and mode. CreateQuest picks the highest level at or below player_level that has no open quest,
 * gives it the next face in a 1 to 11 cycle and the level's queued mode, then adds it to quests.
 * CheckQuest drops quests whose time is not above 5.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Game
{
    public int TIME_HINT1 = 60;    
    public int TIME_HINT2 = 600;
    public int TIME_HINT3 = 600;
			
    //--- index of the current image of the quest in the adventure ---
    public int current_face = 1;

    //--- player properties ---
    public int player_level;
    public int player_xp;
	
	public DateTime timeHint1;
	public DateTime timeHint2;
	public DateTime timeHint3;    

    //--- global game parameters ---
    public static Game current = null;

    public int questsCount { get { return quests.Count; } }
    /// <summary>
    /// Allows at most 8 quests and fewer than player_level; at level 3 with 2 quests this is false,
    /// with 1 quest true.
    /// </summary>
    public bool canGenerateQuest { get { return questsCount < 8 && questsCount < player_level; } }

    //--- quests ---
    public List<Quest> quests = new List<Quest>();

    //--- locations ---
    public Level[] levels = new Level[26];

    //--- hostage properties ---
    public bool[] busy = new bool[26];

    //--- constructor ----------------------------------------

    public Game()
    {
        player_level = 1;
        player_xp = 0;
        //--- locations properties ---
        for (int i = 1; i <= 25; i++) {
            // Slot 0 stays null, so level numbers must run from 1 to 25.
            levels[i] = new Level();
        }
        timeHint1 = DateTime.MinValue;
        timeHint2 = DateTime.MinValue;
        timeHint3 = DateTime.MinValue;
    }

    //--- quests processing ----------------------------------

    public float Progress(int level) {
        return levels[level].Progress();
    }

    public int GetDifficulty(int level)
    {
        return levels[level].difficulty;
    }

    public void Success(int level)
    {
        // Difficulty rises by one on each call and has no upper limit.
        levels[level].difficulty += 1;
    }

    public void Find(int level, int item)
    {
        // item indexes the nine found flags, so it must be 0 to 8.
        levels[level].finded[item] = true;
    }

    public int GetMode(int level) {
        return levels[level].mode;
    }

    public void Clear()
    {
        Game.current = null;

        // quests is left null, so this object's quest methods fail after Clear.
        quests.Clear();
        quests = null;
    }

    public void AddQuest(Quest quest)
    {
        quests.Add(quest);
    }

    public void RemoveQuest(Quest quest)
    {
        quests.Remove(quest);
    }

    public Quest GetQuest(int index)
    {
        return quests[index];
    }

    public bool[] GetFinded(int level) {
        return levels[level].finded;
    }

    public bool Finded(int level, int item)
    {
        return levels[level].finded[item];
    }

    public void CheckQuest()
    {
        List<Quest> temp = new List<Quest>();
        foreach (Quest quest in quests)
        {
            if (quest.time > 5.0f)
                temp.Add(quest);
        }
		
		// Refilling the same list keeps any outside reference to quests valid.
		quests.Clear();
        foreach (Quest q in temp)
            quests.Add(q);

        temp.Clear();
        temp = null;
    }

    public Quest CreateQuest()
    {
        Quest quest = new Quest();
        int level = 0;
        bool isFinded = false;
        // Walks down from player_level and keeps the first free level. At player_level 3 with
        // quests on levels 3 and 1, i=3 is taken, i=2 is free and chosen, and i=1 is skipped.
        for (int i = player_level; i >= 1; i--)
        {
            if (!isFinded)
            {
                bool exists = false;
                foreach (Quest q in quests)
                    if (q.level == i)
                        exists = true;

                if (!exists)
                {
                    level = i;
                    isFinded = true;
                }
            }
        }
        quest.level = level;
        quest.face = current_face;
        // Faces cycle 1..11: after 11 comes 1.
        current_face++;
        if (current_face > 11)
            current_face = 1;

        // Reading currentMode also queues the level's next mode, so it is read once per quest.
        quest.mode = levels[level].currentMode;

        // The bonus is computed last, after level, face and mode are set on the quest it is given.
        quest.bonus = GeneratorExp.GetQuestBonus(quest);

        AddQuest(quest);

        return quest;
    }
}
