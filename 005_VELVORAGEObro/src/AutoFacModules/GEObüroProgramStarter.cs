using VELVORA.Core.Config;

namespace VELVORA.GEObüro.AutoFacModules
{
    /// <summary>
    /// Starts GEObüro through Core.Config: making the four program modules publishes them as
    /// ViewModule/BLModule/DALModule/AppModule.Instance, which ProgramStarter registers in that
    /// order; Run then resolves GEObüroRunner (IApplicationRunner) and runs it.
    /// </summary>
    public class GEObüroProgramStarter : ProgramStarter
    {
        public GEObüroProgramStarter()
        {
            new GEObüroViewModule();
            new GEObüroBLModule();
            new GEObüroDALModule();
            new GEObüroAppModule();
        }
    }
}
