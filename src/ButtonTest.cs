/*
 * On click, tweens this object's color from yellow back to white over one second; Click2 does
 * nothing.
 */
using UnityEngine;

public class ButtonTest : MonoBehaviour
{
  public void OnClick()
  {
    TweenColor tweenColor = TweenColor.Create(this.gameObject);
    tweenColor.fromColor = Color.yellow;
    tweenColor.toColor = Color.white;
    tweenColor.duration = 1f;
    tweenColor.Play();
  }

  public void Click2()
  {
  }
}
