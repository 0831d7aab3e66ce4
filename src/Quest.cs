using System;

/// <summary>
/// A quest card: find item `subject` (1..9) of location `level` for `bonus` coins within `time`
/// seconds.
/// </summary>
[Serializable]
public class Quest
{
	public int level;
	public int face;
	public int mode;
	public int side;
	public int subject;
	public int bonus;
	public float time = 60;
	public bool accepted;
	public int panel;
	public string text_en;
	public string text_ru;

	public Quest()
	{
		side = RND.Range(1, 2);
		subject = RND.Range(1, 9);
	}
}
