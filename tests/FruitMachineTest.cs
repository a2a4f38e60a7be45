// J20 fruit machine: the bet is 200 diamonds; a new player's 100 can't start it (DiamondAddBtn opens the store), but with the
// launch event's level rewards (350) a spin runs and pays what the cell the light stopped on shows; Reset closes the prize note.
using System.Text.RegularExpressions;
using Xunit;
using static Journeys;

public class FruitMachineTest
{
    const string Panel = "UI Root/FruitLuckDraw(Clone)";

    [Fact]
    public void TheFruitMachineShowsItsRingAndRefusesASpinWithoutTheBet()
    {
        var output = Game.Play(AfterTheTutorial(), Script(Return, new[]
        {
            "click UI Root/FruitBtn", "wait 1", "show " + Panel + "/BetCountLabel",
            "click " + Panel + "/StartBtn", "show Dailog(Clone)", "show " + Panel + "/DaimondLabel",
            "click " + Panel + "/DiamondAddBtn", "wait 1", "show UI Root/RechargeStorePanel(Clone)/RechargeStoreItems",
        }));
        Assert.Contains("BetCountLabel [200]", output);
        Assert.Contains("text [钻石不足，请充值钻石!]", output);
        Assert.Contains("DaimondLabel [100]", output);
        Assert.Contains("PayDiaLabel [60]", output);                         // DiamondAddBtn: the recharge store
    }

    [Fact]
    public void ASpinWithEarnedDiamondsPaysWhatItsCellShows()
    {
        var output = Game.Play(AfterTheTutorial(), Script(Return, LevelRewards, new[]
        {
            "show UI Root/diamond",
            "click UI Root/FruitBtn", "wait 1", "click " + Panel + "/StartBtn", "wait 12",
            "show " + Panel + "/Items", "show " + Panel + "/ShowLuckDrawCountLabel", "show " + Panel + "/DaimondLabel",
            "click " + Panel + "/ShowLuckDraw/Reset", "show " + Panel + "/ShowLuckDraw",
            "click " + Panel + "/BackBtn", "wait 1", "click UI Root/SevenDaySignPanel(Clone)/BackBtn", "wait 1",
            "click UI Root/ExquipmentBtn", "wait 1", "click UI Root/EquipPanel(Clone)/LatestFashionBtn", "wait 1",
            "show UI Root/EquipPanel(Clone)/Weapon",
        }));
        Assert.Contains("diamond [350]", output);
        Assert.Contains("DaimondLabel [150]", output);                       // the 200 bet taken
        int stop = int.Parse(Regex.Match(output, @"^(\d+)$", RegexOptions.Multiline).Groups[1].Value);   // FruitsLuckDraw logs where the light stopped
        string items = output.Substring(output.IndexOf("\nItems\n"));
        string cell = items.Split("FruitLuckDrawItem(Clone)")[stop + 1];
        Assert.Equal(10, stop);                                              // the stand-in's fixed seed: the suit's cell
        Assert.Contains("EquipPlayer", cell);                                // the ring shows the suit there
        Assert.Contains("ShowLuckDrawCountLabel [[D40017]获得 齐天大圣套装[-]]", output);
        Assert.Contains("no active object " + Panel + "/ShowLuckDraw)", output);   // its Reset closed the prize note
        Assert.Contains("NameLabel [[ff0000]齐天大圣武器[-]]", output);       // the suit reached the bag and is worn as the fashion
    }
}
