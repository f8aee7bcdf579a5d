namespace net.dorrino.stacksmash
{
    using System.Collections.Generic;

    /// <summary>
    /// The skin table; the first entry is the skin a new player wears.
    /// </summary>
    public class SkinConfig
    {
        public List<SkinConfigEntry> Skins { get; } = new List<SkinConfigEntry>
        {
            new SkinConfigEntry { Id = "skin_default", BackColor = "#2E3440" },
            new SkinConfigEntry { Id = "skin_ocean", BackColor = "#1E4E79" },
            new SkinConfigEntry { Id = "skin_lava", BackColor = "#6B1E12" }
        };
    }
}
