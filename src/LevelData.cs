/// <summary>
/// Plain holder for a level number, side, mode, rewards and index.
/// </summary>
public class LevelData
{
	public int levelNo;
	public int side;
	public int mode;
	public int rewards;	
	public int index;
}
