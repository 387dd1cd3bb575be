/*
 * Restarts the Windows Forms application through one shared instance: the running process shuts
 * down and a new one starts.
 */
using System.Windows.Forms;

namespace Torrimex.Navsuite.Common
{
    public class AppRestarter
    {
        public static readonly AppRestarter Instance = new AppRestarter();

        public void RequestApplicationRestart(bool immediately)
        {
            Application.Restart();
        }
    }
}
