// Stand-in for NGUI (UIGrid, UITable), written from the game's callers.
using System;
using System.Collections.Generic;
using UnityEngine;

// What UIGrid and UITable share: the children they lay out, at Start and when repositionNow is set.
public abstract class UIWidgetContainer : MonoBehaviour
{
    public bool hideInactive;
    public bool repositionNow = false;

    void Start() { Reposition(); }

    void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        Reposition();
    }

    public List<Transform> GetChildList()
    {
        var list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        }
        return list;
    }

    public abstract void Reposition();
}

// Lays its children out in cells, in sibling order, from its origin rightwards and downwards.
public class UIGrid : UIWidgetContainer
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;


    public Transform GetChild(int index)
    {
        List<Transform> list = GetChildList();
        return index >= 0 && index < list.Count ? list[index] : null;
    }

    public override void Reposition()
    {
        int x = 0, y = 0;
        foreach (Transform t in GetChildList())
        {
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, z)
                : new Vector3(cellWidth * y, -cellHeight * x, z);
            if (maxPerLine > 0 && ++x >= maxPerLine) { x = 0; ++y; }
            else if (maxPerLine <= 0) ++x;
        }
    }
}

// Lays its children out by their widgets' sizes, in columns (0 = one row), top-left aligned in each cell.
public class UITable : UIWidgetContainer
{
    public UITable() { hideInactive = true; }

    public enum Direction { Down, Up }

    public int columns = 0;
    public Direction direction = Direction.Down;
    public Vector2 padding = Vector2.zero;


    public override void Reposition()
    {
        List<Transform> list = GetChildList();
        int n = list.Count;
        int cols = columns > 0 ? columns : Math.Max(n, 1);
        int rows = (n + cols - 1) / cols;
        var mins = new Vector3[n];
        var maxs = new Vector3[n];
        var colW = new float[cols];
        var rowH = new float[Math.Max(rows, 1)];

        for (int i = 0; i < n; i++)
        {
            Transform t = list[i];
            NGUITools.RelativeBounds(t, t, !hideInactive, out mins[i], out maxs[i]);
            Vector3 s = t.localScale;
            mins[i] = Vector3.Scale(mins[i], s);
            maxs[i] = Vector3.Scale(maxs[i], s);
            colW[i % cols] = Mathf.Max(colW[i % cols], maxs[i].x - mins[i].x);
            rowH[i / cols] = Mathf.Max(rowH[i / cols], maxs[i].y - mins[i].y);
        }

        for (int i = 0; i < n; i++)
        {
            int c = i % cols, r = i / cols;
            float x = padding.x * (2 * c + 1), y = padding.y * (2 * r + 1);
            for (int k = 0; k < c; k++) x += colW[k];
            for (int k = 0; k < r; k++) y += rowH[k];
            Transform t = list[i];
            float z = t.localPosition.z;
            t.localPosition = direction == Direction.Down
                ? new Vector3(x - mins[i].x, -y - maxs[i].y, z)
                : new Vector3(x - mins[i].x, y - mins[i].y, z);
        }
    }
}
