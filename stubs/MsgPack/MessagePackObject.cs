// Stand-in for MsgPack.Cli's MessagePackObject (namespace MsgPack): one unpacked MessagePack value, with the
// conversions the relay-protocol parser calls. Written for this tree.
using System;
using System.Collections.Generic;
using System.Linq;

namespace MsgPack
{
    /// <summary>
    /// Holds null (nil), bool, long (every integer that fits; larger unsigned ones as ulong), double (float32 and
    /// float64), byte[] (str and bin alike, as MsgPack.Cli keeps raw bytes), a list or a dictionary.
    /// </summary>
    public struct MessagePackObject : IEquatable<MessagePackObject>
    {
        private readonly object value;

        internal MessagePackObject(object value)
        {
            this.value = value;
        }

        public static implicit operator MessagePackObject(int value)
        {
            return new MessagePackObject((long)value);
        }

        public bool IsNil => value == null;

        public bool IsList => value is IList<MessagePackObject>;

        public byte[] AsBinary()
        {
            return IsNil ? null : As<byte[]>("System.Byte[]");
        }

        public bool AsBoolean()
        {
            return As<bool>("System.Boolean");
        }

        public double AsDouble()
        {
            if (value is long l)
                return l;
            if (value is ulong u)
                return u;
            return As<double>("System.Double");
        }

        public short AsInt16()
        {
            if (value is long l && l >= short.MinValue && l <= short.MaxValue)
                return (short)l;
            throw CannotConvert("System.Int16");
        }

        public int AsInt32()
        {
            if (value is long l && l >= int.MinValue && l <= int.MaxValue)
                return (int)l;
            throw CannotConvert("System.Int32");
        }

        public IList<MessagePackObject> AsList()
        {
            return IsNil ? null : As<IList<MessagePackObject>>("System.Collections.Generic.IList<MessagePackObject>");
        }

        public MessagePackObjectDictionary AsDictionary()
        {
            return IsNil ? null : As<MessagePackObjectDictionary>("MessagePackObjectDictionary");
        }

        private T As<T>(string typeName)
        {
            if (value is T result)
                return result;
            throw CannotConvert(typeName);
        }

        private InvalidOperationException CannotConvert(string typeName)
        {
            return new InvalidOperationException(string.Format("Do not convert {0} MessagePackObject to {1}.",
                value == null ? "nil" : value.GetType().Name, typeName));
        }

        // Map keys: equal values of the same kind are equal (byte strings by content).
        public bool Equals(MessagePackObject other)
        {
            if (value is byte[] bytes && other.value is byte[] otherBytes)
                return bytes.SequenceEqual(otherBytes);
            return Equals(value, other.value);
        }

        public override bool Equals(object obj)
        {
            return obj is MessagePackObject other && Equals(other);
        }

        public override int GetHashCode()
        {
            if (value is byte[] bytes)
                return bytes.Aggregate(17, (hash, b) => hash * 31 + b);
            return value?.GetHashCode() ?? 0;
        }

        public override string ToString()
        {
            return value?.ToString() ?? "nil";
        }
    }
}
