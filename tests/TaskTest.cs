// J21 tasks: a reached daily task pays once, its liveness fills the bar.
using Xunit;
using static Journeys;

public class TaskTest
{
    [Fact]
    public void AReachedTaskPaysOnce()
    {
        const string row = "UI Root/TaskPanel(Clone)/DailyTask/TaskItems/TaskItem(Clone)";
        var output = Game.Play(AfterTheTutorial(), Script(Return, new[]
        {
            "click UI Root/TaskBtn", "wait 1", "show " + row,
            "click " + row + "/DoneBtn", "wait 1", "show UI Root/TaskPanel(Clone)/ActiveLabel", "click " + row + "/DoneBtn",
        }));
        Assert.Contains("DescLabel [领取每日扫荡券]", output);
        Assert.Contains("ActiveLabel [5]", output);   // the task's liveness, once
        Assert.Contains("no active object " + row + "/DoneBtn", output);
    }
}
