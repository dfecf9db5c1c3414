/// <summary>Byte counts as text.</summary>
public static partial class SizeFormatter
{
    /// <summary>The size in the largest unit that keeps it at 1 or more, e.g. 1536 gives "1.5 KB".</summary>
    public static string GetFormatedBytes(long bytes)
    {
        string[] units = { "B", "KB", "MB", "GB", "TB" };
        double size = bytes;
        int unit = 0;
        for (; size >= 1024 && unit < units.Length - 1; unit++)
        {
            size /= 1024;
        }
        return string.Format("{0:0.#} {1}", size, units[unit]);
    }
}
