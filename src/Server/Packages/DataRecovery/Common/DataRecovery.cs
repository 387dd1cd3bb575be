/*
 * Lists backups of a data kind found on the removable drive, and deletes folder trees by file and
 * folder pattern.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Torrimex.Navsuite.DataCommon;
using Torrimex.Navsuite.LogicalDiskHelpers;

namespace Torrimex.Navsuite.DatabaseServer
{
    public static class DataRecovery
    {
        public static IEnumerable<BackupDirectoryName> ListBackups(DataType dataType)
        {
            string[] drives = RemovableDriveHelper.Instance.RemovableDrivesAsArray;
            // Backups are listed only when exactly one removable drive is present; with zero or
            // several the list is empty.
            if (drives.Length != 1)
            {
                return Enumerable.Empty<BackupDirectoryName>();
            }

            DirectoryInfo container = new DirectoryInfo(Path.Combine(drives[0], "Backups\\" + dataType.ToString()));
            if (!container.Exists)
            {
                return Enumerable.Empty<BackupDirectoryName>();
            }

            // The Select is deferred: each subfolder is parsed as a backup name only when
            // enumerated, so a folder that breaks the name pattern throws at that point rather
            // than here.
            return container.GetDirectories().Select(directory => new BackupDirectoryName(directory));
        }

        public static void DeleteFilesRecursive(DirectoryInfo directory, string filePattern, string folderPattern)
        {
            foreach (FileInfo file in directory.GetFiles(filePattern))
            {
                file.Delete();
            }

            foreach (DirectoryInfo folder in directory.GetDirectories(folderPattern))
            {
                DeleteFilesRecursive(folder, filePattern, folderPattern);
            }

            // This delete is not recursive, so it throws if any files or folders that match
            // neither pattern remain.
            directory.Delete();
        }
    }
}
