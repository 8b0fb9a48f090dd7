/*
 * Plain mutable record of one decoded SMS PDU: sender, service-centre time, text, coding scheme
 * and multipart concatenation details.
 */
namespace RalleLor.GuardTracker.Server.Parsing.SmsEncoding
{
    using System;
    using Communications.Gsm.Hardware;

    internal class PduInfo
    {
        /// <summary>
        /// Every property is freely settable with no checks, so each holds whatever its assigner
        /// stores.
        /// </summary>
        public SmsInfo SmsInfo { get; set; }

        public string Mobile { get; set; }

        public DateTime ServiceCenterTime { get; set; }

        public string Text { get; set; }

        public bool Multipart { get; set; }

        public ushort ReferenceNumber { get; set; }

        public byte PartsCount { get; set; }

        public byte PartNumber { get; set; }

        public byte Scheme { get; set; }
    }
}
