// Stand-in for MsgPack.Cli's MessagePackObjectDictionary (namespace MsgPack): an unpacked MessagePack map, with
// the lookups the relay-protocol parser calls. Written for this tree.
using System.Collections.Generic;

namespace MsgPack
{
    public class MessagePackObjectDictionary
    {
        private readonly Dictionary<MessagePackObject, MessagePackObject> items;

        internal MessagePackObjectDictionary(int capacity)
        {
            items = new Dictionary<MessagePackObject, MessagePackObject>(capacity);
        }

        /// <summary>Throws KeyNotFoundException for an absent key.</summary>
        public MessagePackObject this[MessagePackObject key] => items[key];

        public bool ContainsKey(MessagePackObject key)
        {
            return items.ContainsKey(key);
        }

        public bool TryGetValue(MessagePackObject key, out MessagePackObject value)
        {
            return items.TryGetValue(key, out value);
        }

        /// <summary>A key repeated in the map keeps its last value.</summary>
        internal void Set(MessagePackObject key, MessagePackObject value)
        {
            items[key] = value;
        }
    }
}
