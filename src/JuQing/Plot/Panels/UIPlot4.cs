/*
 * Shows the plot text as a column of lines split at '|' and reveals them one at a time with a
 * typewriter effect. Each line's finish event starts the next line. A tap on Mask first completes
 * every line at once if any is still typing, and only a later tap moves on. Init can run again on
 * the same panel: it destroys the labels from the previous call before building new ones.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIPlot4 : UIPlotBase
{
    public UILabel label;

    public Transform Labels;
    public UIGrid LabelsGrid;

    char[] split = new char[] { '|' };

    string[] strs;
    UILabel[] labels;

    int index = 0;

    TypewriterEffect te;
    EventDelegate ed;

    public override void Init(PlotInfo inf, System.Action<int> back)
    {
        base.Init(inf, back);

        if (labels != null)
        {
            for (int i = 0; i < labels.Length; i++)
            {
                // Labels are moved out of the grid holder before Destroy, because Destroy takes
                // effect only at the end of the frame and the grid would otherwise still find them
                // among its children.
                labels[i].transform.SetParent(transform);
                GameObject.Destroy(labels[i].gameObject);
            }
        }


        strs = inf.GetName().Split(split);

        index = 0;

        labels = new UILabel[strs.Length];

        for (int i = 0; i < strs.Length; i++)
        {
            // Each line is a clone of the template label, parented under the grid holder and kept
            // hidden until its turn.
            GameObject go = GameObject.Instantiate(label.gameObject) as GameObject;
            go.transform.SetParent(Labels, false);
            labels[i] = go.GetComponent<UILabel>();
            labels[i].text = strs[i];

            go.SetActive(false);
        }

        LabelsGrid.Reposition();

        labels[index].gameObject.SetActive(true);
        te = labels[index].GetComponent<TypewriterEffect>();
        te.ResetToBeginning();
        // The delegate is kept so TeFinished can remove it. It names the handler by string, so
        // renaming TeFinished breaks the chain.
        ed = new EventDelegate(this, "TeFinished");
        te.onFinished.Add(ed);
    }

    public void TeFinished()
    {
        // The handler is removed first, so a later Finish on this label, such as one from
        // SetAllFinish, does not advance the index again.
        te.onFinished.Remove(ed);
        index++;
        if (index >= labels.Length)
        { 

        }
        else
        {
        labels[index].gameObject.SetActive(true);
        te = labels[index].GetComponent<TypewriterEffect>();
        te.ResetToBeginning();
        ed = new EventDelegate(this, "TeFinished");
        te.onFinished.Add(ed);
        }
    }


    public override void procTouchUp(GameObject n)
    {
        switch (n.name)
        {
            case "Mask":
                if (IsFinish())
                    Next();
                else
                    SetAllFinish();
                break;
        }
    }

    /// <summary>
    /// True only when no line's typewriter effect reports itself active.
    /// </summary>
    bool IsFinish()
    {
        for (int i = 0; i < labels.Length; i++)
        {
            if (labels[i].GetComponent<TypewriterEffect>().isActive)
                return false;
        }
        return true;
    }

    /// <summary>
    /// Shows every line and jumps each typewriter effect to its end.
    /// </summary>
    void SetAllFinish()
    {
        for (int i = 0; i < labels.Length; i++)
        {
            labels[i].gameObject.SetActive(true);
            labels[i].GetComponent<TypewriterEffect>().Finish();
        }
    }
}
