/*
 * Vertical strip of scroll buttons, one per NavScrollButton value in declaration order, each
 * labelled through LT with its value's name. A click raises ButtonClicked carrying that button's
 * value. Resizing splits the height evenly among the stacked buttons.
 */
using System;
using System.Windows.Forms;
using Torrimex.Navsuite.UI;
using Torrimex.Toolkit.LanguageTranslation;

namespace Torrimex.Navsuite.Common.UI
{
    public enum NavScrollButton
    {
        Top,
        PageUp,
        Up,
        Down,
        PageDown,
        Bottom
    }

    public delegate void NavScrollButtonClickedDelegate(object sender, NavScrollButtonClickedEventArgs e);

    public class NavScrollButtonClickedEventArgs : EventArgs
    {
        public NavScrollButtonClickedEventArgs(NavScrollButton button)
        {
            Button = button;
        }

        public NavScrollButton Button { get; private set; }
    }

    public class NavScrollButtons : Control
    {
        public NavScrollButtons()
        {
            foreach (NavScrollButton scrollButton in Enum.GetValues(typeof(NavScrollButton)))
            {
                Button button = new Button();
                button.Name = scrollButton.ToString();
                button.Text = LT.Get(scrollButton.ToString());
                // The foreach variable is fresh on each pass, so each handler reports its own
                // button's value.
                button.Click += (sender, e) => ButtonClicked?.Invoke(this, new NavScrollButtonClickedEventArgs(scrollButton));
                Controls.Add(button);
            }
        }

        public event NavScrollButtonClickedDelegate ButtonClicked;

        public Theme CurrentTheme
        {
            get
            {
                return _currentTheme;
            }
            set
            {
                _currentTheme = value;
                BackColor = value.GetColor("ButtonBackColor");
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Integer division leaves any remainder unused at the bottom: a height of 305 over 6
            // buttons gives 50 pixels each and 5 spare.
            int buttonHeight = Height / Controls.Count;
            for (int i = 0; i < Controls.Count; ++i)
            {
                Controls[i].SetBounds(0, i * buttonHeight, Width, buttonHeight);
            }
        }

        private Theme _currentTheme;
    }
}
