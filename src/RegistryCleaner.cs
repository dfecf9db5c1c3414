/*
 * Removes the registry entries and shortcut files listed in scan results, one item at a time, and
 * picks the removal strategy from each item's result type. The pass raises a start event with the
 * item count, a result event for each handled item and a finish event after the loop. Between
 * items it checks for pause and stop requests. Registry work goes through a cRegMainLight
 * instance, with direct RegistryKey calls as a fallback. An error on one item is logged and the
 * pass moves on; a separate helper flags strings that contain more than one ':'.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows;
using Microsoft.Win32;
using ElraRo.Base;

[System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]

public sealed partial class RegistryCleaner : CleanerBase
{





    #region "regionRegistry Cleaning"


    /// <summary>
    /// Treats a string with two or more ':' characters as naming more than one root, so "C:\a"
    /// gives false and "C:\a;D:\b" gives true.
    /// </summary>
    private bool HasMultipleRoots(string str)
    {
        var has = false;
        try
        {
            var count = EnumerableExtensions.Count(str, ':');
            if (count > 1)
            {
                Trace.WriteLine(str);
                has = true;
            }
        }
        catch (Exception e)
        {
            // On any exception the method logs it and returns false, so a failure reads as a
            // single root.
            AppContext.Log.WriteLogLine("RegScanners|HasMultipleRoots|", e);
        }

        return has;

    }
    /// <summary>
    /// errorsCount is reset to zero and then incremented once per item that reaches a handled case,
    /// so it counts processed items, not failures. state is set to true only after the loop and the
    /// finish event complete.
    /// </summary>
    private void FixAllRegistryIssues(ref List<ScanResult> input, ref int errorsCount, ref bool state)
    {
        try
        {
            var fix = false;




            // A null list reports zero to the start event, but the foreach below then throws into
            // the outer catch, so neither the finish event nor the state change happens.
            if (OnFix_RegList_Start != null) OnFix_RegList_Start(input != null ? input.Count : 0);

            errorsCount = 0;

            cRegMainLight regMain = new cRegMainLight();
            foreach (var item in input)
            {
                try
                {
                    // The scan result's numeric Id is cast to REG_RESULT_TYPE, and that type
                    // selects the branch below.
                    var cleanType = (REG_RESULT_TYPE)item.Id;

                    // While paused, the loop polls every 250 ms and holds its place in the list.
                    while (PauseApp())
                    {
                        System.Threading.Thread.Sleep(250);
                    }

                    // A stop request ends the loop early, but the finish event still fires and
                    // state still becomes true.
                    if (StopApp())
                    {
                        break;
                    }

                    System.Threading.Thread.Sleep(9);
                    switch (cleanType)
                    {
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
                            fix = false;
                            AppContext.Log.WriteLogLine("trying to clean |type:{4} key:{0}\\{1} --  {2}\tdata:{3} ", item.Root.ToString(), item.Key, item.Value, item.Data, cleanType);
                     
                            // A value name matching winDefault, ignoring case, is rewritten to the
                            // empty name. That empty name is the key's default value, and the
                            // changed item is what the result event receives.
                            if (item.Value.ToLower() == winDefault.ToLower())
                            {
                                item.Value = "";
                                AppContext.Log.WriteLogLine("trying to clean |isempty:{4} key:{0}\\{1} --  {2}\tdata:{3} ", item.Root.ToString(), item.Key, item.Value, item.Data, regMain.hasSubKeys(item.Root, item.Key));
                                // The whole key tree is removed only when the default value reads
                                // as empty and the key has subkeys. Otherwise the flow falls
                                // through to value removal.
                                if (
                                    String.IsNullOrEmpty(
                                        regMain.getRegValueStr(item.Root, item.Key, item.Value)) &&
                                    regMain.hasSubKeys(item.Root, item.Key))
                                {
                                    fix = regMain.RemoveKeyTree(item.Root, item.Key);
                                }
                            }
                            if (!fix)
                            {
                                // Value removal is tried twice through cRegMainLight before
                                // falling back to a direct writable open of the key.
                                fix = regMain.removeStringValue(item.Root, item.Key, item.Value);
                                if (!fix)
                                {
                                    fix = regMain.removeStringValue(item.Root, item.Key, item.Value);
                                }
                                if (!fix)
                                {
                                    RegistryKey subKey;
                                    // The using statement covers the if that follows, so the key
                                    // is disposed whether or not a value was deleted.
                                    using (subKey = AppContext.Utilities.OpenRootKey(item.Root).OpenSubKey(item.Key, true))
                                    if (subKey != null)
                                    {
                                        // DeleteValue throws when the value is missing, which the
                                        // per-item catch absorbs.
                                        subKey.DeleteValue(item.Value);
                                        fix = true;
                                    }
                                }

                            }

                            // If DeleteValue above threw, this line is skipped, so the item gets
                            // no count, no Cleaned flag and no result event.
                            errorsCount += 1;
                            // Cleaned is stored as 1 or 0 so listeners can tell which items were
                            // removed.
                            item.Cleaned = fix ? 1 : 0;
                            if (OnFix_RegList_Result != null) OnFix_RegList_Result(errorsCount, item);

                            break;

                        case REG_RESULT_TYPE.ControlTypeHelp:
                        case REG_RESULT_TYPE.ControlClassSubExt:
                        case REG_RESULT_TYPE.HistoryLink:
                        case REG_RESULT_TYPE.AppPaths:
                        case REG_RESULT_TYPE.FullClsidEmptyRemoveKey:

                            fix = false;
                            AppContext.Log.WriteLogLine("trying to clean |type:{4} key:{0}\\{1} --  {2}\tdata:{3} ", item.Root.ToString(), item.Key, item.Value, item.Data, cleanType);
                            // These types remove the whole key first. A direct subtree delete is
                            // the fallback, and removing the single value is the last resort.
                            fix = regMain.RemoveKeyTree(item.Root, item.Key);
                            if (!fix)
                            {
                                RegistryKey subKey;
                                using (subKey = AppContext.Utilities.OpenRootKey(item.Root).OpenSubKey(item.Key, true))
                                if (subKey != null)
                                {
                                    subKey.DeleteSubKeyTree(String.Empty);
                                    fix = true;
                                }
                            }
                            if (!fix)
                            {
                                fix = regMain.removeStringValue(item.Root, item.Key, item.Value);
                            }

                            errorsCount += 1;
                            item.Cleaned = fix ? 1 : 0;
                            if (OnFix_RegList_Result != null) OnFix_RegList_Result(errorsCount, item);


                            break;

                        case REG_RESULT_TYPE.Vdf:

                            // The value is removed, and then "VDD" is written as an empty string
                            // whatever the outcome. Cleaned reflects only the removal.
                            fix = regMain.removeStringValue(item.Root, item.Key, item.Value);
                            regMain.setStringValue(item.Root, item.Key, "VDD", String.Empty);
                            errorsCount += 1;
                            item.Cleaned = fix ? 1 : 0;
                            if (OnFix_RegList_Result != null) OnFix_RegList_Result(errorsCount, item);




                            break;

                        case REG_RESULT_TYPE.FileSystemShortcuts:

                            // The count is raised before the removal, so a throwing TryRemoveLink
                            // still leaves the item counted, though no result event fires.
                            errorsCount += 1;
                            // For shortcuts, Key holds a file path, not a registry path. For
                            // "C:\x\a.lnk", the path splits into "C:\x" and "a.lnk" for
                            // TryRemoveLink.
                            var filePath = item.Key;
                            fix = ShortcutHelper.TryRemoveLink(Path.GetDirectoryName(filePath), Path.GetFileName(filePath));
                         

                            item.Cleaned = fix ? 1 : 0;
                            if (OnFix_RegList_Result != null) OnFix_RegList_Result(errorsCount, item);


                            break;

                        // Unlisted types are only traced: they are not counted, not flagged and
                        // not reported. For example, three items with one unlisted type end with
                        // errorsCount 2.
                        default:
                            Trace.WriteLine("why here");
                            break;

                    }



                }
                catch (Exception e)
                {
                    // Logging here and continuing lets one failing item leave the rest of the list
                    // to be processed.
                    AppContext.Log.WriteLogLine("Scan_Cntrl | RemoveItems() inner loop skipped cleaning due to error | ", e);
                }


            }

            // The finish event receives the value state had on entry, before it is set to true
            // below.
            if (OnFix_RegList_Finish != null) OnFix_RegList_Finish(state);

            state = true;



        }
        catch (Exception ex)
        {
            AppContext.Log.WriteLogLine("RegScanner|FixAllRegistryIssues", ex);
        }




    }


    #endregion
}
