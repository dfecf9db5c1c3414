/// <summary>
/// The kind of registry problem a registry scan result stands for (ScanResult.Id); it picks how
/// RegistryCleaner fixes the item.
/// </summary>
public enum REG_RESULT_TYPE
{
    ControlAppID,
    ControlProcServer,
    ControlTypeLib,
    ControlInterfaceType,
    ControlInterfaceProxy,
    ControlTypeWin32,
    ControlClassSubOpen,
    ControlClassSubEdit,
    ControlClassSubExt,
    ControlTypeHelp,
    User,
    FullClassName,
    FullClsid,
    FullClsidEmptyRemoveKey,
    FullIcon,
    Font,
    Help,
    Shared,
    Startup,
    Uninstall,
    HistoryExplorer,
    HistoryStart,
    HistoryMenu,
    HistoryLink,
    DeepMs,
    DeepSft,
    Mru,
    SoundStart,
    StartManager,
    AppPaths,
    Vdf,
    FileSystemShortcuts,
}
