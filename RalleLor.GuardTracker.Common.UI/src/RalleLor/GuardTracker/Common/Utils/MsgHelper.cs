/*
 * Thin wrappers over XtraMessageBox that show error, information and yes/no boxes, all with one
 * shared LookAndFeel and AppHelper.AppInfo as the caption; each overload without an owner passes a
 * null owner.
 */
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;

namespace RalleLor.GuardTracker.Common.Utils
{
    public sealed class MsgHelper
    {
        /// <summary>
        /// Read on every call, so changing it affects every later box.
        /// </summary>
        public static UserLookAndFeel LookAndFeel { get; set; }

        public static DialogResult Error(string msg)
        {
            return Error(null, msg);
        }
        public static DialogResult Error(IWin32Window owner, string msg)
        {
            return XtraMessageBox.Show(LookAndFeel, owner, msg, AppHelper.AppInfo, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static DialogResult Info(string msg)
        {
            return Info(null, msg);
        }
        public static DialogResult Info(IWin32Window owner, string msg)
        {
            return XtraMessageBox.Show(LookAndFeel, owner, msg, AppHelper.AppInfo, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static bool YesNo(string msg)
        {
            return YesNo(null, msg);
        }
        /// <summary>
        /// Only a Yes answer gives true; any other result gives false.
        /// </summary>
        public static bool YesNo(IWin32Window owner, string msg)
        {
            return XtraMessageBox.Show(LookAndFeel, owner, msg, AppHelper.AppInfo, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }
    }
}
