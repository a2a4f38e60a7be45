/*
 * Shows one level row in the chip source list. It is greyed when the level is not yet active, and
 * the grey flag is kept so ClipPathway can refuse a Go tap. Level ids above 1000 get an
 * elite-level suffix on the name.
 */
using UnityEngine;

public class ClipPathwayItem : MonoBehaviour {

    public UILabel NameLabel;

    public UILabel MapLabel;

    public Btn btn;

    LevelConfig level;
    bool isGrey = false;

    public void Init(LevelConfig level,GameObject bin)
    {
        this.level = level;
        isGrey =! Singleton<PlayerData>.Instance.GetlevelById(level._id).IsActive();
        GreyUIController.GetInstance().ChangeObjectsToGray(gameObject, isGrey, GreyUIController.AtlasName.WorldMap);
        MapLabel.SetText(level.MapNote);
        NameLabel.text = Singleton<TextTool>.Instance.LanguageForNGUI(level.LevelNote) + (level._id > 1000 ? "（" + Singleton<TextTool>.Instance.LanguageForNGUI("精英关卡") + "）" : "");
        // ClipPathway passes its own gameObject here, so the row's button taps reach
        // ClipPathway.procTouchUp.
        this.btn.bin = bin;
    }

    public LevelConfig GetLevelConfig()
    {
        return level;
    }

    public bool GetIsGrey()
    {
        return isGrey;
    }
}
