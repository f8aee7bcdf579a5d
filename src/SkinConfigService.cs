/*
 * Holds the skin table created on service start and looks skins up by Id. SkinForId returns the
 * first skin whose Id equals the argument, or the default value of SkinConfigEntry when none
 * matches.
 */
using System.Threading.Tasks;
using Framework.Service;
using net.dorrino.stacksmash;

public class SkinConfigService : AbstractService<SkinConfigService>
{
    public SkinConfig SkinConfig { get; private set; }

    public override Task Start()
    {
        SkinConfig = new SkinConfig();
        return base.Start();
    }

    public SkinConfigEntry SkinForId(string id)
    {
        return SkinConfig.Skins.Find(s => s.Id == id);
    }
}
