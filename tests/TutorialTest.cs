// J4 tutorial battle: a new character plays GameSceneTutorial through to the world map.
using Xunit;
using static Journeys;

public class TutorialTest
{
    [Fact]
    public void ANewCharacterPlaysTheTutorialThroughToTheWorldMap()
    {
        var data = Game.NewDataFolder();
        var output = Game.Play(data, Script(Register, LogIn("secret1"), NewCharacter, ReadStory(), Tutorial, new[] { "scene" }));
        Assert.Contains("TipsLabel [点击技能按钮，施放技能]", output);
        Assert.Contains("TipsLabel [光标到达中间时点击，封印敌人]", output);
        Assert.Contains("ForceResultType.Perfect", output);
        Assert.Equal("WorldMap", LastScene(output));
        // done once: logging in again goes straight to the world map
        Assert.Equal("WorldMap", LastScene(Game.Play(data, Script(Return, new[] { "scene" }))));
    }
}
