/*
 * Shows a modal share dialog. The start message is flattened to one line, and a TeilenViewModel is
 * built around a TeilenController with the injected services and a clipboard helper. A TeilenForm
 * then opens centered over the owner form. A short-lived Autofac container from the editors' IoC
 * builder supplies the repository item adapter. The container is disposed together with the form
 * once the dialog closes.
 */
using Autofac;
using VELVORA.GEObüro.BL.Controller;
using VELVORA.GEObüro.BL.ViewModel;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Editors;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.Forms.Editors.Filter;
using VELVORA.GEObüro.Forms.Initializer;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.Core;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Contracts.Services;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Editors;
using System;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Services
{
    public class TeilenService : ITeilenService
    {
        private readonly Form owner;
        private readonly IDbConnector dbConnector;
        private readonly IGEObüroParameter geobüroParameter;
        private readonly IProcessMessageManager processMessageManager;

        public TeilenService(
            Form owner, 
            IDbConnector dbConnector, 
            IGEObüroParameter geobüroParameter, 
            IProcessMessageManager processMessageManager)
        {
            this.processMessageManager = processMessageManager;
            this.owner = owner;
            this.dbConnector = dbConnector;
            this.geobüroParameter = geobüroParameter;
        }

        public void Teile(string startMessage, string name, int? id, string description = null)
        {
            startMessage = MakeTextEinzeilig(startMessage);

            var cliphelper = new ClipboardAccess();

            var currentTeilen = new TeilenViewModel(
                new TeilenController(name, id, processMessageManager, startMessage, cliphelper, dbConnector, geobüroParameter),
                GBForm.GEObüroParameter);

            // A non-null description replaces the view model's Message. Null leaves the Message as
            // the view model set it.
            if (description != null)
            {
                currentTeilen.Message = description;
            }

            using (var container = GEObüro.Editors.IoC.CreateBuilder().Build())
            {
                var adapter = container.Resolve<IRepositoryItemAdapter>();

                using (var form = new TeilenForm(currentTeilen, adapter, new DummyExecutor(), startMessage))
                {
                    // The initializer is constructed only for its effect on the memo editor, and
                    // the instance is not kept.
                    new TextEditTextBausteinInitializer(form.memoEdit1, null);
                    form.Owner = owner;
                    form.StartPosition = FormStartPosition.CenterParent;
                    form.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Tabs and Environment.NewLine become spaces, then leading and trailing colons and spaces
        /// are trimmed. For example, "Auftrag:\tX\r\n" on Windows becomes "Auftrag: X". A null
        /// message stays null.
        /// </summary>
        private static string MakeTextEinzeilig(string startMessage)
        {
            startMessage = startMessage?.Replace("\t", " ")?.Replace(Environment.NewLine, " ")?.Trim(':', ' ');
            return startMessage;
        }

        private void ExcludeCurrentUserFromBenutzer(IRepositoryItemAdapter adapter)
        {
            var configurator = adapter.GetConfigurator("GBBenutzer");
            var findFilter = (IWhereProvider)configurator.FindFilter;

            configurator.FindFilter =
                new WhereFilter(() => $"[ID] <> {GBForm.UserID}", findFilter);
        }
    }
}
