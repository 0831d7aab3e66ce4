/*
 * Loads the save if none is in memory, reads the level's text and map lines into HiddenObjectData,
 * places the quest subject first and then random other objects up to QA.COUNT, and removes an
 * object when a field tap lands in its map rect. Emptying remaining, by taps or by BombAll, calls
 * Complete, which records the level, pays XP and coins, saves and leaves for the menu two seconds
 * later. While bomb or complete is set, OnFieldClick ignores taps.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The game scene: places the round's hidden objects on the field, finds them on taps and hints,
/// and pays the rewards when the last one is found.
/// </summary>
public class ControllerGame : MonoBehaviour
{
	public DataController dataController;
	public GameObject hiddenObjectPrefab;
	public Transform objectsParent;
	public tk2dSprite background;
	public DraggablePanel panel;
	public Transform lights;

	private LevelData level;
	private Quest quest;
	private List<HiddenObject> remaining = new List<HiddenObject>();
	private bool bomb;
	private bool complete;

	void Start()
	{
		// SaveLoad.Load fills Game.current from the save file or with a new Game, so Complete has
		// a Game to update.
		if (Game.current == null)
		{
			SaveLoad.Load();
		}

		level = ExchangeData.level;
		quest = ExchangeData.quest;

		dataController.Init(level.index);
		dataController.SetBackground(background);

		Dictionary<int, string> names = new Dictionary<int, string>();
		foreach (string line in Lines(dataController.GetTexts()))
		{
			// Each line is "index key": "4 KEY" maps 4 to Texts.Get("KEY").
			int space = line.IndexOf(' ');
			names[int.Parse(line.Substring(0, space))] = Texts.Get(line.Substring(space + 1));
		}

		List<HiddenObjectData> pool = new List<HiddenObjectData>();
		HiddenObjectData subject = null;
		foreach (string line in Lines(dataController.GetMaps()))
		{
			string[] s = line.Split(' ');
			HiddenObjectData data = new HiddenObjectData();
			data.index = int.Parse(s[0]);
			data.name = s[0];
			data.rect = new Rect(int.Parse(s[1]), int.Parse(s[2]), int.Parse(s[3]), int.Parse(s[4]));
			// Every map index needs a text line, or this dictionary lookup throws
			// KeyNotFoundException.
			data.text = names[data.index];
			if (data.index == quest.subject)
			{
				subject = data;
			}
			else
			{
				pool.Add(data);
			}
		}

		// The count includes the subject: with QA.COUNT 15 and 9 other objects it is 10, so every
		// pool entry gets placed.
		int count = Mathf.Min(QA.COUNT, pool.Count + 1);
		Place(subject, true);
		while (remaining.Count < count)
		{
			// RND.Range includes its max, so pool.Count - 1 is the last index; removing the pick
			// keeps it from being placed twice.
			HiddenObjectData data = pool[RND.Range(0, pool.Count - 1)];
			pool.Remove(data);
			Place(data, false);
		}

		lights.gameObject.SetActive(level.mode == 5);
		if (level.mode == 5)
		{
			panel.SetLights(lights);
		}
	}

	private static string[] Lines(TextAsset asset)
	{
		// Dropping "\r" lets CRLF files split like LF ones, and empty entries, such as one after a
		// trailing newline, are skipped.
		return asset.text.Replace("\r", "").Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
	}

	private void Place(HiddenObjectData data, bool isQuestObject)
	{
		GameObject go = (GameObject)Instantiate(hiddenObjectPrefab);
		go.transform.parent = objectsParent;
		// Subtracting 512 and 300 moves the rect's centre into field-local space: a centre at
		// (612, 400) lands at (100, 100), at z -5.
		go.transform.localPosition = new Vector3(data.rect.center.x - 512f, data.rect.center.y - 300f, -5f);

		HiddenObject ho = go.GetComponent<HiddenObject>();
		data.ho = ho;
		ho.data = data;
		ho.controller = this;
		ho.isQuestObject = isQuestObject;
		if (dataController.SpriteExists(data.name))
		{
			dataController.SetLayerSprite(ho.sprite, data.name);
		}
		ho.SetText(data.text, level.mode == 2);
		if (Constants.DEBUG_SELECT)
		{
			ho.ShowNumbers(data.name);
		}
		remaining.Add(ho);
	}

	/// <summary>
	/// The tap DraggablePanel sends, in field coordinates.
	/// </summary>
	public void OnFieldClick(Vector3 position)
	{
		if (bomb || complete)
		{
			return;
		}

		foreach (HiddenObject ho in remaining)
		{
			if (ho.data.rect.Contains(position))
			{
				ho.Kill();
				// Changing the list inside foreach works only because the method returns right
				// after; only the first matching object is taken.
				remaining.Remove(ho);
				if (remaining.Count == 0)
				{
					Complete();
				}
				return;
			}
		}
	}

	public void OnClickObject(HiddenObject ho)
	{
		ho.DebugOn(this, ho);
	}

	public HiddenObject OnClickHint1()
	{
		if (remaining.Count == 0)
		{
			return null;
		}
		// Picks a random remaining object without removing it.
		return remaining[RND.Range(0, remaining.Count - 1)];
	}

	public void UseHint()
	{
		Analitics.LogEvent("HINT_USED", "level", "" + level.levelNo);
	}

	public bool IsComplete()
	{
		return complete;
	}

	public bool IsBombEnabled()
	{
		return bomb;
	}

	public void StartBomb()
	{
		bomb = true;
	}

	public void FinishBomb()
	{
		bomb = false;
	}

	public void BombAll(GameObject explosionPrefab)
	{
		foreach (HiddenObject ho in remaining)
		{
			ho.Hint3(explosionPrefab);
		}
		remaining.Clear();
		Complete();
	}

	private void Complete()
	{
		complete = true;

		Game.current.Success(level.levelNo);
		// Find receives subject minus one: subject 3 is passed as 2.
		Game.current.Find(level.levelNo, quest.subject - 1);
		Game.current.player_xp += level.rewards;
		PanelMoney.ChangeAnimated(quest.bonus);
		SaveLoad.Save();

		Analitics.LogEvent("LEVEL_COMPLETE", "level", "" + level.levelNo, "mode", "" + level.mode);

		// Leaves after the last flight has been seen.
		Invoke("Exit", 2f);
	}

	private void Exit()
	{
		Loader.SCENE = "SceneMenu";
		DestroyWithAlpha.Activate("SceneLoading");
	}
}
