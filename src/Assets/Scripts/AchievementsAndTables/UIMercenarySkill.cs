/*
 * Copies the name and note of a MercenarSkillInfo into two labels each time Show is called.
 */
using UnityEngine;

public class UIMercanarySkill : MonoBehaviour {
	public UILabel name;
	public UILabel note;

	void Start () {
	
	}
	public void Show(MercenarSkillInfo mi){
		name.SetText(mi.GetName());
		note.SetText(mi.GetNote());
	}
}
