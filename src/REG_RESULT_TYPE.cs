/// <summary>
/// The kind of registry problem a registry scan result stands for (ScanResult.Id); it picks how
/// RegistryCleaner fixes the item. The members the registry scan names its sections by (LabelChange)
/// carry the text key of the section's name ([Value]).
/// </summary>
public enum REG_RESULT_TYPE
{
    ControlAppID,
    [Value("IDS_SUBCAT_CONTROL")]
    ControlProcServer,
    ControlTypeLib,
    ControlInterfaceType,
    ControlInterfaceProxy,
    ControlTypeWin32,
    ControlClassSubOpen,
    ControlClassSubEdit,
    ControlClassSubExt,
    ControlTypeHelp,
    [Value("IDS_SUBCAT_USERSOFT")]
    User,
    FullClassName,
    FullClsid,
    FullClsidEmptyRemoveKey,
    FullIcon,
    [Value("IDS_SUBCAT_FONT")]
    Font,
    [Value("IDS_SUBCAT_HELP")]
    Help,
    [Value("IDS_SUBCAT_SHARED")]
    Shared,
    [Value("IDS_SUBCAT_STARTUP")]
    Startup,
    [Value("IDS_SUBCAT_UNINS")]
    Uninstall,
    HistoryExplorer,
    [Value("IDS_SUBCAT_HIST_STU")]
    HistoryStart,
    HistoryMenu,
    HistoryLink,
    [Value("IDS_SUBCAT_DEEPSCAN")]
    DeepMs,
    DeepSft,
    Mru,
    [Value("IDS_SUBCAT_SOUND")]
    SoundStart,
    StartManager,
    [Value("IDS_SUBCAT_SYSSOFT")]
    AppPaths,
    [Value("IDS_SUBCAT_VDF")]
    Vdf,
    FileSystemShortcuts,
}
