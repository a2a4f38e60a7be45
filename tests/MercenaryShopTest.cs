// J15 mercenary shop: three mercenaries with prices; a purchase the player can't pay is refused with its dialog.
using Xunit;
using static Journeys;

public class MercenaryShopTest
{
    [Fact]
    public void TheShopShowsThreeMercenariesAndRefusesAPurchaseWithoutEnoughDiamonds()
    {
        var output = Game.Play(AfterTheTutorial(), Script(Return, new[]
        {
            "click UI Root/MercenaryShopBtn", "wait 1", "show UI Root/MercenaryShop(Clone)/MercenaryShopItems",
            "click UI Root/MercenaryShop(Clone)/MercenaryShopItems/MercenaryShopItem(Clone)/BuyBtn",
            "click UI Root/MercenaryShop(Clone)/BuyPanel/SureBuyBtn",
            "show Dailog(Clone)", "show UI Root/MercenaryShop(Clone)/DiamondLabel",
        }));
        Assert.Equal(3, System.Text.RegularExpressions.Regex.Matches(output, "PriceLabel \\[\\d+钻石\\]").Count);
        Assert.Contains("text [钻石不足，请充值钻石!]", output);
        Assert.Contains("DiamondLabel [100]", output);
    }
}
