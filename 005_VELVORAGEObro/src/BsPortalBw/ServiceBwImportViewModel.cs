/*
 * Exposes the loaded application as DataSource, together with a command that imports it and then
 * opens the new order.
 */
using System.ComponentModel;
using VELVORA.Core.Commands;
using VELVORA.GEObüro.Contracts.BsPortalBw;

namespace VELVORA.GEObüro.BsPortalBw
{
    public class ServiceBwImportViewModel
    {
        private readonly ServiceBwImportController controller;

        public ServiceBwImportViewModel(ServiceBwImportController controller)
        {
            this.controller = controller;
            DataSource = controller.Load();
            ((INotifyPropertyChanged)DataSource).PropertyChanged += DataSource_PropertyChanged;
            // Import is enabled only while an Auftragsart is set and the document is not yet
            // assigned to an order.
            ImportCommand = new DefaultCommand(Import, o => IsAuftragsartDefiniert() && IsDokumentNochKeinemAuftragZugewiesen());
        }

        private void Import(object o)
        {
            int auftragId = controller.Import(DataSource);
            controller.OpenAuftrag(auftragId);
        }

        private bool IsDokumentNochKeinemAuftragZugewiesen()
        {
            return !DataSource.AuftragId.HasValue;
        }

        private bool IsAuftragsartDefiniert()
        {
            return DataSource.AuftragsartId.HasValue;
        }

        public DefaultCommand ImportCommand { get; private set; }

        public Antrag DataSource { get; private set; }

        private void DataSource_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only AuftragsartId changes trigger a re-evaluation; AuftragId is read fresh whenever
            // the command's CanExecute is queried.
            if (e.PropertyName == nameof(DataSource.AuftragsartId))
            {
                ImportCommand.RaiseCanExecuteChanged();
            }
        }
    }
}
