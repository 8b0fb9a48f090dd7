/*
 * Describes a remote command that writes configuration data to a unit. It carries the data, the
 * expected block length and an optional password.
 */
using System;
using System.Runtime.Serialization;

using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.Commands.Remote.UpdateConfiguration
{
    [DataContract]
    public class UpdateConfigurationCommand : RemoteCommand
    {
        public UpdateConfigurationCommand(ObjectId unitId, int configurationBlockLength, 
            Transport deliveryTransport, RemoteCommandPriority priority, byte[] data, byte[] password) 
            : base(unitId, deliveryTransport, priority)
        {
            Data = data;
            ConfigurationBlockLength = configurationBlockLength;
            Password = password;
        }

        public override RemoteCommandType Type => RemoteCommandType.UpdateConfiguration;

        /// <summary>
        /// This is the configuration content itself. Together with Password, it is one of the two
        /// values that decide a match.
        /// </summary>
        [DataMember]
        public byte[] Data { get; set; }

        [DataMember]
        public int ConfigurationBlockLength { get; set; }

        [DataMember]
        public byte[] Password { get; set; }

        public override void Visit(IRemoteCommandVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// A match needs an object of this class or a derived one whose Data passes AreArraysEquals
        /// and whose Password passes AreArraysNullOrEquals. ConfigurationBlockLength is not
        /// compared.
        /// </summary>
        protected override bool PatternEqualsCore(RemoteCommand command)
        {
            var updateConfigurationCommand = command as UpdateConfigurationCommand;
            return (
                (updateConfigurationCommand != null)
                && (updateConfigurationCommand.Data.AreArraysEquals(Data))
                && (updateConfigurationCommand.Password.AreArraysNullOrEquals(Password))
            );
        }
    }
}
