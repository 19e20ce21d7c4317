/*
 * Starts the main view: Run calls the overridable Initialize hook, empty here, then creates the
 * view named "Main" and shows it.
 */
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;

namespace VELVORA.Core.Forms.Views
{
    public class MainViewRunner : IMainViewRunner
    {
        protected readonly IServiceCreator<IView> view;

        public MainViewRunner(IServiceCreator<IView> view)
        {
            this.view = view;
        }

        public void Run()
        {
            Initialize();
            view.CreateByName("Main").Show();
        }

        protected virtual void Initialize()
        {
        }

    }
}
