// J19 lucky draw: a free silver draw, then none until its timer is up, and again on a later start once it is; a diamond ten-draw
// (2570) refused when short (a new player earns only 250 diamonds on day one, from the launch event; the rest takes days and
// starred campaign maps); a silver ten-draw (90000 gold: day one's seven-day gift and five diamond-to-gold buys) fills the bag.
using System;
using System.Text.RegularExpressions;
using Xunit;
using static Journeys;

public class LuckDrawTest
{
    const string Panel = "UI Root/LuckDraw(Clone)";

    [Fact]
    public void AFreeDrawGivesAnItemThenWaitsForItsTimerAndATenDrawWithoutDiamondsIsRefused()
    {
        var data = AfterTheTutorial();
        var start = DateTimeOffset.Now.AddHours(1);
        var output = Game.PlayAt(data, start.ToString("o"), Script(Return, new[]
        {
            "click UI Root/Map/Forging house", "wait 1",
            "click NewGamePanel(Clone)/HightLight/freeGoldBtn", "wait 2",
            "show UI Root/LuckDrawOne(Clone)/EquipItem", "click UI Root/LuckDrawOne(Clone)/SureBtn",
            "show UI Root/LuckDraw(Clone)/SliverBox", "click UI Root/LuckDraw(Clone)/SliverBox/freeGoldBtn",
            "click UI Root/LuckDraw(Clone)/GoldBox/GoldTenBtn", "show Dailog(Clone)",
        }));
        Assert.Contains("EquipItem\n", output);
        Assert.Matches("NameLabel \\[\\[\\w+\\]\\S+\\[-\\]\\]", output);
        Assert.Matches(@"TimeLabel \[(10分0秒|9分5\d秒)后免费\]", output);   // the timer ticks in real seconds
        Assert.Contains("no active object UI Root/LuckDraw(Clone)/SliverBox/freeGoldBtn", output);
        Assert.Contains("text [钻石不足，请充值钻石!]", output);
        // eleven minutes later the saved draw time has run out: the free draw is there again and draws
        var later = Game.PlayAt(data, start.AddMinutes(11).ToString("o"), Script(Return, new[]
        {
            "click UI Root/Map/Forging house", "wait 1", "show " + Panel + "/SliverBox",
            "click NewGamePanel(Clone)/HightLight/freeGoldBtn", "wait 2", "show UI Root/LuckDrawOne(Clone)/EquipItem",
        }));
        Assert.Contains("FreeTitle", later);
        Assert.DoesNotContain("后免费]", later);
        Assert.Contains("EquipItem\n", later);
    }

    [Fact]
    public void ASilverTenDrawWithEarnedGoldFillsTheBagAndTheBoxesShowWhatTheyGive()
    {
        var data = AfterTheTutorial();
        var buys = new[] { "click UI Root/DiamondToGold(Clone)/BuyBtn" };
        var output = Game.Play(data, Script(Return, new[]
        {
            "click UI Root/SevenDaySignPanel(Clone)/Items/SevenDaySignItem(Clone)/ReceiveBtn", "wait 1",   // 20000 gold
            "click UI Root/SevenDaySignPanel(Clone)/BackBtn", "click UI Root/Map/Forging house", "wait 1",
            "click " + Panel + "/SliverBox/SliverTenBtn", "show Tips(Clone)",
            "click " + Panel + "/SliverBox/SliverItemShow", "show " + Panel + "/ItemShow", "click " + Panel + "/ItemShow/ItemShowBG",
            "click " + Panel + "/GoldBox/GoldItemShow", "show " + Panel + "/ItemShow", "click " + Panel + "/ItemShow/ItemShowBG",
            "show " + Panel + "/ItemShow",
            "click " + Panel + "/SliverBox/FirstDesc/FristDesc", "show EquipItemShow(Clone)", "click EquipItemShow(Clone)/Close",
            "click " + Panel + "/DiamondAddBtn", "wait 1", "show UI Root/RechargeStorePanel(Clone)/RechargeStoreItems",
            "click UI Root/RechargeStorePanel(Clone)/BackBtn",
            "click " + Panel + "/GoldAddBtn", "wait 1",
        }, buys, buys, buys, buys, buys, new[]                                                          // 10000 + 12000 + ... + 18000 gold
        {
            "click UI Root/DiamondToGold(Clone)/CloseBtn", "show " + Panel + "/GoldLabel",
            "click " + Panel + "/SliverBox/SliverTenBtn", "wait 4", "show UI Root/LuckDrawTen(Clone)/ItemList",
            "click UI Root/LuckDrawTen(Clone)/SureBtn", "show " + Panel + "/GoldLabel", "click " + Panel + "/BackBtn", "wait 1",
            "show " + Panel,
        }));
        Assert.Contains("label [金币不足]", output);
        Assert.Contains("NameLabel [[0dfaff]白银武器[-]]", output);                // the silver box's equipment
        Assert.Contains("NameLabel [[f22fff]紫晶武器[-]]", output);                // the gold box's
        Assert.Contains("no active object " + Panel + "/ItemShow)", output);
        Assert.Contains("name [紫晶项链]", output);                                // the first ten-draw's promised item, its tip
        Assert.Contains("PayDiaLabel [60]", output);
        Assert.Contains("GoldLabel [90000]", output);
        string ten = Regex.Match(output, @"\nItemList\n(  .*\n)+").Value;                // the ten revealed one after another
        Assert.Equal(10, Regex.Matches(ten, @"TreasureEquipItem\(Clone\)").Count);
        Assert.Contains("NameLabel [[f22fff]紫晶项链[-]]", ten);
        Assert.Contains("GoldLabel [0]", output);
        Assert.Contains("no active object " + Panel + ")", output);       // BackBtn
        // logging in again: the necklace drawn is in the bag, offered in the equipment panel's necklace list
        var again = Game.Play(data, Script(Return, new[]
        {
            "click UI Root/ExquipmentBtn", "wait 1", "click UI Root/EquipPanel(Clone)/Necklace", "wait 1",
            "show UI Root/EquipPanel(Clone)/ItemList",
        }));
        Assert.Matches(@"EquipIcon <Equip1046>\s+NewIcon\s+PointSprite <\w+>\s+lv \[Lv\.1\]", again);
    }
}
