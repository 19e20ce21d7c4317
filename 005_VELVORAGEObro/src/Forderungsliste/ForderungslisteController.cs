/*
 * Controller, grid footer setup, report writer and view model for the Forderungsliste. The view
 * model keeps its filter values in a ForderungslisteQuery and raises property changes with old and
 * new values. Setting ReadyForLoad starts a load, and the controller's Loaded event hands its
 * items to the view model as the grid data source. The footer initializer adds count, sum and
 * average summaries once, just before the grid columns load. The report prints the filter choices
 * followed by the grid.
 */
using Autofac.Core;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.DAL.Forderungsliste;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.ViewModels;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.GEObüro.XtraGrid;
using System;
using System.ComponentModel;
using System.Transactions;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Forderungsliste
{
    /// <summary>
    /// Passes the repository and the lazy report generator to ItemController.
    /// ForderungslisteViewModel consumes its Items and its Loaded event.
    /// </summary>
    public class ForderungslisteController : ItemController<ForderungslisteItem, IForderungslisteItem, int>
    {
        public ForderungslisteController(ForderungslisteRepository repository, Lazy<IReportGenerator> reportGenerator)
            : base(repository, -1, null, reportGenerator)
        {
        }
    }

    class ForderungslisteGridViewFooterSummenInitializer
    {
        private readonly AutoGridColumnInitializer autoGridColumnInitializer1;
        private readonly DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private readonly ForderungslisteViewModel viewModel;

        public ForderungslisteGridViewFooterSummenInitializer(AutoGridColumnInitializer autoGridColumnInitializer, DevExpress.XtraGrid.Views.Grid.GridView gridView, ForderungslisteViewModel viewModel)
        {
            this.autoGridColumnInitializer1 = autoGridColumnInitializer;
            this.gridView1 = gridView;
            this.viewModel = viewModel;

            autoGridColumnInitializer1.BeforeLoad += AutoGridColumnInitializer1_BeforeLoad;
        }

        void AutoGridColumnInitializer1_BeforeLoad(object sender, EventArgs e)
        {
            // Unsubscribing first means the summaries are added only once, even when the columns
            // load again. Without it, each load would add duplicate footer and group summaries.
            autoGridColumnInitializer1.BeforeLoad -= AutoGridColumnInitializer1_BeforeLoad;
            // These columns must exist in gridView1 at this point. GetColumn returns null for an
            // unknown field, and reading ColumnAnnotationAttributes on it would then throw a
            // NullReferenceException.
            AddCountField("DokumentId");
            AddSumField("Rechnungsbetrag");
            AddSumField("Betrag");
            AddSumField("Offen");
            AddAverageField("ForderungsalterTage");

            InitGridView();
        }

        private void InitGridView()
        {
            // Column summaries appear only when the footer is shown. VisibleAlways keeps a group
            // footer visible for every group.
            gridView1.OptionsView.ShowFooter = true;
            gridView1.OptionsView.GroupFooterShowMode = DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode.VisibleAlways;
        }

        private void AddAverageField(string fieldName)
        {
            AddSummary(fieldName, DevExpress.Data.SummaryItemType.Average);
        }

        private void AddCountField(string fieldName)
        {
            AddSummary(fieldName, DevExpress.Data.SummaryItemType.Count);
        }

        private void AddSumField(string fieldName)
        {
            AddSummary(fieldName, DevExpress.Data.SummaryItemType.Sum);
        }

        /// <summary>
        /// Each summary is added twice with the same format: once as the column footer total and
        /// once as a per-group summary placed under the same column.
        /// </summary>
        private void AddSummary(string fieldName, DevExpress.Data.SummaryItemType summaryType)
        {
            var columnAnONym = GetColumn(fieldName);
            var displayFormat = GetDisplayFormat(summaryType, columnAnONym);
            AddFooterSummary(fieldName, summaryType, columnAnONym, displayFormat);
            AddGroupSummary(fieldName, summaryType, columnAnONym, displayFormat);
        }

        private GridColumn GetColumn(string fieldName)
        {
            return gridView1.Columns[fieldName];
        }

        private void AddFooterSummary(string fieldName, DevExpress.Data.SummaryItemType summaryType, GridColumn column, string displayFormat)
        {
            column.Summary.Add(summaryType, fieldName, displayFormat);
        }

        private void AddGroupSummary(string fieldName, DevExpress.Data.SummaryItemType summaryType, GridColumn column, string displayFormat)
        {
            gridView1.GroupSummary.Add(summaryType, fieldName, column, displayFormat);
        }

        private string GetDisplayFormat(DevExpress.Data.SummaryItemType summaryType, GridColumn column)
        {
            // The caption comes from the annotation Name when set, otherwise from the column
            // caption. Example: Sum on Betrag gives "Betrag: {0:c2}", a currency value with two
            // decimals in the current culture. Average on ForderungsalterTage gives "ø " plus the
            // caption and a number with two decimals. Count ignores the caption and renders as
            // "Anzahl: 12".
            var caption = column.ColumnAnnotationAttributes?.Name ?? column.Caption;
            switch (summaryType)
            {
                case DevExpress.Data.SummaryItemType.Count:
                    return "Anzahl: {0:N0}";

                case DevExpress.Data.SummaryItemType.Sum:
                    return caption + ": {0:c2}";

                case DevExpress.Data.SummaryItemType.Average:
                    return "ø " + caption + ": {0:N2}";

                default:
                    // Only Count, Sum and Average are handled; any other summary type throws.
                    throw new ArgumentOutOfRangeException(nameof(summaryType), summaryType, null);
            }
        }
    }

    public class ForderungslisteReport
    {
        private readonly ForderungslisteControl forderungslisteControl;

        public ForderungslisteReport(ForderungslisteControl forderungslisteControl)
        {
            this.forderungslisteControl = forderungslisteControl;
        }

        public void InitReport(ReportWriter value)
        {
        }

        public void WriteReport(ReportWriter rp)
        {
            // The filter table is written first, so the printout shows the search criteria above
            // the item list.
            PrintFilterSelection(rp);
            PrintListe(rp);
        }

        private void PrintFilterSelection(ReportWriter rp)
        {
            rp.WriteSubTitel("Suchkriterien");
            // Each WritePaar between OpenTag and CloseTag belongs to the Table, so CloseTag must
            // stay after the last pair.
            rp.OpenTag("Table");
            // The Adressat pair gets an explicit label plus the addressee editor, while the other
            // pairs take only the control.
            rp.WritePaar("Adressat", forderungslisteControl.EditorWrapperAdressat.Edit);
            rp.WritePaar(forderungslisteControl.AuchUnteradressen);
            rp.WritePaar(forderungslisteControl.Ungemahnt);
            rp.WritePaar(forderungslisteControl.Mahnstufe1);
            rp.WritePaar(forderungslisteControl.Mahnstufe2);
            rp.WritePaar(forderungslisteControl.Mahnstufe3);
            rp.WritePaar(forderungslisteControl.Mahnstufe4);
            rp.CloseTag();
        }

        private void PrintListe(ReportWriter rp)
        {
            rp.WriteSubTitel("Liste der Einzelposten");
            rp.Write(forderungslisteControl.GridControl, false);
        }
    }

    public class ForderungslisteViewModel : GridViewModel
    {
        private readonly ForderungslisteQuery forderungslisteQuery;

        /// <summary>
        /// Each filter property reads and writes the query directly. The setter returns early on an
        /// equal value; otherwise it records the old value, writes the query, reads the value back
        /// and raises OnPropertyChanged with both. Example: setting Mahnstufe2 from true to false
        /// raises one change with old true and new false, and setting false again raises nothing.
        /// </summary>
        public int? AdresseId
        {
            get { return forderungslisteQuery.AdresseId; }
            set
            {
                if (AdresseId == value)
                    return;

                var oldValue = AdresseId;
                forderungslisteQuery.AdresseId = value;
                // Reading back through the getter reports the value the query actually holds.
                var newValue = AdresseId;
                OnPropertyChanged(nameof(AdresseId), oldValue, newValue);
            }
        }

        public DateTime? Datum
        {
            get { return forderungslisteQuery.Datum; }
            set
            {
                if (Datum == value)
                    return;

                var oldValue = Datum;
                forderungslisteQuery.Datum = value;
                var newValue = Datum;
                OnPropertyChanged(nameof(Datum), oldValue, newValue);
            }
        }

        public bool AuchUnteradressen
        {
            get { return forderungslisteQuery.AuchUnteradressen; }
            set
            {
                if (AuchUnteradressen == value)
                    return;

                var oldValue = AuchUnteradressen;
                forderungslisteQuery.AuchUnteradressen = value;
                var newValue = AuchUnteradressen;
                OnPropertyChanged(nameof(AuchUnteradressen), oldValue, newValue);
            }
        }

        public bool Ungemahnt
        {
            get { return forderungslisteQuery.Ungemahnt; }
            set
            {
                if (Ungemahnt == value)
                    return;

                var oldValue = Ungemahnt;
                forderungslisteQuery.Ungemahnt = value;
                var newValue = Ungemahnt;
                OnPropertyChanged(nameof(Ungemahnt), oldValue, newValue);
            }
        }

        public bool Mahnstufe1
        {
            get { return forderungslisteQuery.Mahnstufe1; }
            set
            {
                if (Mahnstufe1 == value)
                    return;

                var oldValue = Mahnstufe1;
                forderungslisteQuery.Mahnstufe1 = value;
                var newValue = Mahnstufe1;
                OnPropertyChanged(nameof(Mahnstufe1), oldValue, newValue);
            }
        }

        public bool Mahnstufe2
        {
            get { return forderungslisteQuery.Mahnstufe2; }
            set
            {
                if (Mahnstufe2 == value)
                    return;

                var oldValue = Mahnstufe2;
                forderungslisteQuery.Mahnstufe2 = value;
                var newValue = Mahnstufe2;
                OnPropertyChanged(nameof(Mahnstufe2), oldValue, newValue);
            }
        }

        public bool Mahnstufe3
        {
            get { return forderungslisteQuery.Mahnstufe3; }
            set
            {
                if (Mahnstufe3 == value)
                    return;

                var oldValue = Mahnstufe3;
                forderungslisteQuery.Mahnstufe3 = value;
                var newValue = Mahnstufe3;
                OnPropertyChanged(nameof(Mahnstufe3), oldValue, newValue);
            }
        }

        public bool Mahnstufe4
        {
            get { return forderungslisteQuery.Mahnstufe4; }
            set
            {
                if (Mahnstufe4 == value)
                    return;

                var oldValue = Mahnstufe4;
                forderungslisteQuery.Mahnstufe4 = value;
                var newValue = Mahnstufe4;
                OnPropertyChanged(nameof(Mahnstufe4), oldValue, newValue);
            }
        }

        public bool ReadyForLoad
        {
            // ReadyForLoad is the inverse of LoadNoData on the query.
            get { return forderungslisteQuery.LoadNoData == false; }
            set
            {
                // Unlike the other setters, this one has no equality check. Every assignment, even
                // of the current value, calls Load and then raises a change event.
                var oldValue = ReadyForLoad;
                forderungslisteQuery.LoadNoData = !value;

                OnReadyForLoadChanged();

                var newValue = ReadyForLoad;
                OnPropertyChanged(nameof(ReadyForLoad), oldValue, newValue);
            }
        }

        public ForderungslisteViewModel(ForderungslisteController controller, IMergeService mergeService, Lazy<IUserCommunicator> userCommunicator, IGBZugriffsrecht zugriffsrecht, IWaitController waitController, IFirmaSelection firma, ForderungslisteQuery query)
            : base(controller, mergeService, userCommunicator, zugriffsrecht, waitController, firma)
        {
            // The query must be assigned before the property setters below, because each setter
            // reads it through its getter.
            this.forderungslisteQuery = query;
            // Default filter: today's date, with Ungemahnt and all four Mahnstufe flags on;
            // AuchUnteradressen and AdresseId keep the query's values. Each of these setters
            // raises a property change if the query held a different value.
            this.Datum = DateTime.Today;
            this.Ungemahnt = true;
            this.Mahnstufe1 = true;
            this.Mahnstufe2 = true;
            this.Mahnstufe3 = true;
            this.Mahnstufe4 = true;
            // LoadNoData is set directly instead of through ReadyForLoad, so construction does not
            // trigger a load. Data loads only once ReadyForLoad is set to true.
            forderungslisteQuery.LoadNoData = true;

            // After each controller load, the items list is handed to the grid through
            // DataSourceForderungsliste.
            controller.Loaded += (_, __) => SetDataSource();
        }

        private void SetDataSource()
        {
            this.DataSourceForderungsliste = ((ForderungslisteController)Controller).Items;
        }

        private BindingList<IForderungslisteItem> cml;
        public BindingList<IForderungslisteItem> DataSourceForderungsliste
        {
            get { return cml; }
            private set
            {
                // The static Equals compares the same list instance as equal, so a reload that
                // keeps the same BindingList raises no property change.
                if (Equals(cml, value)) return;

                var oldValue = DataSourceForderungsliste;
                cml = value;
                var newValue = DataSourceForderungsliste;
                OnPropertyChanged(nameof(DataSourceForderungsliste), oldValue, newValue);
            }
        }

        protected void OnReadyForLoadChanged()
        {
            // Load comes from GridViewModel, and it runs on every assignment to ReadyForLoad.
            Load();
        }
    }
}
