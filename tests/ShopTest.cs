// J16 item shop: a purchase refused when short, one paid for with gold, and the refresh's rising price; a diamond item
// refused when short, its dialog offering the recharge store; a row bought out is restocked at 12:00.
using Xunit;
using static Journeys;

public class ShopTest
{
    [Fact]
    public void AnItemIsRefusedWhenShortBoughtWithGoldAndTheRefreshPriceRises()
    {
        var output = Game.Play(AfterTheTutorial(), Script(Return, new[]
        {
            "click UI Root/Map/Shop", "wait 1",
            "click UI Root/ShopPanel(Clone)/ShopItems/ShopItem", "click UI Root/ShopPanel(Clone)/BuyPanel/BuyBtn", "show Tips(Clone)",
            "click UI Root/ShopPanel(Clone)/GoldAddBtn", "click UI Root/DiamondToGold(Clone)/BuyBtn", "click UI Root/DiamondToGold(Clone)/BuyBtn",
            "click UI Root/DiamondToGold(Clone)/CloseBtn",
            "click UI Root/ShopPanel(Clone)/ShopItems/ShopItem", "click UI Root/ShopPanel(Clone)/BuyPanel/BuyBtn", "wait 1",
            "show UI Root/ShopPanel(Clone)/EquipCompose(Clone)", "click UI Root/ShopPanel(Clone)/EquipCompose(Clone)/EquipComposeBtn",
            "show UI Root/ShopPanel(Clone)/GoldLabel",
            "click UI Root/ShopPanel(Clone)/RefreshBtn", "show UI Root/ShopPanel(Clone)/RefreshPanel",
            "click UI Root/ShopPanel(Clone)/RefreshPanel/SureBtn", "show UI Root/ShopPanel(Clone)/DiamondLabel",
            "click UI Root/ShopPanel(Clone)/RefreshBtn", "click UI Root/ShopPanel(Clone)/RefreshPanel/SureBtn", "show Dailog(Clone)",
            "click Dailog(Clone)/noBtn", "click UI Root/ShopPanel(Clone)/ShopItems/ShopItem#7", "show UI Root/ShopPanel(Clone)/BuyPanel/DescLabel",
            "click UI Root/ShopPanel(Clone)/BuyPanel/BuyBtn", "click Dailog(Clone)/yesBtn", "show UI Root/RechargeStorePanel(Clone)/RechargeStoreItems",
        }));
        Assert.Contains("label [金币不足]", output);
        Assert.Contains("NameLabel [[0dfaff]技能石[-] [DEDA78]X 8[-]]", output);   // 16000 gold of the 22000 traded for
        Assert.Contains("GoldLabel [6000]", output);
        Assert.Contains("Label [刷新需要耗费50钻石]", output);
        Assert.Contains("DiamondLabel [30]", output);                              // 100 - 20 for gold - 50
        Assert.Contains("text [钻石不足，请充值钻石!]", output);
        Assert.Contains("DescLabel [[DEDA78]购买[-][0dfaff]白银护甲[-][DEDA78],需要100钻石[-]]", output);   // a diamond item of the new stock
        Assert.Contains("BuyBtnTxtLabel [月卡 ￥30]", output);                     // its short dialog's yes opens the recharge store
    }

    [Fact]
    public void ARowBoughtOutIsRestockedAtTheFirstLoginAfterNoonNotBefore()
    {
        var data = AfterTheTutorial();
        var row = "UI Root/ShopPanel(Clone)/ShopItems/ShopItem#2";
        string[] shop = { "click UI Root/SevenDaySignPanel(Clone)/BackBtn", "show UI Root/RedPoints14", "click UI Root/Map/Shop", "wait 1", "show " + row };
        Game.PlayAt(data, "2030-01-08T10:00:00+08:00", Script(Return, shop, new[] { "click " + row, "click UI Root/ShopPanel(Clone)/BuyPanel/BuyBtn", "wait 1" }));
        var before = Game.PlayAt(data, "2030-01-08T11:00:00+08:00", Script(Return, shop));
        Assert.Contains("SellOutIcon", before);
        Assert.DoesNotMatch("(?m)^RedPoints14", before);                          // the hub's shop red dot
        var after = Game.PlayAt(data, "2030-01-08T13:00:00+08:00", Script(Return, shop));
        Assert.DoesNotContain("SellOutIcon", after);
        Assert.Matches("(?m)^RedPoints14", after);
    }
}
