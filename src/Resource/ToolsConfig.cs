using UnityEngine;

public class ToolsConfig {

    /// <summary>
    /// Same folder prefix that TextTool.ChangeLanguage hardcodes as "Language/".
    /// </summary>
    public static string LANGUAGEPATH = "Language/";
}
