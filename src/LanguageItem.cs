/// <summary>
/// An entry of a language list on screen.
/// </summary>
public sealed class LanguageItem
{
    public int enum_Languages { get; set; }

    public string Lang { get; set; }

    public string strLang { get; set; }

    public string GetCode()
    {
        return Lang;
    }
}
