/*
 * Supplies EditorWrapperControls with a repository item adapter and an optional executor. One
 * constructor builds its own Autofac container from the IoC registrations plus extra caller
 * registrations, resolves both services, and disposes the container with the form. The other
 * constructor takes them directly. Both invalidate the adapter whenever the form is activated.
 */
using System.Windows.Forms;
using Autofac;
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms.Editors;

namespace VELVORA.GEObüro.Editors
{
	public class WrapperControlEditorAttacher
	{
        private readonly IExecutor executor;

        public IRepositoryItemAdapter RepositoryAdapter { get; }

        public WrapperControlEditorAttacher(Form form, System.Action<ContainerBuilder> register = null)
        {
            var builder = new ContainerBuilder();
            IoC.Register(builder, true);
            if (register != null)
            {
                // Caller registrations come after the defaults, so in Autofac they override them.
                register(builder);
            }

            var context = builder.Build();
            RepositoryAdapter = context.Resolve<GEObüroRepositoryItemAdapter>();
            // If no executor is registered, the field stays null and Attach receives null.
            if (context.IsRegistered<IExecutor>())
            {
                executor = context.Resolve<IExecutor>();
            }

            // This constructor dereferences form here, so the null check in
            // InvalidateRepositoryItems only matters for the other constructor.
            form.Disposed += (_, __) => context.Dispose();

            InvalidateRepositoryItems(form);
        }

        public WrapperControlEditorAttacher(Form form, IRepositoryItemAdapter adapter, IExecutor executor)
        {
            RepositoryAdapter = adapter;
            this.executor = executor;

            InvalidateRepositoryItems(form);
        }

        private void InvalidateRepositoryItems(Form form)
        {
            if (form == null)
            {
                return;
            }

            form.Activated += (_, __) =>
            {
                RepositoryAdapter.Invalidate();
            };
        }

        public void AttachEditor(EditorWrapperControl control)
        {
            control.Attach(RepositoryAdapter, executor);
        }
    }
}
