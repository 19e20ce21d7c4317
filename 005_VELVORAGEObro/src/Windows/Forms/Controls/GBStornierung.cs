/*
 * Cancels a chosen invoice by issuing a negating counter invoice, and optionally an XRechnung
 * e-invoice for it. Picking an invoice fills read-only fields from the database and remembers its
 * process id. Printing runs a fixed chain: checks, optional e-invoice data, the Storno object
 * built from the old invoice's bookings, then the RTF document produced by a letter assistant.
 * Inside the assistant's transaction the new invoice row, process and negated bookings are
 * written. The e-invoice is created only after the document succeeds, and the cancelled invoice is
 * then removed from the choice list.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using VELVORA.Core.Data;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms.Controls;
using static VELVORA.GEObüro.Parameter;
using VELVORA.GEObüro.Abrechnungsmodule.Initializer;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.BL.ERechnung;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data.ERechnung;
using VELVORA.GEObüro.Data.ERechnung;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Data.RTF;
using VELVORA.GEObüro.Data.RTF.Symbols;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Domain;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBStornierung : SchriftverkehrsControl, IXRechnungParameter
    {
        #region Forms-Designer
        private GBComboBoxRechnung Rechnung;
        private GBLabel label1;
        private GBGroupBox groupBox1;
        private GBLabel label2;
        private GBLabel label3;
        private GBLabel label4;
        private GBLabel label5;
        private GBLabel label6;
        private GBLabel label7;
        private GBComboBoxAuftrag Auftrag;
        private GBComboBoxAdresse Adresse;
        private GBCurrencyTextBox Bezahlt;
        private GBCurrencyTextBox Betrag;
        private GBTextBox Datum;
        private GBComboBoxUniversal Art;
        /// <summary>
        /// Built anew by CreateStorno on each print; the XRechnung properties below read it and,
        /// apart from IsÖrf, need it to be set first.
        /// </summary>
        private Storno stor;
        private long rechNr;
        /// <summary>
        /// Process id of the selected invoice, taken from the details query; it becomes the Storno
        /// ID and is the process whose end date is cleared when the invoice was partly paid.
        /// </summary>
        private int rechnungsVorgangId;

        #endregion

        /// <summary>
        /// Copied from DoPrint before CheckAll runs, because CheckAll reads this field to skip the
        /// confirmation in preview.
        /// </summary>
        private bool voransicht;
        private IContainer components;
        /// <summary>
        /// Lazy, so the controller is only resolved once a print actually needs e-invoice data or
        /// the output format text.
        /// </summary>
        private readonly Lazy<XRechnungController> xRechnungController;

        public string AuftragsNummer => Auftrag.AuftragsNummer;
        public int SellerAdressId => GEObüroMain.GBEinstellungen.GetRechnungsAbsenderAdresse().Value;
        /// <summary>
        /// Yields -1 when no address is selected, because the as-cast gives null for an empty
        /// selection.
        /// </summary>
        public int BuyerAdressId => (Adresse.SelectedValue as int?).GetValueOrDefault(-1);
        public int AuftragId => (Auftrag.SelectedValue as int?).GetValueOrDefault(-1);
        public bool IsÖrf => stor?.IsÖrf ?? false;

        public System.Collections.Generic.IEnumerable<IXRechnungRechnungsposition> Rechnungspositionen =>
                    stor.Rechnungspositionen;

        /// <summary>
        /// Every total is the negated value of the cancelled invoice, so the e-invoice is a credit.
        /// Example: Betrag 119 and Ust 19 give netto 100 and the values -100, 0, 0, -100, -19,
        /// -119, 0, -119.
        /// </summary>
        public IXRechnungSummen XRechnungSummen
        {
            get
            {
                decimal netto = GetNetto();
                return new XRechnungSummen(-netto, 0, 0, -netto, -stor.Ust, -stor.Betrag, 0, -stor.Betrag);
            }
        }

        /// <summary>
        /// Net is gross minus VAT, from the sums that SetBuchungsbeträge stored on stor.
        /// </summary>
        private decimal GetNetto() => stor.Betrag - stor.Ust;

        public GBStornierung(Lazy<XRechnungController> xRechnungController)
        {
            this.xRechnungController = xRechnungController;

            InitializeComponent();
            // Hides invoices that already carry a booking of type -3; InsertStornoBuchungen writes
            // exactly such a booking on the old invoice, so a cancelled invoice drops out of the
            // list.
            Rechnung.Filter = "GBRECHNUNG.ID not in (select #Rechnung from GBBuchung where #Buchungsart=-3)" ;
            Rechnung.ApplyFilterOnIDs = true;
            Auftrag.DoubleClick += Combo_Click;
            Adresse.DoubleClick += Combo_Click;
            Art.DoubleClick += Combo_Click;
            new CloseFormOnFirmaChangedInitializer(this);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBStornierung));
            this.Rechnung = new VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxRechnung();
            this.label1 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.groupBox1 = new VELVORA.GEObüro.Windows.Forms.Controls.GBGroupBox();
            this.Adresse = new VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxAdresse();
            this.Auftrag = new VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxAuftrag();
            this.Art = new VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxUniversal();
            this.Datum = new VELVORA.Core.Forms.Controls.GBTextBox();
            this.Bezahlt = new VELVORA.Core.Forms.Controls.GBCurrencyTextBox();
            this.Betrag = new VELVORA.Core.Forms.Controls.GBCurrencyTextBox();
            this.label7 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.label6 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.label5 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.label4 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.label3 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.label2 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Rechnung
            // 
            resources.ApplyResources(this.Rechnung, "Rechnung");
            this.Rechnung.BackColor = System.Drawing.SystemColors.Window;
            this.Rechnung.Name = "Rechnung";
            this.Rechnung.SelectedIndexChanged += new System.EventHandler(this.Rechnung_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.Adresse);
            this.groupBox1.Controls.Add(this.Auftrag);
            this.groupBox1.Controls.Add(this.Art);
            this.groupBox1.Controls.Add(this.Datum);
            this.groupBox1.Controls.Add(this.Bezahlt);
            this.groupBox1.Controls.Add(this.Betrag);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Name = "groupBox1";
            // 
            // Adresse
            // 
            this.Adresse.AllowNewValue = true;
            resources.ApplyResources(this.Adresse, "Adresse");
            this.Adresse.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Adresse.Name = "Adresse";
            this.Adresse.ReadOnly = true;
            this.Adresse.TabStop = false;
            // 
            // Auftrag
            // 
            resources.ApplyResources(this.Auftrag, "Auftrag");
            this.Auftrag.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Auftrag.Name = "Auftrag";
            this.Auftrag.ReadOnly = true;
            this.Auftrag.TabStop = false;
            // 
            // Art
            // 
            resources.ApplyResources(this.Art, "Art");
            this.Art.Typ = "Vorgangsart";
            this.Art.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Art.Name = "Art";
            this.Art.ReadOnly = true;
            this.Art.TabStop = false;
            // 
            // Datum
            // 
            this.Datum.AcceptsReturn = true;
            resources.ApplyResources(this.Datum, "Datum");
            this.Datum.Name = "Datum";
            this.Datum.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            this.Datum.ReadOnly = true;
            this.Datum.TabStop = false;
            // 
            // Bezahlt
            // 
            resources.ApplyResources(this.Bezahlt, "Bezahlt");
            this.Bezahlt.Name = "Bezahlt";
            this.Bezahlt.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            this.Bezahlt.ReadOnly = true;
            this.Bezahlt.TabStop = false;
            // 
            // Betrag
            // 
            resources.ApplyResources(this.Betrag, "Betrag");
            this.Betrag.Name = "Betrag";
            this.Betrag.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            this.Betrag.ReadOnly = true;
            this.Betrag.TabStop = false;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // GBStornierung
            // 
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.Rechnung);
            this.Name = "GBStornierung";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this.Rechnung, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// The flag is stored before drucke, so that CheckAll and the rest of the chain see the
        /// current mode.
        /// </summary>
        protected override void DoPrint(bool voransicht)
        {
            this.voransicht = voransicht;

            base.DoPrint(voransicht);
            drucke(voransicht);
        }

        /// <summary>
        /// CheckAll returns true to abort. The first try block covers everything up to the
        /// document. The e-invoice is made in a separate block, because by then the counter invoice
        /// is already saved. A failure there therefore shows a message that the cancellation exists
        /// and must be deleted and redone. The invoice leaves the list only when the document
        /// succeeded.
        /// </summary>
        private void drucke(bool voransicht)
        {
            if (CheckAll())
                return;
            bool isOk = false;
            IXRechnungData erechnungData = null;

            try
            {
                erechnungData = CreateERechnungData(voransicht);
                CreateStorno(erechnungData);
                // Verification runs before the document is created, so an invalid e-invoice stops
                // the cancellation before anything is written.
                VerifyERechnung(erechnungData);
                isOk = CreateDokumentBySchriftverkehr(voransicht);
            }
            catch (Exception ex)
            {
                ErrorMessage(ex);
            }

            try
            {
                if (isOk && erechnungData != null)
                    CreateERechnung(erechnungData);
            }
            catch (Exception ex)
            {
                ErrorMessage(ex, $@"Es wurde eine Stornierung erstellt!

Beim Erzeugen der E-Rechnung kam es allerdings zu einem Fehler.
Bitte löschen Sie die Stornierung über ""Rechnung anzeigen""
und erstellen diese neu, wenn Sie den Fehler der E-Rechnung behoben haben.

Fehler:

{ex.GetMessages()}
");
            }


            RemoveStornierteRechnungFromAuswahl(voransicht, isOk);
        }

        private void VerifyERechnung(IXRechnungData erechnungData)
        {
            if (erechnungData == null)
                return;
            xRechnungController.Value.Verify(erechnungData);
        }

        /// <summary>
        /// Returns null in preview and when the buyer address has no XRechnung output. Every later
        /// e-invoice step skips on null, so such cancellations produce only the document.
        /// </summary>
        private IXRechnungData CreateERechnungData(bool voransicht)
        {
            if (voransicht)
                return null;
            if (!xRechnungController.Value.HasAdresseXRechnungAusgabe())
                return null;

            IXRechnungData xrechnungData = xRechnungController.Value.CreateXRechnungData(() => global::VELVORA.GEObüro.Data.RTF.Symbols.Adresse.UsePostfach);
            xrechnungData.Rechnungsart = RechnungsArten.Stornierung;

            return xrechnungData;
        }

        /// <summary>
        /// Runs after the transaction. It fills in the id, number and date that
        /// ass_AfterTransactionStarted stored on stor, plus one reference to the cancelled
        /// invoice's number and date.
        /// </summary>
        private void CreateERechnung(IXRechnungData xrechnungData)
        {
            if (xrechnungData == null)
                return;
            xrechnungData.RechnungsId = stor.StornoRechnungsId;
            xrechnungData.AuftragsId = AuftragId;
            xrechnungData.Rechnungsnummer = $"{stor.StornoRechnungsNr}";
            xrechnungData.Rechnungsdatum = stor.Datum;
            xrechnungData.ReferencedRechnungen = new[]
                    {
                new ReferencedRechnung()
                {
                    ReferencedRechnungsNummer = stor.StornierteRechnungsNummer,
                    ReferencedRechnungsDatum = stor.StornierteRechnungsDatum,
                }
            };
            xRechnungController.Value.CreateStornierungToAblageAndDruckliste(xrechnungData);
        }

        /// <summary>
        /// ass is cleared first so DoFormular always builds a fresh assistant with this print's
        /// Storno object and handlers; the assistant is closed and disposed afterwards.
        /// </summary>
        private bool CreateDokumentBySchriftverkehr(bool voransicht)
        {
            ass = null;
            bool isOk = DoFormular(voransicht);
            ass?.Close();
            ass?.Dispose();
            ass = null;
            return isOk;
        }

        /// <summary>
        /// The index is read before deselecting. Setting SelectedIndex to -1 raises
        /// SelectedIndexChanged, so showRechnungsDetails clears the detail fields before the item
        /// is removed.
        /// </summary>
        private void RemoveStornierteRechnungFromAuswahl(bool voransicht, bool ok)
        {
            if (!ok)
                return;
            if (voransicht)
                return;
            var index = Rechnung.SelectedIndex;
            Rechnung.SelectedIndex = -1;
            Rechnung.Items.RemoveAt(index);
            Rechnung.Focus();
        }

        protected override void OnPrevNext(bool rückwärts) =>
                    Rechnung.PrevNextItem(rückwärts);

        private GBSchriftverkehrAssistent ass;

        /// <summary>
        /// ElementId is a string; an empty or null id leaves the selection unchanged.
        /// </summary>
        public override void SetSelect(SelectEventArgs e) {
            if (e.ElementId != null && e.ElementId != "") {
                Rechnung.SelectedValue = Convert.ToInt32(e.ElementId);
                showRechnungsDetails();
            }
        }

        private void Rechnung_SelectedIndexChanged(object sender, EventArgs e) {
            showRechnungsDetails();
        }

        /// <summary>
        /// Betrag sums bookings of types 0 to 200. Bezahlt sums the negated type -1 bookings, so
        /// payments stored as negative amounts show as positive. Columns are read by position, so
        /// the select order must match the row indexes below. With no selection, all fields and the
        /// form's AcceptButton are cleared.
        /// </summary>
        private void showRechnungsDetails() {
            if (this.Rechnung.SelectedValue != null) {
                string sql = $@"
select
	GBVorgang.#Auftrag,
	#Adresse,
	GBVorgang.Datum,
	Betrag,
	Bezahlt,
	#Vorgangsart,
	GBRechnung.Nummer,
	GBVorgang.ID
from GBVorgang
join GBRechnung on GBRechnung.#Vorgang = GBVorgang.ID
join
(
	select
		#Rechnung,
		sum(case when #Buchungsart  between 0 and 200 then Betrag else 0 end) Betrag,
		sum(case when #Buchungsart=-1 then -Betrag else 0 end) Bezahlt
	from GBBuchung
	group by #Rechnung
) t on t.#Rechnung = GBRechnung.ID
where GBRechnung.ID = {this.Rechnung.SelectedValue}
";
                DataTable rech = new DataTable();
                using (var adapter = GBDB.Instance.CreateDataAdapter(sql))
                    adapter.Fill(rech);

                if (( rech ).Rows.Count > 0) {
                    DataRow row = rech.Rows[0];
                    Auftrag.SelectedValue = row[0];
                    Adresse.SelectedValue = row[1];
                    this.Datum.Text = (( (DateTime)row[2] ).ToShortDateString());
                    Betrag.Value = ( (decimal)row[3] );
                    Bezahlt.Value = ( (decimal)row[4] );
                    Art.SelectedValue = row[5];
                    rechNr = (long)row[6];
                    rechnungsVorgangId = (int)row[7];
                }
            } else {
                this.FindForm().AcceptButton = null;
                this.Auftrag.SelectedValue = this.Adresse.SelectedValue = this.Art.SelectedValue = null;
                this.Datum.Text = null;
                Betrag.Text = Bezahlt.Text = null;
            }
        }

        /// <summary>
        /// Returns true to stop printing. After the empty check, a real print asks for
        /// confirmation. An invoice with a non-zero paid amount needs a second confirmation, in
        /// preview too.
        /// </summary>
        public override bool CheckAll() {
            if (CheckNotEmpty(Rechnung))
                return true;
            if (!voransicht && !(( ConfirmMessage(this.Rechnung, ml.ml_string(2436, "Wirklich stornieren ?"), true) ))) return true;
            if (Bezahlt.Value != 0 && !( ConfirmMessage(Bezahlt, ml.ml_string(2437, "Bereits bezahlt! Trotzdem stornieren?"), true) )) return true;
            return base.CheckAll();
        }

        /// <summary>
        /// In a real print, the next counter invoice number is reserved for the assignment's firm
        /// before the assistant runs. A transaction rollback writes that number back through
        /// ResetRechnungsnummer.
        /// </summary>
        private bool DoFormular(bool voransicht) {
            string vorlage = "Storno.rtf";

            bool success = true;
            if (vorlage.Length > 0) {
                if (ass == null) {
                    ass = getNewSchriftverkehrsAssistent(false);
                    ass.Suchpfad = ( GEObüroMain.GBEinstellungen.Vorlagenpfad + "Rechnung\\" + ";" + ass.Suchpfad );
                    ass.BeforeTransactionCommit += ass_BeforeTransactionCommit;
                    ass.AfterTransactionStarted += ass_AfterTransactionStarted;
                    ass.AddMacroFileFromInstall("stornrtf.mak");

                    ass.AddObjekt(stor);
                    ass.Adresse.ID = ( int )Adresse.SelectedValue;
                    ass.Adresstyp = "Kostenträger";
                    ass.Auftrag.ID = ( int )Auftrag.SelectedValue;
                    if (!voransicht) {
                        stor.SetNextStornoRechnungsNr(ass.Auftrag.Firma());
                        ass.AfterTransactionRollback += (sender, e) => {
                            var asss = (GBSchriftverkehrAssistent)sender;
                            ResetRechnungsnummer(asss);
                        };
                    }
                    ass.Show();
                }
                success = ass.DoRtfFile(vorlage, voransicht);
                // After a failed run the number is written back only when the settings do not
                // already hold it, for example because the rollback handler has already done so.
                if (!voransicht && !success && GEObüroMain.GBEinstellungen.Rechnungsnummer != stor.StornoRechnungsNr)
                    ResetRechnungsnummer(ass);
            }
            return success;
        }

        /// <summary>
        /// The output format text is requested even when xRechnungData is null, as in preview.
        /// </summary>
        private void CreateStorno(IXRechnungData xRechnungData)
        {
            stor = new Storno {
                ID = rechnungsVorgangId,
                AusgabeFormatText = xRechnungController.Value.GetAusgabeFormatText(xRechnungData)
            };
            
            InitStornoVariablen(stor, ( int )Rechnung.SelectedValue);
        }

        /// <summary>
        /// The handler unsubscribes itself, so the print-list title is set once per assistant.
        /// </summary>
        private void ass_BeforeTransactionCommit(object o, EventArgs e) {
            var schrift = ( GBSchriftverkehrAssistent )o;
            SetDrucklistenEintragForStorno(schrift);
            schrift.BeforeTransactionCommit -= ass_BeforeTransactionCommit;
        }

        /// <summary>
        /// Without a title of its own the entry is named after the string resource. A non-zero
        /// number is appended, for example "Stornierung (1234)".
        /// </summary>
        private void SetDrucklistenEintragForStorno(GBSchriftverkehrAssistent schrift) {
            if (!schrift.hasTitel)
                schrift.Text = ml.ml_string(1223, "Stornierung");
            if (stor.StornoRechnungsNr != 0)
                schrift.Text += string.Format(" ({0})", stor.StornoRechnungsNr);
        }

        /// <summary>
        /// Selects the assignment's firm as current, the same firm SetNextStornoRechnungsNr
        /// received, before writing the reserved number back to the settings.
        /// </summary>
        private void ResetRechnungsnummer(GBSchriftverkehrAssistent schriftverkehrsAssisten) {
            GEObüroEinstellungen.aktuelleFirma = schriftverkehrsAssisten.Auftrag.Firma();
            GEObüroMain.GBEinstellungen.Rechnungsnummer = stor.StornoRechnungsNr;
        }

        /// <summary>
        /// Fills amounts, VAT rates and positions of s from the old invoice's bookings; all three
        /// only read the database.
        /// </summary>
        private void InitStornoVariablen(Storno s, int rechnungID) {
            SetBuchungsbeträge(s, rechnungID);
            SetUstSätze(s, rechnungID);
            SetRechnungsPositionen(s, rechnungID);
        }

        /// <summary>
        /// Keeps booking types 0 to 200 that are not multiples of 3, so 1, 2, 4 and 101 stay while
        /// 0, 3 and 103 are dropped. Amounts are copied with their stored sign.
        /// </summary>
        private void SetRechnungsPositionen(Storno s, int rechnungID) {
            string sql = $@"
select
  GBBuchungsart.Name,
	GBBuchung.UStSatz,
	GBBuchung.Betrag
from GBBuchung
join GBBuchungsart on GBBuchungsart.ID=GBBuchung.#Buchungsart
where
	#Rechnung={rechnungID}
	/* Alle Buchungen der Rechnung */
	AND #Buchungsart between 0 and 200
	/* Außer Umsatzsteuern */
	AND #Buchungsart % 3 <> 0
";
            var rps = new System.Collections.Generic.List<IXRechnungRechnungsposition>();
            using (var cmd = GBDB.Instance.CreateCommand(sql))
            using (var r = cmd.ExecuteReader()) {
                while (r.Read()) {
                    var bezeichnung = r[0].ToString();
                    var uStSatz = Convert.ToDecimal(r[1]);
                    var betrag = (decimal)r[2];
                    rps.Add(new XRechnungRechnungsposition(bezeichnung, betrag, uStSatz, -1, false));
                }
            }
            s.Rechnungspositionen = rps;
        }

        /// <summary>
        /// One grouped row of sums per booking type, passed to SetBeträge in select order. Type 2
        /// and type 1 are each also summed at a VAT rate of 0.
        /// </summary>
        private void SetBuchungsbeträge(Storno s, int rechnungID) {
            string sql = $@"
select
	sum(case when #Buchungsart  between 0 and 200 then Betrag else 0 end) Betrag, 
	sum(case when #Buchungsart = 1 then Betrag else 0 end) Erloese, 
	sum(case when #Buchungsart = 4 then Betrag else 0 end) MahnGeb, 
	sum(case when #Buchungsart = 3 then Betrag else 0 end) UST, 
	sum(case when #Buchungsart = 2 and USTSatz = 0 then Betrag else 0 end) USTFrei, 
	sum(case when #Buchungsart =101 then Betrag else 0 end) VZA_Netto, 
	sum(case when #Buchungsart = 103 then Betrag else 0 end) VZA_UST,
	sum(case when #Buchungsart = 1 and USTSatz = 0 then Betrag else 0 end) USTFrei_Erloese 
from GBBuchung
where #Rechnung={rechnungID}
group by #Rechnung";
            using (var cmd = GBDB.Instance.CreateCommand(sql))
            using (var r = cmd.ExecuteReader()) {
                r.Read();
                s.SetBeträge(r.GetDecimal(0), r.GetDecimal(1), r.GetDecimal(2), r.GetDecimal(3), r.GetDecimal(4), r.GetDecimal(5), r.GetDecimal(6), r.GetDecimal(7));
                r.Close();
            }
        }


        /// <summary>
        /// Distinct non-zero VAT rates, highest first, read as float, for example 19 and 7 give
        /// {19, 7}.
        /// </summary>
        private void SetUstSätze(Storno s, int rechnungID) {
            System.Collections.ArrayList al = new System.Collections.ArrayList();
            string sql = $@"
select distinct USTSatz
from GBBuchung
where USTSatz<>0 and #Rechnung={rechnungID}
order by USTSatz desc";
            using (var cmd = GBDB.Instance.CreateCommand(sql))
            using (var r = cmd.ExecuteReader()) {
                while (r.Read())
                    al.Add(r.GetFloat(0));
            }
            s.Ustsaetze = (float[] )al.ToArray(typeof(float));
        }

        /// <summary>
        /// Runs inside the assistant's transaction and only for real prints. The cancelled
        /// invoice's number must be on stor before SaveNewVorgang uses it in the remark. The new
        /// invoice row must exist before its date is read and before InsertStornoBuchungen looks up
        /// its firm.
        /// </summary>
        private void ass_AfterTransactionStarted(object sender, EventArgs e) {
            if (ass.Voransicht)
                return;

            stor.StornierteRechnungsId = (int)Rechnung.SelectedValue;
            stor.StornierteRechnungsDatum = GetDatumFromRechnung(stor.StornierteRechnungsId);
            stor.StornierteRechnungsNummer = GetNummerFromRechnung(stor.StornierteRechnungsId).ToString();

            int vorgangID = SaveNewVorgang();
            int neueRechID = InsertIntoRechnung(vorgangID);
            stor.Datum = GetDatumFromRechnung(neueRechID);
            stor.StornoRechnungsId = neueRechID;


            InsertStornoBuchungen(neueRechID);
            // Invoices whose #Rechnung#angerechnet_in points to the cancelled invoice are released
            // from it.
            ReactivateVZAs(stor.StornierteRechnungsId);

            // If nothing was paid, the original invoice is closed at once and its invoice data is
            // deleted. Otherwise its billed hours and costs are set unbilled again and the end date
            // of its process is cleared.
            if (Bezahlt.Value == 0) {
                GBKontoauszüge.CloseRechnung(stor.StornierteRechnungsId, DateTime.Now, rechnungsdatenLöschen: true);
                return;
            }

            // For a paid invoice, only its invoice data marked as billed is deleted, and the
            // process is kept open.
            string sql = $@"
select #Rechnungsdaten
from GBrechnung
where ID = {stor.StornierteRechnungsId}
";
            using (var command = GBDB.Instance.CreateCommand(sql))
            using (var reader = command.ExecuteReader()) {
                if (reader.Read() && reader[0] != null && int.TryParse(reader[0] + "", out int _id)) {
                    var rechOpt = new RechnungsOptionen(_id);
                    var rechnung = new Rechnung(rechOpt);
                    rechnung.LöscheRechnungsdaten(rechOpt.RechnungsdatenID, löscheNurAbgerechnet: true);
                }
            }

            // Vorgang.DateTimeNotSet clears the end date of the cancelled invoice's process.
            new Vorgang(rechnungsVorgangId, null) {
                Ende = Vorgang.DateTimeNotSet
            }.Save();
        }

        private DateTime GetDatumFromRechnung(int rechnungsID) {
            string sql = $@"
SELECT Datum
FROM GBRechnung
WHERE ID = {rechnungsID}
";
            return GBDB.Instance.ExecuteScalar<DateTime>(sql);
        }

        private long GetNummerFromRechnung(int rechnungsID) {
            string sql = $@"
SELECT Nummer
FROM GBRechnung
WHERE ID = {rechnungsID}
";
            return GBDB.Instance.ExecuteScalar<long>(sql);
        }

        /// <summary>
        /// Links the new process to the reserved storno number and the document the assistant
        /// created, with a remark naming the cancelled invoice.
        /// </summary>
        private int SaveNewVorgang() {
            Vorgang vorgang = new Vorgang(null) {
                AuftragId = Convert.ToInt32(this.Auftrag.SelectedValue),
                AdresseId = Convert.ToInt32(this.Adresse.SelectedValue),
                VorgangsartId = (int)Contracts.Vorgangsart.Stornierung,
                Korrespondenznr = stor.StornoRechnungsNr,
                DokumentId = Convert.ToInt32(ass.DocumentID),
                Bemerkung = "Stornierung der Rechnungsnr. " + stor.StornierteRechnungsNummer
            };
            return vorgang.Save();
        }

        /// <summary>
        /// Copies the old invoice row with the new number, a link to the old invoice and the new
        /// process. The date is the current Central European time cut to whole seconds. The firm
        /// falls back to the assignment's firm when the invoice has none. The second statement
        /// returns the new identity.
        /// </summary>
        private int InsertIntoRechnung(int vorgangID) {
            string sql = $@"
insert into GBRechnung (Nummer,#Rechnung#storniert,#Auftrag,#Vorgang,Datum,öffentlich_rechtlich,koDatum,koLand,Buchungszeichen,Rechnungsansatz,UstAlt,#Firma) 
select {stor.StornoRechnungsNr},{Rechnung.SelectedValue},#Auftrag,{vorgangID},CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'),öffentlich_rechtlich,koDatum,koLand,Buchungszeichen,Rechnungsansatz,UstAlt,ISNULL(GBRechnung.#Firma ,GBAuftrag.#Firma) #Firma
from GBRechnung 
join gbauftrag on GBAuftrag.ID=#Auftrag
where GBRechnung.ID={Rechnung.SelectedValue};
select coalesce(Scope_Identity(),@@IDENTITY)";

            return GBDB.Instance.ExecuteScalar<int>(sql);
        }

        private int GetFirmaFromRechnung(int id)
            => GBDB.Instance.ExecuteScalar<int>("SELECT #FIRMA FROM GBRechnung WHERE ID=?", [id]);

        /// <summary>
        /// First writes one type -3 booking of the negated total on the old invoice, which is what
        /// excludes it from the list. Then it copies the old invoice's bookings to the new invoice,
        /// read after that booking is saved.
        /// </summary>
        private void InsertStornoBuchungen(int neueRechID) {
            GBBuchung buchung = new GBBuchung();
            {
                buchung.C_Rechnung = (int?)Rechnung.SelectedValue;
                buchung.Datum = DateTime.Now;
                buchung.Betrag = -Betrag.Value;
                buchung.C_Konto = 1;
                buchung.UStSatz = 0;
                buchung.C_Buchungsart = -3;
                buchung.buchen = false;
                buchung.C_Firma = GetFirmaFromRechnung(neueRechID);
            }

            BuchungsStore buchStore = new BuchungsStore(GBDB.Instance, GBForm.GEObüroParameter);
            buchStore.SaveBuchung(
                buchung,
                "#Rechnung,Datum,Betrag,#Konto,Ustsatz,#Buchungsart,Buchen,#Firma, Signatur"
            );

            var buchungen = GetStornoBuchungenFrom((int)Rechnung.SelectedValue, neueRechID);
            buchStore.BulkBuchungen(
                "#rechnung,datum,betrag,#konto,ustsatz,#Buchungsart,buchen, #Firma, Signatur",
                buchungen
            );
        }

        /// <summary>
        /// Copies every booking except payments (type -1) with the amount negated. Each date is
        /// raised to now when it lies in the past. Type -3 rows are marked not to be booked, all
        /// others to be booked.
        /// </summary>
        private DataTable GetStornoBuchungenFrom(int alteRechnungsId, int neueRechID) {
            string sql = $@"
select
	{neueRechID} #Rechnung,
	case when datum > CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') then datum else CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') end Datum,
	-betrag Betrag,
	#konto,
	ustsatz,
	#Buchungsart,
	cast(case when #buchungsart=-3 then 0 else 1 end as bit) buchen,
	#Firma,
	Signatur
from GBBuchung
where #Rechnung={alteRechnungsId} and #Buchungsart<>-1
";
            var dt = new DataTable();
            using (var adapter = GBDB.Instance.CreateDataAdapter(sql))
                adapter.Fill(dt);
            return dt;
        }


        /// <summary>
        /// Clears #Rechnung#angerechnet_in on every invoice that points to rechID.
        /// </summary>
        private void ReactivateVZAs(int rechID) {
            string sql = $@"
update GBRechnung
set #Rechnung#angerechnet_in = null
where #Rechnung#angerechnet_in={rechID};
";
            GBDB.Instance.ExecuteNonQuery(sql);
        }
    }
}
