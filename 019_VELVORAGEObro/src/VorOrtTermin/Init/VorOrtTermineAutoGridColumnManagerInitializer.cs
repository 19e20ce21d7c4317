/*
 * Registers GrenzterminExecutor as IExecutor in the column manager's Autofac container builder.
 * The given Grenztermine control and view model are passed as typed constructor parameters.
 */
using Autofac;
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms.Editors;
using VELVORA.GEObüro.VorOrtTermin.BL;
using VELVORA.GEObüro.VorOrtTermin.Forms;
using VELVORA.GEObüro.VorOrtTermin.ViewModel;

namespace VELVORA.GEObüro.VorOrtTermin.Init
{
    public class VorOrtTermineAutoGridColumnManagerInitializer
    {
        private readonly GrenztermineControl control;
        private readonly GrenztermineViewModel viewModel;

        public VorOrtTermineAutoGridColumnManagerInitializer(GrenztermineControl control,GrenztermineViewModel viewModel)
        {
            this.viewModel = viewModel;
            this.control = control;
            InitExecutor();
        }

        private void InitExecutor()
        {
            // SingleInstance makes every resolution of IExecutor from the built container share
            // one executor. Autofac only uses registrations added before the builder is built, so
            // this must run before that point.
            control.AutoGridColumnInitializer.AutoGridColumnManager.ContainerBuilder
                .RegisterType<GrenzterminExecutor>()
                .WithParameter(Autofac.TypedParameter.From(control))
                .WithParameter(Autofac.TypedParameter.From(viewModel))
                .As<IExecutor>().SingleInstance();
        }
    }
}
