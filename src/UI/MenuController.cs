/*
 * Builds themed soft-key menus from a fixed table of button names and label keys, binding the
 * handlers by position.
 */
using System.Collections;
using System.Collections.Generic;
using Torrimex.Navsuite.Common.UI;
using Torrimex.Toolkit.LanguageTranslation;

namespace Torrimex.Navsuite.UI
{
    public enum SystemMenu
    {
        RestoreBackupEdit
    }

    public class MenuController
    {
        /// <summary>
        /// Each menu is a flat list of pairs: even slots hold button names and odd slots hold LT
        /// keys.
        /// </summary>
        private static readonly Dictionary<SystemMenu, string[]> _Menus = new Dictionary<SystemMenu, string[]>
        {
            { SystemMenu.RestoreBackupEdit, new[] { "btnReturn", "Return", "btnRestoreBackup", "Restore", "btnDeleteBackup", "Delete", "btnCreateBackup", "Create Backup" } }
        };

        public MenuController(Theme theme)
        {
            _theme = theme;
        }

        public SoftKeyMenu GetMenu(SystemMenu systemMenu, ArrayList delegates)
        {
            SoftKeyMenu menu = new SoftKeyMenu();
            menu.BackColor = _theme.GetColor("MenuBackColor");
            string[] buttons = _Menus[systemMenu];
            for (int i = 0; i < delegates.Count; ++i)
            {
                // The i-th handler gets pair i, so two handlers create only btnReturn "Return" and
                // btnRestoreBackup "Restore". More than four handlers run past the table and
                // throw.
                menu.AddButton("MainPanel", buttons[2 * i], LT.Get(buttons[2 * i + 1]), (MultiChangedEventHandler)delegates[i]);
            }

            return menu;
        }

        private readonly Theme _theme;
    }
}
