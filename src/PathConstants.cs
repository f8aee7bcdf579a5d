/*
 * Paths the game uses: the player data file name, the asset bundle folder under streaming assets,
 * and the persistent data folder.
 */
using System.IO;
using UnityEngine;

public static class PathConstants
{
    public const string PlayerDataJson = "playerdata.json";

    public static string AssetBundles => Path.Combine(Application.streamingAssetsPath, "AssetBundles");

    public static string DataPath => Application.persistentDataPath;
}
