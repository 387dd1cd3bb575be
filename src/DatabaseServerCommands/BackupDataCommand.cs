/*
 * Copies one data kind's folder, Data\<enum name> beside the executable, into a backup folder. The
 * restore commands share its path and copy helpers.
 */
using System;
using System.IO;
using Torrimex.Navsuite.CommandQueue;
using Torrimex.Navsuite.DataCommon;

namespace Torrimex.Navsuite.DatabaseServerCommands
{
    public class BackupDataCommand : ICommand
    {
        public BackupDataCommand(DataType dataType, string backupDirectoryPath)
        {
            _dataType = dataType;
            _backupDirectoryPath = backupDirectoryPath;
        }

        public static string DataDirectory(DataType dataType)
        {
            // Uses the enum member name, so LocalSettings maps to Data\LocalSettings rather than
            // to its display name.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", dataType.ToString());
        }

        public static void CopyFiles(string sourceDirectory, string targetDirectory)
        {
            // Only top-level files are copied, and same-named targets are overwritten. Subfolders
            // are skipped, and a missing source throws before the target is created.
            string[] files = Directory.GetFiles(sourceDirectory);
            Directory.CreateDirectory(targetDirectory);
            foreach (string file in files)
            {
                File.Copy(file, Path.Combine(targetDirectory, Path.GetFileName(file)), true);
            }
        }

        public object Execute()
        {
            CopyFiles(DataDirectory(_dataType), _backupDirectoryPath);
            return true;
        }

        private readonly DataType _dataType;
        private readonly string _backupDirectoryPath;
    }
}
