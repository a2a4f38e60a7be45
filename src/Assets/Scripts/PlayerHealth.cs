/**
 * @Description  : 场上实体的血条显示
 */ 
using UnityEngine;
using DG.Tweening;

public class PlayerHealth : MonoBehaviour
{
    /// <summary>
    /// 角色头上标记类型
    /// </summary>
    public enum MarkType
    {
        MerBold = 0,
        MerProtect,
        MerGuerrilla,
        Boss,
        Taunt,
    }

    /// <summary>
    /// 剑灵释放技能
    /// </summary>
    public GameObject atkSP;
    /// <summary>
    /// 血量
    /// </summary>
    public SpriteRenderer healthBar;
    /// <summary>
    /// 按血量百分比缩放
    /// </summary>
    private Vector3 healthScale;
    /// <summary>
    /// This is the controller on the parent object. Update retries the lookup while it is null.
    /// </summary>
    private ControllerBase enemy;
    /// <summary> 是否是boss类型的血条 </summary>
    private bool _isBoss = false;
    /// <summary> 当前显示的标记 </summary>
    private GameObject Mark = null;

    private void Start()
    {
        enemy = transform.parent.GetComponent<ControllerBase>();
        healthScale = healthBar.transform.localScale;
        healthBar.material.color = Color.green;
    }

    private void Update()
    {
        if (enemy == null)
        {
            enemy = transform.parent.GetComponent<ControllerBase>();
        }
        if (enemy != null)
        {
            // The bar copies its owner's sorting order every frame, so it layers with the
            // character.
            healthBar.GetComponent<Renderer>().sortingOrder = enemy.GetComponent<Renderer>().sortingOrder;
            if (Mark != null) {
                // The mark is turned 180 degrees around y while the owner faces right.
                if (enemy.FaceToRight) {
                    Mark.transform.localEulerAngles = new Vector3 (0, 180, 0);
                } else {
                    Mark.transform.localEulerAngles = new Vector3 (0, 0, 0);
                }
            }
        }
    }

    /// <summary>
    /// 更新血条
    /// </summary>
    public void UpdateHealthBar(float percent)
    {
        // The color goes from green toward red as percent falls, and the width is 2.5 times
        // percent. For example, 0.4 gives width 1.0 and a color 60 percent of the way to red.
        // percent is expected in 0 to 1.
        healthBar.material.color = Color.Lerp(Color.green, Color.red, 1 - percent);
        healthBar.transform.localScale = new Vector3(2.5f * percent,1,1);
    }

    /// <summary> 显示头上标记 </summary>
    public void SetMark(MarkType mark) {
        // Only one mark exists at a time, so the previous one is destroyed first.
        if (Mark != null) {
            GameObject.Destroy (Mark);
            Mark = null;
        }
        string path;
        // All three Mer types share the bold mark prefab. Any other value falls back to the boss
        // mark.
        switch (mark) {
        case MarkType.Boss:
            path = "Materials/BossMark";
            break;
        case MarkType.MerBold:
        case MarkType.MerProtect:
        case MarkType.MerGuerrilla:
            path = "Materials/BoldMark";
            break;
        case MarkType.Taunt:
            path = "Materials/TauntMark";
            break;
        default:
            path = "Materials/BossMark";
            break;
        }
        // The prefab is loaded from Resources and parented here at the local origin with double
        // scale.
        Mark = GameObject.Instantiate (Resources.Load (path)) as GameObject;
        Mark.transform.SetParent (this.transform);
        Mark.transform.localPosition = new Vector3 (0, 0, 0);
        Mark.transform.localScale = Vector3.one * 2;
        if (mark == MarkType.Taunt) {
            // A taunt mark pulses its alpha to 0.4 and back every 0.6 seconds, without end.
            Mark.GetComponent<SpriteRenderer> ().DOFade (0.4f, 0.6f).SetLoops (-1, LoopType.Yoyo);
        }
    }

    /// <summary>
    /// 隐藏标记
    /// </summary>
    public void HideMark()
    {
        // Clearing the reference means Update and SetMark treat the owner as having no mark.
        GameObject.Destroy(Mark);
        Mark = null;
    }
}
