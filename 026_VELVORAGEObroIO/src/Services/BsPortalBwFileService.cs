/*
 * Opens the import view for a file belonging to a document. Start requires docId, creates a child
 * Autofac scope, gives its repository the document id and, as the file path, the name argument,
 * then shows the view named ServiceBwÜbernahme from that scope.
 */
using System;
using Autofac;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Services;
using VELVORA.GEObüro.Contracts.DAL;

namespace VELVORA.GEObüro.IO.Services
{
    public class BsPortalBwFileService : IProcessService
    {
        private readonly IComponentContext context;

        public BsPortalBwFileService(IComponentContext context)
        {
            this.context = context;
        }

        public void Start(string name, string arguments = null, int? docId = null)
        {
            if (docId == null)
            {
                throw new ArgumentNullException(nameof(docId));
            }

            // Components resolved here are disposed with the scope once Show returns.
            using (var scope = context.Resolve<ILifetimeScope>().BeginLifetimeScope())
            {
                var repository = scope.Resolve<IServiceBwFileRepository>();
                repository.DocId = docId.Value;
                repository.FilePath = name;

                var view = scope.ResolveNamed<IView>("ServiceBwÜbernahme");
                view.Show();
            }
        }
    }
}
