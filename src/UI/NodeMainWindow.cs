/*
 * Main form that keeps a registry of dialogs by key and a stack of open ones, with the top of the
 * stack shown in front. Message boxes are built as dialogs, registered and pushed on the stack.
 * Their own buttons close them before any response handler runs. The form also receives the
 * shutdown event from the event mediator and closes itself.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Torrimex.Navsuite.Common.UI;
using Torrimex.Navsuite.EventMediatorPublishableEvents;
using Torrimex.Toolkit.LanguageTranslation;

namespace Torrimex.Navsuite.UI
{
    public class NodeMainWindow : Form, IDialogManager
    {
        public NodeMainWindow()
        {
            Text = "Navsuite";
            ClientSize = new Size(800, 500);
            BackColor = Color.Black;
        }

        public void RegisterDialog(NavDialog dialog)
        {
            dialog.DialogManager = this;
            // A later dialog with the same key replaces the earlier one here, and every message
            // dialog shares the key "Message".
            _dialogs[dialog.Key] = dialog;
        }

        public void OpenDialog(string key)
        {
            NavDialog dialog = _dialogs[key];
            _openDialogs.Add(dialog);
            Controls.Add(dialog);
            dialog.BringToFront();
        }

        public void CloseDialog()
        {
            // Closes the most recently opened dialog; the stack must not be empty.
            NavDialog dialog = _openDialogs[_openDialogs.Count - 1];
            _openDialogs.Remove(dialog);
            Controls.Remove(dialog);
        }

        public void CloseSubdialogs(string key, bool closeDialog)
        {
            // The key must belong to an open dialog; otherwise the loop empties the stack and then
            // fails.
            while (_openDialogs[_openDialogs.Count - 1].Key != key)
            {
                CloseDialog();
            }

            if (closeDialog)
            {
                CloseDialog();
            }
        }

        public void ShowMessageReturn(string message, string title)
        {
            ShowMessage(message, title, null, "Return");
        }

        public void ShowMessageOkCancel(string message, string title, EventHandler<NavMessageResponseEventArgs> handler)
        {
            ShowMessage(message, title, handler, "OK", "Cancel");
        }

        /// <summary>
        /// The event mediator finds this method by reflection. Closing the form ends the
        /// application's message loop.
        /// </summary>
        public void HandleEvent(ShutdownNodesEventArgs shutdown)
        {
            Close();
        }

        private void ShowMessage(string message, string title, EventHandler<NavMessageResponseEventArgs> handler, params string[] buttons)
        {
            NavMessageDialog dialog = new NavMessageDialog(message, title);
            dialog.Size = new Size(520, 260);
            // Centred in the client area: at the starting size of 800 by 500, a 520 by 260 dialog
            // sits at 140, 120.
            dialog.Location = new Point((ClientSize.Width - dialog.Width) / 2, (ClientSize.Height - dialog.Height) / 2);
            foreach (string button in buttons)
            {
                // Only OK counts as confirmed. Cancel reports false, and Return has no handler to
                // report to.
                NavMessageResponseEventArgs response = new NavMessageResponseEventArgs(button == "OK");
                dialog.DialogMenu.AddButton("MainPanel", "btn" + button, LT.Get(button), (sender, e) =>
                {
                    // Closes the top dialog, which is this message as long as nothing has been
                    // opened above it, then reports the response.
                    CloseDialog();
                    handler?.Invoke(this, response);
                });
            }

            RegisterDialog(dialog);
            OpenDialog(dialog.Key);
        }

        private readonly Dictionary<string, NavDialog> _dialogs = new Dictionary<string, NavDialog>();
        private readonly List<NavDialog> _openDialogs = new List<NavDialog>();
    }

    internal class NavMessageDialog : NavDialog
    {
        public NavMessageDialog(string message, string title)
            : base("Message")
        {
            DialogTitle = title;
            NavLabel label = new NavLabel();
            label.Text = message;
            label.Dock = DockStyle.Fill;
            label.TextAlign = ContentAlignment.MiddleCenter;
            _backPanel.Controls.Add(label);
            DialogMenu = new SoftKeyMenu();
            // The menu is created here so ShowMessage can add buttons right after construction.
            CurrentTheme = ThemeController.Instance.CurrentTheme;
        }
    }
}
