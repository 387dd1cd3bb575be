/*
 * Drives RestoreBackupForm end to end inside a shown NodeMainWindow by clicking named buttons and
 * reading the dialog left on top. Each test gets a fresh temporary directory as its only removable
 * drive and settings files reset to "current". Backups are built directly with BackupDirectoryName
 * and contain "backup", so a restore can be told apart from the live data. Dispose closes the
 * static form, drops the shutdown subscription, disposes the window and deletes the drive. Tests
 * share environment variables, files and static form state, so parallel runs are disabled for the
 * assembly.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Torrimex.Navsuite.Common.UI;
using Torrimex.Navsuite.DatabaseServer;
using Torrimex.Navsuite.DataCommon;
using Torrimex.Navsuite.EventMediator;
using Torrimex.Navsuite.EventMediatorPublishableEvents;
using Torrimex.Navsuite.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Torrimex.Navsuite.Tests
{
    public class RestoreBackupFormTests : IDisposable
    {
        /// <summary>
        /// The LocalSettings counterpart of this path is made in the constructor by string
        /// replacement.
        /// </summary>
        private static readonly string _GlobalSettings = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "GlobalSettings", "Settings.txt");
        /// <summary>
        /// Created during field initialisation, so each test instance gets its own empty drive;
        /// Dispose deletes it recursively.
        /// </summary>
        private readonly string _drive = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        private readonly NodeMainWindow _window = new NodeMainWindow();
        private readonly ShutdownListener _listener = new ShutdownListener();

        public RestoreBackupFormTests()
        {
            // Individual tests override this to simulate no drive or several drives.
            Environment.SetEnvironmentVariable("NAVSUITE_REMOVABLE_DRIVES", _drive);
            // Environment variables outlive a test, so this clears the master node that another
            // test sets.
            Environment.SetEnvironmentVariable("NAVSUITE_MASTER_NODE", null);
            // Both settings files start as "current", which is how the tests tell live data from
            // restored "backup" content.
            foreach (string data in new[] { _GlobalSettings, _GlobalSettings.Replace("GlobalSettings", "LocalSettings") })
            {
                Directory.CreateDirectory(Path.GetDirectoryName(data));
                File.WriteAllText(data, "current");
            }
            // Click searches this window's controls, so the form and its dialogs are found through
            // it.
            _window.Show();
        }

        public void Dispose()
        {
            // The form is opened and closed through static methods, so it is closed here before
            // its window is disposed.
            RestoreBackupForm.CloseRestoreBackupForm();
            EventMediatorFacade.Unsubscribe(_listener);
            _window.Dispose();
            Directory.Delete(_drive, true);
        }

        [Fact]
        public void OpenNeedsExactlyOneDriveAndListsItsBackupsNewestFirst()
        {
            // A value holding only the path separator lists no drive.
            Environment.SetEnvironmentVariable("NAVSUITE_REMOVABLE_DRIVES", Path.PathSeparator.ToString());
            RestoreBackupForm.OpenRestoreBackupForm(_window, DataType.GlobalSettings, default);
            Assert.Equal("Insert a removable drive", Click().DialogTitle);
            Click("btnReturn");

            // The same drive listed twice counts as two drives.
            Environment.SetEnvironmentVariable("NAVSUITE_REMOVABLE_DRIVES", _drive + Path.PathSeparator + _drive);
            RestoreBackupForm.OpenRestoreBackupForm(_window, DataType.GlobalSettings, default);
            Assert.Equal("Multiple removable drives attached", Click().DialogTitle);
            Click("btnReturn");

            Environment.SetEnvironmentVariable("NAVSUITE_REMOVABLE_DRIVES", _drive);
            string older = MakeBackup(new DateTime(2026, 1, 2), "Older");
            string newer = MakeBackup(new DateTime(2026, 3, 4), "Newer");
            RestoreBackupForm.OpenRestoreBackupForm(_window, DataType.GlobalSettings, default);
            NavDialog form = Click();
            NavGrid grid = (NavGrid)form.Controls.Find(older, true)[0].Parent;
            // Codes are backup paths: an empty first row, then the March backup before the January
            // one.
            Assert.Equal(new[] { "", newer, older }, grid.Rows.Select(row => row.Code));

            RestoreBackupForm.CloseRestoreBackupForm();
            // Replacing the theme after closing must leave the closed dialog's theme untouched.
            ThemeController.Instance.CurrentTheme = new Theme();
            Assert.NotSame(ThemeController.Instance.CurrentTheme, form.CurrentTheme);
        }

        [Fact]
        public void CreateBackupCopiesTheDataToTheDriveAndRefusesABlankName()
        {
            RestoreBackupForm.OpenRestoreBackupForm(_window, DataType.GlobalSettings, default);
            // The name dialog holds its text box as a control named Content.
            Control name = Click("btnCreateBackup").Controls.Find("Content", true)[0];
            name.Text = " ";
            // A whitespace-only name is rejected before anything is written, so no Backups
            // directory exists yet.
            Assert.Equal("Invalid Backup Name", Click("btnOK").DialogTitle);
            Assert.False(Directory.Exists(Backups("GlobalSettings")));

            // Dismissing the error leaves the name dialog open, so the same text box is reused.
            Click("btnReturn");
            name.Text = "Before refit";
            Assert.Equal("Backup Succeeded", Click("btnOK").DialogTitle);
            string backup = Directory.GetDirectories(Backups("GlobalSettings")).Single();
            Assert.Equal("Before refit", new BackupDirectoryName(backup).UserBackupName);
            Assert.Equal("current", File.ReadAllText(Path.Combine(backup, "Settings.txt")));
        }

        [Fact]
        public void RestoreBringsTheBackupBackAndShutsTheNodesDown()
        {
            string backup = MakeBackup(DateTime.Now, "Old");
            RestoreBackupForm.OpenRestoreBackupForm(_window, DataType.GlobalSettings, default);
            // The first name clicks the grid control named by the backup path to select it, then
            // restores and confirms.
            Assert.Equal("The Restore Succeeded", Click(backup, "btnRestoreBackup", "btnOK").DialogTitle);
            Assert.Equal("backup", File.ReadAllText(_GlobalSettings));

            // Subscribing only now means the event caught comes from acknowledging the success
            // dialog.
            EventMediatorFacade.Subscribe(_listener, false);
            Click("btnOK");
            Assert.NotNull(_listener.Shutdown);
        }

        [Fact]
        public void DeleteRemovesTheBackupOnlyWhenConfirmed()
        {
            string backup = MakeBackup(DateTime.Now, "Old");
            RestoreBackupForm.OpenRestoreBackupForm(_window, DataType.GlobalSettings, default);
            Click(backup, "btnDeleteBackup", "btnCancel");
            Assert.True(Directory.Exists(backup));

            // The backup is still selected from the cancelled attempt.
            Click("btnDeleteBackup", "btnOK");
            Assert.False(Directory.Exists(backup));
            // The grid no longer has a control named by the deleted path.
            Assert.Empty(Click().Controls.Find(backup, true));
        }

        [Fact]
        public void FactoryDefaultsReplaceTheData()
        {
            // Runs without opening the form first.
            RestoreBackupForm.RestoreFactoryDefaults(_window, DataType.GlobalSettings, default);
            Assert.Equal("The Restore Succeeded", Click("btnOK").DialogTitle);
            Assert.StartsWith("Units=Metric", File.ReadAllText(_GlobalSettings));
        }

        [Fact]
        public void AnotherMasterFailsAGlobalBackupButNotALocalOne()
        {
            // With another node named master, the global backup fails while the local one is still
            // written.
            Environment.SetEnvironmentVariable("NAVSUITE_MASTER_NODE", "ANOTHER-NODE");
            foreach (DataType dataType in new[] { DataType.GlobalSettings, DataType.LocalSettings })
            {
                RestoreBackupForm.OpenRestoreBackupForm(_window, dataType, default);
                Click("btnCreateBackup").Controls.Find("Content", true)[0].Text = "Trip";
                Click("btnOK");
            }

            Assert.False(Directory.Exists(Backups("GlobalSettings")));
            Assert.Single(Directory.GetDirectories(Backups("LocalSettings")));
        }

        [Fact]
        public void BackupDirectoryNameReadsBackItsPartsAndSortsByTime()
        {
            DateTime time = new DateTime(2026, 12, 11, 8, 30, 15);
            BackupDirectoryName made = new BackupDirectoryName(_drive, "BRIDGE", 12, time, "Before_refit");
            BackupDirectoryName read = new BackupDirectoryName(new DirectoryInfo(made.FullName));
            // A name built from parts must parse back into the same time, machine, schema version
            // and user name.
            Assert.Equal(new object[] { time, "BRIDGE", 12, "Before_refit" }, new object[] { read.BackupTime, read.SourceMachine, read.SchemaVersion, read.UserBackupName });

            BackupDirectoryName later = new BackupDirectoryName(_drive, "BRIDGE", 12, time.AddSeconds(1), "A");
            // A one-second-later backup sorts after, giving a negative comparison.
            Assert.True(BackupDirectoryName.CompareBackupDirectoriesByDate(made, later) < 0);
        }

        private string Backups(string dataType)
        {
            // Backups for a data type sit under Backups\<data type> on the drive.
            return Path.Combine(_drive, "Backups\\" + dataType);
        }

        private string MakeBackup(DateTime time, string name)
        {
            // Always a GlobalSettings backup from machine BRIDGE, schema 12, with content
            // "backup".
            string backup = new BackupDirectoryName(Backups("GlobalSettings"), "BRIDGE", 12, time, name).FullName;
            Directory.CreateDirectory(backup);
            File.WriteAllText(Path.Combine(backup, "Settings.txt"), "backup");
            return backup;
        }

        /// <summary>
        /// Clicks each named button in order, searching recursively under the window's first
        /// control. It returns the first NavDialog among the window's direct children, or null.
        /// With no names it only reports the current dialog.
        /// </summary>
        private NavDialog Click(params string[] buttonNames)
        {
            foreach (string name in buttonNames)
            {
                ((Button)_window.Controls[0].Controls.Find(name, true)[0]).PerformClick();
            }

            return _window.Controls.OfType<NavDialog>().FirstOrDefault();
        }

        private class ShutdownListener
        {
            /// <summary>
            /// Stays null until a shutdown event is handled.
            /// </summary>
            public ShutdownNodesEventArgs Shutdown { get; private set; }

            public void HandleEvent(ShutdownNodesEventArgs shutdown)
            {
                Shutdown = shutdown;
            }
        }
    }
}
