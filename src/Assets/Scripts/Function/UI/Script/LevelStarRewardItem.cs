/*
 * Fills a star-reward row with LevelRewardItem entries and shows one of its State objects. The
 * claim button adds every item to the bag, runs the callback and switches to state 2.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelStarRewardItem : ButtonInterface
{
    public Transform Items;
    public GameObject[] State;
    System.Action getBack;

    List<ItemInfo> items;

    public void Init(List<ItemInfo> infos, int state,System.Action back)
    {
        getBack = back;
        items = infos;
        // The search includes Items itself, which is why the name check skips it. Children are
        // moved out before Destroy because Destroy only takes effect at the end of the frame, and
        // Reposition would otherwise still lay them out.
        Transform[] transforms = Items.GetComponentsInChildren<Transform>(true);
        foreach (Transform item in transforms)
        {
            if (item.name != "Items")
            {
                item.SetParent(transform);
                Destroy(item.gameObject);
            }

        }
        for (int i = 0; i < infos.Count; i++)
        {
            GameObject obj = PrefabManager.instance.CreateObject("LevelRewardItem", Items);
            obj.GetComponent<LevelRewardItem>().Init(infos[i]);
        }
        Items.GetComponent<UIGrid>().Reposition();
        SetState(state);

    }

    /// <summary>
    /// Activates only State[state]; a state outside the array hides all of them.
    /// </summary>
    void SetState(int state)
    {
        for (int i = 0; i < State.Length; i++)
        {
            State[i].SetActive(i == state);
        }
    }

    public override void procTouchUp(GameObject n)
    {
        switch (n.name)
        {
            case "GetState":
                for (int i = 0; i < items.Count; i++)
                {
                    Singleton<PlayerData>.Instance.GetBag().AddItem(items[i], true);
                }
                // getBack is called without a null check, so Init must be given a callback.
                getBack();
                SetState(2);
                break;
        }
    }
}
