using System.Reflection;

/// <summary>
/// A loading-screen tip. Content is a localization key (or the text itself when no key matches);
/// '#' stands for a comma in the text.
/// </summary>
[Obfuscation(Exclude = true)]
public class TipsData
{
    public string Content = string.Empty;

    // Kept on the weakest devices as well.
    public bool isYable;

    public string GetContent()
    {
        return LocalizationText.GetLocalizeTextByKey(Content, Content).Replace('#', ',');
    }
}
