// Stand-in for UnityEngine.AssetBundle: a bundle is a folder, and a sprite asset is a PNG file in it
// whose pixel size is read from the PNG header.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        internal static readonly List<AssetBundle> Loaded = new List<AssetBundle>();

        private readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();
        private string _folder;

        /// <summary>Opens the folder; null (with a warning) when it is missing or already open.</summary>
        public static AssetBundle LoadFromFile(string path)
        {
            var folder = Path.GetFullPath(path);
            if (!Directory.Exists(folder))
            {
                Debug.LogWarning($"Unable to open archive file: {path}");
                return null;
            }

            if (Loaded.Exists(b => b._folder == folder))
            {
                Debug.LogWarning($"The AssetBundle '{path}' can't be loaded because another AssetBundle with the same files is already loaded.");
                return null;
            }

            var bundle = new AssetBundle { _folder = folder, name = Path.GetFileName(folder) };
            Loaded.Add(bundle);
            return bundle;
        }

        /// <summary>Opening a folder is instant, so the request is done at once.</summary>
        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            var request = new AssetBundleCreateRequest { assetBundle = LoadFromFile(path) };
            request.Complete();
            return request;
        }

        /// <summary>For T = Sprite: the PNG at &lt;folder&gt;/&lt;name&gt;, or null when missing.</summary>
        public T LoadAsset<T>(string name) where T : Object
        {
            if (_destroyed || !typeof(T).IsAssignableFrom(typeof(Sprite)))
            {
                return null;
            }

            if (!_assets.TryGetValue(name, out var asset) || asset == null)
            {
                asset = ReadSprite(Path.Combine(_folder, name));
                _assets[name] = asset;
            }

            return asset as T;
        }

        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object
        {
            var request = new AssetBundleRequest { _result = LoadAsset<T>(name) };
            Engine.CompleteNextFrame(request);
            return request;
        }

        /// <summary>With true, the assets loaded from the bundle are destroyed too.</summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                foreach (var asset in _assets.Values)
                {
                    DestroyImmediate(asset);
                }
            }

            _assets.Clear();
            Loaded.Remove(this);
            _destroyed = true;
        }

        public static void UnloadAllAssetBundles(bool unloadAllObjects)
        {
            foreach (var bundle in Loaded.ToArray())
            {
                bundle.Unload(unloadAllObjects);
            }
        }

        private static Sprite ReadSprite(string file)
        {
            if (!File.Exists(file))
            {
                return null;
            }

            var header = new byte[24];
            using (var stream = File.OpenRead(file))
            {
                if (stream.Read(header, 0, 24) < 24 || header[0] != 0x89 || header[1] != (byte)'P')
                {
                    Debug.LogWarning($"Not a PNG file: {file}");
                    return null;
                }
            }

            return Sprite.Create(Path.GetFileNameWithoutExtension(file), BigEndian(header, 16), BigEndian(header, 20));
        }

        private static int BigEndian(byte[] bytes, int at) => bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3];
    }
}
