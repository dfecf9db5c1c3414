using System;
using ElraRo.Base.SecScanner;
using ElraRo.Base.StartupManager;
using ElraRo.SecBase;
using ElraRo.WebBase;

namespace ElraRo.Base
{
    /// <summary>
    /// One item found by a scan: a file or folder (Directory + FileName), a registry key or value
    /// (Root + Key [+ Value, Data]), a startup item or a browser state (WebResults).
    /// </summary>
    [Serializable]
    public partial class ScanResult
    {
        public string sGuid { get; set; } = Guid.NewGuid().ToString().Replace("-", "");

        public int Id { get; set; }

        public eSecScanType secScanType { get; set; }

        public eSubTypes SubCategory { get; set; }

        public string SubCategoryString { get; set; }

        public string FileName { get; set; }

        public string Directory { get; set; }

        public string DisplayName { get; set; }

        public string StartupName { get; set; }

        public eStartupType StartupType { get; set; }

        public cRegMainLight.ROOT_KEY Root { get; set; }

        public string RootString { get; set; }

        public string Key { get; set; }

        /// <summary>
        /// The registry value name; "" for other results, so OpenFolder falls back to Directory.
        /// </summary>
        public string Value { get; set; } = "";

        public string Data { get; set; }

        public bool Registry32BitView { get; set; }

        public int Cleaned { get; set; }

        public cSecurityScanResult oSecurityScanResult { get; set; }

        public cWebItem WebResults { get; set; }

        public DiskFoundItem JunkFoundItem { get; set; }

        public DiskFoundItem PrivacyFoundItem { get; set; }

        /// <summary>
        /// The file or folder path for a file result, else the registry path root\key[\value].
        /// </summary>
        public string FullPath
        {
            get
            {
                if (!string.IsNullOrEmpty(this.FileName))
                {
                    return string.IsNullOrEmpty(this.Directory) ? this.FileName : System.IO.Path.Combine(this.Directory, this.FileName);
                }
                if (string.IsNullOrEmpty(this.Key))
                {
                    return this.Directory ?? string.Empty;
                }
                return this.Root + "\\" + this.Key + (string.IsNullOrEmpty(this.Value) ? string.Empty : "\\" + this.Value);
            }
        }
    }
}
