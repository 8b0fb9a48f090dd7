/*
 * Converts objects of type T to and from DataContract XML as strings, byte arrays or files. Every
 * public method goes through the private stream serialize or deserialize step and catches all
 * exceptions. On failure it returns null, or for files silently does nothing, so callers check for
 * null instead of catching errors.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;

namespace RalleLor.GuardTracker.Common.Utils
{
    public static class DataContractSerializeHelper<T> where T : class
    {
        public static string SerializeToString(T graph)
        {
            try
            {
                var data = SerializeToArray(graph);
                // UTF8 decoding matches the text writer's default encoding. If SerializeToArray
                // returned null, GetString throws and the catch turns that into null.
                return Encoding.UTF8.GetString(data);
            }
            catch
            {
            }

            return null;
        }

        public static byte[] SerializeToArray(T graph)
        {
            try
            {
                // A failure inside SerializeToStream propagates here, so this returns null
                // rather than partial or empty bytes.
                using (var ms = new System.IO.MemoryStream())
                {
                    SerializeToStream(graph, ms);
                    return ms.ToArray();
                }
            }
            catch
            {
            }

            return null;
        }

        public static void SerializeToFile(T graph, string fileName)
        {
            try
            {
                // Serialization completes in memory before FileMode.Create overwrites an
                // existing file, so a failed serialization leaves the file untouched.
                var data = SerializeToArray(graph);
                if (data == null)
                    return;

                using (var fs = new System.IO.FileStream(fileName, System.IO.FileMode.Create))
                {
                    fs.Write(data, 0, data.Length);
                }
            }
            catch { }
        }

        private static void SerializeToStream(T graph, Stream stream)
        {
            // The writer is disposed before returning so all buffered XML is flushed into the
            // stream before the caller reads it.
            var ser = new DataContractSerializer(typeof(T));

            using (var writer = XmlDictionaryWriter.CreateTextWriter(stream))
            {
                ser.WriteObject(writer, graph);
            }
        }

        public static T DeserializeFromString(string data)
        {
            try
            {
                // A null string makes GetBytes throw, which ends in a null result.
                var bytes = Encoding.UTF8.GetBytes(data);
                return DeserializeFromArray(bytes);
            }
            catch
            {
            }

            return null;
        }

        public static T DeserializeFromArray(byte[] data)
        {
            try
            {
                // A null array fails in the MemoryStream constructor and also yields null.
                using (var ms = new System.IO.MemoryStream(data))
                {
                    return DeserializeFromStream(ms);
                }
            }
            catch
            {
            }

            return null;
        }

        public static T DeserializeFromFile(string fileName)
        {
            try
            {
                // FileMode.Open requires the file to exist; a missing or unreadable file yields
                // null.
                using (var fs = new System.IO.FileStream(fileName, System.IO.FileMode.Open))
                {
                    return DeserializeFromStream(fs);
                }
            }
            catch { }

            return null;
        }

        private static T DeserializeFromStream(Stream stream)
        {
            try
            {
                var ser = new DataContractSerializer(typeof(T));

                // Raises the limit on a single text node to 1,000,000 characters so long string
                // members can be read; the other quotas keep their defaults.
                var quotas = new XmlDictionaryReaderQuotas { MaxStringContentLength = 1000000 };

                // Passing true makes the serializer check that the root element matches T's
                // contract name and namespace. A mismatch or a failed cast lands in the catch and
                // yields null.
                using (var reader = XmlDictionaryReader.CreateTextReader(stream, quotas))
                    return (T)ser.ReadObject(reader, true);
            }
            catch { }

            return null;
        }
    }
}
