using Autofac;
using Autofac.Core;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro;
using VELVORA.GEObüro.AutoFacModules;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Lizenzen;
using Xunit;

namespace VELVORA.Tests.GEObuero.Start
{
    /// <summary>
    /// The starter publishes its modules through Core.Config's static instances, which other tests
    /// set too: these tests run alone.
    /// </summary>
    [CollectionDefinition(nameof(ProgrammStart), DisableParallelization = true)]
    public class ProgrammStart
    {
    }

    /// <summary>
    /// The program's container, built as Program.Main builds it, serves the program's own start.
    /// </summary>
    [Collection(nameof(ProgrammStart))]
    public class ProgramContainerTests
    {
        /// <summary>
        /// Builds the container and stops before the runner runs (no window, no database).
        /// </summary>
        private class Starter : GEObüroProgramStarter
        {
            protected override bool RunInit() => false;
        }

        [Fact]
        public void TheContainerServesTheProgramsRunnersAndStartSteps()
        {
            // left undisposed: disposing the main view runner logs the user off, a database step
            var starter = new Starter();
            starter.Run();

            Assert.IsType<GEObüroRunner>(starter.IoC.Resolve<IApplicationRunner>());
            Assert.IsType<GEObüroMainViewRunner>(starter.IoC.BeginLifetimeScope().Resolve<IMainViewRunner>());

            // The steps that the runner resolves on its way (made here, they would run the checks).
            Assert.Equal(typeof(Requirements), Implementation<IRequirements>(starter.IoC));
            Assert.Equal(typeof(LizenzManager), Implementation<VELVORA.GEObüro.Contracts.IO.ILizenzManager>(starter.IoC));
            Assert.Equal(typeof(StartManager), Implementation<VELVORA.GEObüro.Contracts.IStartManager>(starter.IoC));
        }

        private static System.Type Implementation<T>(IContainer container)
        {
            Assert.True(container.ComponentRegistry.TryGetRegistration(new TypedService(typeof(T)), out var registration));
            return registration.Activator.LimitType;
        }
    }
}
