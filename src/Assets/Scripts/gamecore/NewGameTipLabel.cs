/*
 * Sets the tip text and hides the Tip object when the text is empty; nothing here shows it again.
 */
using UnityEngine;
using DG.Tweening;

public class NewGameTipLabel : MonoBehaviour
{
    public UILabel tipLabel;
    public GameObject Hand;
    public GameObject Tip;

    public void SetLabel(string tip)
    {
        tipLabel.SetText(tip);
        if (tip == "")
        {
            Tip.SetActive(false);
        }
    }
}
