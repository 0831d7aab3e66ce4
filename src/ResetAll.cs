/*
 * On start, clears the welcome flag and the saved game, then loads the menu scene.
 */
using UnityEngine;

public class ResetAll : MonoBehaviour
{
  private void Start()
  {
    PlayerPrefs.SetInt("welcome_show", 0);
    SaveLoad.Remove();
    Application.LoadLevel("SceneMenu");
  }
}
