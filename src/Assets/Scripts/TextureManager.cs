using UnityEngine;

public class TextureManager : MonoBehaviour {

    public Sprite[] sprites;

    public Sprite[] skills;

    public Sprite[] goods;

    public Sprite[] achieves;

    public Sprite[] monsters;

    public Sprite[] equipments;

    public Sprite[] numbers;

    public Sprite GetSpriteByName(string name)
    {
        foreach (var item in sprites)
        {
            if (item.name.CompareTo(name) == 0)
            {
                return item;
            }
        }
        return null;
    }

    public Sprite GetSkillByName(string name)
    {
        foreach (var item in skills)
        {
            if (item.name.CompareTo(name) == 0)
            {
                return item;
            }
        }
        return null;
    }

    public Sprite GetMonsterByName(string name)
    {
        foreach (var item in monsters)
        {
            if (item.name.CompareTo(name) == 0)
            {
                return item;
            }
        }
        return null;
    }

    public Sprite GetAchieveByName(string name)
    {
        foreach (var item in achieves)
        {
            if (item.name.CompareTo(name) == 0)
            {
                return item;
            }
        }
        return null;
    }

    public Sprite GetEquipByID(int id)
    {
        return equipments[id-1];
    }

    public Sprite GetGoodByName(string name)
    {
        foreach (var item in goods)
        {
            if (item.name.CompareTo(name)==0)
            {
                return item;
            }
        }
        return null;
    }

    public Sprite GetNumbers(string name)
    {
        foreach (var item in numbers)
        {
            if (item.name.CompareTo(name) == 0)
            {
                return item;
            }
        }
        return null;
    }

    public Sprite GetColorNumbers(int numb)
    {
        if (numb < 0 || numb > 9)
            return null;
        else
            return GetNumbers("n_" + numb);
    }

    public Sprite GetComboNumbers(int numb)
    {
        if (numb < 0 || numb > 9)
            return null;
        else
            return GetNumbers("n3_" + numb);
    }
} 
