namespace App.Dashboard
{
    /// <summary>
    /// One sample row of the junk/privacy nag: icon glyph, area, location and level.
    /// </summary>
    public sealed class ScanResultItem
    {
        public string IconFont { get; set; }
        public string ScanArea { get; set; }
        public string Location { get; set; }
        public ScanStates.ScanLevel ScanCompletedlevel { get; set; }
    }
}
