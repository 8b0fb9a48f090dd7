using System;
using RalleLor.GuardTracker.Common.Communications.Gsm;

namespace RalleLor.GuardTracker.Server.Communications.Gsm.Hardware
{
    /// <summary>
    /// SMS информация.
    /// </summary>
    public class SmsInfo
    {
        /// <summary>
        /// SMS информация конструктор.
        /// </summary>
        /// <param name="pdu">pdu SMS сообщения.</param>
        /// <param name="index">Индекс в памяти CD-модема.</param>
        /// <param name="status">Статус SMS.</param>
        /// <param name="receiveTime">Дата и время получения.</param>
        public SmsInfo(string pdu, int index, SmsStatus status, DateTime receiveTime)
        {
            // All four values are captured once and exposed read-only, so a record never changes
            // after it is built.
            this.pdu = pdu;
            this.index = index;
            this.status = status;
            this.receiveTime = receiveTime;
        }

        /// <summary>
        /// Pdu SMS сообщения.
        /// </summary>
        public string Pdu => this.pdu;

        /// <summary>
        /// Индекс в памяти CD-модема.
        /// </summary>
        public int Index => this.index;

        /// <summary>
        /// Статус SMS.
        /// </summary>
        public SmsStatus Status => this.status;

        /// <summary>
        /// Дата и время получения.
        /// </summary>
        public DateTime ReceiveTime => this.receiveTime;

        private readonly string pdu;
        private readonly int index;
        private readonly SmsStatus status;
        private readonly DateTime receiveTime;
    }
}
