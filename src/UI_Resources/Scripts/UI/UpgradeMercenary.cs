using UnityEngine;

/// <summary>
/// 佣兵升级 / 进阶确认界面：显示当前与目标等级（星级）的属性
/// </summary>
public class UpgradeMercenary : MonoBehaviour
{
    public bool IsAdvanced;//true 进阶界面（星级），false 升级界面（等级）

    public UILabel CrtLabel;//当前等级
    public UILabel NextLabel;//目标等级

    public RolePropertyUI CrtPro;//当前属性
    public RolePropertyUI NextPro;//目标属性

    public UILabel NeedLabel;//所需金币或碎片

    public void Init(MercenarInfo info, int targetLv)
    {
        MercenarInfo next;
        if (IsAdvanced)
        {
            next = new MercenarInfo(info.GetId(), info.GetLv(false), targetLv, info.GetState());
            CrtLabel.text = info.GetStarLv() + "";
            NextLabel.text = targetLv + "";
            string color = info.GetChips() >= info.GetlevupNeedChip() ? "[DEDA78]" : "[FF0000]";
            NeedLabel.text = color + info.GetChips() + "[-]/" + info.GetlevupNeedChip();
        }
        else
        {
            next = new MercenarInfo(info.GetId(), targetLv, info.GetStarLv(), info.GetState());
            CrtLabel.text = "Lv." + info.GetLv(false);
            NextLabel.text = "Lv." + targetLv;
            NeedLabel.text = info.GetOneKeyLevupNeedGold(targetLv) + "";
        }
        CrtPro.Init(info.GetProperty());
        NextPro.Init(next.GetProperty());
    }
}
