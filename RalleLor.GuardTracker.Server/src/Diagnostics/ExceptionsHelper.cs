/*
 * Builds a one-line log message from a caller-supplied origin label and the socket exception's
 * numeric error code.
 */
using System.Net.Sockets;

namespace RalleLor.GuardTracker.Server.Diagnostics
{
    class ExceptionsHelper
    {
        public static string GetSocketExceptionMsg(string origin, SocketException ex)
        {
            return string.Format("{0}: SocketException.ErrorCode = {1}", origin, ex.ErrorCode);
        }
    }
}
