/*
 * Converts objects to and from JSON text with DataContractJsonSerializer, using UTF-8 both ways
 * and a MemoryStream between bytes and strings.
 */
using System.Runtime.Serialization.Json;
using System.IO;
using System.Text;
using System.Xml;

namespace Anywhere.SetupApp.Serialization
{
    static class JsonUtil
    {
        /// <summary>
        /// Serializes an object to a JSON string
        /// </summary>
        public static string Serialize(object obj)
        {
            // The contract comes from the runtime type of obj, so a null obj throws
            // NullReferenceException here.
            var serializer = new DataContractJsonSerializer(obj.GetType());
            string retVal = "";

            using (var ms = new MemoryStream())
            {
                // The false argument keeps the writer from owning ms, so ms stays open after the
                // writer is disposed.
                using (var writer = JsonReaderWriterFactory.CreateJsonWriter(ms, Encoding.UTF8, false))
                {
                    serializer.WriteObject(writer, obj);
                    writer.Flush();
                }

                // GetBuffer returns the whole internal buffer, which can be longer than the
                // written JSON, so only ms.Length bytes are decoded.
                retVal = Encoding.UTF8.GetString(ms.GetBuffer(), 0, (int)ms.Length);
            }

            return retVal;
        }

        /// <summary>
        /// Deserializes a JSON string to an object
        /// </summary>
        public static T Deserialize<T>(string json)
        {
            T retVal;

            using (MemoryStream ms = new MemoryStream())
            {
                byte[] data = Encoding.UTF8.GetBytes(json);
                ms.Write(data, 0, data.Length);
                // Writing left the position at the end, so it is rewound before reading.
                ms.Seek(0, SeekOrigin.Begin);
                // The Max quotas lift the reader's size and depth limits.
                using (var reader = JsonReaderWriterFactory.CreateJsonReader(ms, Encoding.UTF8, XmlDictionaryReaderQuotas.Max, null))
                {
                    var serializer = new DataContractJsonSerializer(typeof(T));
                    retVal = (T)serializer.ReadObject(reader);
                }
            }

            return retVal;
        }
    }
}
