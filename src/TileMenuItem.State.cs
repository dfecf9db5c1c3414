public sealed partial class TileMenuItem
{
    /// <summary>
    /// All three flags start false, the C# default for bool.
    /// </summary>
    private bool isHeader;
    private bool showBottomLine;
    private bool isHovered;
}
