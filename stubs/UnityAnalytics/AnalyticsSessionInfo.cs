// Stand-in for Unity Analytics' session info (UnityEngine.Analytics): the user id is made once
// per install and kept in a small file under Application.persistentDataPath.
using System;
using System.IO;

namespace UnityEngine.Analytics
{
    public static class AnalyticsSessionInfo
    {
        private const string FileName = "analytics-user-id.txt";

        public static string userId
        {
            get
            {
                var path = Path.Combine(Application.persistentDataPath, FileName);
                if (File.Exists(path))
                {
                    var stored = File.ReadAllText(path).Trim();
                    if (stored.Length > 0)
                    {
                        return stored;
                    }
                }

                var id = Guid.NewGuid().ToString("N");
                Directory.CreateDirectory(Application.persistentDataPath);
                File.WriteAllText(path, id);
                return id;
            }
        }
    }
}
