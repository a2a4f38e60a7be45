/*
 * A popup announcing a treasure box reward. The box type indexes parallel name and Spine animation
 * arrays, and index 0 is an empty entry. Tapping the panel closes it and may send a new player on
 * to the box-opening guide.
 */
using UnityEngine;

public class BoxPanel : ButtonInterface {

    public UILabel TitleLabel;
    public SkeletonAnimation BoxIcon;
    private string[] boxNames = new string[]{"","白银宝箱","黄金宝箱","神奇宝箱" };
    private string[] boxIcons = new string[] { "", "baiyin1", "huang1", "big1" };


    public void Init(TreasureInfo info)
    {
        TitleLabel.SetText("恭喜你！获得{0}！", Singleton<TextTool>.Instance.LanguageForNGUI(boxNames[info.GetType()]));
        // Queues the box animation on track 0 without looping and with no delay.
        BoxIcon.state.AddAnimation(0, boxIcons[info.GetType()], false,0);
    }

    public override void procTouchUp(GameObject n)
    {
        switch (n.name)
        {
            case "BoxPanel":
                gameObject.SetActive(false);
                OpenNoviceGuide();
                break;
        }
    }

    /// <summary>
    /// 新手引导
    /// </summary>
    public void OpenNoviceGuide()
    {
        // Only players who still need the OpenBox guide are routed back to the world map with the
        // box-opening transition queued.
        if (Singleton<PlayerData>.Instance.NeedGuide(GuideIndex.OpenBox))
        {
            WorldMapView.SetNextPanel(Transition.ToOpenBox);
            UILoading.LoadingTo("WorldMap");
        }
    }
}
