/*
 * Shows one mail row. SetBtnBin binds the mail and fills the theme, sender and relative time. It
 * must run before SetSelectSprite or ResetRedPoint, because both read the bound mail. Selecting a
 * mail with no items marks it as taken, which hides its red dot.
 */
using UnityEngine;

public class EmailItem : MonoBehaviour
{
    public UISprite icon;
    public GameObject SelectSprite;
    public UILabel TitleLabel;
    public UILabel FormLabel;
    public UILabel TimeLabel;

    int _index;
    public int Index {
        get
        {
            return _index;
        }
        set
        {
            _index = value;
        }
    }
    public Btn EmailItemBtn;
    MailRaw mail;


    public void SetBtnBin(GameObject obj,MailRaw mr)
    {
        EmailItemBtn.bin = obj;
        this.mail = mr;
        TitleLabel.SetText(mr.theme);
        FormLabel.SetText(mr.from);
        TimeLabel.text = GameTimer.GetDifTimeToString(mr.timestamp);
        ResetRedPoint();
    }

    public void SetSelectSprite(bool isSelect)
    {
        SelectSprite.SetActive(isSelect);
        // Only mails without items are marked taken on selection.
        if(!mail.HasItems()&& isSelect)
        {
            mail.SetGet();
            ResetRedPoint();
        }
    }

    /// <summary>
    /// Only hides the red dot. It never turns it back on for a mail that is not taken.
    /// </summary>
    public void ResetRedPoint()
    {
        if (mail.isGet)
        {
            icon.transform.Find("RedPoint").gameObject.SetActive(false);
        }
    }

    public MailRaw GetMail()
    {
        return mail;
    }
}
