/*
 * Component holding references to one entry's icon, locked icon, name text, form object and
 * MiniGame.
 */
using UnityEngine;

public class MiniGameSprite : MonoBehaviour
{
    public tk2dSprite icon;
    public tk2dSprite lockedIcon;
    public tk2dTextMesh textName;
    public GameObject form;

    public MiniGame miniGame;
    public bool enabled;

    public void Init(MiniGame game, int index)
    {
    }
}
