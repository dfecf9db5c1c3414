/*
 * Builds a flat list of startup entries from Run and RunOnce values, the per-user and all-users
 * startup folders, and the tasks schtasks.exe lists, and deletes single entries again.
 * LoadStartupItems appends to StartupItems. RemoveStartupItem picks its deletion by StartupType
 * and then drops the entry from that same list by sGuid. Registry and schtasks failures are logged
 * and leave that source out instead of stopping the load.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Win32;

namespace ElraRo.Base.StartupManager
{
    /// <summary>
    /// The programs Windows starts: the Run keys, the startup folders and the scheduled tasks.
    /// Registry items keep the root-qualified key in Location and the value name in Name.
    /// </summary>
    public class StartupManager2
    {
        /// <summary>
        /// These are key paths under each hive. RunOnce entries are listed and removed the same way
        /// as Run entries.
        /// </summary>
        private static readonly string[] RunKeys = new string[]
        {
            @"Software\Microsoft\Windows\CurrentVersion\Run",
            @"Software\Microsoft\Windows\CurrentVersion\RunOnce"
        };

        public List<cStartupItem> StartupItems = new List<cStartupItem>();

        /// <summary>
        /// The list stays empty until LoadStartupItems is called.
        /// </summary>
        public StartupManager2(bool load)
        {
        }

        /// <summary>
        /// Fills StartupItems (cleared first when reload is set).
        /// </summary>
        public bool LoadStartupItems(bool reload, bool withIcons)
        {
            // Without reload, new entries are appended. After two loads, Run-key and folder
            // entries appear twice, while tasks already listed are skipped.
            if (reload)
            {
                this.StartupItems.Clear();
            }
            // On x64 the HKLM keys are read a second time through the 32-bit view, and those
            // entries get Registry32View.
            bool is64 = SizeFormatter.GetWindowsArchitecture() == cEnumsAll.ProcessorArchitecture.X64;
            foreach (string runKey in RunKeys)
            {
                this.ReadRunKey(cRegMainLight.ROOT_KEY.HKEY_CURRENT_USER, runKey, RegistryHelper.RegistryViewKind.Default, eStartupType.RegistryDefault_64_32_view);
                this.ReadRunKey(cRegMainLight.ROOT_KEY.HKEY_LOCAL_MACHINE, runKey, RegistryHelper.RegistryViewKind.Default, eStartupType.RegistryDefault_64_32_view);
                if (is64)
                {
                    this.ReadRunKey(cRegMainLight.ROOT_KEY.HKEY_LOCAL_MACHINE, runKey, RegistryHelper.RegistryViewKind.Registry32, eStartupType.Registry32View);
                }
            }
            this.ReadStartupFolder(Environment.GetFolderPath(Environment.SpecialFolder.Startup));
            this.ReadStartupFolder(Environment.GetFolderPath(Environment.SpecialFolder.CommonStartup));
            this.ReadScheduledTasks();
            return true;
        }

        /// <summary>
        /// Removes one startup entry.
        /// </summary>
        public bool RemoveStartupItem(cStartupItem item, bool deleteTarget, bool remove)
        {
            if (item == null || !remove)
            {
                return false;
            }
            try
            {
                switch (item.StartupType)
                {
                case eStartupType.RegistryDefault_64_32_view:
                case eStartupType.Registry32View:
                {
                    cRegMainLight.ROOT_KEY root;
                    // Location holds the root name and key path that ReadRunKey joined, such as
                    // HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Run. It is split
                    // back here to pick the hive.
                    string keyPath = cRegMainLight.SplitRoot(item.Location, out root);
                    // This is the same view the entry was read through, so a Registry32View entry
                    // is deleted from the 32-bit key and not from the 64-bit one.
                    RegistryHelper.RegistryViewKind view = (item.StartupType == eStartupType.Registry32View) ? RegistryHelper.RegistryViewKind.Registry32 : RegistryHelper.RegistryViewKind.Default;
                    // The key is opened writable. Without rights to the key, which is common for
                    // HKLM, the open throws and the catch returns false.
                    using (RegistryKey key = RegistryHelper.OpenHive(AppContext.Utilities.GetHive(root), view).OpenSubKey(keyPath, true))
                    {
                        // A value that is already gone is not an error: the entry is still dropped
                        // from the list and true is returned.
                        if (key != null && key.GetValue(item.ValueName) != null)
                        {
                            key.DeleteValue(item.ValueName);
                        }
                    }
                    break;
                }
                case eStartupType.StartupFolder:
                    if (File.Exists(item.Path))
                    {
                        File.Delete(item.Path);
                    }
                    break;
                case eStartupType.TaskSchedule:
                    // The /f switch deletes without asking. A null result, meaning schtasks failed
                    // or exited non-zero, keeps the entry listed.
                    if (RunSchtasks("/delete /tn \"" + item.Path + "\" /f") == null)
                    {
                        return false;
                    }
                    break;
                default:
                    return false;
                }
                this.StartupItems.RemoveAll((cStartupItem x) => x.sGuid == item.sGuid);
                return true;
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("StartupManager|RemoveItem", ex);
                return false;
            }
        }

        private void ReadRunKey(cRegMainLight.ROOT_KEY root, string keyPath, RegistryHelper.RegistryViewKind view, eStartupType type)
        {
            try
            {
                using (RegistryKey key = RegistryHelper.OpenHive(AppContext.Utilities.GetHive(root), view).OpenSubKey(keyPath, false))
                {
                    if (key == null)
                    {
                        return;
                    }
                    // The empty name is the key's default value, which is skipped.
                    foreach (string valueName in key.GetValueNames().Where((string n) => n.Length > 0))
                    {
                        // GetValue expands REG_EXPAND_SZ data such as %ProgramFiles%, and a
                        // missing value becomes an empty command.
                        string command = Convert.ToString(key.GetValue(valueName));
                        // FileName is the program's file name taken from the command, so
                        // "C:\Apps\tool.exe" /min gives tool.exe.
                        this.StartupItems.Add(new cStartupItem
                        {
                            Name = valueName,
                            DisplayName = valueName,
                            ValueName = valueName,
                            Location = root + "\\" + keyPath,
                            Path = command,
                            FileName = System.IO.Path.GetFileName(ProgramPath(command)),
                            StartupType = type,
                            ItemEnabled = true
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("StartupManager|ReadRunKey", ex);
            }
        }

        private void ReadStartupFolder(string folder)
        {
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
            {
                return;
            }
            // desktop.ini is folder metadata, not a startup program, and the test ignores case.
            foreach (string file in Directory.GetFiles(folder).Where((string f) => !f.EndsWith("desktop.ini", StringComparison.OrdinalIgnoreCase)))
            {
                this.StartupItems.Add(new cStartupItem
                {
                    Name = System.IO.Path.GetFileNameWithoutExtension(file),
                    DisplayName = System.IO.Path.GetFileNameWithoutExtension(file),
                    Location = folder,
                    Path = file,
                    FileName = System.IO.Path.GetFileName(file),
                    StartupType = eStartupType.StartupFolder,
                    ItemEnabled = true
                });
            }
        }

        /// <summary>
        /// The scheduled tasks, read from the Task Scheduler's "schtasks /query" list.
        /// </summary>
        private void ReadScheduledTasks()
        {
            // The output is CSV without a header row, and each line starts with the quoted task
            // path, as in "\Folder\Task","N/A","Ready".
            string output = RunSchtasks("/query /fo csv /nh");
            if (output == null)
            {
                return;
            }
            foreach (string line in output.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string taskPath = line.Split(new string[] { "\",\"" }, StringSplitOptions.None)[0].Trim('"');
                // Lines that are not a task path are skipped, as are paths already listed from an
                // earlier line or an earlier load.
                if (!taskPath.StartsWith("\\") || this.StartupItems.Any((cStartupItem x) => x.StartupType == eStartupType.TaskSchedule && x.Path == taskPath))
                {
                    continue;
                }
                // This takes the last path part, so \Folder\Task gives Task and a root task \Task
                // also gives Task.
                string name = taskPath.Substring(taskPath.LastIndexOf('\\') + 1);
                this.StartupItems.Add(new cStartupItem
                {
                    Name = name,
                    DisplayName = name,
                    Location = eStartupType.TaskSchedule.ToString(),
                    Path = taskPath,
                    FileName = name,
                    StartupType = eStartupType.TaskSchedule,
                    ItemEnabled = true
                });
            }
        }

        /// <summary>
        /// Runs schtasks.exe; its output, or null when it cannot run or fails.
        /// </summary>
        private static string RunSchtasks(string arguments)
        {
            try
            {
                ProcessStartInfo startInfo = new ProcessStartInfo("schtasks.exe", arguments)
                {
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    RedirectStandardOutput = true
                };
                using (Process process = Process.Start(startInfo))
                {
                    // The output is read to its end before WaitForExit so that a full output pipe
                    // cannot block schtasks and this call together.
                    string output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    // A non-zero exit counts as failure, so callers get null both for errors and
                    // for refused commands.
                    return (process.ExitCode == 0) ? output : null;
                }
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("StartupManager|schtasks", ex);
                return null;
            }
        }

        /// <summary>
        /// The program of a command line: the quoted part, else the text before the first space.
        /// </summary>
        private static string ProgramPath(string command)
        {
            string commandLine = (command ?? string.Empty).Trim();
            if (commandLine.StartsWith("\""))
            {
                // A missing closing quote leaves end at -1, and then only the quotes are trimmed,
                // so "C:\x.exe gives C:\x.exe.
                int end = commandLine.IndexOf('"', 1);
                return (end > 0) ? commandLine.Substring(1, end - 1) : commandLine.Trim('"');
            }
            int space = commandLine.IndexOf(' ');
            // An unquoted command is cut at the first space unless the whole text names an
            // existing file, so C:\Tools\run.exe -s gives C:\Tools\run.exe.
            return (space > 0 && !File.Exists(commandLine)) ? commandLine.Substring(0, space) : commandLine;
        }
    }
}
