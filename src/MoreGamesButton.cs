/*
 * On click, shows the assigned dialog if one is set, and otherwise calls AFServerLib.OpenMoreGames
 * directly.
 */
using UnityEngine;

public class MoreGamesButton : MonoBehaviour
{
    public Dialog dialog;

    public void OnClick()
    {
        if( dialog != null )
        {
            dialog.Show();
        }
        else
        {
            AFServerLib.OpenMoreGames();
        }
    }
}
