/*
 * Joins the text of one or more decoded PDU parts into a single received message and takes the
 * sender number from the first part. Instances come only from Create, and both values stay fixed
 * once built.
 */
using System.Linq;
using RalleLor.GuardTracker.Server.Parsing.SmsEncoding;

namespace RalleLor.GuardTracker.Server.Communications.Gsm
{
    internal class IncomingSms
    {
        public static IncomingSms Create(params PduInfo[] pduInfoArray)
        {
            // Parts are joined in array order, so a multipart text reads correctly only if its
            // segments are passed already ordered. An empty array gives empty text here but then
            // throws on the index below.
            string text = pduInfoArray.Aggregate(string.Empty, (result, pduInfo) => result + pduInfo.Text);
            return new IncomingSms(pduInfoArray[0].Mobile, text);
        }

        #region Конструктор

        private IncomingSms(string mobile, string text)
        {
            this.mobile = mobile;
            this.text = text;
        }

        #endregion

        public string Mobile
        {
            get { return mobile; }
        }

        public string Text
        {
            get { return text; }
        }

        #region Переменные содержащие информацию о сообщении

        /// <summary>
        /// Номер с которого было отправлено сообщение
        /// </summary>
        private string mobile;
        /// <summary>
        /// Текст принятого сообщения
        /// </summary>
        private string text;

        #endregion
    }
}
