// J15 mercenary shop: three mercenaries with prices; a purchase the player can't pay is refused with its dialog, one paid
// with the diamonds of the launch event's level rewards takes them and adds the mercenary (EquipCompose shows it), saved.
using Xunit;
using static Journeys;

public class MercenaryShopTest
{
    const string Shop = "UI Root/MercenaryShop(Clone)/";

    [Fact]
    public void APurchaseWithoutEnoughDiamondsIsRefusedAndOnePaidTakesTheDiamondsAndAddsTheMercenary()
    {
        var data = AfterTheTutorial();
        var output = Game.Play(data, Script(Return, LevelRewards, new[]
        {
            "click UI Root/MercenaryShopBtn", "wait 1", "show " + Shop + "MercenaryShopItems", "show " + Shop + "DiamondLabel",
            // 女武士 at 800 is refused
            "click " + Shop + "MercenaryShopItems/MercenaryShopItem(Clone)/BuyBtn", "click " + Shop + "BuyPanel/SureBuyBtn",
            "show Dailog(Clone)", "click Dailog(Clone)/noBtn",
            // 狼人 at 200 is bought
            "click " + Shop + "MercenaryShopItems/MercenaryShopItem(Clone)#2/BuyBtn", "show " + Shop + "BuyPanel/DescLabel",
            "click " + Shop + "BuyPanel/SureBuyBtn", "show " + Shop + "EquipCompose(Clone)", "show " + Shop + "DiamondLabel",
            "show " + Shop + "MercenaryShopItems/MercenaryShopItem(Clone)#2/PriceLabel",
            "click " + Shop + "EquipCompose(Clone)/EquipComposeBtn", "click " + Shop + "BackBtn", "wait 1",
        }));
        Assert.Equal(3, System.Text.RegularExpressions.Regex.Matches(output, "PriceLabel \\[\\d+钻石\\]").Count);
        Assert.Contains("DiamondLabel [350]", output);
        Assert.Contains("text [钻石不足，请充值钻石!]", output);
        Assert.Contains("DescLabel [[DEDA78]购买[-][b9ff00]狼人[-][DEDA78],需要200钻石[-]]", output);
        Assert.Contains("NameLabel [[b9ff00]狼人[-]]", output);   // EquipCompose: the mercenary added
        Assert.Contains("DiamondLabel [150]", output);
        Assert.Contains("PriceLabel [已购买 ]", output);
        var again = Game.Play(data, Script(Return, new[] { "show UI Root/diamond", "click UI Root/MercenaryShopBtn", "wait 1",
            "show " + Shop + "MercenaryShopItems/MercenaryShopItem(Clone)#2/PriceLabel" }));
        Assert.Contains("diamond [150]", again);
        Assert.Contains("PriceLabel [已购买 ]", again);
    }
}
