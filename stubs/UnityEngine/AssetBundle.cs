// Stand-in for UnityEngine.AssetBundle: a bundle is a folder, and a sprite asset is a PNG file in it
// whose pixel size comes from the PNG header.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Treats a folder as a bundle and registers it in the static Loaded list. A sprite request
    /// reads the width and height fields of the PNG header and caches one Sprite per path until
    /// Unload clears the cache and marks the bundle destroyed. The Async variants do the work at
    /// once and give the Engine a request that completes next frame.
    /// </summary>
    public sealed class AssetBundle : Object
    {
        internal static readonly List<AssetBundle> Loaded = new List<AssetBundle>();

        private readonly Dictionary<string, Sprite> _sprites = new Dictionary<string, Sprite>();
        private string _folder;

        /// <summary>Null (with a warning) when the folder is missing.</summary>
        public static AssetBundle LoadFromFile(string path)
        {
            var folder = Path.GetFullPath(path);
            if (!Directory.Exists(folder))
            {
                Debug.LogWarning($"Unable to open archive file: {path}");
                return null;
            }

            var bundle = new AssetBundle { _folder = folder, name = Path.GetFileName(folder) };
            Loaded.Add(bundle);
            return bundle;
        }

        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            var request = new AssetBundleCreateRequest { assetBundle = LoadFromFile(path) };
            Engine.CompleteNextFrame(request);
            return request;
        }

        /// <summary>For T = Sprite: the PNG at folder/path (one Sprite per file), or null when missing.</summary>
        public T LoadAsset<T>(string path) where T : Object
        {
            if (_destroyed || !typeof(T).IsAssignableFrom(typeof(Sprite)))
            {
                return null;
            }

            if (!_sprites.TryGetValue(path, out var sprite) || sprite == null)
            {
                _sprites[path] = sprite = ReadSprite(Path.Combine(_folder, path));
            }

            return sprite as T;
        }

        public AssetBundleRequest LoadAssetAsync<T>(string path) where T : Object
        {
            var request = new AssetBundleRequest { _result = LoadAsset<T>(path) };
            Engine.CompleteNextFrame(request);
            return request;
        }

        /// <summary>With true, the sprites loaded from the bundle are destroyed too.</summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                foreach (var sprite in _sprites.Values)
                {
                    DestroyImmediate(sprite);
                }
            }

            _sprites.Clear();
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
                stream.ReadExactly(header);
            }

            return Sprite.Create(Path.GetFileNameWithoutExtension(file), BigEndian(header, 16), BigEndian(header, 20));
        }

        private static int BigEndian(byte[] b, int at) => b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3];
    }
}
