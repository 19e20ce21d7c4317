/*
 * Records bank statement lines as payments, either against an open outgoing invoice (radioAusgang)
 * or against an incoming invoice or a free counter account (radioAndere). The user picks the
 * account, date, document number and a signed amount. The sign, together with the Tab and Leave
 * handlers, chooses the direction and the next field, and showDetails fills the open amount,
 * percentage, reminder level and tax rates from the selected invoice. CheckAll validates and sets
 * _ausbuchen. SaveChanges then writes all bookings for the line in one transaction through
 * Buchung, AusBuchung and doAusbuchung, closes or updates the invoice, optionally shows the
 * distribution dialog, and appends rows to the session grid buchtable. The CSV import replays the
 * same manual entry path row by row, including OnSpeichern.
 */
#region Using Directives

using System;
using System.Data;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraRichEdit;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Settings;
using VELVORA.GEObüro.ML;
using VELVORA.Core.Forms;
using VELVORA.GEObüro;
using VELVORA.Core.Extensions;
using System.Data.OleDb;
using System.Collections.Generic;
using VELVORA.GEObüro.Windows.Forms.Components;
using VELVORA.Core.Forms.Editors;
using Autofac;
using VELVORA.GEObüro.Editors;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Kontoauszüge;
using VELVORA.GEObüro.Kontoauszüge.Forms;
using VELVORA.GEObüro.Windows.Forms.Initializer;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Buchungen;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Forms.Editors;

#endregion

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	/// <summary>
	/// Buchung <-> Ausgang, Eingang
	/// </summary>
	public class GBKontoauszüge : GBControl, IProvideMoney, ISettingItemGenerator
	{
		#region Contols
		/// <summary>
		/// Built at the end of the constructor around controlPathProvider1. All three
		/// settings-generator members at the end of the class delegate to it.
		/// </summary>
		private VELVORA.GEObüro.Forms.Settings.ControlPathProviderGenerator controlPathProviderGenerator;

		private VELVORA.Core.Forms.Controls.GBCurrencyTextBox txtStand;

		private VELVORA.Core.Forms.Controls.GBTextBox txtTextAusgang;

		private VELVORA.Core.Forms.Controls.GBCurrencyTextBox txtOffen;

		private VELVORA.Core.Forms.Controls.GBTextBox txtOffenProz;

		/// <summary>
		/// The selected item is the outgoing invoice used by showDetails, SaveChanges, AusBuchung
		/// and HinweisMahnung4. Its layout item is hidden, and editorWrapperControlRechnung is
		/// shown and kept in sync instead.
		/// </summary>
		private VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxOffeneRechnung Rechnung;

		private VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxKonto Konto;

		private VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxAuftrag Auftrag;

		/// <summary>
		/// A signed amount. Zero or more is treated as an outgoing-invoice payment, below zero as
		/// an incoming-invoice payment (see ProcessCmdKey, Betrag_Leave and IsZahlungseingang).
		/// </summary>
		private VELVORA.GEObüro.Windows.Forms.Controls.GBKontoauszüge.BetragTextBox Betrag;

		/// <summary>
		/// Percent input handled by percentalTextboxManager. The resulting skonto amount is read as
		/// ProzentualerWert.
		/// </summary>
		private VELVORA.Core.Forms.Controls.GBTextBox Skonto;

		private VELVORA.Core.Forms.GBDateTimePicker Datum;

		private VELVORA.Core.Forms.Controls.GBCurrencyTextBox Mahnkosten;

		private VELVORA.Core.Forms.Controls.GBRadioButton radioAndere;

		private VELVORA.Core.Forms.Controls.GBRadioButton radioAusgang;

		private VELVORA.Core.Forms.Controls.GBTextBox txtDatum;

		private VELVORA.Core.Forms.Controls.GBCheckBox checkSkonto;

		#region Variablen
		/// <summary>
		/// The date last confirmed with Tab in Datum. Only a Tab that leaves Datum with a different
		/// date counts BelegNr up.
		/// </summary>
		private DateTime _lastDate;
		/// <summary>
		/// The number of days added to today when the payment deadline is reset. It is read once,
		/// in the constructor.
		/// </summary>
		private int _frist;
		private GBBelegnrTextbox BelegNr;
		/// <summary>
		/// Set only by CheckAll from the "close anyway" question. It is read and then reset to
		/// false by SaveChanges.
		/// </summary>
		private bool _ausbuchen;
		#endregion

		/// <summary>
		/// The skonto account for the current direction. Its Nummer is the target account for
		/// skonto write-offs in AusBuchung.
		/// </summary>
		private VELVORA.GEObüro.Parameter.GEObüroEinstellungen.Konto _skontoKonto;
		/// <summary>
		/// Set on every change of Betrag and cleared at the end of SaveChanges. HasChanges reads
		/// it.
		/// </summary>
		private bool changes;
		private VELVORA.Core.Forms.Controls.GBCurrencyTextBox sumEingänge;
		private VELVORA.Core.Forms.Controls.GBCurrencyTextBox sumAusgänge;
		/// <summary>
		/// Holds the amount typed by the user or set by the import. While it is non-null,
		/// showDetails never overwrites Betrag with an invoice's open amount.
		/// </summary>
		private Object betragEingegeben;
		private GBBasisListe buchungen;
		private VELVORA.Core.Forms.Controls.GBButton btnBuchungen;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxAdresse Adresse;
		/// <summary>
		/// Grid rows for the bookings made in this session. Rows added during a save are discarded
		/// by RejectChanges on rollback and kept by AcceptChanges after commit.
		/// </summary>
		private DataTable buchtable;
		private VELVORA.Core.Forms.Controls.GBIntegerTextBox Mahnstufe;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBMultiLineTextBox txtBemerkung;
		private GBComboBoxEingangsrechnung Eingangsrechnung;
		/// <summary>
		/// Created in the constructor on the Skonto box. Its ProzentualerWert feeds the open-amount
		/// calculation, CheckAll and the skonto write-off.
		/// </summary>
		private PercentalTextboxManager percentalTextboxManager;
		private VELVORA.GEObüro.Forms.Settings.ControlPathProvider controlPathProvider1;

		#endregion
		private DevExpress.XtraLayout.LayoutControl layoutControl1;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private DevExpress.XtraLayout.LayoutControlGroup gbKonto;
		private DevExpress.XtraLayout.LayoutControlGroup gbBuchung;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
		private DevExpress.XtraLayout.LayoutControlGroup ausgangPanel;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem14;
		private GBComboBoxAdresse AdresseEingang;
		private GBTextBox txtTextEingang;
		private GBComboBoxKonto GegenKonto;
		private GBTextBox txtRechnung;
		private GBFloatTextBox USTSatz;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem15;
		private DevExpress.XtraLayout.LayoutControlGroup eingangsrechnungPanel;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem16;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem17;
		private DevExpress.XtraLayout.LayoutControlGroup gbPanel2;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem18;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem19;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem20;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem21;
		private DevExpress.XtraLayout.LayoutControlGroup gbRechDaten;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem22;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem23;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem24;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem25;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem26;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem27;
		private DevExpress.XtraLayout.LayoutControlGroup gbBuchungen;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem29;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem30;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
		private DevExpress.XtraLayout.LayoutControlGroup eingangPanel;
		private DevExpress.XtraEditors.SimpleButton simpleButton1;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupCsvImport;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem7;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem31;
		private EditorWrapperControl editorWrapperControl1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem32;
		private EditorWrapperControl editorWrapperControlRechnung;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem33;

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// An Autofac container owned by this control. It is built once in AttachEditorWrapper and
		/// disposed in Dispose.
		/// </summary>
		private Autofac.IContainer context;
		/// <summary>
		/// Feeds both wrapper editors. ReloadData is called wherever the invoice lists must be
		/// fully rebuilt, for example after a save.
		/// </summary>
		private GEObüroRepositoryItemAdapter repositoryAdapter;
		private DevExpress.XtraEditors.TextEdit textEditUstSätze;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem34;
		#region ctor,dtor

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.MaintainabilityRules", "CA1502:AvoidExcessiveComplexity", Justification="<Ausstehend>")]
		public GBKontoauszüge()
			: base()
		{
			// In design mode only the designer layout is built. No container, bindings, handlers
			// or database reads happen.
			InitializeComponent();
			if (DesignMode)
				return;

			// The wrappers are attached before the two bindings hook into their Edit controls.
			AttachEditorWrapper();
			EingangsrechnungsBinding();
			RechnungsBinding();

			// Registers Betrag and the grid under their control names with controlPathProvider1,
			// whose generator provides the settings items.
			controlPathProvider1.Add(Betrag, Betrag.Name);
			controlPathProvider1.Add(buchungen, buchungen.Name);

			Konto.DoubleClick += new EventHandler(Combo_Click);
			GegenKonto.DoubleClick += new EventHandler(Combo_Click);
			Auftrag.DoubleClick += new EventHandler(Combo_Click);
			Adresse.DoubleClick += new EventHandler(Combo_Click);
			Rechnung.DoubleClick += new EventHandler(Combo_Click);
			// Attached here rather than in InitializeComponent. Betrag_Leave detaches and
			// re-attaches exactly this handler.
			Betrag.Leave += new EventHandler(Betrag_Leave);
			percentalTextboxManager = new PercentalTextboxManager(Skonto, this);

			// The keys are the upper-case forms of columns created later in makeGridStyle, mapped
			// to their display headers.
			buchungen.MappingHeaderTextHash.Add("NR", ml.ml_string(1813, "Nr"));
			buchungen.MappingHeaderTextHash.Add("BELEG", ml.ml_string(1882, "Beleg"));
			buchungen.MappingHeaderTextHash.Add("UST-SCHLÜSSEL", "Ust-Satz");

			// Both start at today, so a Tab out of Datum without changing the date does not count
			// BelegNr up.
			Datum.Value = _lastDate = DateTime.Today;
			initKontoContextMenu();
			// Reads the deadline of Vorgangsart 4 once. ChangeRechnungsfrist adds it to today.
			_frist = new Data.Models.VorgangsartRepository(GBDB.Instance).GetFrist(4);
			// Only orders and addresses with an unfinished Vorgang (Ende is null) of kind 2, 3 or
			// 4 are offered.
			Auftrag.Filter = "GBAuftrag.ID in (select #Auftrag from GBVorgang where Ende is null and #Vorgangsart in (2,3,4))";
			Adresse.Filter = "GBAdresse.ID in (select #Adresse from GBVorgang where Ende is null and #Vorgangsart in (2,3,4))";
			// Called once so the panels and skonto state match the initial radio state.
			radioAusgang_CheckedChanged(null, null);

			// The button that opens the bookings list is only usable with the BS_FIBU module.
			btnBuchungen.Enabled = GEObüroMain.LizenzManager.Module.BS_FIBU;
			// The incoming-invoice combo lists only invoices whose open amount is not zero.
			Eingangsrechnung.Filter = "offen <> 0";

			// Tabstop des Skontofelds wird nur temporär benötigt
			// Im Grunde könnte das Feld auch auf ReadOnly gesetzt werden aber das ist
			// kein Bestandteil des aktuellen Jobs
			Skonto.TabStop = false;

			Eingangsrechnung.DoubleClick += Combo_Click;

			// The CSV import is only shown for the licence checked here or for superusers.
			layoutControlGroupCsvImport.Visibility = VelvoraLizenzAnalyser.IsVelvoraLizenzIn(GEObüroMain.LizenzManager) || GEObüroMain.IsSuperUser ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			simpleButton1.Click += SimpleButton1_Click;

            // The form is looked up through a lambda, because a control being constructed has no
            // parent form yet.
            this.controlPathProviderGenerator = new VELVORA.GEObüro.Forms.Settings.ControlPathProviderGenerator(this.controlPathProvider1, () => this.FindForm());
		}

		/// <summary>
		/// Creates the container on the first call only, then resolves the adapter and executor and
		/// attaches both wrappers to them.
		/// </summary>
		void AttachEditorWrapper()
		{
			// The container is built once and disposed in Dispose.
			if (context == null)
			{
				var builder = GEObüro.Editors.IoC.CreateBuilder();
				// Resolving "GBEingangsrechnung" in this container returns the query for open
				// incoming invoices, so the wrapper with that ResolveName only offers open ones.
				builder.Register(c => c.ResolveNamed<ILoaderQuery>("GBEingangsrechnungOffen")).Named<ILoaderQuery>("GBEingangsrechnung");
				context = builder.Build();
			}

			repositoryAdapter = context.Resolve<GEObüroRepositoryItemAdapter>();
			var executor = context.Resolve<IExecutor>();
			// Rechnungen, auf deren Vorgang noch nicht storniert wurden, sind nicht zur Bezahlung möglich.
			((RechnungFilter)((LookUpEditConfigurator)repositoryAdapter.GetConfigurator("GBRechnung")).FindFilter).FilterTyp = RechnungFilterTyp.OffeneRechnungenFilter;
			// Both wrapper editors share one adapter and one executor, so a single ReloadData
			// refreshes both.
			editorWrapperControl1.Attach(repositoryAdapter, executor);
			editorWrapperControlRechnung.Attach(repositoryAdapter, executor);
		}

		/// <summary>
		/// When the control becomes ready to load, it refreshes the outgoing-invoice combo and the
		/// adapter data before the base class continues.
		/// </summary>
		protected override void OnReadyForLoadingChanged()
		{
			Rechnung.Requery();

			repositoryAdapter.ReloadData();
			// The initializer is created only for its effect on editorWrapperControlRechnung. The
			// instance is not kept.
			new EditorWrapperControlFirmaInitializer(editorWrapperControlRechnung);
			base.OnReadyForLoadingChanged();
		}

		private void EingangsrechnungsBinding()
		{
			// The wrapper editor and the combo mirror each other's selected value in both
			// directions.
			editorWrapperControl1.Edit.EditValueChanged += (_, __) =>
			{
				// Loads the chosen id into the combo's list first, so the following SelectedValue
				// finds a matching item.
				Eingangsrechnung.LoadComboList(editorWrapperControl1.Edit.EditValue);
				Eingangsrechnung.SelectedValue = editorWrapperControl1.Edit.EditValue;
			};

			Eingangsrechnung.SelectedValueChanged += (_, __) =>
			{
				editorWrapperControl1.Edit.EditValue = Eingangsrechnung.SelectedValue;
			};
		}

		private void RechnungsBinding()
		{
			// The same two-way mirroring as for incoming invoices. Here the whole combo is queried
			// again instead of loading one entry.
			editorWrapperControlRechnung.Edit.EditValueChanged += (_, __) =>
			{
				Rechnung.Requery();
				Rechnung.SelectedValue = editorWrapperControlRechnung.Edit.EditValue;
			};

			Rechnung.SelectedValueChanged += (_, __) =>
			{
				editorWrapperControlRechnung.Edit.EditValue = Rechnung.SelectedValue;
			};
		}

		public override void OnAktualisieren()
		{
			// Da die Combobox granulare Reloads aufgrund Filterung nutzt muss hier ein "RELOAD" erzwungen werden
			repositoryAdapter.ReloadData();

			base.OnAktualisieren();
		}

		private void SimpleButton1_Click(object sender, EventArgs e)
		{
			IUserCommunicator uc = CoreFactory.CreateUserCommunicator(this);
			// A cancelled dialog gives an empty or null name, and then nothing happens.
			string filename = uc.AskForOpenFile(null, "Kommagetrennte Daten (*.csv)|*.csv",null,null,null);
			if (!string.IsNullOrEmpty(filename))
			{
                // The repository reads the chosen CSV file. The controller carries the default
                // date, account and document number for every imported row.
                var repository = new KontoauszügeRepository(GBDB.Instance, filename);
                var controller = new CsvKontoauszügeController(repository, uc);
                // The pattern match skips an unset date, so the controller keeps its own default.
                if (Datum.Value is DateTime dateTime)
                {
                    controller.Datum = dateTime;
                }
                // -1 marks "no account selected" and is not passed on.
                if (Konto.SelectedValue is int kontoId && kontoId != -1)
                {
                    controller.KontoId = kontoId;
                }
                // The document number is passed on unless it is an integer of 0 or less. For
                // example, "0" is not passed, while "17" or "A-3" is.
                if (!(int.TryParse(BelegNr.Text as string, out int beleg) && beleg <= 0))
                {
                    controller.BelegNr = BelegNr.Text as string;
                }
                using (var form = new CsvKontoauszügeForms(controller))
                {
                    form.Icon = this.FindForm().Icon;
                    // Subscribed before ShowDialog, so the controller can start the import while
                    // the dialog is open.
                    controller.StartBulkImport += (_, __) => ImportData(repository, controller);
                    form.ShowDialog();
                }

            }
        }

        /// <summary>
        /// Fills the form for each CSV row exactly as a user would, then saves it through
        /// OnSpeichern. Values that handlers fill in (open amount, direction, skonto state) come
        /// from the same code as manual entry.
        /// </summary>
        private void ImportData(KontoauszügeRepository repository, CsvKontoauszügeController controller)
        {
            this.FindForm().BringToFront();
            // One converter is reused for every row to turn HTML text into plain text.
            using var server = new RichEditDocumentServer();
            // Marks the loaded rows unchanged before they are read one by one.
            repository.DataTable.AcceptChanges();
            foreach (DataRow row in repository.DataTable.Rows)
            {
                // Each field gets focus, then its value, then DoEvents. This runs the same Enter,
                // Changed and Leave handlers as manual entry, and several of them fill other
                // fields.
                BelegNr.Focus();
                // Every row gets the same document number, date and account from the controller,
                // not from the CSV row.
                BelegNr.Text = controller.BelegNr;
                Datum.Focus();

                Datum.Value = controller.Datum;
                Konto.Focus();

                Konto.SelectedValue = controller.KontoId;
                radioAusgang.Focus();
                // A row with an outgoing invoice id is booked as an incoming payment on that
                // invoice. Every other row goes the incoming-invoice or free-booking way.
                bool ausgang = row["#Rechnung"] is int;
                radioAusgang.Checked = ausgang;
                // DoEvents after each radio change lets radioAusgang_CheckedChanged switch the
                // panels and reset skonto before the next field is filled.
                Application.DoEvents();

                radioAndere.Checked = !ausgang;
                Application.DoEvents();

                string text = row["Text"].ToString();
                // The text column may hold HTML. It is converted to plain text, line breaks are
                // removed, and it is cut to 50 characters.
                server.HtmlText = text;
                // For example, a 60-character text keeps only its first 50 characters after the
                // line breaks are removed.
                text = server.Text.Replace("\r\n", "").Trim();

                if (text.Length > 50)
                {
                    text = text.Substring(0, 50);
                }

                // The amount is stored before the invoice is selected, so showDetails keeps it
                // instead of pre-filling the open amount.
                betragEingegeben = (decimal)row["Ist"];

                if (ausgang)
                {
                    int rechnungid = (int)row["#Rechnung"];
                    // Clears the end date of the invoice's Vorgang before the combo is queried
                    // again.
                    SetRechnungsStatusToOpenFor(rechnungid);

                    Rechnung.Focus();
                    Rechnung.Requery();
                    Application.DoEvents();

                    // Selecting the invoice runs Rechnung_SelectedIndexChanged and showDetails,
                    // which fills Auftrag, Adresse and the open amount.
                    Rechnung.SelectedValue = rechnungid;
                    Application.DoEvents();

                    Betrag.Focus();
                    Application.DoEvents();

                    // The amount is set while Betrag has focus, so Betrag_TextChanged records it
                    // in betragEingegeben again.
                    Betrag.Value = (decimal)betragEingegeben;
                    Application.DoEvents();

                    txtTextAusgang.Focus();
                    Application.DoEvents();

                    txtTextAusgang.Text = text;
                    Application.DoEvents();
                }
                else
                {
                    // Only rows with an incoming-invoice id select that invoice. Other rows become
                    // free bookings on a counter account.
                    if (row["#Eingangsrechnung"] is int)
                    {
                        Eingangsrechnung.Focus();
                        Application.DoEvents();

                        Eingangsrechnung.SelectedValue = row["#Eingangsrechnung"];
                        Application.DoEvents();
                    }
                    Betrag.Focus();
                    Application.DoEvents();

                    Betrag.Value = (decimal)betragEingegeben;
                    Application.DoEvents();

                    txtTextEingang.Focus();
                    Application.DoEvents();

                    txtTextEingang.Text = text;
                    Application.DoEvents();

                    if (!(row["#Eingangsrechnung"] is int))
                    {
                        GegenKonto.Focus();
                        Application.DoEvents();

                        // Without an incoming invoice, the row must provide an int in
                        // "#Konto#Gegenkonto", or the cast throws.
                        GegenKonto.SelectedValue = (int)row["#Konto#Gegenkonto"];
                        Application.DoEvents();
                    }

                    // The tax rate is set only when the row has one. Otherwise USTSatz keeps what
                    // showDetails left, which is empty for a free booking.
                    if (row["UstSchlüssel"] is int)
                    {
                        USTSatz.Focus();
                        Application.DoEvents();

                        USTSatz.Value = (int)row["UstSchlüssel"];
                        Application.DoEvents();
                    }
                }
                // Moving focus back to BelegNr raises Leave on the last filled field before the
                // save runs.
                BelegNr.Focus();
                Application.DoEvents();

                // Saves each row through the normal save path, with all checks and confirmations.
                this.OnSpeichern();
                Application.DoEvents();
            }
            // Cleared afterwards, so a later manual entry gets the open amount pre-filled again.
            betragEingegeben = null;
        }

        /// <summary>
        /// Clears Ende on the Vorgang of the given outgoing invoice. It runs before SaveChanges
        /// opens its transaction, so a later rollback does not undo it.
        /// </summary>
        private void SetRechnungsStatusToOpenFor(int rechnungsId)
        {
            string sql =
            $@"
	UPDATE GBVorgang
	SET Ende = NULL
	FROM GBVorgang
	join GBRechnung on GBRechnung.#Vorgang = GBVorgang.ID
	WHERE GBRechnung.ID={rechnungsId}
	";
            var connector = GBDB.Instance;
            var cmd = connector.CreateCommand(sql);
            cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Disposes the Autofac container first, then the designer components, and finally the base
		/// control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (context != null)
				{
					((IDisposable)context).Dispose();
					// Nulling the field makes a second Dispose skip the container.
					context = null;
				}

				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion


		#region Properties
		public override object Settings
		{
			get
			{
				// The layout is [base settings, skonto manager settings]. The setter below reads
				// it in this order.
				return new object[] {
										base.Settings,
										this.percentalTextboxManager.Settings
									};
			}
			set
			{
				object[] settings = value as object[];
				// Settings are [base, skonto manager]. Entries that are missing leave the current
				// values untouched.
				if (settings != null)
				{
					if (settings.Length > 0)
						base.Settings = settings[0];
					if (settings.Length > 1)
						this.percentalTextboxManager.Settings = settings[1];
				}
			}
		}
		#endregion



		/// <summary>
		/// Designer-generated layout. It wires the handlers for Konto, Adresse, Rechnung,
		/// Eingangsrechnung, radioAusgang, Skonto, Auftrag, checkSkonto, Betrag, BelegNr and
		/// btnBuchungen. It hides the Rechnung layout item and places the Eingangsrechnung item
		/// among HiddenItems, so the two wrapper editors stand in for those combos.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VELVORA.GEObüro.Windows.Forms.Controls.GBKontoauszüge));
            this.sumAusgänge = new VELVORA.Core.Forms.Controls.GBCurrencyTextBox();
            this.Konto = new VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxKonto();
            this.sumEingänge = new VELVORA.Core.Forms.Controls.GBCurrencyTextBox();
            this.Datum = new VELVORA.Core.Forms.GBDateTimePicker();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.textEditUstSätze = new DevExpress.XtraEditors.TextEdit();
            this.editorWrapperControlRechnung = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
            this.editorWrapperControl1 = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.btnBuchungen = new VELVORA.Core.Forms.Controls.GBButton();
            this.buchungen = new VELVORA.GEObüro.Windows.Forms.Controls.GBBasisListe();
            this.txtBemerkung = new VELVORA.GEObüro.Windows.Forms.Controls.GBMultiLineTextBox();
            this.txtDatum = new VELVORA.Core.Forms.Controls.GBTextBox();
            this.Mahnstufe = new VELVORA.Core.Forms.Controls.GBIntegerTextBox();
            this.txtTextEingang = new VELVORA.Core.Forms.Controls.GBTextBox();
            this.Mahnkosten = new VELVORA.Core.Forms.Controls.GBCurrencyTextBox();
            this.AdresseEingang = new VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxAdresse();
            this.GegenKonto = new VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxKonto();
            this.txtTextAusgang = new VELVORA.Core.Forms.Controls.GBTextBox();
            this.Eingangsrechnung = new VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxEingangsrechnung();
            this.txtOffenProz = new VELVORA.Core.Forms.Controls.GBTextBox();
            this.USTSatz = new VELVORA.Core.Forms.Controls.GBFloatTextBox();
            this.txtOffen = new VELVORA.Core.Forms.Controls.GBCurrencyTextBox();
            this.txtRechnung = new VELVORA.Core.Forms.Controls.GBTextBox();
            this.radioAndere = new VELVORA.Core.Forms.Controls.GBRadioButton();
            this.Adresse = new VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxAdresse();
            this.radioAusgang = new VELVORA.Core.Forms.Controls.GBRadioButton();
            this.Skonto = new VELVORA.Core.Forms.Controls.GBTextBox();
            this.Auftrag = new VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxAuftrag();
            this.Rechnung = new VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxOffeneRechnung();
            this.checkSkonto = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.Betrag = new VELVORA.GEObüro.Windows.Forms.Controls.GBKontoauszüge.BetragTextBox();
            this.txtStand = new VELVORA.Core.Forms.Controls.GBCurrencyTextBox();
            this.BelegNr = new VELVORA.GEObüro.Windows.Forms.Controls.GBKontoauszüge.GBBelegnrTextbox();
            this.layoutControlItem16 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.gbBuchung = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            this.ausgangPanel = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem15 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem33 = new DevExpress.XtraLayout.LayoutControlItem();
            this.eingangPanel = new DevExpress.XtraLayout.LayoutControlGroup();
            this.eingangsrechnungPanel = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem17 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem32 = new DevExpress.XtraLayout.LayoutControlItem();
            this.gbPanel2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem18 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem19 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem20 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem21 = new DevExpress.XtraLayout.LayoutControlItem();
            this.gbRechDaten = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem22 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem23 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem24 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem25 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem26 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem27 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem34 = new DevExpress.XtraLayout.LayoutControlItem();
            this.gbBuchungen = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem29 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem30 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem6 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.gbKonto = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroupCsvImport = new DevExpress.XtraLayout.LayoutControlGroup();
            this.emptySpaceItem7 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem31 = new DevExpress.XtraLayout.LayoutControlItem();
            this.controlPathProvider1 = new VELVORA.GEObüro.Forms.Settings.ControlPathProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditUstSätze.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioAndere.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioAusgang.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkSkonto.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbBuchung)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ausgangPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem33)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.eingangPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.eingangsrechnungPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem32)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbPanel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbRechDaten)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem34)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbBuchungen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem29)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem30)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbKonto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupCsvImport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem31)).BeginInit();
            this.SuspendLayout();
            // 
            // sumAusgänge
            // 
            resources.ApplyResources(this.sumAusgänge, "sumAusgänge");
            this.sumAusgänge.BackColor = System.Drawing.SystemColors.Window;
            this.sumAusgänge.Format = "C";
            this.sumAusgänge.Name = "sumAusgänge";
            this.sumAusgänge.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            this.sumAusgänge.TabStop = false;
            // 
            // Konto
            // 
            this.Konto.IsExclusiveFilter = true;
            this.Konto.KontoFilter = VELVORA.GEObüro.Forms.Editors.KontoFilterTyp.SingleType;
            this.Konto.KontoType = VELVORA.GEObüro.Contracts.KontoTyp.Bank;
            resources.ApplyResources(this.Konto, "Konto");
            this.Konto.Name = "Konto";
            this.Konto.Typ = "Konto";
            this.Konto.SelectedIndexChanged += new System.EventHandler(this.Konto_SelectedIndexChanged);
            // 
            // sumEingänge
            // 
            resources.ApplyResources(this.sumEingänge, "sumEingänge");
            this.sumEingänge.BackColor = System.Drawing.SystemColors.Window;
            this.sumEingänge.Format = "C";
            this.sumEingänge.Name = "sumEingänge";
            this.sumEingänge.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            this.sumEingänge.TabStop = false;
            // 
            // Datum
            // 
            resources.ApplyResources(this.Datum, "Datum");
            this.Datum.Name = "Datum";
            this.Datum.StyleController = this.layoutControl1;
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.textEditUstSätze);
            this.layoutControl1.Controls.Add(this.editorWrapperControlRechnung);
            this.layoutControl1.Controls.Add(this.editorWrapperControl1);
            this.layoutControl1.Controls.Add(this.simpleButton1);
            this.layoutControl1.Controls.Add(this.btnBuchungen);
            this.layoutControl1.Controls.Add(this.buchungen);
            this.layoutControl1.Controls.Add(this.txtBemerkung);
            this.layoutControl1.Controls.Add(this.txtDatum);
            this.layoutControl1.Controls.Add(this.Mahnstufe);
            this.layoutControl1.Controls.Add(this.txtTextEingang);
            this.layoutControl1.Controls.Add(this.Mahnkosten);
            this.layoutControl1.Controls.Add(this.AdresseEingang);
            this.layoutControl1.Controls.Add(this.GegenKonto);
            this.layoutControl1.Controls.Add(this.txtTextAusgang);
            this.layoutControl1.Controls.Add(this.Eingangsrechnung);
            this.layoutControl1.Controls.Add(this.txtOffenProz);
            this.layoutControl1.Controls.Add(this.USTSatz);
            this.layoutControl1.Controls.Add(this.txtOffen);
            this.layoutControl1.Controls.Add(this.txtRechnung);
            this.layoutControl1.Controls.Add(this.radioAndere);
            this.layoutControl1.Controls.Add(this.Konto);
            this.layoutControl1.Controls.Add(this.Adresse);
            this.layoutControl1.Controls.Add(this.radioAusgang);
            this.layoutControl1.Controls.Add(this.Skonto);
            this.layoutControl1.Controls.Add(this.Auftrag);
            this.layoutControl1.Controls.Add(this.sumAusgänge);
            this.layoutControl1.Controls.Add(this.sumEingänge);
            this.layoutControl1.Controls.Add(this.Rechnung);
            this.layoutControl1.Controls.Add(this.checkSkonto);
            this.layoutControl1.Controls.Add(this.Betrag);
            this.layoutControl1.Controls.Add(this.Datum);
            this.layoutControl1.Controls.Add(this.txtStand);
            this.layoutControl1.Controls.Add(this.BelegNr);
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.HiddenItems.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem16});
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1997, 199, 778, 967);
            this.layoutControl1.OptionsFocus.EnableAutoTabOrder = false;
            this.layoutControl1.Root = this.layoutControlGroup1;
            // 
            // textEditUstSätze
            // 
            resources.ApplyResources(this.textEditUstSätze, "textEditUstSätze");
            this.textEditUstSätze.Name = "textEditUstSätze";
            this.textEditUstSätze.Properties.ReadOnly = true;
            this.textEditUstSätze.StyleController = this.layoutControl1;
            // 
            // editorWrapperControlRechnung
            // 
            resources.ApplyResources(this.editorWrapperControlRechnung, "editorWrapperControlRechnung");
            this.editorWrapperControlRechnung.Name = "editorWrapperControlRechnung";
            this.editorWrapperControlRechnung.ResolveName = "GBRechnung";
            // 
            // editorWrapperControl1
            // 
            resources.ApplyResources(this.editorWrapperControl1, "editorWrapperControl1");
            this.editorWrapperControl1.Name = "editorWrapperControl1";
            this.editorWrapperControl1.ResolveName = "GBEingangsrechnung";
            // 
            // simpleButton1
            // 
            resources.ApplyResources(this.simpleButton1, "simpleButton1");
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.StyleController = this.layoutControl1;
            // 
            // btnBuchungen
            // 
            resources.ApplyResources(this.btnBuchungen, "btnBuchungen");
            this.btnBuchungen.Name = "btnBuchungen";
            this.btnBuchungen.StyleController = this.layoutControl1;
            this.btnBuchungen.UseVisualStyleBackColor = false;
            this.btnBuchungen.Click += new System.EventHandler(this.btnBuchungen_Click);
            // 
            // buchungen
            // 
            this.buchungen.EnableAnsichten = false;
            resources.ApplyResources(this.buchungen, "buchungen");
            this.buchungen.Name = "buchungen";
            this.buchungen.TabStop = false;
            // 
            // txtBemerkung
            // 
            resources.ApplyResources(this.txtBemerkung, "txtBemerkung");
            this.txtBemerkung.Name = "txtBemerkung";
            this.txtBemerkung.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            this.txtBemerkung.TabStop = false;
            // 
            // txtDatum
            // 
            this.txtDatum.AcceptsReturn = true;
            resources.ApplyResources(this.txtDatum, "txtDatum");
            this.txtDatum.Name = "txtDatum";
            this.txtDatum.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            this.txtDatum.ReadOnly = true;
            this.txtDatum.TabStop = false;
            // 
            // Mahnstufe
            // 
            resources.ApplyResources(this.Mahnstufe, "Mahnstufe");
            this.Mahnstufe.Name = "Mahnstufe";
            this.Mahnstufe.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            this.Mahnstufe.ReadOnly = true;
            this.Mahnstufe.TabStop = false;
            // 
            // txtTextEingang
            // 
            resources.ApplyResources(this.txtTextEingang, "txtTextEingang");
            this.txtTextEingang.Name = "txtTextEingang";
            this.txtTextEingang.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            // 
            // Mahnkosten
            // 
            this.Mahnkosten.Format = "C";
            resources.ApplyResources(this.Mahnkosten, "Mahnkosten");
            this.Mahnkosten.Name = "Mahnkosten";
            this.Mahnkosten.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            this.Mahnkosten.ReadOnly = true;
            this.Mahnkosten.TabStop = false;
            // 
            // AdresseEingang
            // 
            resources.ApplyResources(this.AdresseEingang, "AdresseEingang");
            this.AdresseEingang.BackColor = System.Drawing.SystemColors.ControlLight;
            this.AdresseEingang.Name = "AdresseEingang";
            this.AdresseEingang.ReadOnly = true;
            this.AdresseEingang.TabStop = false;
            // 
            // GegenKonto
            // 
            this.GegenKonto.KontoFilter = VELVORA.GEObüro.Forms.Editors.KontoFilterTyp.Alle;
            this.GegenKonto.KontoType = VELVORA.GEObüro.Contracts.KontoTyp.Bank;
            resources.ApplyResources(this.GegenKonto, "GegenKonto");
            this.GegenKonto.Name = "GegenKonto";
            this.GegenKonto.Typ = "Konto";
            // 
            // txtTextAusgang
            // 
            resources.ApplyResources(this.txtTextAusgang, "txtTextAusgang");
            this.txtTextAusgang.Name = "txtTextAusgang";
            this.txtTextAusgang.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            // 
            // Eingangsrechnung
            // 
            resources.ApplyResources(this.Eingangsrechnung, "Eingangsrechnung");
            this.Eingangsrechnung.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Eingangsrechnung.FormattingEnabled = true;
            this.Eingangsrechnung.Name = "Eingangsrechnung";
            this.Eingangsrechnung.SelectedValueChanged += new System.EventHandler(this.Eingangsrechnung_SelectedValueChanged);
            // 
            // txtOffenProz
            // 
            resources.ApplyResources(this.txtOffenProz, "txtOffenProz");
            this.txtOffenProz.Name = "txtOffenProz";
            this.txtOffenProz.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            this.txtOffenProz.ReadOnly = true;
            this.txtOffenProz.TabStop = false;
            // 
            // USTSatz
            // 
            resources.ApplyResources(this.USTSatz, "USTSatz");
            this.USTSatz.BackColor = System.Drawing.SystemColors.Window;
            this.USTSatz.Dezimalstellen = -1;
            this.USTSatz.Format = "g";
            this.USTSatz.Name = "USTSatz";
            this.USTSatz.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            // 
            // txtOffen
            // 
            this.txtOffen.Format = "C";
            resources.ApplyResources(this.txtOffen, "txtOffen");
            this.txtOffen.Name = "txtOffen";
            this.txtOffen.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            this.txtOffen.ReadOnly = true;
            this.txtOffen.TabStop = false;
            // 
            // txtRechnung
            // 
            resources.ApplyResources(this.txtRechnung, "txtRechnung");
            this.txtRechnung.BackColor = System.Drawing.SystemColors.Window;
            this.txtRechnung.Name = "txtRechnung";
            this.txtRechnung.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            // 
            // radioAndere
            // 
            resources.ApplyResources(this.radioAndere, "radioAndere");
            this.radioAndere.Name = "radioAndere";
            this.radioAndere.Properties.Caption = resources.GetString("radioAndere.Properties.Caption");
            this.radioAndere.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.radioAndere.StyleController = this.layoutControl1;
            // 
            // Adresse
            // 
            resources.ApplyResources(this.Adresse, "Adresse");
            this.Adresse.Name = "Adresse";
            this.Adresse.SelectedIndexChanged += new System.EventHandler(this.Adresse_SelectedIndexChanged);
            // 
            // radioAusgang
            // 
            resources.ApplyResources(this.radioAusgang, "radioAusgang");
            this.radioAusgang.Name = "radioAusgang";
            this.radioAusgang.Properties.Caption = resources.GetString("radioAusgang.Properties.Caption");
            this.radioAusgang.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.radioAusgang.StyleController = this.layoutControl1;
            this.radioAusgang.CheckedChanged += new System.EventHandler(this.radioAusgang_CheckedChanged);
            // 
            // Skonto
            // 
            resources.ApplyResources(this.Skonto, "Skonto");
            this.Skonto.Name = "Skonto";
            this.Skonto.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            this.Skonto.ReadOnly = true;
            this.Skonto.Leave += new System.EventHandler(this.Skonto_Leave);
            // 
            // Auftrag
            // 
            this.Auftrag.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.Auftrag, "Auftrag");
            this.Auftrag.Name = "Auftrag";
            this.Auftrag.Leave += new System.EventHandler(this.Auftrag_Leave);
            // 
            // Rechnung
            // 
            resources.ApplyResources(this.Rechnung, "Rechnung");
            this.Rechnung.BackColor = System.Drawing.SystemColors.Window;
            this.Rechnung.Name = "Rechnung";
            this.Rechnung.TabStop = false;
            this.Rechnung.SelectedIndexChanged += new System.EventHandler(this.Rechnung_SelectedIndexChanged);
            // 
            // checkSkonto
            // 
            this.checkSkonto.Checked = false;
            resources.ApplyResources(this.checkSkonto, "checkSkonto");
            this.checkSkonto.Name = "checkSkonto";
            this.checkSkonto.Properties.Caption = resources.GetString("checkSkonto.Properties.Caption");
            this.checkSkonto.Properties.ValueGrayed = false;
            this.checkSkonto.StyleController = this.layoutControl1;
            this.checkSkonto.TabStop = false;
            this.checkSkonto.ThreeState = false;
            this.checkSkonto.UseVisualStyleBackColor = true;
            this.checkSkonto.CheckedChanged += new System.EventHandler(this.checkSkonto_CheckedChanged);
            // 
            // Betrag
            // 
            this.Betrag.Format = "C";
            resources.ApplyResources(this.Betrag, "Betrag");
            this.Betrag.Name = "Betrag";
            this.Betrag.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            this.Betrag.TextChanged += new System.EventHandler(this.Betrag_TextChanged);
            // 
            // txtStand
            // 
            this.txtStand.Format = "C";
            resources.ApplyResources(this.txtStand, "txtStand");
            this.txtStand.Name = "txtStand";
            this.txtStand.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            // 
            // BelegNr
            // 
            resources.ApplyResources(this.BelegNr, "BelegNr");
            this.BelegNr.Name = "BelegNr";
            this.BelegNr.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            this.BelegNr.Enter += new System.EventHandler(this.BelegNr_Enter);
            // 
            // layoutControlItem16
            // 
            this.layoutControlItem16.Control = this.Eingangsrechnung;
            this.layoutControlItem16.Location = new System.Drawing.Point(0, 28);
            this.layoutControlItem16.Name = "layoutControlItem16";
            this.layoutControlItem16.Size = new System.Drawing.Size(1157, 25);
            resources.ApplyResources(this.layoutControlItem16, "layoutControlItem16");
            this.layoutControlItem16.TextSize = new System.Drawing.Size(57, 13);
            // 
            // layoutControlGroup1
            //
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.gbBuchung,
            this.gbRechDaten,
            this.gbBuchungen,
            this.gbKonto,
            this.layoutControlGroupCsvImport});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(1201, 845);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // gbBuchung
            //
            resources.ApplyResources(this.gbBuchung, "gbBuchung");
            this.gbBuchung.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem7,
            this.layoutControlItem8,
            this.emptySpaceItem2,
            this.layoutControlItem9,
            this.layoutControlItem10,
            this.layoutControlItem11,
            this.ausgangPanel,
            this.eingangPanel});
            this.gbBuchung.Location = new System.Drawing.Point(0, 120);
            this.gbBuchung.Name = "gbBuchung";
            this.gbBuchung.Size = new System.Drawing.Size(1181, 315);
            // 
            // layoutControlItem7
            //
            this.layoutControlItem7.Control = this.Betrag;
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new System.Drawing.Size(192, 24);
            resources.ApplyResources(this.layoutControlItem7, "layoutControlItem7");
            this.layoutControlItem7.TextSize = new System.Drawing.Size(57, 13);
            // 
            // layoutControlItem8
            //
            this.layoutControlItem8.Control = this.checkSkonto;
            this.layoutControlItem8.Location = new System.Drawing.Point(970, 0);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Size = new System.Drawing.Size(30, 24);
            resources.ApplyResources(this.layoutControlItem8, "layoutControlItem8");
            this.layoutControlItem8.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.Location = new System.Drawing.Point(192, 0);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(778, 24);
            resources.ApplyResources(this.emptySpaceItem2, "emptySpaceItem2");
            // 
            // layoutControlItem9
            //
            this.layoutControlItem9.Control = this.Skonto;
            this.layoutControlItem9.Location = new System.Drawing.Point(1000, 0);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Size = new System.Drawing.Size(157, 24);
            resources.ApplyResources(this.layoutControlItem9, "layoutControlItem9");
            this.layoutControlItem9.TextSize = new System.Drawing.Size(57, 13);
            // 
            // layoutControlItem10
            //
            this.layoutControlItem10.Control = this.radioAusgang;
            this.layoutControlItem10.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.Size = new System.Drawing.Size(147, 24);
            resources.ApplyResources(this.layoutControlItem10, "layoutControlItem10");
            this.layoutControlItem10.TextVisible = false;
            // 
            // layoutControlItem11
            //
            this.layoutControlItem11.Control = this.radioAndere;
            this.layoutControlItem11.Location = new System.Drawing.Point(147, 24);
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.Size = new System.Drawing.Size(1010, 24);
            resources.ApplyResources(this.layoutControlItem11, "layoutControlItem11");
            this.layoutControlItem11.TextVisible = false;
            // 
            // ausgangPanel
            //
            resources.ApplyResources(this.ausgangPanel, "ausgangPanel");
            this.ausgangPanel.GroupBordersVisible = false;
            this.ausgangPanel.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem12,
            this.layoutControlItem13,
            this.layoutControlItem14,
            this.layoutControlItem15,
            this.layoutControlItem33});
            this.ausgangPanel.Location = new System.Drawing.Point(0, 48);
            this.ausgangPanel.Name = "ausgangPanel";
            this.ausgangPanel.Size = new System.Drawing.Size(1157, 99);
            // 
            // layoutControlItem12
            //
            this.layoutControlItem12.Control = this.Rechnung;
            this.layoutControlItem12.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.layoutControlItem12.Size = new System.Drawing.Size(1157, 25);
            resources.ApplyResources(this.layoutControlItem12, "layoutControlItem12");
            this.layoutControlItem12.TextSize = new System.Drawing.Size(57, 13);
            this.layoutControlItem12.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlItem13
            //
            this.layoutControlItem13.Control = this.Auftrag;
            this.layoutControlItem13.Location = new System.Drawing.Point(0, 50);
            this.layoutControlItem13.Name = "layoutControlItem13";
            this.layoutControlItem13.Size = new System.Drawing.Size(351, 25);
            resources.ApplyResources(this.layoutControlItem13, "layoutControlItem13");
            this.layoutControlItem13.TextSize = new System.Drawing.Size(57, 13);
            // 
            // layoutControlItem14
            //
            this.layoutControlItem14.Control = this.Adresse;
            this.layoutControlItem14.Location = new System.Drawing.Point(351, 50);
            this.layoutControlItem14.Name = "layoutControlItem14";
            this.layoutControlItem14.Size = new System.Drawing.Size(806, 25);
            resources.ApplyResources(this.layoutControlItem14, "layoutControlItem14");
            this.layoutControlItem14.TextSize = new System.Drawing.Size(57, 13);
            // 
            // layoutControlItem15
            //
            this.layoutControlItem15.Control = this.txtTextAusgang;
            this.layoutControlItem15.Location = new System.Drawing.Point(0, 75);
            this.layoutControlItem15.Name = "layoutControlItem15";
            this.layoutControlItem15.Size = new System.Drawing.Size(1157, 24);
            resources.ApplyResources(this.layoutControlItem15, "layoutControlItem15");
            this.layoutControlItem15.TextSize = new System.Drawing.Size(57, 13);
            // 
            // layoutControlItem33
            //
            this.layoutControlItem33.Control = this.editorWrapperControlRechnung;
            this.layoutControlItem33.Location = new System.Drawing.Point(0, 25);
            this.layoutControlItem33.Name = "layoutControlItem33";
            this.layoutControlItem33.Size = new System.Drawing.Size(1157, 25);
            resources.ApplyResources(this.layoutControlItem33, "layoutControlItem33");
            this.layoutControlItem33.TextSize = new System.Drawing.Size(57, 13);
            // 
            // eingangPanel
            //
            resources.ApplyResources(this.eingangPanel, "eingangPanel");
            this.eingangPanel.GroupBordersVisible = false;
            this.eingangPanel.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.eingangsrechnungPanel,
            this.gbPanel2});
            this.eingangPanel.Location = new System.Drawing.Point(0, 147);
            this.eingangPanel.Name = "eingangPanel";
            this.eingangPanel.Size = new System.Drawing.Size(1157, 123);
            // 
            // eingangsrechnungPanel
            //
            resources.ApplyResources(this.eingangsrechnungPanel, "eingangsrechnungPanel");
            this.eingangsrechnungPanel.GroupBordersVisible = false;
            this.eingangsrechnungPanel.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem17,
            this.layoutControlItem32});
            this.eingangsrechnungPanel.Location = new System.Drawing.Point(0, 0);
            this.eingangsrechnungPanel.Name = "eingangsrechnungPanel";
            this.eingangsrechnungPanel.Size = new System.Drawing.Size(1157, 51);
            // 
            // layoutControlItem17
            //
            this.layoutControlItem17.Control = this.AdresseEingang;
            this.layoutControlItem17.Location = new System.Drawing.Point(0, 26);
            this.layoutControlItem17.Name = "layoutControlItem17";
            this.layoutControlItem17.Size = new System.Drawing.Size(1157, 25);
            resources.ApplyResources(this.layoutControlItem17, "layoutControlItem17");
            this.layoutControlItem17.TextSize = new System.Drawing.Size(57, 13);
            // 
            // layoutControlItem32
            //
            this.layoutControlItem32.Control = this.editorWrapperControl1;
            this.layoutControlItem32.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem32.Name = "layoutControlItem32";
            this.layoutControlItem32.Size = new System.Drawing.Size(1157, 26);
            resources.ApplyResources(this.layoutControlItem32, "layoutControlItem32");
            this.layoutControlItem32.TextSize = new System.Drawing.Size(57, 13);
            // 
            // gbPanel2
            //
            resources.ApplyResources(this.gbPanel2, "gbPanel2");
            this.gbPanel2.GroupBordersVisible = false;
            this.gbPanel2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem18,
            this.layoutControlItem19,
            this.layoutControlItem20,
            this.emptySpaceItem3,
            this.layoutControlItem21});
            this.gbPanel2.Location = new System.Drawing.Point(0, 51);
            this.gbPanel2.Name = "gbPanel2";
            this.gbPanel2.Size = new System.Drawing.Size(1157, 72);
            // 
            // layoutControlItem18
            //
            this.layoutControlItem18.Control = this.txtRechnung;
            this.layoutControlItem18.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem18.Name = "layoutControlItem18";
            this.layoutControlItem18.Size = new System.Drawing.Size(1157, 24);
            resources.ApplyResources(this.layoutControlItem18, "layoutControlItem18");
            this.layoutControlItem18.TextSize = new System.Drawing.Size(57, 13);
            // 
            // layoutControlItem19
            //
            this.layoutControlItem19.Control = this.GegenKonto;
            this.layoutControlItem19.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem19.Name = "layoutControlItem19";
            this.layoutControlItem19.Size = new System.Drawing.Size(281, 24);
            resources.ApplyResources(this.layoutControlItem19, "layoutControlItem19");
            this.layoutControlItem19.TextSize = new System.Drawing.Size(57, 13);
            // 
            // layoutControlItem20
            //
            this.layoutControlItem20.Control = this.USTSatz;
            this.layoutControlItem20.Location = new System.Drawing.Point(947, 24);
            this.layoutControlItem20.Name = "layoutControlItem20";
            this.layoutControlItem20.Size = new System.Drawing.Size(210, 24);
            resources.ApplyResources(this.layoutControlItem20, "layoutControlItem20");
            this.layoutControlItem20.TextSize = new System.Drawing.Size(57, 13);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.Location = new System.Drawing.Point(281, 24);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(666, 24);
            resources.ApplyResources(this.emptySpaceItem3, "emptySpaceItem3");
            // 
            // layoutControlItem21
            //
            this.layoutControlItem21.Control = this.txtTextEingang;
            this.layoutControlItem21.Location = new System.Drawing.Point(0, 48);
            this.layoutControlItem21.Name = "layoutControlItem21";
            this.layoutControlItem21.Size = new System.Drawing.Size(1157, 24);
            resources.ApplyResources(this.layoutControlItem21, "layoutControlItem21");
            this.layoutControlItem21.TextSize = new System.Drawing.Size(57, 13);
            // 
            // gbRechDaten
            //
            resources.ApplyResources(this.gbRechDaten, "gbRechDaten");
            this.gbRechDaten.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem22,
            this.layoutControlItem23,
            this.layoutControlItem24,
            this.layoutControlItem25,
            this.emptySpaceItem4,
            this.layoutControlItem26,
            this.layoutControlItem27,
            this.layoutControlItem34});
            this.gbRechDaten.Location = new System.Drawing.Point(0, 435);
            this.gbRechDaten.Name = "gbRechDaten";
            this.gbRechDaten.Size = new System.Drawing.Size(1181, 93);
            // 
            // layoutControlItem22
            //
            this.layoutControlItem22.Control = this.txtOffen;
            this.layoutControlItem22.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem22.Name = "layoutControlItem22";
            this.layoutControlItem22.Size = new System.Drawing.Size(161, 24);
            resources.ApplyResources(this.layoutControlItem22, "layoutControlItem22");
            this.layoutControlItem22.TextSize = new System.Drawing.Size(57, 13);
            // 
            // layoutControlItem23
            //
            this.layoutControlItem23.Control = this.txtOffenProz;
            this.layoutControlItem23.Location = new System.Drawing.Point(161, 0);
            this.layoutControlItem23.Name = "layoutControlItem23";
            this.layoutControlItem23.Size = new System.Drawing.Size(56, 24);
            resources.ApplyResources(this.layoutControlItem23, "layoutControlItem23");
            this.layoutControlItem23.TextVisible = false;
            // 
            // layoutControlItem24
            //
            this.layoutControlItem24.Control = this.Mahnstufe;
            this.layoutControlItem24.Location = new System.Drawing.Point(217, 0);
            this.layoutControlItem24.Name = "layoutControlItem24";
            this.layoutControlItem24.Size = new System.Drawing.Size(129, 24);
            resources.ApplyResources(this.layoutControlItem24, "layoutControlItem24");
            this.layoutControlItem24.TextSize = new System.Drawing.Size(57, 13);
            // 
            // layoutControlItem25
            //
            this.layoutControlItem25.Control = this.Mahnkosten;
            this.layoutControlItem25.Location = new System.Drawing.Point(346, 0);
            this.layoutControlItem25.Name = "layoutControlItem25";
            this.layoutControlItem25.Size = new System.Drawing.Size(102, 24);
            resources.ApplyResources(this.layoutControlItem25, "layoutControlItem25");
            this.layoutControlItem25.TextVisible = false;
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.Location = new System.Drawing.Point(653, 0);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(328, 24);
            resources.ApplyResources(this.emptySpaceItem4, "emptySpaceItem4");
            // 
            // layoutControlItem26
            //
            this.layoutControlItem26.Control = this.txtDatum;
            this.layoutControlItem26.Location = new System.Drawing.Point(981, 0);
            this.layoutControlItem26.Name = "layoutControlItem26";
            this.layoutControlItem26.Size = new System.Drawing.Size(176, 24);
            resources.ApplyResources(this.layoutControlItem26, "layoutControlItem26");
            this.layoutControlItem26.TextSize = new System.Drawing.Size(57, 13);
            // 
            // layoutControlItem27
            //
            this.layoutControlItem27.Control = this.txtBemerkung;
            this.layoutControlItem27.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem27.Name = "layoutControlItem27";
            this.layoutControlItem27.Size = new System.Drawing.Size(1157, 24);
            resources.ApplyResources(this.layoutControlItem27, "layoutControlItem27");
            this.layoutControlItem27.TextSize = new System.Drawing.Size(57, 13);
            // 
            // layoutControlItem34
            // 
            this.layoutControlItem34.Control = this.textEditUstSätze;
            this.layoutControlItem34.Location = new System.Drawing.Point(448, 0);
            this.layoutControlItem34.Name = "layoutControlItem34";
            this.layoutControlItem34.Size = new System.Drawing.Size(205, 24);
            resources.ApplyResources(this.layoutControlItem34, "layoutControlItem34");
            this.layoutControlItem34.TextSize = new System.Drawing.Size(57, 13);
            // 
            // gbBuchungen
            //
            resources.ApplyResources(this.gbBuchungen, "gbBuchungen");
            this.gbBuchungen.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem29,
            this.layoutControlItem30,
            this.emptySpaceItem6});
            this.gbBuchungen.Location = new System.Drawing.Point(0, 528);
            this.gbBuchungen.Name = "gbBuchungen";
            this.gbBuchungen.Size = new System.Drawing.Size(1181, 297);
            // 
            // layoutControlItem29
            //
            this.layoutControlItem29.Control = this.buchungen;
            this.layoutControlItem29.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem29.Name = "layoutControlItem29";
            this.layoutControlItem29.Size = new System.Drawing.Size(1157, 226);
            resources.ApplyResources(this.layoutControlItem29, "layoutControlItem29");
            this.layoutControlItem29.TextVisible = false;
            // 
            // layoutControlItem30
            //
            this.layoutControlItem30.Control = this.btnBuchungen;
            this.layoutControlItem30.Location = new System.Drawing.Point(1038, 226);
            this.layoutControlItem30.MaxSize = new System.Drawing.Size(119, 26);
            this.layoutControlItem30.MinSize = new System.Drawing.Size(119, 26);
            this.layoutControlItem30.Name = "layoutControlItem30";
            this.layoutControlItem30.Size = new System.Drawing.Size(119, 26);
            resources.ApplyResources(this.layoutControlItem30, "layoutControlItem30");
            this.layoutControlItem30.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem30.TextVisible = false;
            // 
            // emptySpaceItem6
            // 
            this.emptySpaceItem6.Location = new System.Drawing.Point(0, 226);
            this.emptySpaceItem6.Name = "emptySpaceItem6";
            this.emptySpaceItem6.Size = new System.Drawing.Size(1038, 26);
            resources.ApplyResources(this.emptySpaceItem6, "emptySpaceItem6");
            // 
            // gbKonto
            //
            resources.ApplyResources(this.gbKonto, "gbKonto");
            this.gbKonto.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem3,
            this.layoutControlItem2,
            this.layoutControlItem4,
            this.emptySpaceItem1,
            this.layoutControlItem5,
            this.layoutControlItem6});
            this.gbKonto.Location = new System.Drawing.Point(0, 26);
            this.gbKonto.Name = "gbKonto";
            this.gbKonto.Size = new System.Drawing.Size(1181, 94);
            // 
            // layoutControlItem1
            //
            this.layoutControlItem1.Control = this.Konto;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.MaxSize = new System.Drawing.Size(279, 0);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(279, 24);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(279, 25);
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(57, 13);
            // 
            // layoutControlItem3
            //
            this.layoutControlItem3.Control = this.Datum;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 25);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(279, 24);
            resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
            this.layoutControlItem3.TextSize = new System.Drawing.Size(57, 13);
            // 
            // layoutControlItem2
            //
            this.layoutControlItem2.Control = this.txtStand;
            this.layoutControlItem2.Location = new System.Drawing.Point(279, 0);
            this.layoutControlItem2.MaxSize = new System.Drawing.Size(270, 0);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(270, 24);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(279, 24);
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(57, 13);
            // 
            // layoutControlItem4
            //
            this.layoutControlItem4.Control = this.BelegNr;
            this.layoutControlItem4.Location = new System.Drawing.Point(279, 24);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(279, 25);
            resources.ApplyResources(this.layoutControlItem4, "layoutControlItem4");
            this.layoutControlItem4.TextSize = new System.Drawing.Size(57, 13);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.Location = new System.Drawing.Point(558, 0);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(416, 49);
            resources.ApplyResources(this.emptySpaceItem1, "emptySpaceItem1");
            // 
            // layoutControlItem5
            //
            this.layoutControlItem5.Control = this.sumEingänge;
            this.layoutControlItem5.Location = new System.Drawing.Point(974, 0);
            this.layoutControlItem5.MaxSize = new System.Drawing.Size(183, 0);
            this.layoutControlItem5.MinSize = new System.Drawing.Size(183, 24);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(183, 24);
            resources.ApplyResources(this.layoutControlItem5, "layoutControlItem5");
            this.layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem5.TextSize = new System.Drawing.Size(57, 13);
            // 
            // layoutControlItem6
            //
            this.layoutControlItem6.Control = this.sumAusgänge;
            this.layoutControlItem6.Location = new System.Drawing.Point(974, 24);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(183, 25);
            resources.ApplyResources(this.layoutControlItem6, "layoutControlItem6");
            this.layoutControlItem6.TextSize = new System.Drawing.Size(57, 13);
            // 
            // layoutControlGroupCsvImport
            //
            this.layoutControlGroupCsvImport.GroupBordersVisible = false;
            this.layoutControlGroupCsvImport.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.emptySpaceItem7,
            this.layoutControlItem31});
            this.layoutControlGroupCsvImport.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroupCsvImport.Name = "layoutControlGroupCsvImport";
            this.layoutControlGroupCsvImport.Size = new System.Drawing.Size(1181, 26);
            // 
            // emptySpaceItem7
            //
            this.emptySpaceItem7.Location = new System.Drawing.Point(185, 0);
            this.emptySpaceItem7.Name = "emptySpaceItem7";
            this.emptySpaceItem7.Size = new System.Drawing.Size(996, 26);
            // 
            // layoutControlItem31
            //
            this.layoutControlItem31.Control = this.simpleButton1;
            this.layoutControlItem31.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem31.MaxSize = new System.Drawing.Size(185, 26);
            this.layoutControlItem31.MinSize = new System.Drawing.Size(185, 26);
            this.layoutControlItem31.Name = "layoutControlItem31";
            this.layoutControlItem31.Size = new System.Drawing.Size(185, 26);
            this.layoutControlItem31.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem31.TextVisible = false;
            // 
            // controlPathProvider1
            // 
            this.controlPathProvider1.PrefixName = "Kontoauszüge";
            // 
            // GBKontoauszüge
            // 
            this.Controls.Add(this.layoutControl1);
            this.Name = "GBKontoauszüge";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.textEditUstSätze.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioAndere.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioAusgang.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkSkonto.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbBuchung)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ausgangPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem33)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eingangPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eingangsrechnungPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem32)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbPanel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbRechDaten)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem34)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbBuchungen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem29)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem30)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbKonto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupCsvImport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem31)).EndInit();
            this.ResumeLayout(false);
        }

		#region Control Events

		#region Form-Events

		/// <summary>
		/// Adds a one-item context menu to Konto that toggles between bank accounts only and all
		/// accounts. The item starts unchecked, matching the bank-only designer setting.
		/// </summary>
		private void initKontoContextMenu()
		{
			ContextMenu menu = new ContextMenu();
			MenuItem item = new MenuItem(ml.ml_string(2335, "alle Konten"), alleKontenClick);
			item.Checked = false;
			menu.MenuItems.Add(item);
			Konto.ContextMenu = menu;
		}

		/// <summary>
		/// The unchecked branch restores exactly the designer filter: a single type, Bank,
		/// exclusive.
		/// </summary>
		private void alleKontenClick(object sender, EventArgs e)
		{
			(sender as MenuItem).Checked = !(sender as MenuItem).Checked;
			if ((sender as MenuItem).Checked)
				Konto.KontoFilter = KontoFilterTyp.Alle;
			else
			{
				Konto.KontoFilter = KontoFilterTyp.SingleType;
				Konto.KontoType = KontoTyp.Bank;
				Konto.IsExclusiveFilter = true;
			}
			// Clears both selection and items, so no account from the previous filter stays
			// selected or listed.
			Konto.SelectedIndex = -1;
			Konto.Items.Clear();
		}

		/// <summary>
		/// Runs once when the control is first used. It must run before any save, because
		/// makeGridStyle creates buchtable, which every booking writes into.
		/// </summary>
		public override void InitializeForFirstUsage()
		{
			base.InitializeForFirstUsage();
			if (!DesignMode)
			{
				makeGridStyle();

				Konto.Requery();
				// The first account is preselected when there is one, which also resets balance
				// and totals through Konto_SelectedIndexChanged.
				if (Konto.Items.Count > 0)
					Konto.SelectedIndex = 0;

				// The incoming-invoice selector is only shown with the BS_FIBUXL module.
				// ProcessCmdKey reads this visibility to choose where Tab goes.
				SetLayoutItemVisible(eingangsrechnungPanel, GEObüroMain.LizenzManager.Module.BS_FIBUXL);

				// When the window is reactivated, the data is refreshed only if nothing unsaved
				// would be lost.
				FindForm().Activated += (_, __) =>
				{
					if (!HasChanges())
						OnAktualisieren();
				};
			}
		}

		#endregion

		#region IProvideSetSelect

		/// <summary>
		/// For example, "E15" switches to the incoming path and selects incoming invoice 15, while
		/// "42" selects outgoing invoice 42. An id that is not numeric after the optional "E" makes
		/// Convert.ToInt32 throw FormatException.
		/// </summary>
		public override void SetSelect(SelectEventArgs e)
		{
			_currentelem = e;
			string n = e.ElementId;
			// An id starting with "E" selects an incoming invoice. Any other id is an outgoing
			// invoice id.
			if (n.StartsWith("E"))
			{
				// Loads the adapter data before the single invoice is put into the combo's list
				// and selected.
				repositoryAdapter.LoadData();
				n = n.Substring(1);
				radioAndere.Checked = true;
				var eingangsrechnungsId = System.Convert.ToInt32(n);
				Eingangsrechnung.LoadComboList(eingangsrechnungsId);
				Eingangsrechnung.SelectedValue = eingangsrechnungsId;
			}
			else
			{
				radioAusgang.Checked = true;
				Rechnung.SelectedValue = System.Convert.ToInt32(e.ElementId);
			}
		}

		#endregion
		#endregion
		#region Other

		#region Events
		private void Konto_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Balance, totals and document number belong to one account and start again at 0 when
			// the account changes.
			txtStand.Text = sumEingänge.Text = sumAusgänge.Text = 0;
			BelegNr.Text = 0;
		}

		/// <summary>
		/// Only Tab is intercepted. Every other key, and every Tab without a chosen target, goes to
		/// the base class.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			Control c = null;
			if (keyData == Keys.Tab)
			{
				if (Datum.ContainsFocus && Datum.Value is DateTime)
				{
					int beleg;
					// Moving to a new date by Tab counts the document number up by one, for
					// example 41 to 42. This only happens when counting up is switched on and the
					// text is an integer.
					if (_lastDate != (DateTime)Datum.Value && BelegNr.DoCountUp && int.TryParse(BelegNr.Text as string, out beleg)) BelegNr.Text = beleg + 1;
					// Updated on every Tab from Datum, whether or not the number was counted up.
					_lastDate = (DateTime)Datum.Value;
				}
				else if (Betrag.ContainsFocus && Skonto.ReadOnly || Skonto.ContainsFocus)
				{
					// A Tab from Betrag or Skonto decides the direction by sign. Zero or more
					// means outgoing invoice, negative means incoming. An empty amount jumps back
					// to Datum.
					decimal? v = Betrag.Text as decimal?;
					radioAusgang.Checked = v >= 0;
					if (!v.HasValue)
						c = Datum;
					else if (v < 0 && eingangsrechnungPanel.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Always)
						c = this.editorWrapperControl1;
					else if (v < 0 && eingangsrechnungPanel.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Never)
						c = this.txtRechnung;
					else if (v >= 0)
						c = this.editorWrapperControlRechnung.Edit;
				}

				else if (Auftrag.ContainsFocus && Auftrag.SelectedValue is object && Rechnung.SelectedValue is object
				 || Adresse.ContainsFocus && Adresse.SelectedValue is object && Rechnung.SelectedValue is object)
				{
					c = this.editorWrapperControlRechnung.Edit;
				}
			}
			if (c is not null)
				TabFocus(c);

			// Returning true swallows the Tab so the default focus move does not override the
			// chosen control.
			if (c is not null)
				return true;

			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Both Select and Focus are called so that wrapper editors and plain controls all take
		/// focus.
		/// </summary>
		private void TabFocus(Control control)
		{
			control.Select();
			control.Focus();
		}

		private void BelegNr_Enter(object sender, EventArgs e)
		{
			// Typing in the document-number field replaces the whole number.
			BelegNr.SelectAll();
		}
		private void Skonto_Leave(object sender, EventArgs e)
		{
			// The manager recomputes the skonto amount from the percent before showDetails
			// subtracts it from the open amount.
			percentalTextboxManager.RefreshPercentalTextbox();
			showDetails();
		}
		/// <summary>
		/// Every change marks unsaved work and recomputes the detail fields.
		/// </summary>
		private void Betrag_TextChanged(object sender, EventArgs e)
		{
			changes = true;
			var textbox = Betrag;
			// Only text typed while Betrag has focus counts as entered. Values that showDetails
			// writes from an invoice do not set betragEingegeben.
			if (Betrag.Focused)
				betragEingegeben = Betrag.Text;
			if (Betrag.Text is not null)
				showDetails();
			// Puts the caret at the end after each change, so reformatted text does not leave the
			// caret in the middle.
			Betrag.SelectionStart = ((TextBox)textbox).Text.Length;
			Betrag.SelectionLength = 0;
		}
		private void Rechnung_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The skonto value is refreshed for the newly chosen invoice before the remainder is
			// computed.
			percentalTextboxManager.RefreshPercentalTextbox();
			showDetails();
		}
		private void Eingangsrechnung_SelectedValueChanged(object sender, EventArgs e)
		{
			OnEingangsrechnungSelected();
		}
		private void OnEingangsrechnungSelected()
		{
			percentalTextboxManager.RefreshPercentalTextbox();
			showDetails();
		}
		#endregion
		/// <summary>
		/// Rebuilds every detail field from the invoice selected for the current direction. It is
		/// called after any change of radio, invoice, amount or skonto, so its results always
		/// reflect the latest input.
		/// </summary>
		private void showDetails()
		{
			textEditUstSätze.Text = GetUstSätzeText();
			if (radioAusgang.Checked)
			{
				// The direct cast accepts null. Any other item type would throw
				// InvalidCastException.
				GBComboBoxOffeneRechnung.ComboItemRechnung ci = (GBComboBoxOffeneRechnung.ComboItemRechnung)Rechnung.SelectedItem;
				if (ci is null) {
					if (betragEingegeben is null) { Betrag.Text = null; };
					txtOffen.Text = null;
					txtOffenProz.Text = string.Empty;
					txtDatum.Text = string.Empty;
					txtBemerkung.Text = string.Empty;
					txtTextAusgang.Text = string.Empty;
					Mahnstufe.Text = null;
					Mahnkosten.Text = null;
					// Combos the user is currently in are not cleared under the cursor.
					if (!Auftrag.Focused)
						Auftrag.SelectedIndex = -1;
					if (!Adresse.Focused)
						Adresse.SelectedIndex = -1;
				} else
				{
					// A filled invoice only pre-fills Betrag when nothing was typed or imported
					// (betragEingegeben is null) and AutoSave is off. Otherwise a user's or the
					// import's amount would be overwritten.
					if (betragEingegeben is null) { Betrag.Text = GEObüroMain.GBEinstellungen.AutoSave ? null : (object)ci.Offen; };
					if (!Auftrag.Focused)
						Auftrag.SelectedValue = ci.Auftrag;
					if (!Adresse.Focused)
						Adresse.SelectedValue = ci.Adresse;
					decimal offen = ci.Offen;
					// The open remainder is the invoice's open amount minus this payment minus the
					// skonto. For example, 1000.00 open, 980.00 paid and 20.00 skonto leaves 0.00,
					// which lets the save close the invoice.
					offen -= Betrag.Value;
					offen -= percentalTextboxManager.ProzentualerWert;
					txtOffen.Text = offen;
					// For example, a 1000.00 invoice with 250.00 still open shows "25.0 %". Credit
					// notes with an amount of zero or less show 0.
					decimal prozent = 0;
					// Gutschriftreschnungen haben negativen Betrag
					if (ci.Betrag > 0)
						prozent = 100 * offen / ci.Betrag;
					txtOffenProz.Text = string.Format("{0:F1} %", prozent);
					txtDatum.Text = ci.Datum.ToShortDateString();
					txtBemerkung.Text = ci.Bemerkung;
					Mahnkosten.Text = ci.Mahn;
					// The invoice's Vorgang id is concatenated into the query. Only reminder kinds
					// 6 to 9 below that Vorgang are considered.
					Object retVal = GBDB.Instance.CreateCommand("select max (#Vorgangsart) from GBVorgang where #vorgangsart between 6 and 9 and #Vorgang#Übergeordnet=" + ci.Vorgang.ToString()).ExecuteScalar();
					// The query only covers Vorgangsart 6 to 9, so the displayed reminder level is
					// 1 to 4. For example, 7 shows level 2. Without any reminder, DBNull shows 0.
					Mahnstufe.Text = retVal == DBNull.Value ? 0 : (int)retVal - 5;
				}
			} else
			{
				// The as-cast gives null for an empty or foreign selection, which leads to the
				// free-booking branch.
				GBComboBoxEingangsrechnung.ComboItemEingangsrechnung ci = Eingangsrechnung.SelectedItem as GBComboBoxEingangsrechnung.ComboItemEingangsrechnung;
				if (ci is null) {
					if (betragEingegeben is null) { Betrag.Text = null; };

					// Without an incoming invoice, skonto is off, and the invoice number and
					// counter account can be typed for a free booking.
					SetSkontoEnabled(false);
					checkSkonto.Checked = false;
					checkSkonto.Enabled = false;

					txtOffen.Text = null;
					txtOffenProz.Text = string.Empty;
					txtDatum.Text = string.Empty;
					txtBemerkung.Text = string.Empty;
					Mahnstufe.Text = null;
					Mahnkosten.Text = null;

					AdresseEingang.SelectedValue = null;
					txtTextEingang.Text = string.Empty;
					USTSatz.Text = string.Empty;
					GegenKonto.SelectedValue = null;
					GegenKonto.ReadOnly = false;
					GegenKonto.TabStop = true;
					txtRechnung.Text = null;
					txtRechnung.ReadOnly = false;
					txtRechnung.TabStop = true;
				} else
				{
					if (betragEingegeben is null) { Betrag.Text = GEObüroMain.GBEinstellungen.AutoSave ? null : (object)ci.Offen; };
					AdresseEingang.SelectedValue = ci.Adresse;

					// With an incoming invoice, skonto is allowed again, within the rule of
					// SetSkontoEnabled.
					SetSkontoEnabled(true);
					checkSkonto.Enabled = true;

					txtRechnung.Text = ci.Rechnungsnummer;
					// The invoice number comes from the invoice and is locked.
					txtRechnung.ReadOnly = true;
					txtRechnung.TabStop = false;

					var offen = ci.Offen;
					offen -= Betrag.Value;
					offen -= percentalTextboxManager.ProzentualerWert;
					txtOffen.Text = offen;
					// Incoming invoices normally have negative amounts. For example, an amount of
					// -500.00 with -100.00 still open shows "20.0 %", and positive amounts show 0.
					decimal prozent = 0;
					// Gutschriftreschnungen haben negativen Betrag
					if (ci.Betrag < 0)
						prozent = 100 * offen / ci.Betrag;
					txtOffenProz.Text = string.Format("{0:F1} %", prozent);
					txtDatum.Text = ci.Letzte.ToShortDateString();
					// The counter account is taken from the invoice and locked, so the payment
					// books against the invoice's account.
					GegenKonto.SelectedValue = ci.Gegenkonto;
					GegenKonto.ReadOnly = true;
					GegenKonto.TabStop = false;
				}
			}
			// Resets the modified flag after the remark was filled from the invoice. SaveChanges
			// then only writes the remark back when the user edits it.
			txtBemerkung.Modified = false;
		}

		/// <summary>
		/// Lists the distinct tax rates already booked on the selected invoice of the current
		/// direction.
		/// </summary>
		private string GetUstSätzeText()
		{
			// No invoice selected gives an empty rate list without a query.
			if (radioAusgang.Checked && Rechnung.SelectedValue is null || !radioAusgang.Checked && Eingangsrechnung.SelectedValue is null) return string.Empty;
			// The selected id is interpolated into the WHERE clause for the current direction.
			string index = radioAusgang.Checked ? $"#Rechnung = {Rechnung.SelectedValue}" : $"#Eingangsrechnung = {Eingangsrechnung.SelectedValue}";
			string sql = $@"
SELECT DISTINCT UstSatz
FROM GBBuchung
WHERE
	UstSatz IS NOT NULL
	AND {index}
ORDER BY UstSatz Desc
";
			using (DataTable table = new DataTable())
			{
				using (OleDbDataAdapter adapter = GBDB.Instance.CreateDataAdapter(sql))
				{
					adapter.Fill(table);
					// Lists each distinct rate, highest first, for example "19% | 7%".
					var result = table.AsEnumerable().Select(i => $"{i.Field<float>(0)}%");
					return string.Join(" | ", result);
				}
			}
				
		}

		/// <summary>
		/// For example, betr 1000 and offen 250 give 25. A betr of zero throws
		/// DivideByZeroException.
		/// </summary>
		private decimal calcProz(decimal betr, decimal offen)
		{
			return offen / betr * 100.0m;
		}

		/// <summary>
		/// Only a change made by the user (focused combo) filters the invoices by address. Clearing
		/// the address passes a null filter, which removes it.
		/// </summary>
		private void Adresse_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (Adresse.Focused)
			{
				string filter = null;
				if (this.Adresse.SelectedValue is object)
					filter = "gbvorgang.#adresse=" + this.Adresse.SelectedValue?.ToString();
				SetRechnungFilter(filter);
			}
		}

		/// <summary>
		/// For example, with items in list order whose open amounts are 100, 300 and 800 and an
		/// entered amount of 250, the 300 invoice is selected. With 900 entered, the first item
		/// stays selected.
		/// </summary>
		private void SetRechnungFilter(string filter )
		{
			// Clears the selection before changing the filter, so no item from the old list stays
			// selected.
			Rechnung.SelectedIndex = -1;
			Rechnung.Order = "t.Betrag-t.Bezahlt";
			Rechnung.Filter = filter;
			Rechnung.Requery();
			if (Rechnung.Items.Count > 0)
			{
				// The first item is selected before the loop as the fallback when no open amount
				// exceeds the entered one.
				Rechnung.SelectedIndex = 0;
				decimal wert = Betrag.Value;
				// Selects the first invoice whose open amount exceeds the entered amount. If there
				// is none, the first item stays selected.
				foreach (GBComboBoxOffeneRechnung.ComboItemRechnung ri in Rechnung.Items)
				{
					if (ri.Offen > wert)
					{
						Rechnung.SelectedItem = ri;
						break;
					}
				}
			}
		}

		private void SetLayoutItemVisible(DevExpress.XtraLayout.BaseLayoutItem item, bool visible)
		{
			item.Visibility = visible
				? DevExpress.XtraLayout.Utils.LayoutVisibility.Always
				: DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
		}

		/// <summary>
		/// Switches between the outgoing and incoming panels and resets the skonto state for the
		/// new direction. Layout is suspended so both panels change in one step.
		/// </summary>
		private void radioAusgang_CheckedChanged(object sender, EventArgs e)
		{
			this.SuspendLayout();
			var ausgang = radioAusgang.Checked;
			SetLayoutItemVisible(ausgangPanel, ausgang);
			SetLayoutItemVisible(eingangPanel, !ausgang);

			// Skontokonto zuweisen und automatischen Skonto aktivieren / deaktivieren.
			_skontoKonto = ausgang
				? GEObüroMain.GBEinstellungen.Skonto_gegeben
				: GEObüroMain.GBEinstellungen.Skonto_erhalten;
			// An empty skonto account for the current direction switches skonto input off. A value
			// already checked is then removed.
			SetSkontoEnabled(_skontoKonto != VELVORA.GEObüro.Parameter.GEObüroEinstellungen.Konto.Empty);
			checkSkonto.Enabled = Skonto.Enabled;
			// Beim Deaktivieren muss der zugewiesene Wert aber auch wieder entfernt werden.
			if (!checkSkonto.Enabled)
				checkSkonto.Checked = false;

			// This branch sets checkSkonto.Enabled last: disabled and cleared on the incoming
			// path, enabled on the outgoing path. On the incoming path, showDetails enables it
			// again once an incoming invoice is selected.
			if (!ausgang)
			{
				checkSkonto.Enabled = false;
				checkSkonto.Checked = false;
				// Clears the other direction's invoice, so only one invoice is ever selected
				// across both combos.
				Rechnung.SelectedIndex = -1;
			}
			else
			{
				checkSkonto.Enabled = true;
				Eingangsrechnung.SelectedIndex = -1;
			}
			// The detail fields are recomputed for the newly visible direction.
			showDetails();
			this.ResumeLayout();
		}

		private void checkSkonto_CheckedChanged(object sender, EventArgs e)
		{
			// The cast relies on checkSkonto being two-state (ThreeState is false in the
			// designer).
			SetSkontoEnabled((bool)checkSkonto.Checked);
			// The field is only reachable by Tab while it is enabled.
			Skonto.TabStop = Skonto.Enabled;
			// Skonto can only be typed while the checkbox is set. Unchecking it disables the field
			// and clears the amount.
			Skonto.ReadOnly = !(bool)checkSkonto.Checked;
			if (!Skonto.Enabled)
			{
				Skonto.Text = string.Empty;
			}
		}

		private static bool IsEinnahmeÜberschussVerfahrenActive()
		{
			return GEObüroMain.GBEinstellungen.FibuVerfahren == FibuVerfahren.EinnahmenÜberschuss;
		}

		#region Helpers: Skonto Enabled
		/// <summary>
		/// For example, with the Einnahmen-Überschuss procedure active and radioAndere checked, the
		/// field stays disabled even when enable is true.
		/// </summary>
		private void SetSkontoEnabled(bool enable)
		{
			// Skonto ist in Eingangsrechnungen im Einnahme/Überschuss verboten.
			Skonto.Enabled = enable && (!IsEinnahmeÜberschussVerfahrenActive() || !radioAndere.Checked);
		}
		#endregion

		private bool IsAutoLoadActive()
		{
			// The host form must be a FormDetail. Any other form makes the cast throw.
			return ((FormDetail)this.FindForm()).IsAutoLoadActive;
		}

        public override bool HasChanges()
		{
			if (IsAutoLoadActive())
				return false;
			// Open changes only count while this control has focus. While the form loads
			// automatically they never count.
			return this.ContainsFocus && changes;
		}

		/// <summary>
		/// Checks run in order and stop at the first failure: required fields, date range, skonto
		/// account, open remainder and one payment per incoming invoice. The base checks run last.
		/// </summary>
		public override bool CheckAll()
		{
			// Returns true when a check failed and saving must stop. CheckNotEmpty follows the
			// same convention.
			if (CheckNotEmpty(Konto) || CheckNotEmpty(Datum) || CheckNotEmpty(BelegNr) || CheckNotEmpty(Betrag) || (radioAusgang.Checked && CheckNotEmpty(Rechnung)) || (radioAndere.Checked && CheckNotEmpty(GegenKonto)))
				return true;

			// The date is known to be set here, because CheckNotEmpty(Datum) passed above. Future
			// dates are refused, and dates older than 11 months need a confirmation.
			if (((DateTime)Datum.Value) > DateTime.Now)
			{
				base.ErrorMessage(Datum, ml.ml_string(2336, "Datum in der Zukunft ist nicht erlaubt"));
				return true;
			}
			else if (((DateTime)Datum.Value) < DateTime.Now.AddMonths(-11))
			{
				if (!(this.ConfirmMessage(Datum, ml.ml_string(3917, "Datum ist älter als 11 Monate !\nSicher ?"), true)))
					return true;
			}

			// Skonto needs an assigned skonto account (Nummer > 0). After the settings dialog, the
			// account is read again so the next attempt can pass.
			if (percentalTextboxManager.ProzentualerWert != 0 && _skontoKonto.Nummer <= 0)
			{
				string art = radioAusgang.Checked ? ml.ml_string(4753, "gegebene") : ml.ml_string(4754, "erhaltene");
				base.ErrorMessage(Betrag, string.Format(ml.ml_string(2339, "Konto für {0} Skonti ist nicht zugewiesen: Buchung ist nicht möglich"), art));

				// The settings dialog opens right away, but this save attempt is still blocked.
				GEObüroMain.gbform.ShowEinstellungen();

				_skontoKonto = radioAusgang.Checked ? GEObüroMain.GBEinstellungen.Skonto_gegeben : GEObüroMain.GBEinstellungen.Skonto_erhalten;
				return true;
			}

			// Incoming invoices must always be paid in full. Any remainder blocks the save instead
			// of asking.
			if (txtOffen.Value != 0)
			{
				if (radioAusgang.Checked)
				{
					// Declining the first question stops the save. Accepting it leads to the
					// second question about closing the invoice.
					if (!(this.ConfirmMessage(Betrag, string.Format(ml.ml_string(2340, "{0:c} noch offen! Eingabe korrekt ?"), txtOffen.Value), true)))
						return true;

					// The answer is kept in _ausbuchen and decides in SaveChanges whether the rest
					// is written off and the invoice closed.
					_ausbuchen = this.ConfirmMessage(string.Format(ml.ml_string(2341, "{0} noch offen! Rechnung trotzdem abschließen ?"), txtOffen.Text), true);
				}
				else
				{
					// Es ist zwar technisch möglich, eine Überzahlung der Eingangsrechnung zu erfassen,
					// es ist unter der Prämisse der Einnahme/Überschussrechnung jedoch unlogisch.
					// Bei der Anzeige: "xxxx,xx € von 999,00 noch offen" wird es schnell unübersichtlich
					// Das grundsätzliche Prinzip: die Eingangsrechnung kann solange verändert werden,
					//	wie noch nichts bezahlt ist, sonst kann sie nicht mehr zurückgesetzt werden.
					ErrorMessage(Betrag, $"{txtOffen.Value:c} noch offen! Da Eingangsrechnungen nach Zahlung nicht mehr geändert werden können, muss immer der komplette Betrag bezahlt werden. Bitte ändern Sie die Eingangsrechnung entsprechend.");
					return true;
				}
			}

			// In the Einnahmenüberschuss procedure only one payment booking per incoming invoice
			// is allowed.
			if (radioAndere.Checked && IsEinnahmeÜberschussRechnung() && ExistZahlungFor((int)Eingangsrechnung.SelectedValue))
			{
				ErrorMessage(Betrag, "Zu dieser Eingangsrechnung existiert bereits eine Zahlungsbuchung. Im Einnahme/Überschuss-Verfahren kann immer nur eine Zahlungsbuchung erfasst werden.");
				return true;
			}


			return base.CheckAll();
		}

		/// <summary>
		/// ExecuteScalar returns null when no row matches, so any existing booking of type Zahlung
		/// on the incoming invoice gives true.
		/// </summary>
		private bool ExistZahlungFor(int id)
		{
			string sql = $@"
SELECT TOP 1 ID
FROM gbBuchung
WHERE #Eingangsrechnung={id} AND #Buchungsart={(int)BuchungsArt.Zahlung}
";
			return GBDB.Instance.CreateCommand(sql).ExecuteScalar() != null;
		}

		private bool IsEinnahmeÜberschussRechnung()
		{
			// Requiring an int selection makes the (int) cast in CheckAll hold, because the &&
			// there short-circuits before ExistZahlungFor.
			return GEObüroMain.GBEinstellungen.FibuVerfahren == FibuVerfahren.EinnahmenÜberschuss && Eingangsrechnung.SelectedValue is int;
		}

		/// <summary>
		/// Writes one statement line. It books the payment and any skonto or write-off, closes or
		/// updates the invoice, optionally shows the distribution dialog, commits, then updates the
		/// balance and resets the form. _ausbuchen must come from the CheckAll that ran for this
		/// same input.
		/// </summary>
		public override void SaveChanges()
		{
			// CheckAll has already rejected an empty Betrag, so the cast expects a decimal here.
			decimal offenerBetrag = (decimal)Betrag.Text;
			// The remainder that showDetails computed: open amount minus payment minus skonto.
			decimal restWert = txtOffen.Value;

			// Rechnungsfrist neu setzen?
			bool changeFrist = false;
			if (radioAusgang.Checked)
			{
				// The question about a new payment deadline only comes up when money stays open
				// and the invoice is not written off.
				if(restWert != 0 && !(_ausbuchen) && this.ConfirmMessage(ml.ml_string(2342, "Soll die Rechnungsfrist neu gesetzt werden ?"), true))
					changeFrist = true;
				// Only outgoing invoices are checked for the fourth reminder level. The hint does
				// not block the save.
				HinweisMahnung4();
			}

			// The newest booking id on the invoice before this save. Dialog rows with a higher id
			// are the ones this save created.
			int? lastBuchungId = null;

			bool error = false;
			// UI refreshes are collected and run only after the commit. That way a rollback never
			// leaves the invoice combo showing a state that was not stored.
			var folder = new List<Action>();
			try
			{
				// All database writes for one statement line share one transaction. Any exception,
				// including cancelling the distribution dialog, rolls everything back in finally.
				GBDB.Instance.BeginTransaction();
				this.SuspendDrawing();
				// The form values are captured before any booking. Grid rows rebuilt from the
				// dialog use the state at the start of the save.
				var buchungVariables = new { Datum = Datum.Value, BelegNr = BelegNr.Text, GegenKonto = GegenKonto.SelectedValue, RechnungId = Rechnung.SelectedValue, Text = (radioAusgang.Checked ? txtTextAusgang : txtTextEingang).Text as string, AuftragId = this.Auftrag.SelectedValue, AdressId = this.Adresse.SelectedValue };
				// Stays -1 when no invoice is involved, which skips the distribution dialog.
				int rechnungsId = -1;
				int? auftragId = null;
				#region Belegnr, Konto, USt, Alle Buchungen, Abschluss

				if (radioAusgang.Checked)
				{
					// Hole den ComboItem
					int rechidx = Rechnung.SelectedIndex;
					// Indexing with SelectedIndex needs a selected invoice. CheckAll refuses an
					// empty Rechnung, and -1 here would throw.
					GBComboBoxOffeneRechnung.ComboItemRechnung ci = (GBComboBoxOffeneRechnung.ComboItemRechnung)Rechnung.Items[rechidx];
					rechnungsId = (int)ci.Wert;
					auftragId = ci.Auftrag;

					// Hole den letzten Verwendungszweck von der Rechnung
					string sql = string.Format(
@"
SELECT Max(Id)
FROM GBBuchung
WHERE #Rechnung = {0};
",
						ci.Wert);
					using (OleDbCommand cmd = GBDB.Instance.CreateCommand(sql))
					{
						// The as-cast gives null when the invoice has no booking yet or the
						// database returns DBNull.
						lastBuchungId = cmd.ExecuteScalar() as int?;
					}

					// The payment itself goes to the bank account with rate 0 and booking type
					// Zahlung.
					Buchung(offenerBetrag, (int)Konto.SelectedValue, 0, BuchungsArt.Zahlung, ci.FirmaId);

					// Skonto is always distributed, and the remainder only when the user agreed to
					// write it off. For example, 20.00 skonto without write-off passes (20.00, 0).
					AusBuchung(percentalTextboxManager.ProzentualerWert, _ausbuchen ? restWert : 0, ci.FirmaId);

					// Rechnung abschließen und in die Zwischenablage..
					if (restWert == 0 || _ausbuchen)
					{
						// Reads whether the Vorgang already had an end date before CloseRechnung
						// sets one. VorgangSchließen uses this to mark whether the close happened
						// here.
						var hadVorgangEnde = HasVorgangEnde(ci.Vorgang);
						// Called without data deletion, so only the end dates of the matching
						// Vorgänge are set.
						CloseRechnung((int)Rechnung.SelectedValue, (DateTime)Datum.Value);
						VorgangSchließen(ci.Vorgang, hadVorgangEnde);
					}
					else
					{
						// The deadline is only moved when the user agreed in the question above.
						if (changeFrist)
							ChangeRechnungsfrist(ci.Vorgang);
						// Bemerkung hat sich verändert, dann geändert wurde in der ComboBox der Rechnung
						if (txtBemerkung.Modified)
							ChangeRechnungsBemerkung(ci.Vorgang);
					}

					// UI-Update
					if (restWert == 0 || _ausbuchen)
					{
						folder.Add(() => 
						{
							Rechnung.SelectedIndex = -1; 
							Rechnung.Requery();
						});
					}
					else
					{
						// The open amount of the cached item is reduced by payment plus skonto.
						// Assigning the item to its own slot makes the combo redraw its text.
						ci.Offen -= offenerBetrag + percentalTextboxManager.ProzentualerWert;
						// Refresh, falls in der Beschreibung auftauchende Werte geändert wurden
						folder.Add(() =>
						{
							// For example, an invoice with 1000.00 open, paid 600.00 without
							// skonto, shows 400.00 open after this refresh.
							Rechnung.SelectedIndex = -1;
							Rechnung.Items[rechidx] = Rechnung.Items[rechidx];
						});
					}
				}
				else
				{
					// Hole den letzten Verwendungszweck von der Rechnung
					if (Eingangsrechnung.SelectedValue is object)
					{
						string sql = string.Format(
@"
SELECT Max(Id)
FROM GBBuchung
WHERE #Eingangsrechnung = {0};
",
							Eingangsrechnung.SelectedValue);
						using (OleDbCommand cmd = GBDB.Instance.CreateCommand(sql))
						{
							lastBuchungId = cmd.ExecuteScalar() as int?;
						}		
					}

					// Null for a free booking. Then rechnungsId stays -1 and no distribution
					// dialog follows.
					var eingangsrechnung = Eingangsrechnung.SelectedItem as GBComboBoxEingangsrechnung.ComboItemEingangsrechnung;
					// Eingangsbuchung
					if (eingangsrechnung is not null)
					{
						rechnungsId = (int)eingangsrechnung.Wert;
						auftragId = eingangsrechnung.Auftrag;
					}

					// In Bilanzierung bzw wenn
					if (GEObüroMain.GBEinstellungen.FibuVerfahren == FibuVerfahren.Bilanzierung || Eingangsrechnung.SelectedValue is null)
					{
						var firmaId = eingangsrechnung?.FirmaId;
						BuchungEingangsrechnungBilanzierung(offenerBetrag, firmaId);
					} else 
						BuchungEingangsrechnungEinnahmenÜberschuss();

					// Bezahltvermerk setzen, falls rest = 0 und eine Eingangsrechnung ausgewählt ist
					if (restWert == 0 && Eingangsrechnung.SelectedValue is object)
					{
						var sqlSetEingangsrechnungBezahlt = $@"
update gbeingangsrechnung 
set bezahlt_am = ? 
where id ={Eingangsrechnung.SelectedValue};
update gbvorgang
set Ende=?
from gbvorgang
join gbeingangsrechnung ON gbvorgang.id=gbeingangsrechnung.#Vorgang
WHERE gbeingangsrechnung.ID={Eingangsrechnung.SelectedValue};
";
						using (OleDbCommand cmd = GBDB.Instance.CreateCommand(sqlSetEingangsrechnungBezahlt))
						{
							// The two positional parameters fill the two '?' placeholders in
							// order. Both get the statement date.
							cmd.Parameters.Add(DataBase.CreateParameter(Datum.Value));
							cmd.Parameters.Add(DataBase.CreateParameter(Datum.Value));

							cmd.ExecuteNonQuery();
						}
					}
				}
				#endregion

				#region DatenanalyseDialog öffnen und Verteilung überprüfen
				// rechnungsId stays -1 when no invoice was chosen, for example for an incoming
				// payment without an invoice. In that case no distribution dialog is shown.
				if (rechnungsId > -1 && ShouldShowBuchungsDialog(restWert))
				{
					// The Firma instance is handed to the dialog model.
					Firma firma = new Firma();
					// The Firma object is disposed together with this control, not with the
					// dialog.
					Disposed += (_, __) => firma.Dispose();
					var model = CreateModel(firma, lastBuchungId, rechnungsId, auftragId, offenerBetrag);
					using (BuchungsVerteilungsForm f = new BuchungsVerteilungsForm(model, GBDB.Instance))
					{
						f.Icon = this.FindForm()?.Icon; // Fenster an Icon des Hauptfensters anpassen.
						// Cancelling throws OperationCanceledException. The catch swallows this
						// exception but still sets error, so the transaction is rolled back and
						// the totals stay unchanged.
						if (f.ShowDialog() == DialogResult.Cancel)
							throw new OperationCanceledException();
					}
					// DatanalyseView hat geänderte Daten in BuchtabelDataTable geschrieben
					buchtable.RejectChanges();
					// buchtable.RejectChanges above removed the rows that Buchung added during
					// this save. The dialog's rows replace them.
					foreach (DataRow row in ((DataTable)model.DataSource).Rows)
					{
						var buchungsId = (int)row["ID"];
						// Only bookings newer than the last one that existed before this save are
						// added to the grid. When lastBuchungId is null, the comparison is false
						// and no row is added.
						if (buchungsId > lastBuchungId)
						{
							// The stored amounts have the opposite sign of the grid, because
							// Buchung saves -betrag.
							var betrag = -((decimal)row["Betrag"]);
							var konto = (int)row["#Konto"];
							var ust = row["UstSatz"];
							// A booking without its own text gets the text from the form.
							var buchungsText = row["Buchungstext"] as string ?? buchungVariables.Text;
							AddToBuchtable(betrag,
								buchungVariables.Datum, buchungVariables.BelegNr, konto, buchungVariables.GegenKonto, ust,
								buchungVariables.RechnungId, buchungVariables.AuftragId, buchungVariables.AdressId, buchungsText);
						}
					}
				}
				#endregion

				// Only reached when no exception was thrown, including no cancel of the dialog.
				GBDB.Instance.CommitTransaction();

				// GridControl liest die Zeilen und fügt eine neue Zeile hinter der neuen Zeile an und hebt Änderung auf
				buchtable.AcceptChanges();
				
				// Neuladen der Rechnungen und Anzeigen von 'ausgebuchten' Rechnungen entfernen
				folder.ForEach(a => a());

			}
			catch (Exception e)
			{
				error = true;
				// Other exceptions are rethrown after finally has rolled back, so the balance
				// update and field reset below do not run.
				if (e is not OperationCanceledException)
					throw;
			}
			finally
			{
				if (error)
				{
					GBDB.Instance.RollbackTransaction();
					buchtable.RejectChanges();
				}
				// Drawing is resumed in every case, success or failure.
				this.ResumeDrawing();
			}

			// Eventuellen Rechnungsfilter löschen (Kolossaler Fehler)
			if (Rechnung.Filter != null)
			{
				Rechnung.Filter = null;
				Rechnung.Requery();
			}

			// _ausbuchen only holds the answer of the last CheckAll for this one save.
			_ausbuchen = false;
			if (!error) // falls Fehler: es wurde kontrolliert zurückgerollt
			{
				// Kontostand erhöhen
				txtStand.Value = txtStand.Value + offenerBetrag;

				// Summen erhöhen
				if (offenerBetrag > 0)
					sumEingänge.Value = sumEingänge.Value + offenerBetrag;
				else
					sumAusgänge.Value = sumAusgänge.Value + offenerBetrag;
			}

			// Felder leeren bzw reset
			betragEingegeben = Betrag.Text = Skonto.Text = null;
			txtRechnung.Text = txtTextAusgang.Text = txtTextEingang.Text = null;
			USTSatz.Text = null;
			AdresseEingang.SelectedValue = null;
			GegenKonto.SelectedValue = null; ;
			repositoryAdapter.ReloadData();

			// With "select after saving" on, or on the incoming path, focus goes back to Betrag
			// and both invoice lists are queried again. Otherwise focus goes to the invoice editor
			// and its selection is cleared.
			if (Betrag.FocusNachSpeichern || radioAndere.Checked)
			{
				Eingangsrechnung.SelectedIndex = -1;
				Eingangsrechnung.Requery();
				Rechnung.Requery();
				// Focus is set through BeginInvoke, so it happens after the current save and event
				// processing has finished.
				this.BeginInvoke(
					new Action(() =>
					{
						Betrag.Select();
					}));
			}
			else
			{
				this.BeginInvoke(
					new Action(() =>
					{
						this.editorWrapperControlRechnung.Edit.Select();
						Rechnung.SelectedValue = null;
					}));
			}
			changes = false;

			_currentelem = null;
		}

		/// <summary>
		/// SaveChanges passes restWert here, so "Nur_bei_offenen_Buchungen" means "only when money
		/// stays open after this payment".
		/// </summary>
		private bool ShouldShowBuchungsDialog(decimal offenerBetrag)
		{
			// The dialog appears either always, or only when money stays open, depending on the
			// setting.
			return GEObüroMain.GBEinstellungen.ShowBuchungsDialog == BuchungsDialogAnzeige.Nur_bei_offenen_Buchungen && offenerBetrag != 0
				|| GEObüroMain.GBEinstellungen.ShowBuchungsDialog == BuchungsDialogAnzeige.Immer;
		}

		/// <summary>
		/// Builds the dialog model for the current direction. For incoming invoices a missing order
		/// id and a missing Vorgangsart setting are both passed as -1.
		/// </summary>
		private IBuchungsViewModel CreateModel(Firma firma, int? lastBuchungId, int rechnungsId, int? auftragId, decimal kontoauszugsBetrag)
		{
			if (!radioAusgang.Checked)
			{
				return BuchungsViewModel.CreateEingangsdRechnungsBuchungen(rechnungsId, auftragId.GetValueOrDefault(-1), firma, lastBuchungId, GEObüroMain.GBEinstellungen.VorgangsartEingangsrechnung?.ID ?? -1, kontoauszugsBetrag);
			}
			// On the outgoing path auftragId is always set from the selected invoice item.
			return BuchungsViewModel.CreateRechnungsBuchungen(rechnungsId, auftragId.Value, firma, lastBuchungId, kontoauszugsBetrag);
		}

		/// <summary>
		/// Copies every posting of the incoming invoice with a booking type above 0 as a payment
		/// row with the opposite sign. Each copy also gets one grid row.
		/// </summary>
		private void BuchungEingangsrechnungEinnahmenÜberschuss()
		{
			// In Einnahme-Überschuss wird GEOBüro Aufgabe 4739 (Korrekturgenerierung von BWA) wieder deaktiviert. Die Eingangsrechnung liefert von vorneherein den korrekten Vorzeichenwert und braucht deren Generierung nicht mehr benötigt.

			// Mit Nennbetrag der Eingangsrechnung
			string sql = $"select id, betrag, ustsatz, #konto, buchungstext FROM GBBuchung WHERE #Buchungsart > 0 AND #Eingangsrechnung={Eingangsrechnung.SelectedValue}";

			DataTable table = new DataTable();
			using (OleDbDataAdapter adapter = GBDB.Instance.CreateDataAdapter(sql))
			{
				adapter.Fill(table);
			}

			foreach (DataRow row in table.Rows)
			{
				// For each gross posting of the incoming invoice, a payment row is copied with a
				// negated amount. It gets the statement date, booking type Zahlung and the bank
				// account as counter account.
				int idBuchungGegenkonto = (int)row["ID"];
				decimal modBetrag = (decimal)row["Betrag"];
				int idKontoGegenkonto = (int)row["#konto"];
				string sText = row["buchungstext"].ToString();
				// An empty booking text on the posting falls back to the text typed on the form.
				if (string.IsNullOrEmpty(sText)) 
					sText = txtTextEingang.Text as string;

				// Neue Buchung in DB eintragen
				// Die dabei von der DB generierte ID brauchen wir aber bereits in AddToBuchtable
				// Deshalb hier ohne DataSet
				// Anhand der ID den Betrag anpassen
				var t1 = ((DateTime)Datum.Value).ToIso8601();
				string sql2 = $@"
SELECT #Rechnung, CAST('{t1}' as DateTime) Datum,
	-Betrag Betrag, #Konto, USTSatz,
	{(int)BuchungsArt.Zahlung} #Buchungsart,
	cast(1 as bit) as buchen,
	Belegnr,
	? as Buchungstext,
	RechnungsNr,
	{(int)Konto.SelectedValue} #konto#gegenkonto,
	#Firma,#Eingangsrechnung,#Kostenstelle, Signatur
FROM GBBuchung
WHERE GBBuchung.Id = {idBuchungGegenkonto}
";
				var dt = new DataTable();
				using (OleDbDataAdapter da = DataBase.CreateDataAdapter(sql2))
				{
					// The text is passed as a parameter because it is free user input. A null text
					// becomes an empty string.
					da.SelectCommand.Parameters.Add(DataBase.CreateParameter(sText ?? string.Empty));
					da.Fill(dt);
				}

				var store = new BuchungsStore(GBDB.Instance, GBForm.GEObüroParameter);
				// The column list matches the columns of the SELECT above by name, one row per
				// copied posting.
				store.BulkBuchungen("#Rechnung, Datum,Betrag, #Konto, USTSatz, #Buchungsart, buchen, Belegnr, Buchungstext, RechnungsNr,#Konto#Gegenkonto,#Firma,#Eingangsrechnung,#Kostenstelle, Signatur", dt);

				// The grid shows the posting's original amount. This follows the grid's sign
				// convention, the opposite of the stored -Betrag.
				AddToBuchtable(modBetrag, idKontoGegenkonto, row["ustsatz"], sText);
			}
		}

		/// <summary>
		/// Books the entered amount on the bank account with the tax rate typed in USTSatz. Skonto
		/// follows only when one was entered.
		/// </summary>
		private void BuchungEingangsrechnungBilanzierung(decimal betrag, int? firmaId)
		{
			Buchung(betrag, (int)Konto.SelectedValue, USTSatz.Text, BuchungsArt.Zahlung, firmaId);
			// Neu in 2.24.14: Skonto bei Eingangsrechnung möglich
			if (percentalTextboxManager.ProzentualerWert != 0)
			{
				AusBuchung(percentalTextboxManager.ProzentualerWert, 0, firmaId);
			}
		}

		/// <summary>
		/// Ends the Vorgang on the statement date without the end-date check and stores the remark
		/// from the form with it.
		/// </summary>
		private void VorgangSchließen(int vorgangsId, bool vorgangHadEnde)
		{
			var vorgang = new Vorgang(vorgangsId);
			vorgang.CheckEnde = false;
			vorgang.Ende = Vorgang.DateTimeNotSet;
			vorgang.Ende = (DateTime)Datum.Value;
			vorgang.Bemerkung = txtBemerkung.Text as string;
			vorgang.HasBeenClosedExternally = !vorgangHadEnde;
			vorgang.Save();
		}

		/// <summary>
		/// Writes off skonto and, when asked, the unpaid remainder, spread over the invoice's
		/// postings by tax rate. The tax parts are booked as one extra line.
		/// </summary>
		private void AusBuchung(decimal skonto, decimal betrag, int? firmaId)
		{
			/* Eingelagerte Buchungstabelle mit diesem Wert holen  */

			if (skonto == 0 && betrag == 0)
				return;

			// Groups the invoice's postings by rate, type and account. The ordering maps the tax
			// rows to -1 under a descending sort, so the tax rows come last and the other
			// rows run from the highest rate down.
			string sql = "select sum(betrag) posten, ustsatz, #buchungsart, #Konto from GBBuchung where #buchungsart "
				+ (radioAusgang.Checked ? ("between 0 and 100 and #Rechnung=" + Rechnung.SelectedValue?.ToString())
				: "= "+ ((int)BuchungsArt.Aufwand).ToString() +" and #Eingangsrechnung=" + Eingangsrechnung.SelectedValue?.ToString())
				+ " group by ustsatz, #buchungsart, #Konto order by case when #buchungsart="
				+ ((int)BuchungsArt.Umsatzsteuer).ToString() + " then -1 else ustsatz end desc";
			DataTable t = new DataTable();
			using (OleDbDataAdapter da = GBDB.Instance.CreateDataAdapter(sql))
			{
				da.Fill(t);
			}

			// Skonto is distributed first, then the write-off of the remaining amount. Both work
			// on the same table, so the write-off only sees postings not already used by skonto.
			decimal skontoAusbuchungsBetrag = doAusbuchung(t, skonto, _skontoKonto.Nummer, firmaId);
			var verlustkontoId = 0;
			// The loss account setting may be null. In that case 0 is passed, and doAusbuchung
			// books each part on the row's own account.
			if (GEObüroMain.GBEinstellungen.Forderungsverluste != null) // kann tatsächlich keinen Wert haben (Null)
				verlustkontoId = GEObüroMain.GBEinstellungen.Forderungsverluste.Nummer;
			// A loss account number of 0 makes doAusbuchung use each row's own account.
			skontoAusbuchungsBetrag += doAusbuchung(t, betrag, verlustkontoId, firmaId);
			// Überbezahlt? überschüssigen Rest irgendwooooo hinbuchen xD
			if (skontoAusbuchungsBetrag != 0)
			{
				// The collected tax is booked against the last row of the sorted table, which is a
				// tax row if any exist, otherwise the row with the lowest rate. The table must
				// not be empty at this point.
				DataRow r = t.Rows[t.Rows.Count - 1];
				// The summed tax parts are booked as one line with booking type 203 on the account
				// and rate of that last row.
				Buchung(skontoAusbuchungsBetrag, (int)r["#Konto"], r["ustsatz"], 203, firmaId);
			}
		}

		/// <summary>
		/// Distributes a gross amount over the rows in table order and books the net part of each.
		/// It returns the summed tax parts. For example, skonto 20.00 on an outgoing payment, with
		/// a first row at 19 % and 1000.00 posted, gives a net of 16.81 and a tax of 3.19. The row
		/// keeps 983.19, 3.19 is returned, and the remaining amount is 0, so later rows are
		/// skipped.
		/// </summary>
		private decimal doAusbuchung(DataTable t, decimal betrag, int konto, int? firmaId)
		{
			decimal results = 0;

			foreach (DataRow r in t.Rows)
			{
				// Every row needs a non-null ustsatz, or the float cast throws.
				var ustsatz = (float)r["ustsatz"];
				// The booking type is offset from the original row's type by Ausgebucht, so each
				// write-off row keeps track of which kind of posting it came from.
				int ba = (int)BuchungsArt.Ausgebucht + (int)r["#Buchungsart"];

				if (betrag != 0)
				{
					// Splits the gross amount into net and tax at this row's rate, rounded to
					// cents. For example, 119.00 at 19 % gives a net of 100.00 and a tax of 19.00.
					decimal bu = decimal.Round(betrag / (1 + (decimal)ustsatz / 100), 2);
					decimal us = betrag - bu;

					decimal post = (decimal)r["posten"];
					// The net part may not exceed what is still posted on this rate. An incoming
					// payment is capped when it is above the posting, an outgoing one when it is
					// below it. After capping, the tax is recomputed from the capped net. For
					// example, a net of 100.00 against a posting of 80.00 becomes 80.00 net and
					// 15.20 tax.
					if (bu > post && IsZahlungseingang() || bu < post && IsZahlungsausgang())
					{
						bu = post;
						us = decimal.Round(bu * (decimal)ustsatz / 100, 2);
					}
					// A konto of 0 books on the row's own account. Any other value redirects the
					// booking to that account, for example skonto or loss.
					Buchung(bu, konto == 0 ? (int)r["#Konto"] : konto, ustsatz, ba, firmaId);
					// Reduces the remaining posting in the table, so a second call on the same
					// table (skonto first, then the write-off) only sees what is left.
					r["posten"] = post - bu;
					// Only the tax parts are collected and returned. The caller books them as one
					// separate line.
					results += us;
					// The amount still to distribute falls by the gross booked. Rows after the
					// amount reaches zero are skipped.
					betrag -= bu + us;
				}
			}
			return results;
		}

		/// <summary>
		/// Zero counts as incoming, matching the radio choice in Betrag_Leave.
		/// </summary>
		private bool IsZahlungseingang()
		{
			return Betrag.Value >= 0;
		}

		private bool IsZahlungsausgang()
		{
			return !IsZahlungseingang();
		}

		#region neu: 4/23/2003
		/// <summary>
		/// A shortcut that fills all other grid columns from the current form fields. Without an
		/// explicit text, it uses the text box of the current direction.
		/// </summary>
		private void AddToBuchtable(decimal betrag, int konto, object ustsatz, string buchungsText = null)
		{
			AddToBuchtable(betrag,
				Datum.Value, BelegNr.Text, konto, GegenKonto.SelectedValue, ustsatz, Rechnung.SelectedValue,
				Auftrag.SelectedValue, Adresse.SelectedValue, buchungsText ?? (radioAusgang.Checked ? txtTextAusgang : txtTextEingang).Text as string);
		}
		/// <summary>
		/// Fügt eine neue Zeile in die Buchungstabelle ein.
		/// </summary>
		private void AddToBuchtable(object betrag, object datum, object belegNr, object konto, object gegenKonto, object ustsatz, object rechnungId, object auftragId, object adressId, string buchungsText = null)
		{
			DataRow nrow = buchtable.NewRow();
			// The order of the values must match the columns created in makeGridStyle. Nr counts
			// from 1 in insertion order.
			nrow.ItemArray = new object[] { buchtable.Rows.Count + 1, Convert.ToDecimal(betrag), datum, belegNr, konto, gegenKonto, ustsatz, rechnungId, buchungsText, auftragId, adressId };

			buchtable.Rows.Add(nrow);
			// Grid-Display updaten
			buchungen.DataGrid.CurrentCell = new DataGridCell(buchtable.Rows.Count - 1, 0);
		}

		/// <summary>
		/// Tätigt eine Buchung
		/// </summary>
		/// <param name="betrag">Brutto-Betrag</param>
		/// <param name="konto">Als letztes Konto fungierendes Konto</param>
		/// <param name="ustsatz">USt-Satz in Prozent</param>
		private void Buchung(decimal betrag, int konto, object ustsatz, BuchungsArt buchungsart, int? firmaId)
		{
			Buchung(betrag, konto, ustsatz, (int)buchungsart, firmaId);
		}
		/// <summary>
		/// Stores one booking with the sign inverted and adds a grid row with the original sign.
		/// Invoice, counter account and incoming-invoice links come from the current selections.
		/// </summary>
		private void Buchung(decimal betrag, int konto, object ustsatz, int buchungsartId, int? firmaId)
		{
			// Zero amounts create no booking and no grid row.
			if (betrag == 0)
				return;

			// Belegnr. setzen
			string belegnr = Eingangsrechnung.SelectedItem is GBComboBoxEingangsrechnung.ComboItemEingangsrechnung
				? ((GBComboBoxEingangsrechnung.ComboItemEingangsrechnung)Eingangsrechnung.SelectedItem).Nummer
				: (string)BelegNr.Text;

			// Without a firm from the invoice, the current firm is used, because C_Firma is a
			// required foreign key.
			if (!firmaId.HasValue)
				firmaId = new Firma().FirmaId.Value;

			var buchung = new Domain.GBBuchung()
			{
				C_Rechnung = Rechnung.SelectedValue as int?,
				RechnungsNr = txtRechnung.Text as string,
				Buchungstext = (radioAusgang.Checked ? txtTextAusgang.Text : txtTextEingang.Text) as string,
				Datum = (DateTime)Datum.Value,
				Betrag = -betrag,
				Belegnr = belegnr,
				C_Konto = konto,
				C_Konto_Gegenkonto = GegenKonto.SelectedValue as int?,
				UStSatz = ustsatz as float?,
				C_Buchungsart = buchungsartId,
				buchen = true,
				C_Firma = firmaId.Value, // Cannot be null, since foreign key
				C_Eingangsrechnung = Eingangsrechnung.SelectedValue as int?
			};
			// The column list names the fields of the booking object that are saved.
			var store = new BuchungsStore(GBDB.Instance, GBForm.GEObüroParameter);
			store.SaveBuchung(buchung, "betrag, datum, belegnr, #konto, #konto#gegenkonto, ustsatz, #rechnung, rechnungsnr,  buchungstext, #buchungsart, buchen, #firma,#Eingangsrechnung, Signatur");

			// The grid row keeps the unnegated amount. SaveChanges relies on this when it negates
			// the dialog's stored amounts.
			AddToBuchtable(betrag, konto, ustsatz);
		}
		#endregion

		/// <summary>
		/// Schließt eine angegebene Rechnung ab
		/// </summary>
		public static void CloseRechnung(int ID, DateTime datum, bool rechnungsdatenLöschen = false)
		{
			// The invoice data is only deleted when asked for. This screen never asks for it.
			if (rechnungsdatenLöschen) DeleteRechnungsdaten(ID);
			// Sets the end date of the invoice's Vorgänge.
			SetVorgangEnde(ID, datum);
		}

		/// <summary>
		/// Ends every Vorgang of the listed kinds that matches the invoice by correspondence number
		/// and Auftrag, so reminders (6 to 9) are closed along with the invoice.
		/// </summary>
		private static void SetVorgangEnde(int ID, DateTime datum)
		{
			var updateSql = @"
update GBVorgang
set Ende=?
from gbvorgang
join gbrechnung on gbvorgang.korrespondenznr=gbrechnung.nummer and gbvorgang.#Auftrag=gbrechnung.#Auftrag
where
	gbrechnung.id=?
and
	gbvorgang.#Vorgangsart in (2,3,4,6,7,8,9)";
			var connector = GBDB.Instance;
			// The two values fill the two '?' placeholders in order: first the end date, then the
			// invoice id.
			connector.ExecuteNonQuery(updateSql, datum, ID);
		}

		/// <summary>
		/// Looks up the invoice's linked data id. No link means nothing is deleted.
		/// </summary>
		private static void DeleteRechnungsdaten(int ID)
		{
			string sqlGetRechnungsdatenID = $"select #Rechnungsdaten from GBrechnung where ID = {ID}";
			var rechnungsdatenID = GBDB.Instance.ExecuteScalar<int?>(sqlGetRechnungsdatenID);
			if (rechnungsdatenID.HasValue)
			{
				VELVORA.GEObüro.Data.RTF.Symbols.Rechnung r = new VELVORA.GEObüro.Data.RTF.Symbols.Rechnung(new VELVORA.GEObüro.Data.RTF.RechnungsOptionen(rechnungsdatenID.Value));
				r.LöscheRechnungsdaten(rechnungsdatenID.Value);
			}
		}

		/// <summary>
		/// A row with a DBNull Ende gives false. No row at all gives null, which is not DBNull, so
		/// it also gives true.
		/// </summary>
		private bool HasVorgangEnde(int id)
		{
			string sql = String.Format("select Ende from GBVorgang where ID = {0}", id);
			return GBDB.Instance.CreateCommand(sql).ExecuteScalar()
				is not DBNull;
		}

		private void ChangeRechnungsfrist(int vorgangID)
		{
			// The new deadline is today plus the period read for Vorgangsart 4 in the constructor.
			// It does not use the statement date.
			DateTime tm = DateTime.Today.AddDays(_frist);
			// The date is written as a fixed yyyyMMdd string, independent of culture.
			string sql = "update GBVorgang set Frist='" + tm.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture) + "' where id=" + vorgangID.ToString();
			GBDB.Instance.CreateCommand(sql).ExecuteNonQuery();
		}

		private void ChangeRechnungsBemerkung(int vorgangID)
		{
			// The remark goes in as a parameter. Only the Vorgang id is concatenated.
			string sql = "update GBVorgang set Bemerkung=? where id=" + vorgangID.ToString();
			OleDbCommand cmd = GBDB.Instance.CreateCommand(sql);
			cmd.Parameters.Add(GBDB.Instance.CreateParameter(txtBemerkung.Text));
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Shows a hint when a fourth-level reminder exists for the selected invoice's order and
		/// number.
		/// </summary>
		private void HinweisMahnung4()
		{
			// Needs a selected invoice. SelectedIndex -1 would make the indexer throw.
			GBComboBoxOffeneRechnung.ComboItemRechnung ci = Rechnung.Items[Rechnung.SelectedIndex] as GBComboBoxOffeneRechnung.ComboItemRechnung;
			string sql = "select count(*) from gbvorgang where #auftrag=" + ci.Auftrag + " and korrespondenznr=" + ci.Nummer + " and #vorgangsart=" + (int)VELVORA.GEObüro.Contracts.Vorgangsart.Mahnung4;
			if ((int)GBDB.Instance.CreateCommand(sql).ExecuteScalar() > 0)
			{
				this.InfoMessage(ml.ml_string(3911, "Hinweis: die Rechnung befindet sich in der 4. Mahnstufe.\nbenachrichtigen Sie evtl. beauftragte Inkasso-Dienstleister"));
			}
		}

		#endregion
		/// <summary>
		/// Erstellt das Grid der Buchungen.
		/// </summary>
		private void makeGridStyle()
		{
			#region Buchtable erstellen
			// The column order here is the order AddToBuchtable relies on when it fills ItemArray.
			buchtable = new DataTable();
			// Buchtable erstellen - leere DataTable an Columns übergeben
			buchtable.Columns.Add("Nr", typeof(int));
			buchtable.Columns.Add("Betrag", typeof(decimal));
			buchtable.Columns.Add("Datum", typeof(DateTime));
			buchtable.Columns.Add("Beleg", typeof(string));
			buchtable.Columns.Add("#Konto", typeof(int));
			buchtable.Columns.Add("#Konto#Gegenkonto", typeof(int));
			buchtable.Columns.Add("USt-Schlüssel", typeof(float));
			buchtable.Columns.Add("#Rechnung", typeof(int));
			buchtable.Columns.Add("Text", typeof(string));
			buchtable.Columns.Add("#Auftrag", typeof(int));
			buchtable.Columns.Add("#Adresse", typeof(int));
			#endregion

			// The grid is display-only. Rows are only added from code, through AddToBuchtable.
			buchungen.setDataSource(buchtable);
			buchungen.DataGrid.AllowNew = false;
			buchungen.DataGrid.AllowDelete = false;
			buchungen.ReadOnly = true;

			buchungen.DataGrid.TableStyles[0].RowHeadersVisible = false;

			foreach (DataGridColumnStyle c in buchungen.DataGrid.TableStyles[0].GridColumnStyles)
				c.ReadOnly = true;

			buchungen.Selected += new VELVORA.Core.Forms.Controls.SelectEventHandler(OnSelected);
		}

		private void btnBuchungen_Click(object sender, EventArgs e)
		{
            // Opens the bookings list in a detail form. -1 is passed as the element id.
            FormDetail.CreateFormDetail(new SelectEventArgs("Buchungen", -1));
		}

		private void Betrag_Leave(object sender, EventArgs e)
		{
			// The handler is detached while it runs, because changing the radios and focus here
			// can raise Leave again.
			Betrag.Leave -= Betrag_Leave;
			radioAusgang.Checked = (Betrag.Value >= 0);
			radioAndere.Checked = !radioAusgang.Checked;
			// A negative amount sends focus to the incoming-invoice combo.
			if (Betrag.Value < 0)
				TabFocus(Eingangsrechnung);
			Betrag.Leave += Betrag_Leave;
		}

		/// <summary>
		/// Filters the invoice list by the chosen order. An empty order removes the filter.
		/// </summary>
		private void Auftrag_Leave(object sender, EventArgs e)
		{
			string filter = null;
			if (this.Auftrag.SelectedValue is object)
				filter = "gbvorgang.#auftrag=" + this.Auftrag.SelectedValue?.ToString();
			// The filter is only reapplied when it changed, so leaving Auftrag unchanged keeps the
			// current invoice selection.
			if (filter != Rechnung.Filter)
				SetRechnungFilter(filter);
		}

		#region IProvideMoney Members

		/// <summary>
		/// Returns the gross amount of the invoice selected for the current direction, or 0 when
		/// none is selected.
		/// </summary>
		decimal IProvideMoney.Betrag()
		{
			if (radioAusgang.Checked)
			{
				GBComboBoxOffeneRechnung.ComboItemRechnung ci = (GBComboBoxOffeneRechnung.ComboItemRechnung)Rechnung.SelectedItem;
				if (ci is object)
					return ci.Betrag;
			}
			else
			{
				GBComboBoxEingangsrechnung.ComboItemEingangsrechnung ci = (GBComboBoxEingangsrechnung.ComboItemEingangsrechnung)Eingangsrechnung.SelectedItem;
				if (ci is object)
					return ci.Betrag;
			}
			return 0;
		}
		#endregion


		/// <summary>
		/// A document-number box whose context menu switches automatic counting up. The flag is
		/// kept as its setting and read by ProcessCmdKey through DoCountUp.
		/// </summary>
		class GBBelegnrTextbox : GBTextBox, ISettings
		{
			public GBBelegnrTextbox()
				: base()
			{
				// Kontextmenü erstellen.
				this.ContextMenu = createContextMenu();
			}

			private ContextMenu createContextMenu()
			{
				MenuItem item = new MenuItem("automatisch hochzählen", m_Click);
				item.Checked = true;
				menu = new ContextMenu();
				menu.Popup += menu_Popup;
				menu.MenuItems.Add(item);
				return menu;
			}

			/// <summary>
			/// The check mark is synced from the flag each time the menu opens, so a value loaded
			/// through Settings is shown correctly.
			/// </summary>
			void menu_Popup(object sender, EventArgs e)
			{
				menu.MenuItems[0].Checked = _doCountup;
			}

			// das Kontextmenü
			private ContextMenu menu;
			private bool _doCountup = true;

			private void m_Click(Object sender, EventArgs args)
			{
				// Menü aktiviert / desaktivieren
				menu.MenuItems[0].Checked = !menu.MenuItems[0].Checked;
				// The flag follows the toggled check mark.
				_doCountup = menu.MenuItems[0].Checked;
			}

			#region ISettings Members
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors"), DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden), Browsable(false)]
			public Object Settings
			{
				get
				{
					return _doCountup;
				}
				set
				{
					// A null setting keeps counting up, which is the default.
					if (value != null)
						_doCountup = (bool)value;
				}
			}
			#endregion
			public bool DoCountUp
			{
				get { return _doCountup; }
			}
		}
		/// <summary>
		/// The amount box. Its one-item context menu decides whether focus returns to it after
		/// saving, and SaveChanges reads this as FocusNachSpeichern.
		/// </summary>
		class BetragTextBox : GBCurrencyTextBox, ISettings
		{
			// das Kontextmenü
			private MenuItem menu;
			public BetragTextBox()
				: base()
			{
				menu = new MenuItem("nach Speichern anwählen", m_Click);
				// Without a licence manager the item stays unchecked, the MenuItem default.
				if (GEObüroMain.LizenzManager != null)
				{
					// By default, Betrag gets focus after saving only when the FIBU module is
					// licensed.
					menu.Checked = GEObüroMain.LizenzManager.Module.BS_FIBU;
				}
				this.ContextMenu = new ContextMenu(new MenuItem[] { menu });
			}
			private void m_Click(Object sender, EventArgs args)
			{
				// Menü aktiviert / desaktivieren
				menu.Checked = !menu.Checked;
			}

			#region ISettings Members
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors"), DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden), Browsable(false)]
			public Object Settings
			{
				get
				{
					return menu.Checked;
				}
				set
				{
					// Unlike GBBelegnrTextbox, a null setting is not accepted here. The cast needs
					// a bool.
					menu.Checked = (bool)value;
				}
			}
			#endregion
			public bool FocusNachSpeichern
			{
				get { return menu.Checked; }
			}
		}
		#region ISettingsItemGenerator Members
		/// <summary>
		/// Gib die Ausnahmecontrols wieder
		/// </summary>
		public ArrayList ExceptControls
		{
			// All three settings-generator members delegate to controlPathProviderGenerator.
			get { return this.controlPathProviderGenerator.ExceptControls; }
		}


		/// <summary>
		/// Gib das SettingsItem zum "name" wieder
		/// </summary>
		public VELVORA.Core.Contracts.Settings.ISettingsItem GetSettingsItem(string name)
		{
			return this.controlPathProviderGenerator.GetSettingsItem(name);
		}

		/// <summary>
		/// Generiert ein Dictonary mit den SettingsItemen falls sich eine Propertie geändert hat
		/// Der SettingsItem besteht aus dem Path in der Config und einer SaveCallback sobald der
		/// gewünschte Wert geändet wird
		/// </summary>
		public IDictionary<string, VELVORA.Core.Contracts.Settings.ISettingsItem> Generate()
		{
			return this.controlPathProviderGenerator.Generate();
		}
		#endregion
	}

}
