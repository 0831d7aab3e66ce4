/*
 * Button handlers that reload SceneTest or switch to SceneMain.
 */
using UnityEngine;

public class SceneTest : MonoBehaviour
{
  public void OnClickForward()
  {
    Application.LoadLevel("SceneTest");
  }

  public void OnClickBack()
  {
    Application.LoadLevel("SceneMain");
  }
}
