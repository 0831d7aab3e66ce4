using UnityEngine;

public class Activator : MonoBehaviour
{
  public float time;
  public GameObject[] toDo;

  private void Start()
  {
    // Turns on every listed object once, time seconds after Start; null entries are skipped.
    this.Invoke("Activate", this.time);
  }

  private void Activate()
  {
    for (int index = 0; index < this.toDo.Length; ++index)
    {
      if (this.toDo[index] != null)
        this.toDo[index].SetActive(true);
    }
  }
}
