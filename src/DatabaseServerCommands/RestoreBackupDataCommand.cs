/*
 * Replaces a data kind's folder with the files of a backup folder. It returns false, touching
 * nothing, when the backup is missing, and true once the files are copied.
 */
using System.IO;
using Torrimex.Navsuite.CommandQueue;
using Torrimex.Navsuite.DataCommon;

namespace Torrimex.Navsuite.DatabaseServerCommands
{
    public class RestoreBackupDataCommand : ICommand
    {
        public RestoreBackupDataCommand(DataType dataType, string backupDirectoryPath)
        {
            _dataType = dataType;
            _backupDirectoryPath = backupDirectoryPath;
        }

        public object Execute()
        {
            if (!Directory.Exists(_backupDirectoryPath))
            {
                return false;
            }

            string dataDirectory = BackupDataCommand.DataDirectory(_dataType);
            if (Directory.Exists(dataDirectory))
            {
                // Deleting first keeps files that are absent from the backup from surviving the
                // restore.
                Directory.Delete(dataDirectory, true);
            }

            BackupDataCommand.CopyFiles(_backupDirectoryPath, dataDirectory);
            return true;
        }

        private readonly DataType _dataType;
        private readonly string _backupDirectoryPath;
    }
}
