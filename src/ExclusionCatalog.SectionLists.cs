/*
 * Builds three fixed lists of registry exclusions for the ExclusionCatalog class, one each for the
 * classes-root, current-user and deep-scan categories. Each builder makes a fresh
 * List<ExclusionItem> on every call, adds entries in a fixed order and returns it, so a caller can
 * change a returned list without affecting later calls. Every key, value name and value data
 * string is passed through ToLower() before it is stored, so the stored text is lowercase. Each
 * entry picks a hive, optionally a key, value name or value data, and an eExclusionType naming
 * which kind of match it is.
 */
using System;
using System.Collections.Generic;
using ElraRo.Base;
using ElraRo.Settings;


public sealed partial class ExclusionCatalog
{
    /// <summary>
    /// Builds the skip list for the classes-root scan. Every entry, including those from OwnMachineKeys()
    /// stored under HKEY_LOCAL_MACHINE, leaves with Category set to ClassesRoot.
    /// </summary>
    public List<ExclusionItem> BuildClassesRootExclusions()
    {
        // The list starts empty and is filled in a fixed order: the OwnMachineKeys() entries
        // first, then the literal shell command keys, then the two value-data entries.
        List<ExclusionItem> exclusions = new List<ExclusionItem>();
        // Each string from OwnMachineKeys() becomes an exact-key exclusion under HKEY_LOCAL_MACHINE rather
        // than HKEY_CLASSES_ROOT. The string is lowercased before it is stored.
        OwnMachineKeys().ForEach((keyPath) =>
        {
            // The hive is fixed to HKEY_LOCAL_MACHINE and only RegKey varies from one string to
            // the next; Category is left unset here and filled in by the pass at the end of the
            // method.
            exclusions.Add(new ExclusionItem
            {
                RegHive = cRegMainLight.ROOT_KEY.HKEY_LOCAL_MACHINE,
                RegKey = keyPath.ToLower(),
                ExclusionType = eExclusionType.KeyExact
            });
        });
        // From here on, each entry names one full shell command subkey path relative to
        // HKEY_CLASSES_ROOT, written in mixed case and lowercased as it is stored.
        exclusions.Add(new ExclusionItem()
        {
            RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
            RegKey = "Connection Manager Profile\\shell\\open\\command".ToLower(),
            ExclusionType = eExclusionType.KeyExact
        });
        exclusions.Add(new ExclusionItem()
        {
            RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
            RegKey = "Connection Manager Profile\\shell\\Settings...\\command".ToLower(),
            ExclusionType = eExclusionType.KeyExact
        });
        exclusions.Add(new ExclusionItem()
        {
            RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
            RegKey = "Microsoft.InformationCard\\shell\\open\\command".ToLower(),
            ExclusionType = eExclusionType.KeyExact
        });
        exclusions.Add(new ExclusionItem()
        {
            RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
            RegKey = "Microsoft.WindowsCardSpaceBackup\\shell\\open\\command".ToLower(),
            ExclusionType = eExclusionType.KeyExact
        });
        exclusions.Add(new ExclusionItem()
        {
            RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
            RegKey = "Microsoft.Workfolders\\shell\\open\\command".ToLower(),
            ExclusionType = eExclusionType.KeyExact
        });
        exclusions.Add(new ExclusionItem()
        {
            RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
            RegKey = "Microsoft.InformationCard\\Shell\\open\\command".ToLower(),
            ExclusionType = eExclusionType.KeyExact
        });
        // The VSTA entries form a run of fourteen keys that differ only in the file-type segment,
        // and each is added as its own KeyExact entry rather than as a pattern.
        exclusions.Add(new ExclusionItem()
        {
            RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
            RegKey = "VSTA.config.8.0\\shell\\Open\\Command".ToLower(),
            ExclusionType = eExclusionType.KeyExact
        });
        exclusions.Add(new ExclusionItem()
        {
            RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
            RegKey = "VSTA.cs.8.0\\shell\\Open\\Command".ToLower(),
            ExclusionType = eExclusionType.KeyExact
        });
        exclusions.Add(new ExclusionItem()
        {
            RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
            RegKey = "VSTA.datasource.8.0\\shell\\Open\\Command".ToLower(),
            ExclusionType = eExclusionType.KeyExact
        });
        exclusions.Add(new ExclusionItem()
        {
            RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
            RegKey = "VSTA.disco.8.0\\shell\\Open\\Command".ToLower(),
            ExclusionType = eExclusionType.KeyExact
        });
        exclusions.Add(new ExclusionItem()
        {
            RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
            RegKey = "VSTA.dtd.8.0\\shell\\Open\\Command".ToLower(),
            ExclusionType = eExclusionType.KeyExact
        });
        exclusions.Add(new ExclusionItem()
        {
            RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
            RegKey = "VSTA.sdl.8.0\\shell\\Open\\Command".ToLower(),
            ExclusionType = eExclusionType.KeyExact
        });
        exclusions.Add(new ExclusionItem()
        {
            RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
            RegKey = "VSTA.snippet.8.0\\shell\\Open\\Command".ToLower(),
            ExclusionType = eExclusionType.KeyExact
        });
        exclusions.Add(new ExclusionItem()
        {
            RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
            RegKey = "VSTA.vb.8.0\\shell\\Open\\Command".ToLower(),
            ExclusionType = eExclusionType.KeyExact
        });
        exclusions.Add(new ExclusionItem()
        {
            RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
            RegKey = "VSTA.vstemplate.8.0\\shell\\Open\\Command".ToLower(),
            ExclusionType = eExclusionType.KeyExact
        });
        exclusions.Add(new ExclusionItem()
        {
            RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
            RegKey = "VSTA.wsdl.8.0\\shell\\Open\\Command".ToLower(),
            ExclusionType = eExclusionType.KeyExact
        });
        exclusions.Add(new ExclusionItem()
        {
            RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
            RegKey = "VSTA.xdr.8.0\\shell\\Open\\Command".ToLower(),
            ExclusionType = eExclusionType.KeyExact
        });
        exclusions.Add(new ExclusionItem()
        {
            RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
            RegKey = "VSTA.xml.8.0\\shell\\Open\\Command".ToLower(),
            ExclusionType = eExclusionType.KeyExact
        });
        exclusions.Add(new ExclusionItem()
        {
            RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
            RegKey = "VSTA.xsl.8.0\\shell\\Open\\Command".ToLower(),
            ExclusionType = eExclusionType.KeyExact
        });
        exclusions.Add(new ExclusionItem()
        {
            RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
            RegKey = "VSTA.xslt.8.0\\shell\\Open\\Command".ToLower(),
            ExclusionType = eExclusionType.KeyExact
        });
        // Besides the hive, this entry sets only ValueData, so RegKey and ValueName stay at their
        // ExclusionItem defaults and the type OnlyValueDataContains decides the match.
        exclusions.Add(new ExclusionItem()
        {
            RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
            ValueData = @"C:\PROGRAM FILES\COMMON FILES".ToLower(),
            ExclusionType = eExclusionType.OnlyValueDataContains
        });
        // Like the entry above, this one leaves RegKey and ValueName unset, but it uses
        // OnlyValueDataExtact with a full path to a .cpl file as its ValueData.
        exclusions.Add(new ExclusionItem()
        {
            RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
            ValueData = @"C:\Windows\system32\sharemediacpl.cpl".ToLower(),
            ExclusionType = eExclusionType.OnlyValueDataExtact
        });
        // Category is assigned last, after the whole list is built. That way the OwnMachineKeys() entries and
        // the literal entries all end up in the same category without each initializer setting it.
        exclusions.ForEach((x) =>
        {
            // This pass overwrites Category on every item, so any Category set in an initializer
            // above would be replaced, and a newly added entry gets ClassesRoot without setting it
            // itself.
            x.Category = eSubTypes.ClassesRoot;
        });
        // The list holds n + 22 entries for n strings from OwnMachineKeys(); for example, 3 keys
        // give 25 entries.
        return exclusions;
    }
    /// <summary>
    /// Builds the current-user skip list of eleven entries, all under HKEY_CURRENT_USER. Unlike the
    /// classes-root builder, each entry sets Category to CurrentUser in its own initializer, so an
    /// entry added without it would keep the default Category.
    /// </summary>
    private List<ExclusionItem> BuildCurrentUserExclusions()
    {
        List<ExclusionItem> exclusions = new List<ExclusionItem>();
        // The first two entries set no ExclusionType, so they carry whatever default ExclusionItem
        // gives that field.
        exclusions.Add(new ExclusionItem()
        {
            Category = eSubTypes.CurrentUser,
            RegHive = cRegMainLight.ROOT_KEY.HKEY_CURRENT_USER,
            RegKey = @"Software\Microsoft\Windows\ShellNoRoam\MUICache".ToLower()
        });
        exclusions.Add(new ExclusionItem()
        {
            Category = eSubTypes.CurrentUser,
            RegHive = cRegMainLight.ROOT_KEY.HKEY_CURRENT_USER,
            RegKey = @"Software\Classes\Local Settings\Software\Microsoft\Windows\Shell\MuiCache".ToLower()
        });
        // This KeyContains entry uses the Local Settings prefix, which is also contained in the
        // MuiCache path of the entry just above; both entries are kept in the list.
        exclusions.Add(new ExclusionItem()
        {
            Category = eSubTypes.CurrentUser,
            RegHive = cRegMainLight.ROOT_KEY.HKEY_CURRENT_USER,
            RegKey = @"Software\Classes\Local Settings".ToLower(),
            ExclusionType = eExclusionType.KeyContains
        });
        exclusions.Add(new ExclusionItem()
        {
            Category = eSubTypes.CurrentUser,
            RegHive = cRegMainLight.ROOT_KEY.HKEY_CURRENT_USER,
            RegKey = @"Software\Microsoft\VisualStudio".ToLower(),
            ExclusionType = eExclusionType.KeyContains
        });
        // This is the only entry in the file that fills RegKey, ValueName and ValueData at once,
        // and it pairs them with ValueDataExact and the blank.htm path as the data text.
        exclusions.Add(new ExclusionItem()
        {
            Category = eSubTypes.CurrentUser,
            RegHive = cRegMainLight.ROOT_KEY.HKEY_CURRENT_USER,
            RegKey = @"Software\Microsoft\Internet Explorer\Main".ToLower(),
            ValueName = "Local Page".ToLower(),
            ValueData = @"C:\Windows\system32\blank.htm".ToLower(),
            ExclusionType = eExclusionType.ValueDataExact
        });
        // No RegKey is set here, so only the hive, the WindowsApps path as ValueData and
        // OnlyValueDataContains are given; this is the same shape as the Common Files entry in the
        // classes-root list.
        exclusions.Add(new ExclusionItem()
        {
            Category = eSubTypes.CurrentUser,
            RegHive = cRegMainLight.ROOT_KEY.HKEY_CURRENT_USER,
            ValueData = @"C:\Program Files\WindowsApps".ToLower(),
            ExclusionType = eExclusionType.OnlyValueDataContains
        });
        // The next three entries are plain exact keys with no value name and no value data.
        exclusions.Add(new ExclusionItem()
        {
            Category = eSubTypes.CurrentUser,
            RegHive = cRegMainLight.ROOT_KEY.HKEY_CURRENT_USER,
            RegKey = @"Software\Microsoft\Windows\CurrentVersion\ImmersiveShell\Grid".ToLower(),
            ExclusionType = eExclusionType.KeyExact
        });
        exclusions.Add(new ExclusionItem()
        {
            Category = eSubTypes.CurrentUser,
            RegHive = cRegMainLight.ROOT_KEY.HKEY_CURRENT_USER,
            RegKey = @"Software\Microsoft\Windows Media\WMSDK\Namespace".ToLower(),
            ExclusionType = eExclusionType.KeyExact
        });
        exclusions.Add(new ExclusionItem()
        {
            Category = eSubTypes.CurrentUser,
            RegHive = cRegMainLight.ROOT_KEY.HKEY_CURRENT_USER,
            RegKey = @"Software\Microsoft\Windows NT\CurrentVersion\AppCompatFlags\Compatibility Assistant\Store".ToLower(),
            ExclusionType = eExclusionType.KeyExact
        });
        // The GUID in this MountPoints2 path is fixed in the text, so the entry matches only a key
        // under that exact identifier. The value name comes from AppContext.GetProductName() and is
        // lowercased before it is stored.
        exclusions.Add(new ExclusionItem()
        {
            Category = eSubTypes.CurrentUser,
            RegHive = cRegMainLight.ROOT_KEY.HKEY_CURRENT_USER,
            RegKey = @"Software\Microsoft\Windows\CurrentVersion\Explorer\MountPoints2\{e33b859b-2bd1-11e5-acb2-806d6172696f}\_Autorun\DefaultIcon".ToLower(),
            ValueName = AppContext.GetProductName().ToLower(),
            ExclusionType = eExclusionType.KeyExact
        });
        // This pairs an exact key with a value name taken from AppContext.GetProductName(). The name is read
        // each time this method runs, not held over from an earlier call.
        exclusions.Add(new ExclusionItem()
        {
            Category = eSubTypes.CurrentUser,
            RegHive = cRegMainLight.ROOT_KEY.HKEY_CURRENT_USER,
            RegKey = @"Software\Microsoft\Windows\CurrentVersion\UFH\SHC".ToLower(),
            ValueName = AppContext.GetProductName().ToLower(),
            ExclusionType = eExclusionType.KeyExact
        });
        return exclusions;
    }
    /// <summary>
    /// Builds the deep-scan skip list: ten KeyExact entries, all under HKEY_LOCAL_MACHINE with
    /// Category DeepScan, each naming a subkey of SOFTWARE\Microsoft\Windows\CurrentVersion.
    /// </summary>
    private List<ExclusionItem> BuildDeepScanExclusions()
    {
        List<ExclusionItem> exclusions = new List<ExclusionItem>();
        // The paths are written with SOFTWARE in capitals and lowercased like every other entry,
        // so each stored form begins with software\microsoft.
        exclusions.Add(new ExclusionItem()
        {
            Category = eSubTypes.DeepScan,
            RegHive = cRegMainLight.ROOT_KEY.HKEY_LOCAL_MACHINE,
            RegKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Component Based Servicing".ToLower(),
            ExclusionType = eExclusionType.KeyExact
        });
        exclusions.Add(new ExclusionItem()
        {
            Category = eSubTypes.DeepScan,
            RegHive = cRegMainLight.ROOT_KEY.HKEY_LOCAL_MACHINE,
            RegKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Installer".ToLower(),
            ExclusionType = eExclusionType.KeyExact
        });
        exclusions.Add(new ExclusionItem()
        {
            Category = eSubTypes.DeepScan,
            RegHive = cRegMainLight.ROOT_KEY.HKEY_LOCAL_MACHINE,
            RegKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Control Panel".ToLower(),
            ExclusionType = eExclusionType.KeyExact
        });
        exclusions.Add(new ExclusionItem()
        {
            Category = eSubTypes.DeepScan,
            RegHive = cRegMainLight.ROOT_KEY.HKEY_LOCAL_MACHINE,
            RegKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx".ToLower(),
            ExclusionType = eExclusionType.KeyExact
        });
        exclusions.Add(new ExclusionItem()
        {
            Category = eSubTypes.DeepScan,
            RegHive = cRegMainLight.ROOT_KEY.HKEY_LOCAL_MACHINE,
            RegKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Parental Controls".ToLower(),
            ExclusionType = eExclusionType.KeyExact
        });
        // Some entries go two or more levels below CurrentVersion, such as Setup\PnpLockdownFiles
        // here, so only that deeper key is named and the Setup key itself is not listed.
        exclusions.Add(new ExclusionItem()
        {
            Category = eSubTypes.DeepScan,
            RegHive = cRegMainLight.ROOT_KEY.HKEY_LOCAL_MACHINE,
            RegKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Setup\PnpLockdownFiles".ToLower(),
            ExclusionType = eExclusionType.KeyExact
        });
        exclusions.Add(new ExclusionItem()
        {
            Category = eSubTypes.DeepScan,
            RegHive = cRegMainLight.ROOT_KEY.HKEY_LOCAL_MACHINE,
            RegKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\WindowsUpdate".ToLower(),
            ExclusionType = eExclusionType.KeyExact
        });
        exclusions.Add(new ExclusionItem()
        {
            Category = eSubTypes.DeepScan,
            RegHive = cRegMainLight.ROOT_KEY.HKEY_LOCAL_MACHINE,
            RegKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\SideBySide\PatchedComponents".ToLower(),
            ExclusionType = eExclusionType.KeyExact
        });
        exclusions.Add(new ExclusionItem()
        {
            Category = eSubTypes.DeepScan,
            RegHive = cRegMainLight.ROOT_KEY.HKEY_LOCAL_MACHINE,
            RegKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Applets\DeluxeCD\Providers".ToLower(),
            ExclusionType = eExclusionType.KeyExact
        });
        exclusions.Add(new ExclusionItem()
        {
            Category = eSubTypes.DeepScan,
            RegHive = cRegMainLight.ROOT_KEY.HKEY_LOCAL_MACHINE,
            RegKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\WebView\TemplateMacros".ToLower(),
            ExclusionType = eExclusionType.KeyExact
        });
        // The entries keep the order they were added in; nothing in this method sorts them or
        // removes duplicates.
        return exclusions;
    }
}
