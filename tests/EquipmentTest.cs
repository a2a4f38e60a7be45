// J10 equipment: the strengthen guide's first strengthen raises the helmet and the player's stats; once the strengthen
// stones run out (one-key to level 10, then on past it) strengthening is refused.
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
    }
}
