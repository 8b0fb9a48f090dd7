/*
 * Holds a block of configuration bytes and a flag saying whether they are encrypted, as read-only
 * data passed with an event.
 */
#region Using Directives

using System;

#endregion

namespace RalleLor.GuardTracker.Server.Communications.Tcp
{
    internal class ConfigurationEventArgs : EventArgs
    {
        #region Fields

        private readonly byte[] data;
        private readonly bool encrypted;

        #endregion

        #region Constructors

        /// <summary>
        /// The array reference is stored as given, so later changes by the caller show through
        /// Data.
        /// </summary>
        public ConfigurationEventArgs(byte[] data, bool encrypted)
        {
            this.data = data;
            this.encrypted = encrypted;
        }

        #endregion

        #region Properties

        public byte[] Data
        {
            get { return data; }
        }

        public bool Encrypted
        {
            get { return encrypted; }
        }

        #endregion
    }
}
