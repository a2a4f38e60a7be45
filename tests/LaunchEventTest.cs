// J27 launch events: the pages switch; the level rewards due (20 and 30) pay once, those not yet due (40+) pay nothing.
using Xunit;
using static Journeys;

public class LaunchEventTest
{
    [Fact]
    public void TheDueLevelRewardsPayOnceAndTheUndueOnesNothing()
    {
        var output = Game.Play(AfterTheTutorial(), Script(Return, new[]
        {
            "click UI Root/ActivityBtn", "wait 1", "show UI Root/OpenServiceAward(Clone)/Page0",
            "click UI Root/OpenServiceAward(Clone)/AwardBtn7", "show UI Root/OpenServiceAward(Clone)/Page7",
            "click UI Root/OpenServiceAward(Clone)/AwardBtn1", "show UI Root/OpenServiceAward(Clone)/Page1",
            "click UI Root/OpenServiceAward(Clone)/Page1/ReceiveBtn", "show UI Root/EquipCompose(Clone)",
            "click UI Root/EquipCompose(Clone)/EquipComposeBtn", "show UI Root/EquipCompose(Clone)",
            "click UI Root/EquipCompose(Clone)/EquipComposeBtn",
            "click UI Root/OpenServiceAward(Clone)/Page1/ReceiveBtn", "show UI Root/EquipCompose(Clone)",   // again: nothing more
            "click UI Root/OpenServiceAward(Clone)/BackBtn", "show UI Root/diamond",
        }));
        Assert.Contains("Icons0 <Equip", output);                 // first recharge page
        Assert.Contains("CountLabel [100颗]", output);            // total spend page
        Assert.Contains("NameLabel [[f22fff]钻石[-] [DEDA78]X 100[-]]", output);
        Assert.Contains("NameLabel [[f22fff]钻石[-] [DEDA78]X 150[-]]", output);
        Assert.Contains("diamond [350]", output);                 // 100 + 100 + 150, once
    }

    [Fact]
    public void ATotalSpendTierIsRefusedBeforeItIsReachedAndTakenOnce()
    {
        const string Tier = "UI Root/OpenServiceAward(Clone)/Page7/Items/TotalUseDiamondItem(Clone)";
        string[] page = { "click UI Root/ActivityBtn", "wait 1", "click UI Root/OpenServiceAward(Clone)/AwardBtn7" };
        var output = Game.Play(AfterTheTutorial(), Script(Return, new[] { "click UI Root/SevenDaySignPanel(Clone)/BackBtn" }, page, new[]
        {
            "click " + Tier + "/ReceiveBtn", "click UI Root/OpenServiceAward(Clone)/BackBtn", "wait 1", "click UI Root/Map/Shop", "wait 1",
        }, SpendHundredDiamonds, page, new[] { "click " + Tier + "/ReceiveBtn", "click " + Tier + "/ReceiveBtn", "click UI Root/OpenServiceAward(Clone)/BackBtn", "wait 1", "show UI Root/gold" }));
        Assert.Contains("no active object " + Tier + "/ReceiveBtn", output);   // before 100 are spent, and once taken
        Assert.Contains("gold [20000]", output);                                // the tier's gold, once (not before, not twice)
    }
}
