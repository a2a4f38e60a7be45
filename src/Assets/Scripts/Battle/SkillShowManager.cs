/*
 * Hides every non-null object in SkillList, then shows the one at the given index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkillShowManager : MonoBehaviour {

    public List<GameObject> SkillList;

	public void ShowSkill(int idx)
    {
        foreach(GameObject go in SkillList)
        {
            if (go != null)
                go.SetActive(false);
        }
        SkillList[idx].SetActive(true);
    }

    /// <summary>
    /// Shows entry 0 without hiding the others.
    /// </summary>
    void Skill7Shot1()
    {
        SkillList[0].SetActive(true);
    }
}
