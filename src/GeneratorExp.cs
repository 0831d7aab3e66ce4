/// <summary>
/// Static linear formulas for quest bonus, level reward and the experience needed per player level.
/// </summary>
public class GeneratorExp {
	
	public static int GetQuestBonus(Quest quest)
	{
		return 100+quest.level*10+quest.mode*10+quest.side*10;
	}

	public static int GetLevelExp(int level,int mode)
	{
		return 30+level*10+mode*10;
	}
	
	public static int GetNextExpCount(int playerLevel)
	{
		return playerLevel*400;
	}
}
