// J5 world map hub: the player's values, a panel with its guide, chat.
using Xunit;
using static Journeys;

public class HubTest
{
    [Fact]
    public void TheHubShowsThePlayersGoldAndDiamonds()
    {
        var output = Game.Play(AfterTheTutorial(), Script(Return, new[] { "show UI Root/gold", "show UI Root/diamond" }));
        Assert.Contains("gold [0]", output);
        Assert.Contains("diamond [100]", output);   // the story's gift
    }

    [Fact]
    public void AfterTheTutorialTheCharacterPanelOpensWithItsLevelUpGuide()
    {
        var output = Game.Play(AfterTheTutorial(), Script(Return, new[] { "click UI Root/FigureBtn", "show" }));
        Assert.Contains("PlayerPanel(Clone)", output);
        Assert.Contains("tipLabel [点击升级，提升人物等级", output);
    }

    [Fact]
    public void AChatLineComesBackWithTheSendersNickAndAnEmptyOneIsNotSent()
    {
        var output = Game.Play(AfterTheTutorial(), Script(Return, new[]
        {
            "click UI Root/ChatPanel/ShowBtn", "wait 1", "click UI Root/ChatPanel/SendBtn", "show UI Root/ChatPanel/ChatItems",
            "type UI Root/ChatPanel/ChatInputLabel 大家好", "click UI Root/ChatPanel/SendBtn", "wait 1", "show UI Root/ChatPanel/ChatItems",
        }));
        Assert.Contains("输入为空", output);
        Assert.Contains("ChatUILabel [[01CDEF]大家好[-]]", output);
    }
}
