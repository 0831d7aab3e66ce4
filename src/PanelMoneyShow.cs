/*
 * Read-only mirror of PanelMoney.money. It polls every 0.1 s and rewrites the label only when the
 * static value has changed, using the same formatting and scale thresholds as PanelMoney.
 */
using UnityEngine;

public class PanelMoneyShow : MonoBehaviour
{
    public tk2dTextMesh text;

    /// <summary>
    /// Starting from this value makes the first poll redraw for any balance other than -999999.
    /// </summary>
    private int money = -999999;

    // Use this for initialization
    void Awake()
    {
        text.color = new Color(230f/255f, 1, 0, 1);
    }

    void Start()
    {
        InvokeRepeating("Refresh", 0.1f, 0.1f);
    }

    public void Refresh()
    {
        if (money != PanelMoney.money)
        {
            money = PanelMoney.money;
            if (text != null)
            {
                text.text = PanelMoney.Format(PanelMoney.money);
                text.Commit();

                if (PanelMoney.money > 99999999)
                {
                    text.scale = new Vector3(0.8f, 0.8f, 1);
                }
                else if (PanelMoney.money > 9999999)
                {
                    text.scale = new Vector3(0.9f, 0.9f, 1);
                }
                else
                {
                    text.scale = new Vector3(1f, 1f, 1);
                }
            }
        }
    }
}
