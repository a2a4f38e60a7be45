// J5 world map hub: the player's values, a panel with its guide, chat, a chest won in battle.
using System.Text.RegularExpressions;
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

    [Fact]
    public void AChestWonInBattleUnlocksAndOpensItsDrawsReachTheBag()
    {
        const string chest = "UI Root/TreasurePanel/Items/TreasureItem(Clone)", open = "UI Root/TreasurePanel/TreasureOpen(Clone)";
        var output = Game.Play(AfterTheTutorial(), Script(Return, CampaignTest.ToLevel1, Fight(8), CampaignTest.Won, new[]
        {
            "click UI Root/GameOverScore(Clone)/SureBtn", "wait 3", "click UI Root/BattlePanel(Clone)/BackBtn", "wait 1", "show " + chest,
            "click " + chest, "wait 1", "click NewGamePanel(Clone)/HightLight/TreasureItem(Clone)", "show Dailog(Clone)",
            "click Dailog(Clone)/sureBtn", "wait 2", "show " + open,
            "click " + open + "/TreasureOpenBtn", "click " + open + "/TreasureOpenBtn", "click " + open + "/TreasureOpenBtn", "click UI Root/FigureBtn",
            "click UI Root/PlayerPanel(Clone)/BackBtn", "show UI Root/gold",
        }));
        Assert.Contains("NameLabel [白银宝箱]", output);
        Assert.Contains("NotOpen", output);   // locked until clicked
        Assert.Contains("text [消耗钻石可立刻解锁，本次解锁免费。]", output);   // the first unlock is the guide's, free
        Assert.Contains("TreasureEquipItem(Clone)", output);
        // the drawn gold reaches the purse (the win itself gave 600)
        Assert.Matches(@"NameLabel \[\d+金币\]", output);
        var gold = Regex.Matches(output, @"gold \[(\d+)\]");
        Assert.True(int.Parse(gold[gold.Count - 1].Groups[1].Value) > 600);
    }
}
