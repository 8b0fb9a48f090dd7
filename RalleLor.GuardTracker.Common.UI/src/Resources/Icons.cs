/*
 * Loads the data editor icon once, in the static constructor on first use of the class, from the
 * embedded resources under the Icons folder.
 */
using System.Drawing;

namespace RalleLor.GuardTracker.Common.UI.Resources
{
    public static class Icons
    {
        public static Icon DataEditor { get; private set; }

        static Icons()
        {
            DataEditor = GetIcon("data_editor.ico");
        }

        static Icon GetIcon(string iconName)
        {
            return ResourceHelper.GetIcon("Icons", iconName);
        }
    }
}
