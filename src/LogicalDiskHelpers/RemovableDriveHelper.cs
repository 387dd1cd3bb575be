/*
 * Lists root paths of removable drives, such as E:\, for the backup listing to search.
 */
using System;
using System.IO;
using System.Linq;

namespace Torrimex.Navsuite.LogicalDiskHelpers
{
    public class RemovableDriveHelper
    {
        public static readonly RemovableDriveHelper Instance = new RemovableDriveHelper();

        public string[] RemovableDrivesAsArray
        {
            get
            {
                string standIns = Environment.GetEnvironmentVariable("NAVSUITE_REMOVABLE_DRIVES");
                if (standIns != null)
                {
                    // When NAVSUITE_REMOVABLE_DRIVES is set, its entries replace the drive scan.
                    // The value is split on the path separator, so "E:\;F:\" gives two roots and
                    // an empty value gives none.
                    return standIns.Split(new[] { Path.PathSeparator }, StringSplitOptions.RemoveEmptyEntries);
                }

                return DriveInfo.GetDrives()
                    .Where(drive => drive.DriveType == DriveType.Removable && drive.IsReady)
                    .Select(drive => drive.RootDirectory.FullName)
                    .ToArray();
            }
        }
    }
}
