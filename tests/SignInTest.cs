// J24 sign-in: the seven-day gift and the month's first day each pay once today.
using Xunit;
using static Journeys;

public class SignInTest
{
    [Fact]
    public void TheSevenDayAndMonthlySignInsPayOnceADay()
    {
        const string seven = "UI Root/SevenDaySignPanel(Clone)/Items/SevenDaySignItem(Clone)";
        const string month = "UI Root/SignRewardPanel(Clone)/SignRewardItem/item";
        var output = Game.Play(AfterTheTutorial(), Script(Return, new[]
        {
            "click " + seven + "/ReceiveBtn", "wait 1", "click " + seven + "#2/ReceiveBtn", "wait 1", "click UI Root/SevenDaySignPanel(Clone)/BackBtn",
            "click UI Root/SignRewardBtn", "wait 1", "click " + month, "wait 1", "show " + month, "click " + month, "wait 1",
            "click UI Root/SignRewardPanel(Clone)/BackBtn", "wait 1", "show UI Root/gold",
        }));
        Assert.Contains("DayLabel [第1天]", output);
        Assert.Contains("IsDone", output);
        Assert.Contains("gold [25000]", output);   // 20000 (seven-day, day 1) + 5000 (the month's day 1), each once
    }
}
