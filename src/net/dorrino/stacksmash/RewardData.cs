/*
 * Data for a single reward. Empty returns a new default instance on every read, and ToString
 * prints each field for logging.
 */
namespace net.dorrino.stacksmash
{
  public class RewardData
  {
    public string Id;
    public string Title;
    public int Amount;
    public int CoinCost;
    public bool Claimed;
    public RewardType RewardType;
    
    public static RewardData Empty => new RewardData();

    public override string ToString ()
    {
        return string.Format("[RewardType: {0}, Id:{1}, Title: {2}, Amount:{3}, CoinCost: {4} Claimed: {5}]", this.RewardType, Id, this.Title, this.Amount, this.CoinCost, this.Claimed);
    }
  }
}
