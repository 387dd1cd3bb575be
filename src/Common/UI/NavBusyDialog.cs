/*
 * Dialog variant that adds nothing beyond NavDialog's title, panel and menu layout.
 */
namespace Torrimex.Navsuite.Common.UI
{
    public class NavBusyDialog : NavDialog
    {
        public NavBusyDialog(string name)
            : base(name)
        {
        }
    }
}
