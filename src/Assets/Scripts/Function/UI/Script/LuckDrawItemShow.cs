/*
 * Lists draw results in a scrollable grid by replacing its TreasureEquipItem children with one
 * item per entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class LuckDrawItemShow : MonoBehaviour
{

    public	UIGrid Items;
    public	UIScrollBar ScrollBar;

    public	void Init(List<ItemInfo> list)
    {
        // Resets the scroll position so a new list starts at the beginning.
        ScrollBar.value = 0;
        ClearItems();

        for (int index = 0; index < list.Count; index++)
        {
			GameObject obj=	PrefabManager.instance.CreateObject("TreasureEquipItem",Items.transform);
            TreasureEquipItem item=obj.GetComponent<TreasureEquipItem>();
			item.CloseTween ();
			item.transform.localScale = new Vector3 (0.8f,0.8f);
			// Lets dragging an item scroll the list as well.
			item.gameObject.AddComponent<UIDragScrollView> ();
            item.Init(list[index]);
		}		
		Items.Reposition();
	}

    void ClearItems()
    {
        TreasureEquipItem[] itemObjs = Items.GetComponentsInChildren<TreasureEquipItem>(true);
        for (int index = 0; index < itemObjs.Length; index++)
        {
            // Moves each item out of the grid first, because Destroy is deferred to the end of the
            // frame and Reposition in the same frame would still count it.
            itemObjs[index].transform.parent = transform;
            Destroy(itemObjs[index].gameObject);
        }
    }
}
