// Stand-in for the outside icon library TAFactory.IconPack, which no package serves. It offers the two
// calls IconExtractor makes: every image of an .ico file as its own Icon, and the shell's icon of a file.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace TAFactory.IconPack
{
    public static class IconHelper
    {
        /// <summary>
        /// Each image of an .ico file as an Icon; for other files the one icon the shell gives.
        /// </summary>
        public static List<Icon> ExtractAllIcons(string path)
        {
            List<Icon> icons = new List<Icon>();
            if (!path.EndsWith(".ico", StringComparison.OrdinalIgnoreCase))
            {
                Icon icon = IconSource.ExtractIconFromSource(path);
                if (icon != null)
                {
                    icons.Add(icon);
                }
                return icons;
            }
            // ICONDIR (6 bytes) then 16-byte entries; each image is copied into an .ico of its own.
            byte[] file = File.ReadAllBytes(path);
            int count = BitConverter.ToUInt16(file, 4);
            for (int i = 0; i < count; i++)
            {
                int entry = 6 + 16 * i;
                int size = BitConverter.ToInt32(file, entry + 8);
                int offset = BitConverter.ToInt32(file, entry + 12);
                using (MemoryStream single = new MemoryStream())
                {
                    single.Write(new byte[] { 0, 0, 1, 0, 1, 0 }, 0, 6);
                    single.Write(file, entry, 12);
                    single.Write(BitConverter.GetBytes(22), 0, 4);
                    single.Write(file, offset, size);
                    single.Position = 0;
                    icons.Add(new Icon(single));
                }
            }
            return icons;
        }
    }

    public static class IconSource
    {
        public static Icon ExtractIconFromSource(string path)
        {
            return Icon.ExtractAssociatedIcon(path);
        }
    }
}
