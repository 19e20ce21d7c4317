/*
 * Prepares the auto-grid column setup for the mail document selection. Before the container is
 * built, it registers DummyFirmaSelection as the one shared IFirmaSelection and EmptyExecutor as
 * IExecutor. It then adds name pairs linking Id-style column names to their '#'-prefixed
 * foreign-key columns.
 */
using Autofac;

using VELVORA.Core.Forms;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.XtraGrid;

namespace VELVORA.GEObüro.MailDokumentAuswahl.Initializers
{
    class MailDokumentAuswahlColumnInitializer
    {
        public MailDokumentAuswahlColumnInitializer(AutoGridColumnInitializer autoGridColumnInitializer)
        {
            var builder = autoGridColumnInitializer.AutoGridColumnManager.ContainerBuilder;

            builder.RegisterType<DummyFirmaSelection>()
                .As<IFirmaSelection>()
                .SingleInstance();

            // Without SingleInstance, Autofac's default gives a new EmptyExecutor on each resolve.
            builder.RegisterType<EmptyExecutor>()
                .As<VELVORA.Core.Contracts.IExecutor>();
            // Each pair links a name such as VorgangId to its '#' column, here #Vorgang.
            autoGridColumnInitializer.AutoGridColumnManager.ForeignKeyColumnNames.Add("VorgangId", "#Vorgang");
            autoGridColumnInitializer.AutoGridColumnManager.ForeignKeyColumnNames.Add("VorgangsartId", "#Vorgangsart");
            autoGridColumnInitializer.AutoGridColumnManager.ForeignKeyColumnNames.Add("AuftragId", "#Auftrag");
            autoGridColumnInitializer.AutoGridColumnManager.ForeignKeyColumnNames.Add("AdresseId", "#Adresse");
            autoGridColumnInitializer.AutoGridColumnManager.ForeignKeyColumnNames.Add("DokumentId", "#Dokument");
        }
    }
}
