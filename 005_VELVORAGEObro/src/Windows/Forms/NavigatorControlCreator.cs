/*
 * Builds navigator editor controls from one dependency container, which is created on first use
 * and shared by all later calls. Both public methods call CreateContext before any Resolve. They
 * then resolve the repository item adapter, either to attach it with an executor to a new wrapper
 * control or to invalidate the model of a loader.
 */
using Autofac;
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms.Editors;
using VELVORA.GEObüro.Editors;

namespace VELVORA.GEObüro.Windows.Forms
{
    class NavigatorControlCreator
    {
        private static IContainer navigatorContext;

        private static void CreateContext()
        {
            if (navigatorContext != null)
            {
                return;
            }

            //Create clone of container
            navigatorContext = GEObüro.Editors.IoC.CreateBuilder().Build();

            // Disposing the main form disposes the container and clears the field, so a later call
            // builds a new one instead of resolving from a disposed container.
            GEObüroMain.gbform.Disposed += (_, __) =>
            {
                navigatorContext?.Dispose();
                navigatorContext = null;
            };
        }

        public static EditorWrapperControl CreateNavigatorControl(string name)
        {
            CreateContext();

            var adapter = navigatorContext.Resolve<GEObüroRepositoryItemAdapter>();
            var executor = navigatorContext.Resolve<IExecutor>();

            var control = new EditorWrapperControl
            {
                ResolveName = name // Name in der XML-Datei
            };

            // The control is returned already bound to the adapter and executor; ResolveName must
            // be set first because it is assigned in the initializer above.
            control.Attach(adapter, executor);
            return control;
        }

        public static void Reload(string editorName)
        {
            CreateContext();

            var adapter = navigatorContext.Resolve<GEObüroRepositoryItemAdapter>();
            // The loader is looked up by editor name, and only its model is invalidated; no
            // control is created or touched here.
            var model = adapter.GetLoader(editorName);
            model.Model.Invalidate();
        }
    }
}
