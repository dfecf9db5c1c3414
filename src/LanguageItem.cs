/// <summary>
/// An entry of a language list on screen.
/// </summary>
public sealed class LanguageItem
{
    public int LanguageId { get; set; }

    public string Lang { get; set; }

    public string DisplayName { get; set; }

    public string GetCode()
    {
        return Lang;
    }
}
