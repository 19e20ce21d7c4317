/*
 * Registers GrenzterminExecutor as the only IExecutor in the auto-column manager's Autofac
 * container builder. The Grenztermine control and view model are supplied as typed constructor
 * parameters.
 */
using VELVORA.GEObüro.VorOrtTermin;
using VELVORA.GEObüro.VorOrtTermin.BL;
using VELVORA.GEObüro.VorOrtTermin.Forms;
using VELVORA.GEObüro.VorOrtTermin.ViewModel;
using VELVORA.GEObüro.VorOrtTermin.Contracts;
using VELVORA.Core.Contracts;
using Autofac;

namespace VELVORA.GEObüro.VorOrtTermin.Init
{
    public class VorOrtTermineAutoGridColumnManagerInitializer
    {
        private readonly GrenztermineControl control;
        private readonly GrenztermineViewModel viewModel;

        public VorOrtTermineAutoGridColumnManagerInitializer(GrenztermineControl control, GrenztermineViewModel viewModel)
        {
            this.viewModel = viewModel;
            this.control = control;
            InitExecutor();
        }

        private void InitExecutor()
        {
            // TypedParameter.From matches by type, so the executor's constructor parameters of
            // these two types receive these instances. SingleInstance makes every resolution share
            // one executor, and the registration counts only if made before the container is
            // built.
            control.AutoGridColumnInitializer.AutoGridColumnManager.ContainerBuilder.RegisterType<GrenzterminExecutor>()
                .WithParameter(Autofac.TypedParameter.From(control))
                .WithParameter(Autofac.TypedParameter.From(viewModel))
                .As<IExecutor>().SingleInstance();
        }
    }
}
