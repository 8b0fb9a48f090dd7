/*
 * Captures the system password mask character once, at type initialization, by reading it from a
 * temporary TextBox that is then disposed.
 */
using System.Windows.Forms;

namespace RalleLor.GuardTracker.Common.Utils
{
    public static class AuthHelper
    {
        public static char SystemPasswordChar = ObtainSystemPasswordChar();

        static char ObtainSystemPasswordChar()
        {
            using (var t = new TextBox())
            {
                t.UseSystemPasswordChar = true;
                return t.PasswordChar;
            }
        }
    }
}
