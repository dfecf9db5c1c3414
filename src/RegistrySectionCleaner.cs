using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Threading;
using Microsoft.Win32;
using ElraRo.Base;

public sealed partial class RegistrySectionCleaner
{
    /// <summary>
    /// Fixes each registry result by its type; totalDone counts the results handled.
    /// </summary>
    private void FixAllRegistryIssues(List<ScanResult> sResults, ref int totalDone, ref bool resultOk)
    {
        try
        {
            var allIsGood = false;

            // The matching restore sits in the outer finally, so it runs even when the loop
            // throws.
            ToggleAntiKeyLoggerStatus(cEnumsAll.ScanCategories.SystemSpeedup);
            totalDone = 0;
            var regAccess = new cRegMainLight();
            foreach (var result in sResults)
            {
                try
                {
                    var resType = (REG_RESULT_TYPE)result.Id;
                    // Adds a short pause per result, so a list of 1000 results costs at least
                    // about 9 seconds.
                    Thread.Sleep(9);
                    switch (resType)
                    {
                        //these are done in one go
                        case REG_RESULT_TYPE.ControlAppID:
                        case REG_RESULT_TYPE.ControlProcServer:
                        case REG_RESULT_TYPE.ControlTypeLib:
                        case REG_RESULT_TYPE.ControlInterfaceType:
                        case REG_RESULT_TYPE.ControlInterfaceProxy:
                        case REG_RESULT_TYPE.ControlTypeWin32:
                        case REG_RESULT_TYPE.ControlClassSubOpen:
                        case REG_RESULT_TYPE.ControlClassSubEdit:
                        case REG_RESULT_TYPE.User:
                        case REG_RESULT_TYPE.FullClassName:
                        case REG_RESULT_TYPE.FullClsid:
                        case REG_RESULT_TYPE.FullIcon:
                        case REG_RESULT_TYPE.Font:
                        case REG_RESULT_TYPE.Help:
                        case REG_RESULT_TYPE.Shared:
                        case REG_RESULT_TYPE.Startup:
                        case REG_RESULT_TYPE.Uninstall:

                        case REG_RESULT_TYPE.HistoryExplorer:
                        case REG_RESULT_TYPE.HistoryStart:
                        case REG_RESULT_TYPE.HistoryMenu:
                        case REG_RESULT_TYPE.DeepMs:
                        case REG_RESULT_TYPE.DeepSft:
                        case REG_RESULT_TYPE.Mru:
                        case REG_RESULT_TYPE.SoundStart:
                        case REG_RESULT_TYPE.StartManager:

                            // Reset per result so a success from the previous item cannot carry
                            // over.
                            allIsGood = false;

                            AppContext.Log.Write("trying to clean |type:{4} key:{0}\\{1} --  {2}\tdata:{3} ",
                                result.Root.ToString(), result.Key, result.Value, result.Data, resType);

                            // A value named like the default value is mapped to the empty name,
                            // which addresses the key's unnamed default value.
                            if (result.Value.ToLower() == DefaultValueName.ToLower())
                            {
                                result.Value = "";
                                AppContext.Log.Write("trying to clean |isempty:{4} key:{0}\\{1} --  {2}\tdata:{3} ",
                                    result.Root.ToString(), result.Key, result.Value, result.Data,
                                    regAccess.hasSubKeys(result.Root, result.Key));

                                // The whole key tree is removed only when its default value is empty
                                // and the key still has subkeys.
                                if (string.IsNullOrEmpty(regAccess.getRegValueStr(result.Root, result.Key, result.Value)))
                                    // only if the key's default value is empty
                                    if (regAccess.hasSubKeys(result.Root,
                                        result.Key)) // and the key still has subkeys
                                    {
                                        allIsGood = regAccess.RemoveKeyTree(result.Root, result.Key);
                                    }
                            }

                            if (!allIsGood)
                            {
                                // removeStringValue is tried twice before falling back to a direct DeleteValue
                                // through a writable handle.
                                allIsGood = regAccess.removeStringValue(result.Root, result.Key,
                                    result.Value);
                                if (!allIsGood)
                                {
                                    allIsGood = regAccess.removeStringValue(result.Root, result.Key,
                                        result.Value);
                                    if (!allIsGood)
                                    {
                                        using (var key = AppContext.Utilities.OpenRootKey(result.Root)
                                            .OpenSubKey(result.Key, true))
                                        {
                                            key?.DeleteValue(result.Value);
                                            allIsGood = key != null;
                                        }
                                    }
                                }
                            }


                            totalDone++;
                            result.Cleaned = allIsGood ? 1 : 0;
                            Report(totalDone, result);
                            break;

                        // These types remove the whole key rather than a single value.
                        case REG_RESULT_TYPE.ControlTypeHelp:
                        case REG_RESULT_TYPE.ControlClassSubExt:
                        case REG_RESULT_TYPE.HistoryLink:
                        case REG_RESULT_TYPE.AppPaths:
                        case REG_RESULT_TYPE.FullClsidEmptyRemoveKey:
                            allIsGood = false;

                            AppContext.Log.Write("trying to clean |type:{4} key:{0}\\{1} --  {2}\tdata:{3} ",
                                result.Root.ToString(), result.Key, result.Value, result.Data, resType);

                            allIsGood = regAccess.RemoveKeyTree(result.Root, result.Key);
                            if (!allIsGood)
                            {
                                using (RegistryKey subKey = AppContext.Utilities.OpenRootKey(result.Root)
                                    .OpenSubKey(result.Key, true))
                                if (subKey != null)
                                {
                                    // An empty subkey name here makes DeleteSubKeyTree act on the
                                    // opened key itself.
                                    subKey.DeleteSubKeyTree("");
                                    allIsGood = true;
                                }
                            }

                            if (!allIsGood)
                                allIsGood = regAccess.removeStringValue(result.Root, result.Key,
                                    result.Value);

                            totalDone++;
                            result.Cleaned = allIsGood ? 1 : 0;
                            Report(totalDone, result);
                            break;

                        case REG_RESULT_TYPE.Vdf:
                            allIsGood = regAccess.removeStringValue(result.Root, result.Key, result.Value);
                            // Runs whether or not the removal succeeded.
                            regAccess.setStringValue(result.Root, result.Key, "VDD", "");
                            totalDone++;
                            result.Cleaned = allIsGood ? 1 : 0;
                            Report(totalDone, result);
                            break;

                        case REG_RESULT_TYPE.FileSystemShortcuts:
                            // Counted before the deletion attempt, unlike the registry cases.
                            totalDone++;
                            var fPath = result.Key;
                            // The stored Key holds a file path, which is split into folder and
                            // file name.
                            allIsGood = fileManager.RemoveLink(Path.GetDirectoryName(fPath),
                                Path.GetFileName(fPath));

                            result.Cleaned = allIsGood ? 1 : 0;
                            Report(totalDone, result);
                            break;

                        default:
                            System.Diagnostics.Trace.WriteLine("why here");
                            break;
                    }
                }
                catch (Exception ex)
                {
                    AppContext.Log.Write("cSectionCleaner | FixAllRegistryIssues() inner loop skipped cleaning due to error | ",
                        ex);
                }
            } //loop for every result

            // Set only when the loop finishes; per-item errors are caught inside and do not clear
            // it.
            resultOk = true;
        }
        catch (Exception ex)
        {
            AppContext.Log.Write("cSectionCleaner|FixAllRegistryIssues", ex);
        }
        finally
        {
            RestoreAntiKeyLoggerStatus(cEnumsAll.ScanCategories.SystemSpeedup);
        }
    }
}
