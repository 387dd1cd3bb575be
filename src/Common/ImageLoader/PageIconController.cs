/*
 * Deletes every file directly inside the Data\PageIcons folder beside the executable. Subfolders
 * and the folder itself stay, and a missing folder is left alone.
 */
using System;
using System.IO;

namespace Torrimex.Navsuite.Common.ImageLoader
{
    public static class PageIconController
    {
        public static void DeleteIcons()
        {
            DirectoryInfo icons = new DirectoryInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "PageIcons"));
            if (icons.Exists)
            {
                foreach (FileInfo icon in icons.GetFiles())
                {
                    icon.Delete();
                }
            }
        }
    }
}
