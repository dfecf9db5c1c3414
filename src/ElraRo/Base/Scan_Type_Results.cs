namespace ElraRo.Base
{
    /// <summary>
    /// One part of the scan (a sub-type), its section and super-section, and whether it is chosen.
    /// </summary>
    public class Scan_Type_Results
    {
        public int Index { get; set; }

        public eSuperSections SuperCatagory { get; set; }

        public eBaseSections MainCatagory { get; set; }

        public eSubTypes SubCatagory { get; set; }

        public bool SelectedState { get; set; }
    }

    /// <summary>
    /// A junk or privacy find: the file (FileDetails), its size and the number of items.
    /// </summary>
    public class DiskFoundItem
    {
        public ElraRo.JunkBase.ePathType PathType { get; set; }

        public string FileDetails { get; set; }

        public long FileSize { get; set; }

        public long TotalItem { get; set; }
    }
}
