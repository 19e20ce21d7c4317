/*
 * Shows the Service-BW import data held by a view model in a dialog. The user can map the
 * applicant and the cost bearer onto stored addresses, pick an order type, and start the import.
 * The constructor builds the controls and then builds a private Autofac container. From it, Init
 * resolves the repository adapter and executor, which the three lookup editors attach to. Bind
 * then wires the view model's data and import command to the controls, and SetAdapterFilter
 * narrows the address lookup to the ids already set. The form owns the container and disposes it
 * in Dispose.
 */
using Autofac;
using DevExpress.XtraGrid.Columns;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Extensions;
using VELVORA.Core.Forms.Initializer;
using VELVORA.GEObüro.Editors;

namespace VELVORA.GEObüro.BsPortalBw.Forms
{
    public partial class ServiceBwImportForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Autofac container built in Init and owned by this form; Dispose releases it and clears
        /// the field.
        /// </summary>
        private IContainer context;
        /// <summary>
        /// Resolved from the container; all three lookup editors attach to it, and SetAdapterFilter
        /// reads its "GBAdresse" loader.
        /// </summary>
        private GEObüroRepositoryItemAdapter repositoryAdapter;
        private readonly ServiceBwImportViewModel viewModel;

        public ServiceBwImportForm(
            ServiceBwImportViewModel viewModel)
        {
            this.viewModel = viewModel;

            InitializeComponent();
            // Init must run before SetAdapterFilter, which reads repositoryAdapter created here,
            // and after InitializeComponent, which creates the editor controls it attaches to.
            Init();
            Bind();
            SetAdapterFilter();

            new FormSizeInitializer(this, layoutControl1);
        }

        /// <summary>
        /// Narrows the shared "GBAdresse" loader to the applicant and cost-bearer ids and loads it.
        /// For example, applicant id 12 with no cost bearer adds only "12" to the IDFilter before
        /// loading.
        /// </summary>
        private void SetAdapterFilter()
        {
            var filter = (FilterModel)repositoryAdapter.GetLoader("GBAdresse").Model;
            AddFilterFor(filter, viewModel.DataSource.Antragsteller?.Id);
            AddFilterFor(filter, viewModel.DataSource.Kostenträger?.Id);

            filter.Load(withFilter: true);
        }

        private void AddFilterFor(FilterModel model, int? id)
        {
            // A null id adds nothing, so an address without an id contributes no filter entry.
            if (id.HasValue)
            {
                model.QueryBuilder.IDFilter.Add(id.ToString());
            }
        }

        private void Bind()
        {
            BindAuszüge();
            BindAuftragsart();
            BindAntragsteller();
            BindKostenträger();
            BindCommands();

            // The lookup shows this text while its EditValue is null, meaning no existing address
            // is chosen.
            editorWrapperControlAntragsteller.Edit.Properties.NullText = "<Neu erstellen>";
            editorWrapperControlKostenträger.Edit.Properties.NullText = "<Neu erstellen>";
        }

        private void BindCommands()
        {
            // The OK button also has DialogResult.OK from the designer, so the click that runs the
            // import also closes the dialog with OK.
            simpleButtonOk.AddCommand(viewModel.ImportCommand);
        }

        private void BindAuftragsart()
        {
            new ControlDataBinder(viewModel.DataSource)
                .BindTo(editorWrapperControlAuftragsart.Edit, nameof(viewModel.DataSource.AuftragsartId), "EditValue");
        }

        private void BindAuszüge()
        {
            // Replaces the designer's BindingSource with the Bestellungen list; the card columns
            // read nested paths such as Grundstück.Flurstück.Flur from each item.
            gridControl1.DataSource = viewModel.DataSource.Bestellungen;
        }

        private void BindAntragsteller()
        {
            // Antragsteller must be non-null here, because its Adresse is read directly a few
            // lines below.
            var adresseDataBinder = new ControlDataBinder(viewModel.DataSource.Antragsteller);
            adresseDataBinder.BindTo(editorWrapperControlAntragsteller.Edit, nameof(viewModel.DataSource.Antragsteller.Id), "EditValue");
            adresseDataBinder.BindTo(textEditAntragFirma, nameof(viewModel.DataSource.Antragsteller.Firma), "EditValue");
            adresseDataBinder.BindTo(textEditAntragVorname, nameof(viewModel.DataSource.Antragsteller.Vorname), "EditValue");
            adresseDataBinder.BindTo(textEditAntragNachname, nameof(viewModel.DataSource.Antragsteller.Nachname), "EditValue");
            adresseDataBinder.BindTo(textEditAntragTelefon, nameof(viewModel.DataSource.Antragsteller.Telefon), "EditValue");

            // Address fields live on the nested Adresse object, so a second binder is needed;
            // nameof yields only the last name, e.g. "Hausnr".
            var dataBinder = new ControlDataBinder(viewModel.DataSource.Antragsteller.Adresse);
            dataBinder.BindTo(textEditAntragHausnr, nameof(viewModel.DataSource.Antragsteller.Adresse.Hausnr), "EditValue");
            dataBinder.BindTo(textEditAntragStraße, nameof(viewModel.DataSource.Antragsteller.Adresse.Straße), "EditValue");
            dataBinder.BindTo(textEditAntragPlz, nameof(viewModel.DataSource.Antragsteller.Adresse.Plz), "EditValue");
            dataBinder.BindTo(textEditAntragOrt, nameof(viewModel.DataSource.Antragsteller.Adresse.Ort), "EditValue");
        }

        private void BindKostenträger()
        {
            // Same scheme as the applicant: Kostenträger and its Adresse must both be non-null
            // when the form is built.
            var adresseDataBinder = new ControlDataBinder(viewModel.DataSource.Kostenträger);
            adresseDataBinder.BindTo(editorWrapperControlKostenträger.Edit, nameof(viewModel.DataSource.Kostenträger.Id), "EditValue");
            adresseDataBinder.BindTo(textEditKoFirma, nameof(viewModel.DataSource.Kostenträger.Firma), "EditValue");
            adresseDataBinder.BindTo(textEditKoVorname, nameof(viewModel.DataSource.Kostenträger.Vorname), "EditValue");
            adresseDataBinder.BindTo(textEditKoNachname, nameof(viewModel.DataSource.Kostenträger.Nachname), "EditValue");
            adresseDataBinder.BindTo(textEditKoTelefon, nameof(viewModel.DataSource.Kostenträger.Telefon), "EditValue");

            var dataBinder = new ControlDataBinder(viewModel.DataSource.Kostenträger.Adresse);
            dataBinder.BindTo(textEditKoHausnr, nameof(viewModel.DataSource.Kostenträger.Adresse.Hausnr), "EditValue");
            dataBinder.BindTo(textEditKoStraße, nameof(viewModel.DataSource.Kostenträger.Adresse.Straße), "EditValue");
            dataBinder.BindTo(textEditKoPlz, nameof(viewModel.DataSource.Kostenträger.Adresse.Plz), "EditValue");
            dataBinder.BindTo(textEditKoOrt, nameof(viewModel.DataSource.Kostenträger.Adresse.Ort), "EditValue");
        }


        private void Init()
        {
            // Each form builds its own container rather than sharing one, so every resolved
            // service lives only as long as this form.
            var autofacBuilder = new ContainerBuilder();
            Editors.IoC.Register(autofacBuilder, true);
            context = autofacBuilder.Build();

            repositoryAdapter = context.Resolve<GEObüroRepositoryItemAdapter>();

            var executor = context.Resolve<VELVORA.Core.Contracts.IExecutor>();

            AttachEditor(editorWrapperControlAuftragsart, executor);
            AttachEditor(editorWrapperControlAntragsteller, executor);
            AttachEditor(editorWrapperControlKostenträger, executor);
        }

        private void AttachEditor(
            VELVORA.Core.Forms.Editors.EditorWrapperControl control,
            VELVORA.Core.Contracts.IExecutor executor)
        {
            control.Attach(repositoryAdapter, executor);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (context is not null)
                {
                    context?.Dispose();
                    // Clearing the field keeps a second Dispose call from disposing the container
                    // again.
                    context = null;
                }

                if (components is not null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
    }
}
