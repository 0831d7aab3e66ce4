/// <summary>
/// Position, scale, foreground flag and name of one placed item; COUNT, 50, is the number of items
/// LevelGenerator reads for each level.
/// </summary>
public class Item {
    //--- constants ---
    public const int COUNT = 50;
    
    public float x;
    public float y;
    public float z;
    public float scale;
    public bool is_foreground;
    public string name;

    public Item(float x, float y, float z, float scale, bool is_foreground, string name) {
        this.x = x;
        this.y = y;
        this.z = z;
        this.scale = scale;
        this.is_foreground = is_foreground;
        this.name = name;
    }
}
