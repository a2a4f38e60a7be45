// J30 forge: the forge lists the equipment worn; a piece picked there is strengthened with a stone (the page's stats
// move up a level), and the back button returns to the hub.
using Xunit;
using static Journeys;

public class ForgeTest
{
    [Fact]
    public void APiecePickedInTheForgeIsStrengthened()
    {
        const string Panel = "UI Root/ForgePanel(Clone)/";
        var output = Game.Play(AfterTheTutorial(), Script(Return, new[]
        {
            "click UI Root/SevenDaySignPanel(Clone)/BackBtn", "click UI Root/ForgeBtn", "wait 1",
            "click " + Panel + "item#2", "show " + Panel + "Strengthen/current",
            "click " + Panel + "Strengthen/StrengthenBtn", "wait 1", "show " + Panel + "Strengthen/current", "show " + Panel + "Strengthen/strengthItem/num",
            "click " + Panel + "BackBtn", "wait 1", "scene", "show UI Root/ForgePanel(Clone)",
        }));
        Assert.Matches(@"current\r?\n\s+pros0 \[300\]", output);   // the helmet's hp at level 1
        Assert.Matches(@"current\r?\n\s+pros0 \[315\]", output);   // one level up
        Assert.Contains("num [39]", output);      // of the forty strengthen stones
        Assert.Contains("name [青铜头盔]", output);
        Assert.Equal("WorldMap", LastScene(output));
        Assert.Contains("no active object UI Root/ForgePanel(Clone)", output);
    }
}
