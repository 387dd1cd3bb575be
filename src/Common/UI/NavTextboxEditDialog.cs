/*
 * Dialog for entering a name in one text box, optionally checked as a backup folder name. OK
 * validates the text and hands it on through ContentChanged, and Cancel raises EditFormClosed; in
 * neither case does the dialog close itself. DialogMenu must be assigned before SetupSoftKeyMenu
 * runs. DialogManager must be set by registering the dialog before a failed check can show its
 * message.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Torrimex.Toolkit.LanguageTranslation;

namespace Torrimex.Navsuite.Common.UI
{
    public enum ValidationType
    {
        None,
        BackupName
    }

    public class NavTextboxContentChangedArgs : EventArgs
    {
        public NavTextboxContentChangedArgs(string newContent)
        {
            NewContent = newContent;
        }

        public string NewContent { get; private set; }
    }

    public class NavTextboxEditDialog : NavDialog
    {
        public NavTextboxEditDialog(string content)
            : base("TextboxEdit")
        {
            DialogTitle = LT.Get("Enter a Name");
            _textBox = new TextBox();
            _textBox.Name = "Content";
            _textBox.Text = content;
            _textBox.Dock = DockStyle.Top;
            _backPanel.Controls.Add(_textBox);
        }

        public event EventHandler EditFormClosed;
        public event EventHandler<NavTextboxContentChangedArgs> ContentChanged;

        public ValidationType ValidationType { get; set; }

        public void SetupSoftKeyMenu()
        {
            DialogMenu.AddButton("MainPanel", "btnOK", LT.Get("OK"), DoOk);
            DialogMenu.AddButton("MainPanel", "btnCancel", LT.Get("Cancel"), (sender, e) => EditFormClosed?.Invoke(this, EventArgs.Empty));
        }

        private void DoOk(object sender, MultiChangedEventArgs e)
        {
            string content = _textBox.Text;
            // Text that is blank after trimming, or that holds a character banned in file names
            // such as ':', is rejected. Accepted text is passed on untrimmed, so " Spring " keeps
            // its spaces.
            if (ValidationType == ValidationType.BackupName && (content.Trim().Length == 0 || content.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0))
            {
                DialogManager.ShowMessageReturn(LT.Get("A backup name must not be blank, and must hold only characters that a folder name may hold."), LT.Get("Invalid Backup Name"));
                return;
            }

            ContentChanged?.Invoke(this, new NavTextboxContentChangedArgs(content));
        }

        private TextBox _textBox;
    }
}
