// J4 tutorial battle: a new character plays GameSceneTutorial through to the world map; the summoned boss's button is
// back once its 40-second cooldown has run.
using System.Linq;
using Xunit;
using static Journeys;

public class TutorialTest
{
    [Fact]
    public void ANewCharacterPlaysTheTutorialThroughToTheWorldMap()
    {
        var data = Game.NewDataFolder();
        const string BossBtn = "UI Root/GameScenePanel/BossBtn";
        var tutorial = Tutorial.SelectMany(c => c == "click " + BossBtn ? new[] { c, "wait 41", "show " + BossBtn } : new[] { c });
        var output = Game.Play(data, Script(Register, LogIn("secret1"), NewCharacter, ReadStory(), tutorial, new[] { "scene" }));
        Assert.Contains("TipsLabel [点击技能按钮，施放技能]", output);
        Assert.Contains("TipsLabel [光标到达中间时点击，封印敌人]", output);
        Assert.Contains("ForceResultType.Perfect", output);
        Assert.DoesNotContain("no active object " + BossBtn, output);
        Assert.Equal("WorldMap", LastScene(output));
        // done once: logging in again goes straight to the world map
        Assert.Equal("WorldMap", LastScene(Game.Play(data, Script(Return, new[] { "scene" }))));
    }
}
