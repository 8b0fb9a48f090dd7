// Stand-in for MsgPack.Cli's Unpacking (namespace MsgPack): reads MessagePack bytes into MessagePackObject
// values with the MessagePack package's MessagePackReader. Written for this tree.
using System;
using System.Buffers;
using System.Collections.Generic;
using MessagePack;

namespace MsgPack
{
    public static class Unpacking
    {
        /// <summary>Reads the map at the start of source (bytes after it are left unread).</summary>
        public static UnpackingResult<MessagePackObjectDictionary> UnpackDictionary(byte[] source)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));
            var reader = new MessagePackReader(source);
            if (reader.NextMessagePackType != MessagePackType.Map)
                throw new InvalidOperationException(string.Format("The data is {0}, not a map.", reader.NextMessagePackType));
            return new UnpackingResult<MessagePackObjectDictionary>(Read(ref reader).AsDictionary());
        }

        private static MessagePackObject Read(ref MessagePackReader reader)
        {
            switch (reader.NextMessagePackType)
            {
                case MessagePackType.Nil:
                    reader.ReadNil();
                    return new MessagePackObject(null);
                case MessagePackType.Boolean:
                    return new MessagePackObject(reader.ReadBoolean());
                case MessagePackType.Integer:
                    if (reader.NextCode == MessagePackCode.UInt64)
                    {
                        var u = reader.ReadUInt64();
                        return new MessagePackObject(u <= long.MaxValue ? (object)(long)u : u);
                    }
                    return new MessagePackObject(reader.ReadInt64());
                case MessagePackType.Float:
                    // A float32 comes back as a double here, whereas MsgPack.Cli keeps it as a
                    // single.
                    return new MessagePackObject(reader.ReadDouble());
                case MessagePackType.String:
                    return new MessagePackObject(reader.ReadStringSequence().Value.ToArray());
                case MessagePackType.Binary:
                    return new MessagePackObject(reader.ReadBytes().Value.ToArray());
                case MessagePackType.Array:
                {
                    var count = reader.ReadArrayHeader();
                    var list = new List<MessagePackObject>(count);
                    for (var i = 0; i < count; i++)
                        list.Add(Read(ref reader));
                    return new MessagePackObject(list);
                }
                case MessagePackType.Map:
                {
                    var count = reader.ReadMapHeader();
                    var dict = new MessagePackObjectDictionary(count);
                    for (var i = 0; i < count; i++)
                    {
                        var key = Read(ref reader);
                        dict.Set(key, Read(ref reader));
                    }
                    return new MessagePackObject(dict);
                }
                default:
                    // An extension value throws here, whereas MsgPack.Cli reads it into a
                    // MessagePackExtendedTypeObject.
                    throw new NotSupportedException(string.Format("MessagePack type {0} is not read here.", reader.NextMessagePackType));
            }
        }
    }
}
