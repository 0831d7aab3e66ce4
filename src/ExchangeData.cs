/// <summary>
/// Static slots for one Quest and one LevelData, shared across code.
/// </summary>
public class ExchangeData
{
    public static Quest quest;
    public static LevelData level;
}
