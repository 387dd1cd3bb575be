/*
 * Holds fixed UI layout and styling values in five dictionaries, looked up by enum key for sizes,
 * locations and dimensions and by string name for colors and fonts. Each getter indexes its
 * dictionary directly, so a missing key throws KeyNotFoundException instead of returning a
 * default. The values are set by field initializers when a Theme is constructed, and no member
 * changes them afterward.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Torrimex.Navsuite.UI
{
    public enum ThemeSize
    {
        EditDialog,
        ControlPanelMenu
    }

    public enum ThemeLocation
    {
        BlockForm
    }

    public enum ThemeDimension
    {
        RestoreBackupScrollButtonWidth
    }

    public class Theme
    {
        /// <summary>
        /// Each enum member defined above has an entry in the matching dictionary, so the
        /// enum-keyed getters succeed for every defined value.
        /// </summary>
        public Size GetSize(ThemeSize size)
        {
            return _sizes[size];
        }

        public Point GetLocation(ThemeLocation location)
        {
            return _locations[location];
        }

        public int GetDimension(ThemeDimension dimension)
        {
            return _dimensions[dimension];
        }

        /// <summary>
        /// Names match case-sensitively under the default string comparer, so "dialogbackcolor"
        /// would throw.
        /// </summary>
        public Color GetColor(string name)
        {
            return _colors[name];
        }

        public Font GetFont(string name)
        {
            return _fonts[name];
        }

        /// <summary>
        /// Both entries share width 680, and only the heights differ.
        /// </summary>
        private readonly Dictionary<ThemeSize, Size> _sizes = new Dictionary<ThemeSize, Size>
        {
            { ThemeSize.EditDialog, new Size(680, 440) },
            { ThemeSize.ControlPanelMenu, new Size(680, 56) }
        };

        private readonly Dictionary<ThemeLocation, Point> _locations = new Dictionary<ThemeLocation, Point>
        {
            { ThemeLocation.BlockForm, new Point(60, 30) }
        };

        private readonly Dictionary<ThemeDimension, int> _dimensions = new Dictionary<ThemeDimension, int>
        {
            { ThemeDimension.RestoreBackupScrollButtonWidth, 90 }
        };

        private readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>
        {
            { "DialogBackColor", Color.FromArgb(16, 24, 32) },
            { "DialogForeColor", Color.White },
            { "DialogTitleBackColor", Color.FromArgb(0, 64, 112) },
            { "GridTitleBackColor", Color.FromArgb(48, 56, 64) },
            { "GridTitleForeColor", Color.Gold },
            { "GridBackColor", Color.Black },
            { "GridForeColor", Color.LightGreen },
            { "ButtonBackColor", Color.FromArgb(40, 48, 56) },
            { "MenuBackColor", Color.FromArgb(24, 32, 40) }
        };

        /// <summary>
        /// GetFont hands the same Font instance to every caller asking for a given name within one
        /// Theme.
        /// </summary>
        private readonly Dictionary<string, Font> _fonts = new Dictionary<string, Font>
        {
            { "DialogFont", new Font(FontFamily.GenericSansSerif, 11f) },
            { "DialogTitleFont", new Font(FontFamily.GenericSansSerif, 13f, FontStyle.Bold) },
            { "DialogFieldTitleFont", new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold) },
            { "GridFont", new Font(FontFamily.GenericSansSerif, 11f) }
        };
    }
}
