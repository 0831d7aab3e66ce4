/// <summary>
/// A mini game entry; MiniGameSprite refers to it, nothing fills it.
/// </summary>
public class MiniGame
{
}
