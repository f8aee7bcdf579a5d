namespace net.dorrino.stacksmash
{
    /// <summary>
    /// None is the type of RewardData.Empty.
    /// </summary>
    public enum RewardType
    {
        None,
        Coins,
        Skin
    }
}
