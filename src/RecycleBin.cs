using System;
using System.Runtime.InteropServices;

/// <summary>
/// To get recycle bin size
/// </summary>
public sealed class RecycleBin
{
    #region SHQueryRecycleBin
    /// <summary>
    /// Returns an HRESULT, where zero means success. The caller must set RecycleBinInfo.Size to the
    /// struct's byte size before calling, or the shell rejects the call.
    /// </summary>
    [DllImport("shell32.dll", EntryPoint = "SHQueryRecycleBin", CharSet = CharSet.Unicode, SetLastError = true, BestFitMapping = true, ThrowOnUnmappableChar = true)]
    public static extern int SHQueryRecycleBin([MarshalAs(UnmanagedType.LPTStr)] string pszRootPath, ref RecycleBinInfo pSHQueryRBInfo);

    /// <summary>
    /// The layout must match the native SHQUERYRBINFO: an int size field followed by two 64-bit
    /// counters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8, CharSet = CharSet.Unicode)]
    public struct RecycleBinInfo
    {
        /// <summary>
        /// Must hold Marshal.SizeOf(typeof(RecycleBinInfo)) before the call, since the shell uses
        /// it to check the struct version.
        /// </summary>
        public int Size;
        public UInt64 ByteCount;
        public UInt64 ItemCount;
    }
    #endregion

    /// <summary>
    /// To empty recycle bin Also optional to show confirmation dialog, 
    /// show progress dialog and to play sound
    /// </summary>
    [DllImport("Shell32.dll", EntryPoint = "SHEmptyRecycleBin")]
    static extern int SHEmptyRecycleBin(IntPtr hwnd, string pszRootPath, RecycleFlags dwFlags);

    [Flags]
    enum RecycleFlags : uint { SHERB_NOCONFIRMATION = 0x00000001, SHERB_NOPROGRESSUI = 0x00000002, SHERB_NOSOUND = 0x00000004 };
    public static void EmptyRecycleBin()
    {
        // A null root path empties the bins on every drive. Only the no-confirmation flag is set,
        // so the progress UI and the sound still occur. The HRESULT is discarded, so an empty bin
        // or a failure goes unreported.
        SHEmptyRecycleBin(System.IntPtr.Zero, null, RecycleFlags.SHERB_NOCONFIRMATION);
    }
}
