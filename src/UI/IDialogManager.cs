/*
 * Contract for a stack of open dialogs plus message boxes. NavMessageResponseEventArgs tells a
 * message handler whether OK was pressed.
 */
using System;
using Torrimex.Navsuite.Common.UI;

namespace Torrimex.Navsuite.UI
{
    public class NavMessageResponseEventArgs : EventArgs
    {
        public NavMessageResponseEventArgs(bool confirmed)
        {
            Confirmed = confirmed;
        }

        public bool Confirmed { get; private set; }
    }

    public interface IDialogManager
    {
        void RegisterDialog(NavDialog dialog);
        void OpenDialog(string key);
        void CloseDialog();
        /// <summary>
        /// Closes the dialogs above the one with the given key, and that dialog too when
        /// closeDialog is true.
        /// </summary>
        void CloseSubdialogs(string key, bool closeDialog);
        void ShowMessageReturn(string message, string title);
        void ShowMessageOkCancel(string message, string title, EventHandler<NavMessageResponseEventArgs> handler);
    }
}
