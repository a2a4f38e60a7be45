/*
 * A MonoBehaviour holding a UILabel reference and a private text string.
 */
using UnityEngine;

public class LocalizationLabel : MonoBehaviour {

    public UILabel label;

    string orgTxt;

    void Awake()
    {

    }

    void ChangeLanguge()
    {
  
    }
}
