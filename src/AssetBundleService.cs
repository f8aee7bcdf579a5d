/*
 * Loads a fixed set of Unity asset bundles from disk at service start, keeps them in a dictionary
 * by key, and serves sprites from them synchronously or asynchronously. Start must run before
 * either sprite loader, because it creates the dictionary they read. Dispose unloads every cached
 * bundle that is not null.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Framework.Service;
using UnityEngine;
using Path = System.IO.Path;

public class AssetBundleService : AbstractService<AssetBundleService>
{
    /// <summary>
    /// Created in Start and filled by the loaders, so it is null until Start has run.
    /// </summary>
    private Dictionary<string, AssetBundle> _bundles;

    /// <summary>
    /// Each key is both the dictionary key and the file name under PathConstants.AssetBundles.
    /// </summary>
    private readonly string[] _bundleKeys = { "rewardpreview", "playersprites" };

    public override async Task Start()
    {
        // Passing true also unloads objects already loaded from those bundles, so the load below
        // starts with no bundles held.
        AssetBundle.UnloadAllAssetBundles(true);
        _bundles = new Dictionary<string, AssetBundle>();
        await LoadAndCacheAsync();
    }

    private void LoadAndCache()
    {
        foreach (var bundleKey in _bundleKeys)
        {
            try
            {
                var bundlePath = Path.Combine(PathConstants.AssetBundles, bundleKey);
                // A failure for one key is logged and the loop goes on to the next key.
                var bundle = AssetBundle.LoadFromFile(bundlePath);
                _bundles[bundleKey] = bundle;
            }
            catch (Exception e)
            {
                Log.PrintError(e.Message);
            }
        }
    }

    private async Task LoadAndCacheAsync()
    {
        foreach (var bundleKey in _bundleKeys)
        {
            var bundlePath = Path.Combine(PathConstants.AssetBundles, bundleKey);
            var asyncRequest = AssetBundle.LoadFromFileAsync(bundlePath);
            // Waits on isDone through Awaiters.WaitTimeout with a 1-second argument, then stores
            // whatever assetBundle the request holds.
            await Awaiters.WaitTimeout(() => asyncRequest.isDone, 1f);
            _bundles[bundleKey] = asyncRequest.assetBundle;
            Debug.Log($"########### {bundleKey} added to _bundles");
        }
    }

    public Sprite LoadSprite(string bundleKey, string path)
    {
        try
        {
            // An unknown bundleKey throws inside the try, so it is logged and the method returns
            // null.
            return _bundles[bundleKey].LoadAsset<Sprite>(path);
        }
        catch (Exception e)
        {
            Log.PrintError(e.Message);
        }

        return null;
    }

    public async Task<Sprite> LoadSpriteAsync(string bundleKey, string path)
    {
        try
        {
            // Errors while looking up the bundle or loading the asset are logged, and null is
            // returned.
            var asyncRequest = _bundles[bundleKey].LoadAssetAsync<Sprite>(path);
            await asyncRequest;
            // The as cast yields null if the loaded asset is not a Sprite.
            return asyncRequest.asset as Sprite;
        }
        catch (Exception e)
        {
            Log.PrintError(e.Message);
        }

        return null;
    }

    public override void Dispose()
    {
        foreach (var pair in _bundles)
        {
            if (pair.Value != null)
            {
                pair.Value.Unload(true);
            }
        }
        
        base.Dispose();
    }
}
