/*
 * Shows a dialog that lists the backups of one data type, and lets the user create a backup on the
 * single attached removable drive, restore or delete a selected backup, or reset the type to
 * factory defaults. One static instance is kept under a lock, and opening a new one first closes
 * the old one. Menu handlers ask for confirmation through the dialog manager, and its callbacks do
 * the work by sending commands. Local settings go to the local data cache server; other types go
 * through DataCacheServerFacade, and backup and restore also need the master to be Ready.
 * _restoreSuccess carries the outcome from a restore callback to ResponseRestoreResult, which then
 * restarts the application or shuts down the nodes.
 */
using Torrimex.Navsuite.CommandQueue;
using Torrimex.Navsuite.Common.UI;
using Torrimex.Navsuite.DataCacheServer;
using Torrimex.Navsuite.DataCommon;
using Torrimex.Navsuite.DatabaseServerCommands;
using Torrimex.Navsuite.LogicalDiskHelpers;
using Torrimex.Navsuite.ServerStatusTracking;
using Torrimex.Navsuite.UI;
using Torrimex.Toolkit.LanguageTranslation;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Torrimex.Navsuite.Common;
using Torrimex.Navsuite.EventMediatorInterface;
using Torrimex.Navsuite.EventMediatorPublishableEvents;
using Torrimex.Navsuite.EventMediator;
using Torrimex.Navsuite.Common.ImageLoader;

namespace Torrimex.Navsuite.DatabaseServer
{
    public class RestoreBackupForm : NavDialog
    {
        /// <summary>
        /// Replaces any open instance. The old form is closed first, and a new one is built,
        /// registered and opened only when exactly one removable drive is attached. The whole
        /// sequence runs under _Lock, so concurrent callers cannot each build an instance.
        /// </summary>
        public static void OpenRestoreBackupForm(IDialogManager pane, DataType dataType, System.Drawing.Point dialogLocation)
        {
            lock (_Lock)
            {
                // CloseRestoreBackupForm takes the same lock again. Monitor locks are re-entrant
                // on the same thread, so this does not deadlock.
                CloseRestoreBackupForm();
                if (RemovableDriveAttached(pane))
                {
                    _RestoreBackupForm = new RestoreBackupForm(pane, dataType, dialogLocation);
                    pane.RegisterDialog(_RestoreBackupForm);
                    pane.OpenDialog(_RestoreBackupForm.Key);
                }
            }
        }

        /// <summary>
        /// Closes the dialog, disposes it and clears the singleton. It does nothing when there is
        /// no instance or when the instance has no DialogManager.
        /// </summary>
        public static void CloseRestoreBackupForm()
        {
            lock (_Lock)
            {
                if (_RestoreBackupForm != null && _RestoreBackupForm.DialogManager != null)
                {
                    _RestoreBackupForm.DialogManager.CloseDialog();
                    _RestoreBackupForm.Dispose();
                    _RestoreBackupForm = null;
                }
            }
        }

        /// <summary>
        /// Returns true only when exactly one drive is reported. Zero drives or more than one drive
        /// shows a message and returns false. For example, with two drives attached the user sees
        /// the "Multiple removable drives attached" message and nothing opens.
        /// </summary>
        private static bool RemovableDriveAttached(IDialogManager pane)
        {
            string[] drives = RemovableDriveHelper.Instance.RemovableDrivesAsArray;
            if (drives.Length == 0)
            {
                pane.ShowMessageReturn(Toolkit.LanguageTranslation.LT.Get("There is no removable drive connected"), Toolkit.LanguageTranslation.LT.Get("Insert a removable drive"));
                return false;
            }

            if (drives.Length > 1)
            {
                pane.ShowMessageReturn(Toolkit.LanguageTranslation.LT.Get("Please ensure only one removable drive is connected"), Toolkit.LanguageTranslation.LT.Get("Multiple removable drives attached"));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds an instance and only shows the factory-defaults confirmation. The form is not
        /// registered or opened as a dialog, and no removable-drive check is made.
        /// </summary>
        public static void RestoreFactoryDefaults(IDialogManager pane, DataType type, System.Drawing.Point location)
        {
            _RestoreBackupForm = new RestoreBackupForm(pane, type, location);
            _RestoreBackupForm.PromptRestoreFactoryDefaults(pane, type, location);
        }

        /// <summary>
        /// The actual reset happens later, in ResponseRestoreFactoryDefaults, and only if the user
        /// confirms.
        /// </summary>
        private void PromptRestoreFactoryDefaults(IDialogManager pane, DataType type, System.Drawing.Point location)
        {
            var dataType = DataTypeConverter.ToString(type);
            var confirmationString = string.Format(LT.Get("ResetFactoryDefaultsConfirmationMessageFormatString"), dataType);
            var titleString = string.Format(LT.Get("ResetFactoryDefaultsConfirmationTitleFormatString"), dataType);
            pane.ShowMessageOkCancel(confirmationString, titleString, ResponseRestoreFactoryDefaults);
        }

        /// <summary>
        /// Gives the translated label for each of the three known types. Any other value gives an
        /// empty string.
        /// </summary>
        public static string FormatDataType(DataType dataType)
        {
            switch (dataType)
            {
                case DataType.GlobalSettings:
                    return LT.Get("Global Settings");
                case DataType.LocalSettings:
                    return LT.Get("Local Settings");
                case DataType.DeviceData:
                    return LT.Get("Routes, Tracks and Waypoints");
            }
            return "";
        }

        /// <summary>
        /// Private, so instances come only from the static entry points. The order matters:
        /// InitializeComponent must create the controls before they are added to _backPanel, and
        /// the menu must exist before RefreshListBox runs.
        /// </summary>
        private RestoreBackupForm(IDialogManager pane, DataType dataType, System.Drawing.Point dialogLocation)
            : base("RestoreBackup")
        {
            _pane = pane;
            _dataType = dataType;
            Location = dialogLocation;
            _machineName = Environment.MachineName;
            _restartClientsMarkerFile = new MarkerFile("RestartClients");

            InitializeComponent();

            SuspendLayout();

            _backPanel.Controls.Add(_labelGridTitle);
            _backPanel.Controls.Add(_grid);
            _backPanel.Controls.Add(_gridScrollButtons);


            MenuController menuController = new MenuController(ThemeController.Instance.CurrentTheme);
            // The menu is given the handlers from GetMenuDelegates, which is how the restore,
            // delete, create and return buttons reach the Do* methods below.
            DialogMenu = menuController.GetMenu(SystemMenu.RestoreBackupEdit, GetMenuDelegates());

            // Dispose removes this handler again.
            ThemeController.Instance.ThemeChanged += Instance_ThemeChanged;

            // RefreshTheme returns early while _currentTheme is null. CurrentTheme is assigned
            // further down, after layout resumes.
            RefreshTheme();
            // This must follow the menu creation, because RefreshListBox ends in
            // SetControlPanelButtonStates, which reads buttons from DialogMenu.
            RefreshListBox();

            // The title is replaced only for types other than LocalSettings, since those types are
            // restored to the master. For example, GlobalSettings on a non-master node whose
            // master is named NODE2 gives the label followed by "to Master (NODE2)".
            string titleString = LT.Get(DataTypeConverter.ToString(dataType));
            if (_dataType != DataType.LocalSettings)
            {
                if (NodeConfigHelper.Instance.IsMaster)
                {
                    titleString = titleString + " " + LT.Get("to Master") + " " + LT.Get("(This Node)");
                }
                else
                {
                    titleString = titleString + " " + LT.Get("to Master") + " (" + NodeConfigHelper.Instance.MasterNode + ")";
                }
                DialogTitle = titleString;
            }

            _grid.ScrollToTop();

            ResumeLayout();

            CurrentTheme = ThemeController.Instance.CurrentTheme;

            // Dispose reverses this subscription.
            EventMediatorFacade.Subscribe(this, true);
        }

        private static object _Lock = new object(); // used to synchronise access to Singleton

        /// <summary>
        /// Returns the handlers in a fixed order: return, restore, delete, create.
        /// </summary>
        public ArrayList GetMenuDelegates()
        {
            ArrayList al = new ArrayList();
            al.Add(new MultiChangedEventHandler(DoReturn));
            al.Add(new MultiChangedEventHandler(DoRestoreSelectedBackup));
            al.Add(new MultiChangedEventHandler(DoDeleteSelectedBackup));
            al.Add(new MultiChangedEventHandler(DoCreateNewBackup));
            return al;
        }

        private void DoReturn(object sender, MultiChangedEventArgs e)
        {
            CloseRestoreBackupForm();
        }

        /// <summary>
        /// Only the first selected row is used. Each row code is a backup directory's full path,
        /// set in RefreshListBox. The path is parsed here only to show the user's backup name in
        /// the prompt.
        /// </summary>
        private void DoRestoreSelectedBackup(object sender, MultiChangedEventArgs e)
        {
            string[] selections = _grid.SelectedRowCodes();
            if (selections.Length == 0)
            {
                return;
            }

            BackupDirectoryName bdn = new BackupDirectoryName(selections[0]);

            string confirmationString = String.Format(LT.Get("RestoreBackupConfirmationMessageFormatString"), DataTypeString);
            string titleString = String.Format(LT.Get("RestoreBackupConfirmationTitleFormatString"), bdn.UserBackupName, DataTypeString);

            // ResponseRestoreBackup reads the selection again when the user answers, instead of
            // reusing these values.
            _pane.ShowMessageOkCancel(confirmationString, titleString, ResponseRestoreBackup);
        }

        /// <summary>
        /// Works the same way as the restore prompt. The delete itself happens in
        /// ResponseDeleteBackup, and only after confirmation.
        /// </summary>
        private void DoDeleteSelectedBackup(object sender, MultiChangedEventArgs e)
        {
            string[] selections = _grid.SelectedRowCodes();
            if (selections.Length == 0)
            {
                return;
            }

            BackupDirectoryName bdn = new BackupDirectoryName(selections[0]);

            string confirmationString = String.Format(LT.Get("DeleteBackupConfirmationMessageFormatString"), DataTypeString, bdn.UserBackupName);
            string titleString = String.Format(LT.Get("DeleteBackupConfirmationTitleFormatString"), bdn.UserBackupName, DataTypeString);

            _pane.ShowMessageOkCancel(confirmationString, titleString, ResponseDeleteBackup);
        }

        /// <summary>
        /// Opens a name editor that uses backup-name validation. The backup is not made when the
        /// editor closes; it is made in editForm_ContentChanged, once the content changes.
        /// </summary>
        private void DoCreateNewBackup(object sender, MultiChangedEventArgs e)
        {
            _editForm = new NavTextboxEditDialog(String.Empty);
            _editForm.DialogMenu = new SoftKeyMenu();
            _editForm.Size = _currentTheme.GetSize(ThemeSize.EditDialog);
            _editForm.Location = _currentTheme.GetLocation(ThemeLocation.BlockForm);
            _editForm.CurrentTheme = _currentTheme;
            _editForm.EditFormClosed += editForm_EditFormClosed;
            _editForm.ContentChanged += editForm_ContentChanged;
            _editForm.ValidationType = ValidationType.BackupName;
            _editForm.SetupSoftKeyMenu();

            _pane.RegisterDialog(_editForm);
            _pane.OpenDialog(_editForm.Key);
        }

        /// <summary>
        /// The _disposed flag makes repeated calls do nothing. The unsubscribes run only when
        /// disposing and components is set, which InitializeComponent always does.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (!_disposed)
            {
                _disposed = true;

                if (disposing && components != null)
                {
                    components.Dispose();
                    EventMediatorFacade.Unsubscribe(this);
                    ThemeController.Instance.ThemeChanged -= Instance_ThemeChanged;
                }

                base.Dispose(disposing);
            }
        }

        private String DataTypeString
        {
            get
            {
                return FormatDataType(_dataType);
            }
        }

        /// <summary>
        /// Returns early without a theme. Otherwise it resizes the form and menu and passes the
        /// theme on to the grid, scroll buttons and title label.
        /// </summary>
        protected override void RefreshTheme()
        {
            if (_currentTheme == null)
            {
                return;
            }

            SuspendLayout();

            base.RefreshTheme();

            Size = _currentTheme.GetSize(ThemeSize.EditDialog);

            if (DialogMenu != null)
            {
                DialogMenu.Size = _currentTheme.GetSize(ThemeSize.ControlPanelMenu);
            }

            _grid.CurrentTheme = _currentTheme;
            _gridScrollButtons.CurrentTheme = _currentTheme;

            _labelGridTitle.BackColor = _currentTheme.GetColor("GridTitleBackColor");
            _labelGridTitle.ForeColor = _currentTheme.GetColor("GridTitleForeColor");
            _labelGridTitle.Font = _currentTheme.GetFont("DialogFieldTitleFont");

            ResumeLayout();
        }

        /// <summary>
        /// Lays out the controls: the title takes the top 10% of the region, the grid sits below it
        /// and leaves room for the scroll-button column, and the buttons sit to its right at the
        /// grid's height. For example, a 400x300 region with a button width of 40 gives a 400x30
        /// title, a 360x270 grid and 40x270 buttons.
        /// </summary>
        protected override void DialogRegionChanged()
        {
            if (_currentTheme == null)
            {
                return;
            }

            SuspendLayout();

            _labelGridTitle.Location = _availableRegion.Location;
            _labelGridTitle.Size = new System.Drawing.Size(_availableRegion.Width, Convert.ToInt32(_availableRegion.Height * 0.1f));

            _grid.Location = new System.Drawing.Point(_labelGridTitle.Left, _labelGridTitle.Bottom);
            _grid.Size = new System.Drawing.Size(_availableRegion.Width - _currentTheme.GetDimension(ThemeDimension.RestoreBackupScrollButtonWidth), _availableRegion.Height - _labelGridTitle.Height);

            _gridScrollButtons.Location = new System.Drawing.Point(_grid.Right, _grid.Top);
            _gridScrollButtons.Size = new System.Drawing.Size(_currentTheme.GetDimension(ThemeDimension.RestoreBackupScrollButtonWidth), _grid.Height);

            ResumeLayout();
        }

        /// <summary>
        /// Removes the whole directory named by the first selected row code, then reloads the list
        /// so that the row disappears.
        /// </summary>
        private void ResponseDeleteBackup(object sender, NavMessageResponseEventArgs e)
        {
            if (e.Confirmed)
            {
                string[] selections = _grid.SelectedRowCodes();
                if (selections.Length == 0)
                {
                    return;
                }

                string backupDirectory = selections[0];
                DataRecovery.DeleteFilesRecursive(new DirectoryInfo(backupDirectory), "*.*", "*.*");

                RefreshListBox();
            }
        }

        /// <summary>
        /// Runs the restore, then always shows a result message. The backup name is parsed before
        /// the restore, so the message details come from the directory name itself.
        /// </summary>
        private void ResponseRestoreBackup(object sender, NavMessageResponseEventArgs e)
        {
            if (e.Confirmed)
            {
                string[] selections = _grid.SelectedRowCodes();
                if (selections.Length == 0)
                {
                    return;
                }

                string backupDirectory = selections[0];
                BackupDirectoryName bdn = new BackupDirectoryName(new DirectoryInfo(backupDirectory));

                // don't want a user to get stuck with a restore that got half way through, so will only attempt once

                _restoreSuccess = false;
                try
                {
                    // Any exception here is swallowed and leaves _restoreSuccess false, so the
                    // failure message is shown instead.
                    _restoreSuccess = PerformRestore(_dataType, backupDirectory);
                }
                catch { }

                // Reloads the grid in case the restore changed the backups on disk.
                RefreshListBox();

                string titleString = _restoreSuccess ? LT.Get("The Restore Succeeded") : LT.Get("The Restore Failed");

                string formatString = LT.Get("_RestoreBackupMsg");

                // The format arguments are, in order: the result word, the backup time, the data
                // type label, the source machine, and the restart hint (empty on failure). Each
                // "|" in the translated text becomes a blank line.
                string messageString = string.Format(
                    formatString,
                    _restoreSuccess ? LT.Get("succeeded") : LT.Get("failed"),
                    FormatDateTime(bdn.BackupTime),
                    DataTypeString,
                    bdn.SourceMachine,
                    _restoreSuccess ? LT.Get("Click OK to restart affected nodes.") : "").Replace("|", "\r\n\r\n");

                // The answer goes to ResponseRestoreResult. Cancel, or a failed restore, leaves
                // the nodes running.
                _pane.ShowMessageOkCancel(messageString, titleString, ResponseRestoreResult);
            }
        }

        /// <summary>
        /// Acts only on OK after a successful restore. LocalSettings restarts this application
        /// only; GlobalSettings and DeviceData ask every node to shut down. Any other type does
        /// nothing.
        /// </summary>
        private void ResponseRestoreResult(object sender, NavMessageResponseEventArgs e)
        {
            if (e.Confirmed && _restoreSuccess)
            {
                switch (_dataType)
                {
                    case DataType.LocalSettings:
                        AppRestarter.Instance.RequestApplicationRestart(true);
                        break;
                    case DataType.GlobalSettings:
                    case DataType.DeviceData:
                        // shutdown all nodes - they will restart automatically:
                        PublishableEventArgs shutdownArgs = new ShutdownNodesEventArgs(NodeTypesToShutdown.AllNodes, ShutdownType.ShutDownApp);
                        EventMediatorFacade.Publish(shutdownArgs);
                        break;
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as ResponseRestoreBackup, but sends a factory-defaults command
        /// instead of reading a backup directory.
        /// </summary>
        private void ResponseRestoreFactoryDefaults(object sender, NavMessageResponseEventArgs e)
        {
            if (e.Confirmed)
            {
                // don't want a user to get stuck with a restore that got half way through, so will only attempt once
                _restoreSuccess = false;
                try
                {
                    _restoreSuccess = PerformRestoreFactoryDefaultsCommand(_dataType);
                }
                catch { }

                RefreshListBox();

                var titleString = _restoreSuccess ? LT.Get("The Restore Succeeded") : LT.Get("The Restore Failed");

                var formatString = LT.Get("_RestorationResultMsg");

                // The arguments here are the data type label, the result word, and the restart
                // hint, which is empty on failure.
                var messageString = string.Format(
                    formatString,
                    DataTypeString,
                    _restoreSuccess ? LT.Get("succeeded") : LT.Get("failed"),
                    _restoreSuccess ? LT.Get("Click OK to restart affected nodes.") : "").Replace("|", "\r\n\r\n");

                _pane.ShowMessageOkCancel(messageString, titleString, ResponseRestoreResult);
            }
        }

        /// <summary>
        /// Assigning CurrentTheme makes the form pick up the new theme.
        /// </summary>
        private void Instance_ThemeChanged(object sender, EventArgs e)
        {
            this.CurrentTheme = ThemeController.Instance.CurrentTheme;
        }

        /// <summary>
        /// Returns the first row whose code matches, ignoring case. It returns null when there are
        /// no data rows or no match.
        /// </summary>
        private NavGridRow GetMatchingRow(string rowCode)
        {
            if (_grid.Rows == null || _grid.Rows.Count <= 1)
            {
                return null;
            }

            // first row is header
            for (int i = 1; i < _grid.Rows.Count; ++i)
            {
                NavGridRow row = _grid.Rows[i];
                if (string.Compare(row.Code, rowCode, true) == 0)
                {
                    return row;
                }
            }

            return null;
        }

        /// <summary>
        /// Closes the dialog the manager currently shows and drops the reference to the editor.
        /// </summary>
        private void editForm_EditFormClosed(Object sender, EventArgs e)
        {
            _pane.CloseDialog();
            _editForm = null;
        }

        /// <summary>
        /// Runs when the backup name editor reports new content. The drive is checked again,
        /// because it may have been removed since the form opened.
        /// </summary>
        private void editForm_ContentChanged(Object sender, NavTextboxContentChangedArgs e)
        {
            if (RemovableDriveAttached(DialogManager))
            {
                string[] driveLetters = RemovableDriveHelper.Instance.RemovableDrivesAsArray;
                string backupUserName = e.NewContent;
                // The folder name comes from the enum name. For example, drive "E:\" with
                // GlobalSettings gives "E:\Backups\GlobalSettings".
                string serverBackupDirectoryContainer = "Backups\\" + _dataType.ToString();

                string backupDirectory = Path.Combine(driveLetters[0], serverBackupDirectoryContainer);

                NavBusyDialog nb = new NavBusyDialog("Busy");
                nb.DialogTitle = LT.Get("Creating Backup...");
                nb.CurrentTheme = _currentTheme;
                nb.Location = this.Location;
                nb.Size = this.Size;

                _pane.RegisterDialog(nb);
                _pane.OpenDialog(nb.Key);

                // Lets the busy dialog paint before the backup blocks the UI thread.
                Application.DoEvents();

                int latestSchemaVersion = DatabaseVersion.GetDataSchemaVersion(_dataType);
                // The backup folder name combines the machine name, the current schema version,
                // the current time and the user's name. Its FullName is the target of the backup.
                BackupDirectoryName bdn = new BackupDirectoryName(backupDirectory, Environment.MachineName, latestSchemaVersion, DateTime.Now, backupUserName);

                bool success = PerformBackup(_dataType, bdn.FullName);

                RefreshListBox();

                // Closes the subdialogs above the main form, including the busy dialog, before the
                // result message is shown.
                _pane.CloseSubdialogs(_RestoreBackupForm.Key,false);

                string titleString;
                string messageString;
                if (success)
                {
                    titleString = LT.Get("BackupSucceededNotificationTitleString");
                    messageString = String.Format(LT.Get("BackupSucceededNotificationMessageFormatString"), DataTypeString, bdn.UserBackupName);
                }
                else
                {
                    titleString = LT.Get("BackupFailedNotificationTitleString");
                    // On failure the format string gets an empty argument, so no backup details
                    // are shown.
                    messageString = String.Format(LT.Get("BackupFailedNotificationMessageFormatString"), "");
                }


                _pane.ShowMessageReturn(messageString, titleString);
            }
        }

        /// <summary>
        /// Local settings are backed up through the local cache server. Other types need the master
        /// to be Ready; otherwise the method returns false without sending anything. A null result
        /// or any exception also gives false.
        /// </summary>
        private bool PerformBackup(DataType dataType, string backupDirectoryPath)
        {
            try
            {
                ICommand backupDataCommand = new BackupDataCommand(_dataType, backupDirectoryPath);
                Exception exception;
                object masterResult;

                if (dataType == DataType.LocalSettings)
                {
                    // The bool cast throws if the result is null or not a bool, and the outer
                    // catch turns that into false.
                    masterResult = (bool)DataCacheServerSingleton.Instance.TryExecuteCommand(backupDataCommand, out exception);
                }
                else if (MasterAvailabilityHandler.Instance.MasterAvailability != MasterAvailability.Ready)
                {
                    return false;
                }
                else
                {
                    masterResult = DataCacheServerFacade.TryExecuteCommand(backupDataCommand, out exception);
                }


                if (masterResult != null)
                {
                    return (bool)masterResult;
                }

                return false;
            }
            catch { return false; }
        }

        /// <summary>
        /// Works like PerformBackup but sends a restore command. For local settings, page icons are
        /// deleted after the command whatever its result.
        /// </summary>
        private bool PerformRestore(DataType dataType, string backupDirectoryPath)
        {
            try
            {
                ICommand restoreBackupDataCommand = new RestoreBackupDataCommand(dataType, backupDirectoryPath);
                Exception exception;
                object masterResult;

                if (dataType == DataType.LocalSettings)
                {
                    masterResult = (bool)DataCacheServerSingleton.Instance.TryExecuteCommand(restoreBackupDataCommand, out exception);
                    PageIconController.DeleteIcons();
                }
                else if (MasterAvailabilityHandler.Instance.MasterAvailability != MasterAvailability.Ready)
                {
                    return false;
                }
                else
                {
                    masterResult = DataCacheServerFacade.TryExecuteCommand(restoreBackupDataCommand, out exception);
                }

                if (masterResult != null)
                {
                    return (bool)masterResult;
                }

                return false;
            }
            catch { return false; }
        }

        /// <summary>
        /// Unlike backup and restore, this sends non-local types to the facade without checking
        /// master availability first.
        /// </summary>
        private bool PerformRestoreFactoryDefaultsCommand(DataType dataType)
        {
            try
            {
                ICommand restoreFactoryDefaultsCommand = new RestoreFactoryDefaultsCommand(dataType);
                Exception exception;
                object masterResult;

                if (dataType == DataType.LocalSettings)
                {
                    masterResult = (bool)DataCacheServerSingleton.Instance.TryExecuteCommand(restoreFactoryDefaultsCommand, out exception);
                    PageIconController.DeleteIcons();
                }
                else
                {
                    masterResult = DataCacheServerFacade.TryExecuteCommand(restoreFactoryDefaultsCommand, out exception);
                }

                if (masterResult != null)
                {
                    return (bool)masterResult;
                }

                return false;
            }
            catch { return false; }
        }

        private void btnReturn_Click(Object sender, MultiChangedEventArgs e)
        {
            CloseRestoreBackupForm();
        }

        private String FormatMachineName(String machineName)
        {
            return machineName.ToUpper();
        }

        private String FormatMasterMachineName(String masterMachineName)
        {
            return masterMachineName.ToUpper();
        }


        private void btnSearchAllDisplays(Object sender, MultiChangedEventArgs e)
        {
        }

        private void Grid_RowSelected(Object sender, GridRowSelectedEventArgs e)
        {
            SetControlPanelButtonStates();
        }

        /// <summary>
        /// Restore and Delete are enabled only while a row is selected, and greyed otherwise. This
        /// relies on the menu having buttons with these names under "MainPanel".
        /// </summary>
        private void SetControlPanelButtonStates()
        {
            MultiButton btnRestore = DialogMenu.GetButton("MainPanel", "btnRestoreBackup");
            MultiButton btnDelete = DialogMenu.GetButton("MainPanel", "btnDeleteBackup");


            if (_grid.SelectedRowCodes().Length > 0)
            {
                btnRestore.State = ButtonState.Normal;
                btnDelete.State = ButtonState.Normal;
            }
            else
            {
                btnRestore.State = ButtonState.Greyed;
                btnDelete.State = ButtonState.Greyed;
            }
        }

        /// <summary>
        /// Maps each scroll button to a grid action: Up and Down move one row, PageUp and PageDown
        /// move a page, and Top and Bottom jump to the ends.
        /// </summary>
        private void _gridScrollButtons_ButtonClicked(Object sender, NavScrollButtonClickedEventArgs e)
        {
            switch (e.Button)
            {
                case NavScrollButton.Top:
                    _grid.ScrollToTop();
                    break;
                case NavScrollButton.PageUp:
                    _grid.ScrollPage(ScrollDirection.Up);
                    break;
                case NavScrollButton.Up:
                    _grid.Scroll(ScrollDirection.Up, 1);
                    break;
                case NavScrollButton.Down:
                    _grid.Scroll(ScrollDirection.Down, 1);
                    break;
                case NavScrollButton.PageDown:
                    _grid.ScrollPage(ScrollDirection.Down);
                    break;
                case NavScrollButton.Bottom:
                    _grid.ScrollToBottom();
                    break;
            }

        }

        /// <summary>
        /// DateTime.MinValue and DateTime.MaxValue come back as literal words. Any other date gives
        /// a short date and a long time in the current culture.
        /// </summary>
        private String FormatDateTime(DateTime dateToFormat)
        {
            if (dateToFormat == DateTime.MinValue)
            {
                return "MinValue";
            }
            if (dateToFormat == DateTime.MaxValue)
            {
                return "MaxValue";
            }

            return dateToFormat.ToShortDateString() + " " + dateToFormat.ToLongTimeString();
        }

        /// <summary>
        /// Rebuilds the grid from the backups on disk, in the reverse of the comparer's date order.
        /// Each row's code is the directory's full path, which the restore and delete handlers use
        /// as a filesystem path. The method ends by resetting the scroll position and the button
        /// states.
        /// </summary>
        private void RefreshListBox()
        {
            List<BackupDirectoryName> bdnList = new List<BackupDirectoryName>();

            bdnList.AddRange(DataRecovery.ListBackups(_dataType));

            _grid.DeleteAllRows();

            bdnList.Sort(BackupDirectoryName.CompareBackupDirectoriesByDate);
            bdnList.Reverse();

            foreach (BackupDirectoryName bdn in bdnList)
            {
                _grid.AddRow(bdn.FullName, FormatDateTime(bdn.BackupTime), bdn.SourceMachine, bdn.UserBackupName);
            }

            _grid.ScrollToTop();

            SetControlPanelButtonStates();
        }

        /// <summary>
        /// Creates the grid with a header row of three column titles, matching the three display
        /// values each AddRow passes. Row selection is wired to update the button states.
        /// </summary>
        private void InitializeComponent()
        {
            this._grid = new Torrimex.Navsuite.Common.UI.NavGrid();
            this._labelGridTitle = new Torrimex.Navsuite.Common.UI.NavLabel();
            this._gridScrollButtons = new Torrimex.Navsuite.Common.UI.NavScrollButtons();
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();
            // 
            // _labelGridTitle
            // 
            this._labelGridTitle.Text = Torrimex.Toolkit.LanguageTranslation.LT.Get("Backups");
            // 
            // _grid
            // 
            this._grid.Initialise(3, 45);
            this._grid.AddHeaderRow("", new string[] {
                    Torrimex.Toolkit.LanguageTranslation.LT.Get("Backup Time"),
                    Torrimex.Toolkit.LanguageTranslation.LT.Get("Data From"),
                    Torrimex.Toolkit.LanguageTranslation.LT.Get("Backup Name")});
            this._grid.RowSelected += new Torrimex.Navsuite.Common.UI.GridRowClickedEventHandler(this.Grid_RowSelected);
            // 
            // _gridScrollButtons
            // 
            this._gridScrollButtons.ButtonClicked += new Torrimex.Navsuite.Common.UI.NavScrollButtonClickedDelegate(this._gridScrollButtons_ButtonClicked);
            // 
            // RestoreBackupForm
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.Enabled = true;
            this.Name = "RestoreBackup";
            this.Text = Torrimex.Toolkit.LanguageTranslation.LT.Get("Restore Backup");
            this.ResumeLayout();

        }

        /// <summary>
        /// Set by OpenRestoreBackupForm and RestoreFactoryDefaults, and cleared by
        /// CloseRestoreBackupForm. It is shared by every caller of the static methods.
        /// </summary>
        private static RestoreBackupForm _RestoreBackupForm;
        private DataType _dataType;
        private MarkerFile _restartClientsMarkerFile;
        /// <summary>
        /// The open backup-name editor, if any. It is cleared when the editor closes.
        /// </summary>
        private NavTextboxEditDialog _editForm;
        private bool _disposed = false;

        /// <summary>
        /// Written by the restore callbacks and read by ResponseRestoreResult to decide whether to
        /// restart.
        /// </summary>
        private bool _restoreSuccess;
        /// <summary>
        /// The dialog manager given at construction. Every prompt and subdialog goes through it.
        /// </summary>
        private IDialogManager _pane;

        private String _machineName;
        private IContainer components;

        private NavGrid _grid;
        private NavLabel _labelGridTitle;
        private NavScrollButtons _gridScrollButtons;
    }
}
