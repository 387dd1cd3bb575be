/*
 * Process-wide singleton holding the active Theme, where assigning CurrentTheme swaps it and
 * notifies ThemeChanged subscribers.
 */
using System;

namespace Torrimex.Navsuite.UI
{
    public class ThemeController
    {
        public static readonly ThemeController Instance = new ThemeController();

        private Theme _currentTheme = new Theme();

        public event EventHandler ThemeChanged;

        public Theme CurrentTheme
        {
            get
            {
                return _currentTheme;
            }
            set
            {
                _currentTheme = value;
                // Raised on every assignment, including null or the theme that is already current.
                ThemeChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
