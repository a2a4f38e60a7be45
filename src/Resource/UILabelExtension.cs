using System.Runtime.CompilerServices;

/// <summary>
/// UILabel 多语言设置文字：先用 TextTool 翻译，再格式化
/// </summary>
public static class UILabelExtension
{
    class Source
    {
        public string format;
        public object[] args;
        public string shown;
    }

    //每个 label 最后一次 SetText 的原文，切换语言时重新翻译
    static ConditionalWeakTable<UILabel, Source> sources = new ConditionalWeakTable<UILabel, Source>();

    public static void SetText(this UILabel label, string text)
    {
        SetText(label, text, null);
    }

    public static void SetText(this UILabel label, string format, params object[] args)
    {
        string txt = Singleton<TextTool>.Instance.LanguageForNGUI(format);
        if (args != null)
        {
            txt = string.Format(txt, args);
        }
        label.text = txt;
        sources.AddOrUpdate(label, new Source { format = format, args = args, shown = label.text });
    }

    public static void ChangeLanguge(this UILabel label)
    {
        Source s;
        if (sources.TryGetValue(label, out s) && s.shown == label.text)
        {
            label.SetText(s.format, s.args);
        }
        else
        {
            label.SetText(label.text);
        }
    }
}
