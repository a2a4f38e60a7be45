// J23 mail: the welcome gift's attachment is taken once.
using Xunit;
using static Journeys;

public class MailTest
{
    [Fact]
    public void AMailsAttachmentIsTakenOnce()
    {
        const string panel = "UI Root/EmailPanel(Clone)";
        var output = Game.Play(AfterTheTutorial(), Script(Return, new[]
        {
            "click UI Root/EmailBtn", "wait 1", "click " + panel + "/EmailItems/EmailItem#2", "show " + panel,
            "click " + panel + "/ReceiveBtn", "wait 1", "show " + panel + "/EquipCompose(Clone)", "show " + panel + "/EmailItems", "click " + panel + "/ReceiveBtn",
        }));
        Assert.Contains("TitleLabel [获取道具]", output);
        Assert.Contains("NameLabel [[0dfaff]技能石[-] [DEDA78]X 5[-]]", output);
        Assert.Contains("no active object " + panel + "/ReceiveBtn", output);
    }
}
