/*
 * Button variant that raises MultiChanged after every click and maps a two-value state onto
 * Enabled. A greyed button is disabled and so receives no clicks.
 */
using System;
using System.Windows.Forms;

namespace Torrimex.Navsuite
{
    public enum ButtonState
    {
        Normal,
        Greyed
    }
}

namespace Torrimex.Navsuite.Common.UI
{
    public delegate void MultiChangedEventHandler(object sender, MultiChangedEventArgs e);

    public class MultiChangedEventArgs : EventArgs
    {
    }

    public class MultiButton : Button
    {
        public event MultiChangedEventHandler MultiChanged;

        public ButtonState State
        {
            get { return Enabled ? ButtonState.Normal : ButtonState.Greyed; }
            set { Enabled = value == ButtonState.Normal; }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // Raised after base handling, so ordinary Click subscribers run first.
            MultiChanged?.Invoke(this, new MultiChangedEventArgs());
        }
    }
}
