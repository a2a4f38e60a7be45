using Xunit;

public class BootTest
{
    [Fact]
    public void StartProgramOpensSceneStart()
    {
        Assert.Equal("Start", Game.Run("scene").Trim());
    }
}
