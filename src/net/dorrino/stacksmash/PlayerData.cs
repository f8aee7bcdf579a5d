namespace net.dorrino.stacksmash
{
    using System.Collections.Generic;

    /// <summary>
    /// The saved progress; public fields, as the JSON save writes them.
    /// </summary>
    public class PlayerData
    {
        public int Coins;
        public int Level = 1;
        public int Score;
        public int Highscore;
        public string SelectedSkinId = new SkinConfig().Skins[0].Id;
        public List<RewardData> Inventory = new List<RewardData>();

        public void AddReward(RewardData reward)
        {
            Inventory.Add(reward);
        }

        /// <summary>
        /// Matched by id, since the claimed reward is usually a copy of the inventory's entry.
        /// </summary>
        public void RemoveReward(RewardData reward)
        {
            Inventory.RemoveAll(r => r.Id == reward.Id);
        }

        public override string ToString()
        {
            return $"[Level: {Level}, Coins: {Coins}, Score: {Score}, Highscore: {Highscore}, Skin: {SelectedSkinId}, Inventory: {Inventory.Count}]";
        }
    }
}
