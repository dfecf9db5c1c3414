using ElraRo.Base;

/// <summary>
/// One language the program offers, as listed in Languages/Languages.txt.
/// </summary>
public sealed class ScanEntry
{
    public string Code { get; set; }

    public string FullName { get; set; }

    public cEnumsAll.Language Language { get; set; }

    public cEnumsAll.Language GetLanguage()
    {
        return Language;
    }
}
