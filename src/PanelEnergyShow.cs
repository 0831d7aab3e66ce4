/*
 * Sets the label to a yellow-green colour in Awake. Start calls CheckOut once and then schedules
 * Refresh to run every 0.1 seconds, with the first call 0.1 seconds later.
 */
using UnityEngine;

public class PanelEnergyShow : MonoBehaviour
{
    public tk2dTextMesh text;

    bool infinite_mode;
    private int energy = -1;
    private Color colorEnabled;
    private Color colorBonus;

    // Use this for initialization
    void Awake()
    {
        text.color = new Color(230f/255f, 1, 0, 1);
    }

    void Start()
    {
        CheckOut();
        InvokeRepeating("Refresh", 0.1f, 0.1f);
    }

    public void Refresh()
    {
    }

    private void CheckOut()
    {
    }
}
