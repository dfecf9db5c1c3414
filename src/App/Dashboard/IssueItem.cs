namespace App.Dashboard
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using ElraRo.Base;

    /// <summary>
    /// One row of a result list. Its scan result is found again through sGuid (go to key, go to
    /// folder, exclude).
    /// </summary>
    public class IssueItem
    {
        public string sGuid { get; set; }
        public string Icon { get; set; }
        public string ScanPhase { get; set; }
        public string DetectedItem { get; set; }

        /// <summary>
        /// Whether the row stands for this scan result.
        /// </summary>
        public bool Matches(ScanResult result)
        {
            return result.sGuid == this.sGuid;
        }

        /// <summary>
        /// A registry result as the lists show it: root\key, then the value in quotes.
        /// </summary>
        public static string KeyText(ScanResult result)
        {
            return (string.IsNullOrEmpty(result.Value) ? string.Format(@"{0}\{1}", result.Root, result.Key) : string.Format(@"{0}\{1} ""{2}""", result.Root, result.Key, result.Value)).ToLower();
        }
    }

    /// <summary>
    /// A grouped row: one per malware id or sub-category, with the results it stands for.
    /// </summary>
    public sealed class CleanOptions : IssueItem
    {
        public int DetectedItemCount { get; set; }
        public List<ScanResult> lstScanResult { get; set; }

        public static CleanOptions Create(ScanResult first, string icon, string phase, string detected, List<ScanResult> group)
        {
            return new CleanOptions { sGuid = first.sGuid, Icon = icon, ScanPhase = phase, DetectedItem = detected, DetectedItemCount = group.Count, lstScanResult = new List<ScanResult>(group) };
        }
    }

    /// <summary>
    /// A junk or privacy finding in the issue list's tree, with the files found under it.
    /// </summary>
    public sealed class ScanResultNode
    {
        public ScanResult Result { get; set; }
        public string Name { get; set; }
        public ObservableCollection<ScanResultNode> Children { get; } = new ObservableCollection<ScanResultNode>();
    }
}
