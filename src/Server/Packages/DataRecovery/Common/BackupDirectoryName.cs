/*
 * Builds and parses backup folder names of the form time_machine_schema_name, with the time
 * written as yyyyMMdd-HHmmss in the invariant culture. One constructor composes FullName from the
 * parts under a container folder. The others split an existing folder name back into its parts.
 */
using System;
using System.Globalization;
using System.IO;

namespace Torrimex.Navsuite.DatabaseServer
{
    public class BackupDirectoryName
    {
        private const char Separator = '_';
        private const string TimeFormat = "yyyyMMdd-HHmmss";

        public BackupDirectoryName(string container, string sourceMachine, int schemaVersion, DateTime backupTime, string userBackupName)
        {
            SourceMachine = sourceMachine;
            SchemaVersion = schemaVersion;
            BackupTime = backupTime;
            UserBackupName = userBackupName;
            FullName = Path.Combine(container, string.Join(Separator.ToString(), backupTime.ToString(TimeFormat, CultureInfo.InvariantCulture), sourceMachine, schemaVersion, userBackupName));
        }

        public BackupDirectoryName(DirectoryInfo directory)
            : this(directory.FullName)
        {
        }

        public BackupDirectoryName(string fullName)
        {
            // Splitting into at most four parts keeps underscores in the user's name:
            // "<time>_NODE1_12_pre_refit" yields the name "pre_refit". A name with fewer parts or
            // an unreadable time throws.
            string[] parts = Path.GetFileName(fullName).Split(new[] { Separator }, 4);
            FullName = fullName;
            BackupTime = DateTime.ParseExact(parts[0], TimeFormat, CultureInfo.InvariantCulture);
            SourceMachine = parts[1];
            SchemaVersion = int.Parse(parts[2], CultureInfo.InvariantCulture);
            UserBackupName = parts[3];
        }

        /// <summary>
        /// Fits List.Sort as a Comparison, ordering the oldest backup first.
        /// </summary>
        public static int CompareBackupDirectoriesByDate(BackupDirectoryName first, BackupDirectoryName second)
        {
            return first.BackupTime.CompareTo(second.BackupTime);
        }

        public DateTime BackupTime { get; private set; }
        public string SourceMachine { get; private set; }
        public int SchemaVersion { get; private set; }
        public string UserBackupName { get; private set; }
        public string FullName { get; private set; }
    }
}
