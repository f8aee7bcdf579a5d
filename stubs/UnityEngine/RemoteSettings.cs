// Stand-in for UnityEngine.RemoteSettings (Unity's remote config service): the values come from a
// JSON object file on this machine (Engine.RemoteSettingsFile) and arrive on a later frame.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class RemoteSettings
    {
        public delegate void UpdatedEventHandler();

        public static event UpdatedEventHandler Updated;

        private static readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        /// <summary>Reads the file now; its values arrive, and Updated is raised, on the next frame.</summary>
        public static void ForceUpdate()
        {
            var read = Read(Engine.RemoteSettingsFile);
            Engine.NextFrame(() =>
            {
                foreach (var pair in read)
                {
                    _values[pair.Key] = pair.Value;
                }

                Updated?.Invoke();
            });
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return _values.TryGetValue(key, out var value) ? value : defaultValue;
        }

        internal static void Clear()
        {
            _values.Clear();
            Updated = null;
        }

        private static Dictionary<string, string> Read(string file)
        {
            var result = new Dictionary<string, string>();
            try
            {
                using var document = JsonDocument.Parse(File.ReadAllText(file));
                foreach (var property in document.RootElement.EnumerateObject())
                {
                    result[property.Name] = property.Value.ValueKind == JsonValueKind.String
                        ? property.Value.GetString()
                        : property.Value.GetRawText();
                }
            }
            catch (System.Exception)
            {
                // No file, or not a JSON object: no remote values.
            }

            return result;
        }
    }
}
