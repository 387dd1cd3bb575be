/*
 * A Windows Forms Label subclass with no members of its own.
 */
using System.Windows.Forms;

namespace Torrimex.Navsuite.Common.UI
{
    public class NavLabel : Label
    {
    }
}
