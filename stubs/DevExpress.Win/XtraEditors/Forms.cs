// Stand-in for DevExpress XtraForm, XtraUserControl and XtraMessageBox: the WinForms Form, UserControl and
// MessageBox with the DevExpress members the screens use.
using System;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class FormIconOptions
    {
        readonly Form owner;

        internal FormIconOptions(Form owner) { this.owner = owner; }

        public bool ShowIcon { get => owner.ShowIcon; set => owner.ShowIcon = value; }
    }

    public class XtraForm : Form
    {
        public XtraForm()
        {
            LookAndFeel = new UserLookAndFeel { ParentLookAndFeel = UserLookAndFeel.Default };
            IconOptions = new FormIconOptions(this);
        }

        public UserLookAndFeel LookAndFeel { get; }
        public FormIconOptions IconOptions { get; }
    }

    public class XtraUserControl : UserControl
    {
        public XtraUserControl()
        {
            Appearance.Changed += (s, e) => Appearance.ApplyTo(this);
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public static class XtraMessageBox
    {
        public static DialogResult Show(UserLookAndFeel lookAndFeel, IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // The lookAndFeel argument is ignored and the plain WinForms box is shown, unlike
            // DevExpress, which draws a skinned message box.
            return owner == null ? MessageBox.Show(text, caption, buttons, icon) : MessageBox.Show(owner, text, caption, buttons, icon);
        }
    }
}
