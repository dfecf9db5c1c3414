using System;
using ElraRo.Base;

/// <summary>
/// The members that RegistrySectionCleaner's copy of the registry fix uses, handing on to the same
/// parts as RegistryCleaner's copy.
/// </summary>
public sealed partial class RegistrySectionCleaner
{
    private readonly ShortcutHelper fileManager = new ShortcutHelper();

    /// <summary>
    /// Called after each item with the running count (= RegistryCleaner.OnFix_RegList_Result).
    /// </summary>
    public Action<int, ScanResult> OnFix_RegList_Result;

    private static string DefaultValueName
    {
        get { return RegistryCleaner.winDefault; }
    }

    private void Report(int done, ScanResult result)
    {
        if (OnFix_RegList_Result != null)
        {
            OnFix_RegList_Result(done, result);
        }
    }

    // The program has no anti-keylogger to switch off while a category is cleaned.
    private void ToggleAntiKeyLoggerStatus(cEnumsAll.ScanCategories category)
    {
    }

    private void RestoreAntiKeyLoggerStatus(cEnumsAll.ScanCategories category)
    {
    }
}
