/*
 * Themed dialog control made of a title label along the top, a content panel filling the rest and
 * an optional soft-key menu along the bottom. Subclasses put their controls into the protected
 * panel. They override RefreshTheme to restyle themselves when a theme is assigned, and
 * DialogRegionChanged to react when the panel's client area changes. The dialog's name doubles as
 * its key, which the dialog manager uses to register and open it.
 */
using System.Drawing;
using System.Windows.Forms;
using Torrimex.Navsuite.UI;

namespace Torrimex.Navsuite.Common.UI
{
    public class NavDialog : UserControl
    {
        public NavDialog(string name)
        {
            Name = name;
            _backPanel = new Panel();
            _backPanel.Dock = DockStyle.Fill;
            _backPanel.SizeChanged += BackPanel_SizeChanged;
            _titleLabel = new NavLabel();
            _titleLabel.Dock = DockStyle.Top;
            _titleLabel.Height = 32;
            _titleLabel.TextAlign = ContentAlignment.MiddleCenter;
            // The fill panel is added before the docked title, so WinForms docks the title first
            // and the panel takes only the space left over.
            Controls.Add(_backPanel);
            Controls.Add(_titleLabel);
        }

        public string Key
        {
            // Because this key drives registration, dialogs that share a name replace each other
            // when registered.
            get { return Name; }
        }

        public IDialogManager DialogManager { get; set; }

        public string DialogTitle
        {
            get { return Text; }
            set { Text = value; }
        }

        public SoftKeyMenu DialogMenu
        {
            get
            {
                return _dialogMenu;
            }
            set
            {
                // Removes any earlier menu before the new one is docked at the bottom.
                Controls.Remove(_dialogMenu);
                _dialogMenu = value;
                _dialogMenu.Dock = DockStyle.Bottom;
                Controls.Add(_dialogMenu);
            }
        }

        public Theme CurrentTheme
        {
            get
            {
                return _currentTheme;
            }
            set
            {
                _currentTheme = value;
                RefreshTheme();
            }
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            _titleLabel.Text = Text;
        }

        protected virtual void RefreshTheme()
        {
            BackColor = _currentTheme.GetColor("DialogBackColor");
            ForeColor = _currentTheme.GetColor("DialogForeColor");
            Font = _currentTheme.GetFont("DialogFont");
            _titleLabel.BackColor = _currentTheme.GetColor("DialogTitleBackColor");
            _titleLabel.Font = _currentTheme.GetFont("DialogTitleFont");
        }

        protected virtual void DialogRegionChanged()
        {
        }

        private void BackPanel_SizeChanged(object sender, System.EventArgs e)
        {
            // The panel's client area is stored before subclasses are notified, so overrides can
            // read _availableRegion.
            _availableRegion = _backPanel.ClientRectangle;
            DialogRegionChanged();
        }

        protected Theme _currentTheme;
        protected Panel _backPanel;
        protected Rectangle _availableRegion;
        private NavLabel _titleLabel;
        private SoftKeyMenu _dialogMenu;
    }
}
