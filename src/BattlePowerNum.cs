/*
 * Renders an integer with one digit sprite per slot and puts a direction arrow right after the
 * last digit. SetNum picks an up or down arrow, or none when the value is unchanged, by comparing
 * against the stored crtNum.
 */
using UnityEngine;

public class BattlePowerNum : MonoBehaviour {

    public UISprite[] Nums;

    public UIGrid NumsGrid;

    public UISprite Arrow;

    System.Action backAction;

    int oldNum = 0;
    int crtNum = 0;
    int step = 0;
    public void Init(int num)
    {
        oldNum = num;
        crtNum = num;
        SetNumSprite(num);
    }

    public void SetNum(int num)
    {
        if (crtNum == num)
        {
            Arrow.spriteName = "noImage";
        }
        else
        {
            // Reached only when the values differ, so ">=" here means the value fell.
            Arrow.spriteName = crtNum >= num ? "EquipDownDown" : "EquipUpUp";
        }
        
        crtNum = num;
        SetNumSprite(crtNum);
    }

    public int GetCrtNum()
    {
        return crtNum;
    }

    /// <summary>
    /// For example, 4096 with six slots shows combo4, combo0, combo9 and combo6, then two noImage
    /// slots. The arrow is parented to Nums[4], the first empty slot.
    /// </summary>
    void SetNumSprite(int num)
    {
        string s = num.ToString();
        for (int i = 0; i < Nums.Length; i++)
        {
            if (s.Length > i)
            {
                Nums[i].spriteName = "combo" + s[i];
            }
            else
            {
                Nums[i].spriteName = "noImage";
            }
        }
        Arrow.transform.SetParent(Nums[s.Length].transform, false);
        Arrow.transform.localPosition = Vector3.zero;
    }
}
