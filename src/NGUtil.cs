/// <summary>Helpers for the screens' NGUI widgets.</summary>
public static class NGUtil
{
    /// <summary>Sets the label's text, localized unless isLocalize is false.</summary>
    public static void SetLblText(UILabel label, string text, bool isLocalize = true)
    {
        label.text = isLocalize ? Localization.Get(text) : text;
    }
}
