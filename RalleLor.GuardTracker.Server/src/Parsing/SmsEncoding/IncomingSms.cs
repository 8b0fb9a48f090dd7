/*
 * Holds one received SMS as a fixed record of sender number, text, raw PDU string and time stamp,
 * all set by the constructor and only read afterwards.
 */
using System;

namespace RalleLor.GuardTracker.Server.Parsing.SmsEncoding
{
    class IncomingSms
    {
        private string mobile;
        private string text;
        private string pdu;
        private DateTime timeStamp;

        public IncomingSms(string mobile, string text, string pdu, DateTime timeStamp)
        {
            this.mobile = mobile;
            this.text = text;
            this.pdu = pdu;
            this.timeStamp = timeStamp;
        }

        public string Mobile { get { return mobile; } }
        public string Text { get { return text; } }
        public string Pdu { get { return pdu; } }
        public DateTime TimeStamp { get { return timeStamp; } }
    }
}
