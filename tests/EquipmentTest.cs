// J10 equipment: the strengthen guide's first strengthen raises the helmet and the player's stats; a strengthen fails as
// the strengthen table's odds say (the engine stand-in's Random is seeded, so a run draws the same); once the strengthen
// stones run out (one-key to level 10, then on past it) strengthening is refused. A ring bought in the shop is worn by
// the new item's guide and the stats rise; suit 2 keeps the old ring; no fashion yet; a chip's suit is its armour's. At
// level 10 the advance guide leads to an advance paid with the helmet's four chips; without chips (and below level 10
// again) the next one is refused.
using Xunit;
using static Journeys;

public class EquipmentTest
{
    const string Panel = "UI Root/EquipPanel(Clone)/";

    [Fact]
    public void AStrengthenRaisesTheStatsAndIsRefusedWhenTheStonesRunOut()
    {
        var output = Game.Play(AfterTheTutorial(), Script(Return, new[]
        {
            "click UI Root/SevenDaySignPanel(Clone)/BackBtn", "wait 3",
            "click UI Root/ExquipmentBtn", "wait 1", "show " + Panel + "property/hp",
            "click " + Panel + "StrengthenBtn", "wait 1", "show NewGamePanel(Clone)/UIRoot",
            "click NewGamePanel(Clone)/HightLight/StrengthenBtn", "show Tips(Clone)", "wait 1",
            "show " + Panel + "property/hp", "show " + Panel + "Strengthen/current", "show " + Panel + "Strengthen/strengthItem/num",
            "click " + Panel + "Strengthen/OneKeyStrengthenBtn", "wait 1", "click " + Panel + "Strengthen/StrengthenEnd/StrengthenEndBtn",
            "click Dailog(Clone)/sureBtn",
            "click " + Panel + "Strengthen/OneKeyStrengthenBtn", "click Dailog(Clone)/yesBtn", "wait 1",
            "show " + Panel + "Strengthen/StrengthenEnd/DescLabel", "click " + Panel + "Strengthen/StrengthenEnd/StrengthenEndBtn", "wait 2",
            "click " + Panel + "Strengthen/StrengthenBtn", "show Tips(Clone)",
            "show " + Panel + "Strengthen/strengthItem/num",
        }));
        Assert.Contains("hp [4410]", output);
        Assert.Contains("tipLabel [点击强化，消耗强化符可提升强化等级", output);   // the strengthen guide
        Assert.Contains("label [强化成功]", output);
        Assert.Contains("hp [4425]", output);                 // the helmet's 300 hp rose by 5% to 315
        Assert.Contains("pros0 [315]", output);
        Assert.Contains("lv [2]", output);
        Assert.Contains("num [39]", output);                  // one of the forty stones spent
        Assert.Contains("强化符不足，强化终止，请前往商店购买材料", output);
        Assert.Contains("label [强化符不足，请前往商店购买材料]", output);
        Assert.Contains("num [0]", output);
        Assert.Matches(@"\[D40017\]强化到\d+级失败，消耗强化符\d", output);   // a failed strengthen still costs its stones
    }

    [Fact]
    public void ABoughtRingIsWornThroughItsGuideTheStatsRiseAndSuitTwoKeepsTheOldRing()
    {
        var data = AfterTheTutorial();
        var output = Game.Play(data, Script(Return, new[]
        {
            "click UI Root/SevenDaySignPanel(Clone)/BackBtn", "wait 3",
            "click UI Root/Map/Shop", "wait 1", "click UI Root/ShopPanel(Clone)/ShopItems/ShopItem#7",   // 白银戒指 for the story's 100 diamonds
            "click UI Root/ShopPanel(Clone)/BuyPanel/BuyBtn", "wait 1", "click UI Root/ShopPanel(Clone)/BackBtn", "wait 1",
            "click UI Root/ExquipmentBtn", "wait 1", "show " + Panel + "property/atk",
            "click " + Panel + "TipPanel/TipSureBtn", "click NewGamePanel(Clone)/HightLight/StrengthenBtn", "wait 1",
            "click NewGamePanel(Clone)/HightLight/StrengthenBtn", "wait 1", "show NewGamePanel(Clone)/UIRoot",
            "click NewGamePanel(Clone)/HightLight/UseBtn", "wait 1", "show " + Panel + "property/atk", "show " + Panel + "Ring/NameLabel",
            "show UI Root/BattleNum/PowerNum",
            "click " + Panel + "SuitBtn2", "show " + Panel + "property/atk", "show " + Panel + "Ring/NameLabel",
            "click " + Panel + "SuitBtn1", "show " + Panel + "property/atk",
            "click " + Panel + "EquipExplainBtn", "show " + Panel + "TipPanel", "click " + Panel + "TipPanel/TipSureBtn",
            "click " + Panel + "LatestFashionBtn", "show Tips(Clone)",
            "click " + Panel + "Clothes", "click " + Panel + "ItemList/item#2", "click " + Panel + "SuitShowBtn", "show " + Panel + "SuitPanel/TitleLabel",
            "click " + Panel + "BackBtn", "wait 1", "show UI Root/EquipPanel(Clone)",
        }));
        Assert.Contains("atk [560]", output);
        Assert.Contains("tipLabel [点击装备，可更换当前装备]", output);   // the new item's guide
        Assert.Contains("atk [[b9ff00]610[-]]", output);                // the silver ring's 75 attack for the bronze one's 25
        Assert.Contains("NameLabel [[0dfaff]白银戒指[-]]", output);
        Assert.Contains("Arrow <EquipUpUp>", output);                   // the power label rises
        Assert.Contains("NameLabel [[b9ff00]青铜戒指[-]]", output);     // suit 2
        Assert.Contains("atk [610]", output);                           // suit 1 again
        Assert.Contains("TipSureBtn", output);
        Assert.Contains("label [尚未获得时装，充值VIP15赠送时装齐天大圣套！]", output);
        Assert.Contains("TitleLabel [白银套装]", output);                // a chip (白银护甲碎片) shows the suit of the armour it makes
        Assert.Contains("no active object UI Root/EquipPanel(Clone)", output);
        // saved: the next login shows the ring worn
        var again = Game.Play(data, Script(Return, new[]
        {
            "click UI Root/SevenDaySignPanel(Clone)/BackBtn", "wait 3", "click UI Root/ExquipmentBtn", "wait 1", "show " + Panel + "Ring/NameLabel",
        }));
        Assert.Contains("NameLabel [[0dfaff]白银戒指[-]]", again);
    }

    [Fact]
    public void AtLevelTenTheGuideLeadsToAnAdvanceWithTheChipsAndWithoutThemTheNextIsRefused()
    {
        var output = Game.Play(AfterTheTutorial(), Script(Return, new[]
        {
            "click UI Root/SevenDaySignPanel(Clone)/BackBtn", "wait 3",
            "click UI Root/ExquipmentBtn", "wait 1", "click " + Panel + "StrengthenBtn", "wait 1", "click NewGamePanel(Clone)/HightLight/StrengthenBtn", "wait 1",
            "click " + Panel + "Strengthen/OneKeyStrengthenBtn", "click " + Panel + "Strengthen/StrengthenEnd/StrengthenEndBtn", "click Dailog(Clone)/sureBtn",
            "click " + Panel + "Strengthen/StrengthenCancelBtn", "wait 1", "show NewGamePanel(Clone)/UIRoot",
            "click NewGamePanel(Clone)/HightLight/AdvancedBtn", "wait 1", "show NewGamePanel(Clone)/UIRoot", "show " + Panel + "Advanced/chips",
            "click NewGamePanel(Clone)/HightLight/AdvancedBtn", "wait 1", "show " + Panel + "Equipment/NameLabel", "show " + Panel + "Head/LevelLabel",
            "click " + Panel + "AdvancedBtn", "show " + Panel + "Advanced/chips", "click " + Panel + "Advanced/AdvancedBtn", "show Tips(Clone)",
            "show " + Panel + "Head/AdvancedLevel",
        }));
        Assert.Contains("tipLabel [点击进阶，可进入进阶界面]", output);
        Assert.Contains("tipLabel [点击进阶，消耗进阶材料和装备碎片", output);
        Assert.Contains("num [4]\n  ChipIcon\n  needNum [4]", output.Replace("\r", ""));    // the helmet's own four chips
        Assert.Contains("NameLabel [[b9ff00]青铜头盔  [b9ff00]绿 +1阶[-]]", output);
        Assert.Contains("LevelLabel [Lv.1]", output);                                            // an advance starts the level again
        Assert.Contains("num [0]\n  ChipIcon\n  needNum [10]", output.Replace("\r", ""));   // spent; the next rank asks ten and two advance stones
        Assert.Contains("label [此装备必须强化到10级才能进阶]", output);
        Assert.Contains("AdvancedLevel [[b9ff00]+1]", output);
        Assert.DoesNotContain("+2]", output);
    }
}
