using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SkillBtn : MonoBehaviour {
    // the button to skill
    public ETCButton TouchButton;
    // the skill cd mask
    public Image ImageCD;
    // the skill background
    public Image ImageBG;
    // the text to show
    public Text TextCD;

    private int CurrentMana = 0;
    // the skill cd time
    private float CDTime;
    private SkillInfo info;
    // if on cding
    private bool isCDing = false;
    // cd count
    private int count = 0;

    /// <summary>
    /// init to set the skill info
    /// </summary>
    /// <param name="skillID"></param>
    public void Init(int skillID)
    {
        // Call this before Start so the sprite and CD get set. While info is null, every other
        // method returns early and the button cannot release.
        info = (Singleton<GameManager>.Instance.PlayerCtrl as ControllerPlayer).GetRoleData().GetActiveSkill(skillID);
    }
    // Use this for initialization
	void Start () {
        if(info != null)
        {
            // get the texture name
            string textureName = "";
            if (info.GetRoleId() == (int)GameConfig.MAN_PLAYER)
                textureName += "man_";
            else
                textureName += "girl_";
            // The role prefix plus the skill number gives the name; for example, "man_" with skill
            // 3 gives "man_3".
            textureName += info.GetRoleAskillConfig().SkillNumb;

            // get the texture
            Sprite sprite = AudioTools.instance.GetTextureManager().GetSkillByName(textureName);
            if(sprite != null)
            {
                TouchButton.GetComponent<Image>().sprite = sprite;
                TouchButton.normalSprite = sprite;
                TouchButton.pressedSprite = sprite;
            }
            // set the skill CD
            CDTime = info.GetRoleAskillConfig().CD;
        }
	}
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Sets the current mana.
    /// </summary>
    /// <param name="mana">Mana.</param>
    public void SetCurrentMana(int mana)
    {
        // no skill info 
        if (info == null)
            return;

        CurrentMana = mana;
        UpdateEnable();
    }

    /// <summary>
    /// do the skill set the cd time
    /// </summary>
    public void DoSkill()
    {
        // do cd
        isCDing = true;
        StartCoroutine(SetSkillValue(0));
        UpdateEnable();
    }

    /// <summary>
    /// Sets the skill value.
    /// </summary>
    IEnumerator SetSkillValue(int i)
    {
        // set the temp cd
        float tempCD = CDTime * ((100 - i) / 100f);
        TextCD.text = ((int)(tempCD)).ToString() ;
        TextCD.gameObject.SetActive(true);
        


        for (; i <= 100; i++)
        {
            if(gameObject.activeSelf)
            {
                TextCD.text = ((int)(tempCD)).ToString();
                tempCD = CDTime * ((100 - i) / 100f);
                ImageCD.fillAmount = 1 - (i * 0.01f);
            }else
            {
                // Holding i back keeps the countdown from advancing while the object is inactive.
                i--;
            }
            // count records progress so ReStartCD can resume from it; 0 means there is nothing to
            // resume.
            count = i;
            // Each step waits CDTime/100, so a full run lasts about CDTime.
            yield return new WaitForSeconds(CDTime / 100);
        }
        count = 0;
        isCDing = false;
        TextCD.gameObject.SetActive(false);
        UpdateEnable();
    }

    /// <summary>
    /// the cd coroutine stops while the skill item is inactive,
    /// so restart it from the last count
    /// </summary>
    public void ReStartCD()
    {
        // Resumes only when a countdown was interrupted part way; a count of 0 means it finished
        // or never started.
        if (gameObject.activeSelf && count != 0)
        {
            isCDing = true;
            StartCoroutine(SetSkillValue(count));
            UpdateEnable();
        }
    }

    /// <summary>
    /// stops the cd
    /// </summary>
    public void CleanCD()
    {
        if (info == null)
        {
            return;
        }
        if (isCDing)
        {
            // This stops every coroutine on this component, not only the countdown.
            StopAllCoroutines();
            ImageCD.fillAmount = 0;
            isCDing = false;
            TextCD.gameObject.SetActive(false);
            UpdateEnable();
        }
    }

    /// <summary>
    /// Sets the enable.
    /// </summary>
    void UpdateEnable()
    {
        if (info == null)
            return;

        // Mana is checked first. Below the cost the button is greyed and disabled whatever the CD.
        // With enough mana it is enabled only when not cooling down.
        if (CurrentMana >= info.GetActiveSkillMp())
        {
            // to have the right
            TouchButton.GetComponent<Image>().material = null;
            // the cding
            if (!isCDing)
            {
                TouchButton.activated = true;
            }else
                TouchButton.activated = false;
        }
        else
        {
            // lock it off
            Material material = new Material(Shader.Find("Unlit/Transparent Colored Gray"));
            TouchButton.GetComponent<Image>().material = material;
            TouchButton.activated = false;
        }
    }

    /// <summary>
    /// Determines whether this instance can release.
    /// </summary>
    /// <returns><c>true</c> if this instance can release; otherwise, <c>false</c>.</returns>
    public bool CanRelease()
    {
        // Uses the same rule as UpdateEnable: no info or an active cooldown blocks release, then
        // mana must reach the skill's cost.
        if (info == null || isCDing)
            return false;
        if (CurrentMana >= info.GetActiveSkillMp())
        {
            return true;
        }
        else
            return false;
    }
}
