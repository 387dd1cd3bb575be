/*
 * Bottom menu strip that groups buttons into named flow panels, creating a panel the first time
 * its name is used. Buttons are fixed at 140 by 44 pixels and appear in call order.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Torrimex.Navsuite.Common.UI
{
    public class SoftKeyMenu : Control
    {
        protected override Size DefaultSize
        {
            get { return new Size(640, 56); }
        }

        public void AddButton(string panelName, string name, string text, MultiChangedEventHandler handler)
        {
            Control panel = Controls[panelName];
            if (panel == null)
            {
                panel = new FlowLayoutPanel();
                panel.Name = panelName;
                panel.Dock = DockStyle.Fill;
                Controls.Add(panel);
            }

            MultiButton button = new MultiButton();
            button.Name = name;
            button.Text = text;
            button.Size = new Size(140, 44);
            button.MultiChanged += handler;
            panel.Controls.Add(button);
        }

        public MultiButton GetButton(string panelName, string name)
        {
            // An unknown button name gives null, and the named panel must already exist.
            return (MultiButton)Controls[panelName].Controls[name];
        }
    }
}
