/*
 * Keeps the current language and a key-to-text map, and tells registered UILabels to re-localize
 * when the language changes. ChangeLanguage fills the map from a JSON resource, or empties it for
 * chinese. It then notifies the labels and can save the choice through FileDB. LanguageForNGUI
 * looks keys up in the map.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 多语言切换处理方法
/// </summary>
public class TextTool : Singleton<TextTool> {

    /// <summary>
    /// Holds the labels added by AddListener until Clear; null entries are skipped when notifying.
    /// </summary>
    List<UILabel> labels = new List<UILabel>();

    public static string currentLanguage = "chinese";

    //key value对表
    Dictionary<string, string> laguageMap = new Dictionary<string, string>();

    public void AddListener(UILabel lb )
    {
        labels.Add(lb);
    }

    public void Clear()
    {
        labels.Clear();
    }

    //刷新当前视图为最新语言
    public void Refresh()
    {
        ChangeLanguage(currentLanguage, false);
    }

    /// <summary>
    /// 切换语言
    /// </summary>
    /// <param name="lg"></param>
    /// <param name="save"></param>
    public void ChangeLanguage(string lg, bool save)
    {
        currentLanguage = lg;

        if (lg == "chinese")
        {
            // With an empty map, LanguageForNGUI returns each key unchanged.
            laguageMap.Clear();
        }
        else
        {
            // The path is Language/ plus the name, so lg = english loads Language/english; the
            // JSON must be a list of string-to-string dictionaries.
            TextAsset text = ResourceLoader.loadText("Language/" + lg);

            TinyJSON.Variant json = TinyJSON.JSON.Load(text.text);
            List<Dictionary<string, string>> txtList = json.Make<List<Dictionary<string, string>>>();
            laguageMap = new Dictionary<string, string>();
            laguageMap.Clear();

            string error="";

            for (int i = 0; i < txtList.Count; i++)
            {
                foreach (KeyValuePair<string, string> pair in txtList[i])
                {
                    // The first occurrence wins: if two dictionaries both hold key ok, the second
                    // value is skipped and ok is added to the duplicate report.
                    if (laguageMap.ContainsKey(pair.Key))
                    {
                        error = error + pair.Key + "\n";
                    }
                    else
                    {
                        laguageMap.Add(pair.Key, pair.Value);
                    }
                }
            }

            // This is logged even when no duplicate was found.
            Debug.Log("重复的Key:" + error);
        }

        for (int i = 0; i < labels.Count; i++)
        {
            if (labels[i]!=null)
            {
                labels[i].ChangeLanguge();
            }
        }
       

        if (save)
        {
            // Stored under the FileDB key language.
            FileDB.Save("language", currentLanguage);
        }

    }

    public string LanguageForNGUI(string key)
    {
        // A null or unknown key is returned as is.
        if (key != null && laguageMap.ContainsKey(key))
        {
            return laguageMap[key];
        }
        else
        {
            return key;
        }
    }
}
