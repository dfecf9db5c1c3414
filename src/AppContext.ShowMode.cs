using ElraRo.Base;

public static partial class AppContext
{
    /// <summary>
    /// How a copy without a licence is led to purchase when it cleans (setting showmode).
    /// </summary>
    public static cEnumsAll.ShowMode CurrentShowMode { get { return (cEnumsAll.ShowMode)GetSetting("showmode", 0); } }

    /// <summary>
    /// The prompt after a silent launch's scan (setting ppinag).
    /// </summary>
    public static cEnumsAll.NagPopup GetNagPopup()
    {
        return (cEnumsAll.NagPopup)GetSetting("ppinag", 0);
    }
}

public static partial class AppLogger
{
    public static cEnumsAll.ShowMode CurrentShowMode { get { return AppContext.CurrentShowMode; } }
}
