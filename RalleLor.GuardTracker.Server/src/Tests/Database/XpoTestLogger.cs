using System.Collections.Generic;
using DevExpress.Xpo.Logger;

namespace RalleLor.GuardTracker.Server.Tests.Database
{
    /// <summary>
    /// An XPO logger that keeps only database command messages, and only after StartLog, so the
    /// tests can count the SQL statements sent and read their text.
    /// </summary>
    internal sealed class XpoTestLogger : ILogger
    {
        /// <summary>
        /// The log message list
        /// </summary>
        private List<LogMessage> messageList = new List<LogMessage>();

        /// <summary>
        /// Gets the count of number of messages in log queue.
        /// </summary>
        /// <value>
        /// Integer.
        /// </value>
        public int Count { get { return messageList.Count; } }

        /// <summary>
        /// Gets the number of log messages that could not be logged. Always 0.
        /// </summary>
        /// <value>
        /// Integer.
        /// </value>
        public int LostMessageCount { get { return 0; } }

        /// <summary>
        /// Gets value indicating whether log agent is running. Always true.
        /// </summary>
        /// <value>
        /// true if this instance is server active; otherwise, false.
        /// </value>
        public bool IsServerActive { get { return true; } }

        /// <summary>
        /// Gets or sets a value indicating whether the <see cref="T:DevExpress.Xpo.Logger.ILogger">ILogger</see> object is available.
        /// </summary>
        /// <value>
        /// true if object is available for collecting messages; otherwise, false.
        /// </value>
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets the Capacity <see cref="ILogger.Capacity">Capacity Property</see>
        /// </summary>
        /// <value>
        /// Integer.
        /// </value>
        public int Capacity { get { return 0; } }

        /// <summary>
        /// Clears Log.
        /// </summary>
        public void ClearLog()
        {
            messageList.Clear();
        }

        /// <summary>
        /// Implements ILogger interface.
        /// </summary>
        /// <param name="message">The log message to store.</param>
        public void Log(LogMessage message)
        {
            // Enabled starts false, so messages logged before the first StartLog are dropped.
            if (Enabled)
            {
                // Only DbCommand messages are kept, so Count equals the number of SQL statements
                // issued and other kinds of XPO messages do not change it.
                if (message.MessageType == LogMessageType.DbCommand)
                    messageList.Add(message);
            }
        }

        /// <summary>
        /// Implements ILogger interface.
        /// </summary>
        /// <param name="messages">
        /// An array of <see cref="T:DevExpress.Xpo.Logger.LogMessage">LogMessage</see>
        /// objects to store.
        /// </param>
        public void Log(LogMessage[] messages)
        {
            foreach (LogMessage item in messages)
            {
                Log(item);
            }
        }

        /// <summary>
        /// Returns a list of LogMessage objects,
        /// </summary>
        /// <value>
        /// A List of <see cref="T:DevExpress.Xpo.Logger.LogMessage">LogMessage</see> objects.
        /// </value>
        public List<LogMessage> Messages
        {
            get { return messageList; }
        }

        /// <summary>
        /// Starts logging agent. Messages will be added from now on.
        /// </summary>
        public void StartLog()
        {
            // Clearing before enabling means each measurement counts only the statements issued
            // from this point on.
            messageList.Clear();
            Enabled = true;
        }
    }
}
