// The player's ways through the game, as console commands: the title screen, a new character and its story, the tutorial.
using System.Collections.Generic;
using System.IO;

public static class Journeys
{
    public static readonly string[] Register =
    {
        "wait 3",
        "click UI Root/Start/Login/RegistButton",
        "type UI Root/registBorder(Clone)/name alice",
        "type UI Root/registBorder(Clone)/pwd secret1",
        "click UI Root/registBorder(Clone)/RegistButton",
        "show Tips(Clone)",
    };

    public static string[] LogIn(string password)
    {
        return new[]
        {
            "type UI Root/Start/username alice",
            "type UI Root/Start/password " + password,
            "click UI Root/Start/Login/LoginButton",
        };
    }

    public static readonly string[] NewCharacter =
    {
        "click UI Root/Start/StartGame",
        "click UI Root/Start/Notice/NoticeBack",
        "type UI Root/Start/createAva/username ab",
        "click UI Root/Start/createAva/ok",
        "show Tips(Clone)",
        "click UI Root/Start/createAva/RandomBtn",
        "wait 2",
        "click UI Root/Start/createAva/ok",
    };

    /// <summary>Reads the story through: whichever of the seven plot layouts shows, its button goes on.</summary>
    public static IEnumerable<string> ReadStory()
    {
        string[] buttons = { "Plot1/Mask", "Plot2/Mask", "Plot3/Mask", "Plot4/Mask", "Plot5/LabelBG", "Plot6/Mask", "Plot7/CloseBtn" };
        for (int round = 0; round < 6; round++)
            foreach (var b in buttons) yield return "click PlotPanel(Clone)/" + b;
        yield return "wait 2";
    }

    /// <summary>Quick presses of the attack button, one combo step each (a held button stalls once a monster's hit interrupts).</summary>
    public static IEnumerable<string> Taps(int n)
    {
        for (int i = 0; i < n; i++) yield return "hold BtnAtk 0.1";
    }

    /// <summary>Face left and attack, face right and attack, walk on: each wave comes as the player walks a screen right.</summary>
    public static IEnumerable<string> Fight(int rounds)
    {
        for (int i = 0; i < rounds; i++)
            foreach (var c in new[] { "axis Horizontal -1", "frames 2", "axis Horizontal 0", "hold BtnAtk 1.5", "axis Horizontal 1", "frames 2",
                "axis Horizontal 0", "hold BtnAtk 1.5", "axis Horizontal 1", "wait 1.5", "axis Horizontal 0" })
                yield return c;
        yield return "wait 5";
    }

    /// <summary>The tutorial battle, step by step: walk, attack, a skill, fighting spirit, the summoned boss, the force seal.</summary>
    public static readonly string[] Tutorial = Script(new[]
    {
        "show UI Root/GameScenePanel/Tips",
        "axis Horizontal 1",
        "wait 1",
        "axis Horizontal 0",
        "show UI Root/GameScenePanel/Tips",
        "wait 2",
        "hold BtnAtk 0.1",
        "show UI Root/GameScenePanel/Tips",
    }, Taps(12), new[]
    {
        "wait 0.5",
        "axis Horizontal 1",
        "wait 1",
        "axis Horizontal 0",
        "show UI Root/GameScenePanel/Tips",
        "wait 1",
        "hold Skill2 0.3",
        "show UI Root/GameScenePanel/Tips",
        "wait 1.5",
        "axis Horizontal 1",
        "wait 1.1",
        "axis Horizontal 0",
        "show UI Root/GameScenePanel/Tips",
        "click NewGamePanel(Clone)/HightLight/FightingSpiritBtn",
        "show UI Root/GameScenePanel/Tips",
        "wait 1",
    }, Taps(15), new[]
    {
        "wait 1",
        "axis Horizontal 1",
        "axis Horizontal 0",
        "wait 1",
        "show UI Root/GameScenePanel/Tips",
        "click UI Root/GameScenePanel/BossBtn",
        "show UI Root/GameScenePanel/Tips",
        "click NewGamePanel(Clone)/HightLight/ForceBtn",
        "wait 2",
        "show UI Root/GameScenePanel/Tips",
        "click NewGamePanel(Clone)/HightLight/ForceIcon",
        "show UI Root/GameScenePanel/Tips",
        "wait 2",
        "hold BtnAtk 2",
        "wait 5"
    });

    /// <summary>On the hub: the launch event's level rewards due to a new player (levels 20 and 30: 350 diamonds) taken.</summary>
    public static readonly string[] LevelRewards =
    {
        "click UI Root/ActivityBtn", "wait 1", "click UI Root/OpenServiceAward(Clone)/AwardBtn1",
        "click UI Root/OpenServiceAward(Clone)/Page1/ReceiveBtn",
        "click UI Root/EquipCompose(Clone)/EquipComposeBtn", "click UI Root/EquipCompose(Clone)/EquipComposeBtn",
        "click UI Root/OpenServiceAward(Clone)/BackBtn",
    };

    /// <summary>In the item shop: two refreshes spend 100 diamonds (the total-spend page's first tier), then back to the hub.</summary>
    public static readonly string[] SpendHundredDiamonds =
    {
        "click UI Root/ShopPanel(Clone)/RefreshBtn", "click UI Root/ShopPanel(Clone)/RefreshPanel/SureBtn",
        "click UI Root/ShopPanel(Clone)/RefreshBtn", "click UI Root/ShopPanel(Clone)/RefreshPanel/SureBtn",
        "click UI Root/ShopPanel(Clone)/BackBtn", "wait 1",
    };

    /// <summary>On the hub: the skills panel's guide, one upgrade, then back (leaving the panel sends the player's power).</summary>
    public static readonly string[] SkillsGuide =
    {
        "click UI Root/SkillBtn", "wait 1", "click NewGamePanel(Clone)/HightLight/UpSkillBtn", "click NewGamePanel(Clone)/HightLight/BackBtn", "wait 1",
    };

    /// <summary>Logging in again with the remembered account.</summary>
    public static readonly string[] Return = { "wait 3", "click UI Root/Start/StartGame", "wait 3" };

    public static string[] Script(params IEnumerable<string>[] parts)
    {
        var all = new List<string>();
        foreach (var p in parts) all.AddRange(p);
        return all.ToArray();
    }

    static string played;
    /// <summary>A data folder whose player has just played the tutorial through; each caller gets its own copy.</summary>
    public static string AfterTheTutorial()
    {
        lock (typeof(Journeys))
        {
            if (played == null)
            {
                var data = Game.NewDataFolder();
                Game.Play(data, Script(Register, LogIn("secret1"), NewCharacter, ReadStory(), Tutorial));
                played = data;
            }
            var copy = Game.NewDataFolder();
            Copy(played, copy);
            return copy;
        }
    }

    static void Copy(string from, string to)
    {
        Directory.CreateDirectory(to);
        foreach (var f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
        foreach (var d in Directory.GetDirectories(from)) Copy(d, Path.Combine(to, Path.GetFileName(d)));
    }

    /// <summary>The last scene name the console printed.</summary>
    public static string LastScene(string output)
    {
        var lines = output.Replace("\r", "").Split('\n');
        for (int i = lines.Length - 1; i >= 0; i--)
            if (lines[i] == "Start" || lines[i] == "GameSceneTutorial" || lines[i] == "WorldMap") return lines[i];
        return "";
    }
}
