using Autofac;
using VELVORA.Core.Config;
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.AutoFacModules
{
    /// <summary>
    /// The program's application runner (registered last by ProgramStarter): GEObüroRunner,
    /// which opens the database, handles taskbar calls and restarts the program after a logoff.
    /// </summary>
    public class GEObüroAppModule : AppModule
    {
        public GEObüroAppModule()
        {
        }

        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            builder.RegisterType<GEObüroRunner>().As<IApplicationRunner>().SingleInstance();
        }
    }
}
