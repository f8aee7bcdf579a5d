/*
 * Keeps the player's data in memory and persists it as JSON through OdinSerializer. Start loads
 * the file if it exists and otherwise creates fresh data. Save runs on every pause callback,
 * whether pausing or resuming, and on quit. The coin helpers change only the in-memory PlayerData,
 * so the changes reach disk at the next Save.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Framework.Service;
using net.dorrino.stacksmash;
using OdinSerializer;
using UnityEngine;
using Util;

public class PlayerService : AbstractService<PlayerService>
{
    private readonly string _playerFilePath = Path.Combine(PathConstants.DataPath, PathConstants.PlayerDataJson);

    public PlayerData PlayerData { get; private set; }

    public override Task Start()
    {
        // Both a missing file and an unreadable one end with a new PlayerData. They differ only in
        // the log message.
        if (File.Exists(_playerFilePath))
        {
            Load().Match(
                data =>
                {
                    PlayerData = data;
                    Debug.Log($"Successfully loaded player data!\n{PlayerData}");
                },
                () =>
                {
                    PlayerData = new PlayerData();
                    Debug.LogWarning("Could not load player data! Creating new one!");
                }
            );
        }
        else
        {
            PlayerData = new PlayerData();
            Debug.Log("No player data file found. Assuming first session!");
        }

        return base.Start();
    }
    
    public override void OnApplicationPause(bool pause)
    {
        Debug.Log("----- PlayerService::PAUSE");
        // Runs for both pause == true and pause == false, so the file is also rewritten when the
        // app resumes.
        Save();
        base.OnApplicationPause(pause);
    }

    public override void OnApplicationQuit()
    {
        Debug.Log("----- PlayerService::QUIT");
        Save();
        base.OnApplicationQuit();
    }

    public void Save()
    {
        var file = new FileInfo(_playerFilePath);
        // Creates the data directory on the first save, since WriteAllBytes does not create
        // missing folders.
        if (file.Directory.Exists == false)
        {
            file.Directory.Create();
        }
        
        var sourceBytes = SerializationUtility.SerializeValue(PlayerData, DataFormat.JSON);
        // Overwrites the whole file each time with the current PlayerData.
        File.WriteAllBytes(_playerFilePath, sourceBytes);
    }

    private Option<PlayerData> Load()
    {
        try
        {
            var sourceBytes = File.ReadAllBytes(_playerFilePath);
            var data = SerializationUtility.DeserializeValue<PlayerData>(sourceBytes, DataFormat.JSON);
            return Option.Create(data);
        }
        catch(Exception)
        {
            Debug.LogWarning("Error loading player data!");
        }

        return Option<PlayerData>.None;
    }

    public void SelectSkin(RewardData reward)
    {
        PlayerData.SelectedSkinId = reward.Id;
    }

    public bool CanAfford(int cost)
    {
        return PlayerData.Coins >= cost;
    }

    public void Buy(int cost)
    {
        // The subtraction is kept even when the balance goes below zero; only an error is logged.
        // Callers check CanAfford first, e.g. with 50 coins and a cost of 80 the balance becomes
        // -30.
        PlayerData.Coins -= cost;
        if (PlayerData.Coins < 0)
        {
            Log.PrintError("SUBTRACTED MORE THEN WE HAVE!!!");
        }
    }
}
