// Replacement of XPO's log transport (DevExpress.Xpo.Logger: ILogger, LogManager, LogMessage,
// LogMessageType), written for this tree: every SQL statement the data store sends reaches the
// installed ILogger as a DbCommand message.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Xpo.Logger
{
    public enum LogMessageType
    {
        DbCommand
    }

    /// <summary>One bound parameter of a logged statement: its name in the SQL and its value.</summary>
    public sealed class LogMessageParameter
    {
        public LogMessageParameter(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public object Value { get; }
    }

    public sealed class LogMessage
    {
        public LogMessage(LogMessageType messageType, string messageText, IEnumerable<LogMessageParameter> parameters)
        {
            MessageType = messageType;
            MessageText = messageText;
            Parameters = parameters.ToArray();
        }

        public LogMessageType MessageType { get; }

        public string MessageText { get; }

        public LogMessageParameter[] Parameters { get; }
    }

    public interface ILogger
    {
        int Count { get; }

        int LostMessageCount { get; }

        bool IsServerActive { get; }

        bool Enabled { get; set; }

        int Capacity { get; }

        void ClearLog();

        void Log(LogMessage message);

        void Log(LogMessage[] messages);
    }

    public static class LogManager
    {
        private static volatile ILogger transport;

        /// <summary>Installs the one process-wide logger.</summary>
        public static void SetTransport(ILogger logger)
        {
            transport = logger;
        }

        public static void ResetTransport()
        {
            transport = null;
        }

        /// <summary>
        /// Logs one statement as "Executing sql '&lt;sql&gt;' with parameters {@p0=…,…}" (one line).
        /// </summary>
        internal static void LogCommand(string sql, IList<object> parameters)
        {
            ILogger logger = transport;
            if (logger == null)
                return;
            var items = parameters.Select((value, i) => new LogMessageParameter("@p" + i, value)).ToList();
            string text = string.Format("Executing sql '{0}' with parameters {{{1}}}",
                sql.Replace('\r', ' ').Replace('\n', ' '),
                string.Join(",", items.Select(p => p.Name + "=" + FormatValue(p.Value))));
            logger.Log(new LogMessage(LogMessageType.DbCommand, text, items));
        }

        private static string FormatValue(object value)
        {
            if (value is byte[] bytes)
                return "byte[" + bytes.Length + "]";
            return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
