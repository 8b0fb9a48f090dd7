/*
 * Describes a remote command that reads a unit's configuration block. It carries the block length
 * the reply is expected to have and an optional password.
 */
using System;
using System.Runtime.Serialization;

using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.Commands.Remote.DownloadConfiguartion
{
    [DataContract]
    public class DownloadConfigurationCommand : RemoteCommand
    {
        public DownloadConfigurationCommand(ObjectId unitId, int configurationBlockLength, 
            Transport deliveryTransport, RemoteCommandPriority priority, byte[] password) 
            : base(unitId, deliveryTransport, priority)
        {
            ConfigurationBlockLength = configurationBlockLength;
            Password = password;
        }

        public override RemoteCommandType Type => RemoteCommandType.DownloadConfiguration;

        /// <summary>
        /// This is the expected size of the block. ConfigurationDataParser.TryParse takes such a
        /// length and rejects data of any other size.
        /// </summary>
        [DataMember]
        public int ConfigurationBlockLength { get; set; }

        [DataMember]
        public byte[] Password { get; set; }

        public override void Visit(IRemoteCommandVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Only the class and the password decide a match. The passwords are compared with
        /// AreArraysNullOrEquals, and ConfigurationBlockLength is not compared.
        /// </summary>
        protected override bool PatternEqualsCore(RemoteCommand command)
        {
            var downloadConfigurationCommand = command as DownloadConfigurationCommand;
            return (
                (downloadConfigurationCommand != null)
                && (downloadConfigurationCommand.Password.AreArraysNullOrEquals(Password))
            );
        }
    }
}
