/*
 * Reward panel: it plays a sound and clears earlier item views. Then, for each entry in the plot's
 * prop and number lists, it adds that item to the player's bag and shows it by cloning the Item
 * template into the grid. CloseBtn advances.
 */
using UnityEngine;
using System;

public class UIPlot7 : UIPlotBase
{
    public Transform Items;
    public UIGrid ItemGrid;

    public GameObject Item;

    public override void Init(PlotInfo inf, System.Action<int> back)
    {
        base.Init(inf, back);

        AudioTools.instance.GetAudioManager().PlaySE("Compose");

        ClearItem();

        for (int i = 0; i < inf.GetPropValue().ListCount(); i++)
        {
            GameObject go = Instantiate(Item) as GameObject;
            go.transform.SetParent(Items, false);
            go.SetActive(true);
            TreasureEquipItem tei = go.GetComponent<TreasureEquipItem>();
            // Both lists are read at the same index, the prop list as the item id and the number
            // list as the count, and each value is narrowed from long to int.
            long c = inf.GetPropValue().GetValue(i);
            long d = inf.GetNumberValue().GetValue(i);
            ItemInfo ii = new ItemInfo((int)c, (int)d, true, true);

            // The view shows the item that AddItem returns, not the one built on the line above.
            ii = Singleton<PlayerData>.Instance.selfData.bag.AddItem(ii, true);

            tei.Init(ii);
        }
        ItemGrid.Reposition();

    }

    void ClearItem()
    {
        // The array includes the Items transform itself and inactive children; the name check
        // spares the root, and any descendant also named Items survives too.
        Transform[] allT = Items.GetComponentsInChildren<Transform>(true);
        foreach (Transform t in allT)
        {
            if (t.name != "Items")
            {
                Destroy(t.gameObject);
            }
        }
    }

    public override void procTouchUp(GameObject n)
    {
        switch (n.name)
        {
            case "CloseBtn":
                Next();
                break;
        }
    }
}
