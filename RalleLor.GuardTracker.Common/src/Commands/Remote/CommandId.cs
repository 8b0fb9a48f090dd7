/*
 * Wraps a Guid as a value-type identifier for remote commands. Equality, ordering, hashing and
 * text all come from the wrapped Guid, so two ids match exactly when their Guids match. Fresh ids
 * come from CreateNew, and DontCare holds the empty Guid.
 */
using System;
using System.Runtime.InteropServices;

namespace RalleLor.GuardTracker.Common.Commands.Remote
{
    [Serializable]
    [ComVisible(false)]
    public struct CommandId
    {
        private readonly Guid guid;

        /// <summary>
        /// default(CommandId) also compares equal to this value, because its field then holds
        /// Guid.Empty.
        /// </summary>
        public static readonly CommandId DontCare = new CommandId(Guid.Empty);

        private CommandId(Guid guid)
        {
            this.guid = guid;
        }

        public static bool operator ==(CommandId id1, CommandId id2)
        {
            return id1.guid==id2.guid;
        }

        public static bool operator !=(CommandId id1, CommandId id2)
        {
            return id1.guid!=id2.guid;
        }

        public static CommandId CreateNew()
        {
            return new CommandId(Guid.NewGuid());
        }
        
        public override bool Equals(object obj)
        {
            return (obj is CommandId) && guid == ((CommandId)obj).guid;
        }

        public int CompareTo(CommandId commandId)
        {
            return guid.CompareTo(commandId.guid);
        }

        public override int GetHashCode()
        {
            return guid.GetHashCode();
        }

        public override string ToString()
        {
            return guid.ToString();
        }
    }
}
