// Stand-in for the Odin Serializer (OdinSerializer): JSON goes through System.Text.Json with
// fields included; the other formats are not supported.
using System;
using System.Text.Json;

namespace OdinSerializer
{
    public enum DataFormat
    {
        Binary,
        JSON,
        Nodes
    }

    public static class SerializationUtility
    {
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            IncludeFields = true,
            WriteIndented = true
        };

        public static byte[] SerializeValue<T>(T value, DataFormat format)
        {
            CheckFormat(format);
            return JsonSerializer.SerializeToUtf8Bytes(value, Options);
        }

        public static T DeserializeValue<T>(byte[] bytes, DataFormat format)
        {
            CheckFormat(format);
            return JsonSerializer.Deserialize<T>(bytes, Options);
        }

        private static void CheckFormat(DataFormat format)
        {
            // Binary throws here, unlike Odin, which writes its own binary format.
            if (format != DataFormat.JSON)
            {
                throw new NotSupportedException($"OdinSerializer stand-in: only DataFormat.JSON, not {format}");
            }
        }
    }
}
