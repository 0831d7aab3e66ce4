/*
 * Logs START and FINISH pairs 0.1 seconds apart. After the sixth START (i = 5), the coroutine
 * stops without logging FINISH, so it never reaches 100.
 */
using System.Collections;
using UnityEngine;

public class TestCoroutine : MonoBehaviour
{
  private void Start()
  {
    this.StartCoroutine("Load1");
  }

  private IEnumerator Load1()
  {
    int i = 0;
    while (i < 100)
    {
      Log.e("START " + i);
      yield return new WaitForSeconds(0.1f);
      if (i >= 5)
        yield break;
      else
      {
        Log.e("FINISH" + i);
        ++i;
      }
    }
  }
}
