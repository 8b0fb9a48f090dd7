using System;

namespace RalleLor.GuardTracker.Server.Licensing
{
    /// <summary>
    /// Thrown by the parsers when the licence holds no key for the device that sent a packet.
    /// </summary>
    internal class GuardTrackerLicenseException : Exception
    {
        public GuardTrackerLicenseException(string imei)
            : base(string.Format("No licence key for the device {0}.", imei))
        {
            Imei = imei;
        }

        public string Imei { get; }
    }
}
