namespace net.dorrino.stacksmash
{
    public class SkinConfigEntry
    {
        public string Id;

        /// <summary>
        /// Hex colour text such as "#2E3440"; ToColor turns it into a Color.
        /// </summary>
        public string BackColor;
    }
}
