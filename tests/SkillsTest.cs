// J12 skills: the panel's guide upgrades a skill with stones, the rest are refused when the stones run out; a locked
// skill's tip names the secret book that unlocks it; the tabs; the battle loadout takes a skill dropped on a slot.
using Xunit;
using static Journeys;

public class SkillsTest
{
    const string Panel = "UI Root/SkillsPanel(Clone)/";

    [Fact]
    public void SkillsUpgradeWithStonesUntilTheyRunOutAndTheLoadoutTakesADroppedSkill()
    {
        var output = Game.Play(AfterTheTutorial(), Script(Return, new[]
        {
            "click UI Root/SevenDaySignPanel(Clone)/BackBtn", "wait 3",
            "click UI Root/SkillBtn", "wait 1", "show " + Panel + "MoneyLabel",
            "click NewGamePanel(Clone)/HightLight/UpSkillBtn", "show " + Panel + "SkillsList/SkillItem",
            "click NewGamePanel(Clone)/HightLight/BackBtn", "wait 1",
            "click UI Root/SkillBtn", "wait 1",
            "click " + Panel + "UpSkill/UpSkillBtn", "click " + Panel + "UpSkill/UpSkillBtn", "click " + Panel + "UpSkill/UpSkillBtn",
            "show " + Panel + "MoneyLabel", "wait 3", "click " + Panel + "UpSkill/UpSkillBtn", "show Tips(Clone)", "show " + Panel + "SkillsList/SkillItem",
            "click " + Panel + "SkillsList/SkillItem#2", "click " + Panel + "SkillsList/SkillItem#2", "show " + Panel + "SkillTipPanel/TipLabel",
            "click " + Panel + "SkillTipPanel/CloseTipBtn",
            "click " + Panel + "PassiveSkillsBtn", "show " + Panel + "SkillDescLabel2", "click " + Panel + "ActiveSkillsBtn",
            "click " + Panel + "ChangeSkillBtn", "wait 1",
            "drop " + Panel + "ArenaSkillPanel(Clone)/SkillsList/ArenaSkillItem " + Panel + "ArenaSkillPanel(Clone)/Skill2",
            "show " + Panel + "ArenaSkillPanel(Clone)", "click " + Panel + "ArenaSkillPanel(Clone)/BackBtn",
        }));
        Assert.Contains("MoneyLabel [[DEDA78]10[-]/1]", output);   // ten stones, the first level costs one
        Assert.Contains("LevelNumLabel [2]", output);
        Assert.Contains("MoneyLabel [[FF0000]0[-]/10]", output);    // 1 + 2 + 3 + 4 stones spent, level 5 costs 10
        Assert.Contains("label [技能石不足]", output);
        Assert.Contains("LevelNumLabel [5]", output);
        Assert.Contains("TipLabel [[DEDA78]将秘籍[-][b9ff00]铁布衫[-][DEDA78]修炼到[-][b9ff00]4[-][DEDA78]级后开启此技能！[-]]", output);
        Assert.Contains("SkillDescLabel2 [生命永久提升100]", output);
        Assert.Contains("Skill2 <SkillIcon3>", output);
        Assert.Contains("挑战关卡使用SkillID：0300", output);
    }

    [Fact]
    public void ALockedSkillOffersNoUpgrade()
    {
        var output = Game.Play(AfterTheTutorial(), Script(Return, new[] { "click UI Root/SevenDaySignPanel(Clone)/BackBtn" }, SkillsGuide,
            new[] { "click UI Root/SkillBtn", "wait 1", "click " + Panel + "SkillsList/SkillItem#2", "show " + Panel }));
        Assert.Contains("SkillNameLabel [裂地斩]", output);   // locked: its unlock shows, its upgrade doesn't
        Assert.Contains("UnlockBtn", output);
        Assert.DoesNotContain("UpSkillBtn", output);
    }
}
