/*
 * Collects a cost bearer, an amount, a net flag and a VAT category for an advance-payment request,
 * then prints and books it through a correspondence assistant. vorschussFordern first validates
 * with CheckAll, then builds the Vorschuss symbol object and the Vorgang, then checks XRechnung
 * readiness, and only then opens the assistant. The assistant's transaction events do the storing:
 * the first draws the next invoice number, the second saves the Vorgang, the GBRechnung row, two
 * GBBuchung rows and, where the address wants one, the e-invoice. The fields vorsch, v, ustSatz
 * and ass carry state between these steps, and preview runs skip every write. The
 * IXRechnungParameter members read the same state.
 */
using VELVORA.Core;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Abrechnungsmodule.Initializer;
using VELVORA.GEObüro.BL.ERechnung;
using VELVORA.GEObüro.Contracts.Buchungen;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.ERechnung;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Data.RTF.Symbols;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.OleDb;
using System.Windows.Forms;
using VELVORA.GEObüro.Domain;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class GBVorschuss : GEObüro.Windows.Forms.Controls.SchriftverkehrsControl, GEObüro.Contracts.Data.ERechnung.IXRechnungParameter
	{
		#region Member Felder
		private GBLabel gbLabel1;
		private GBLabel gbLabel36;

		private VELVORA.Core.Forms.Controls.GBCheckBox is_Netto;

		private GBComboBoxAdresse Kostenträger;
		private VELVORA.Core.Forms.Controls.GBCurrencyTextBox Betrag;
		private VELVORA.Core.Forms.Controls.BaseComboBox USTSatz;
		private GBLabel gbLabel2;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion
		/// <summary>
		/// The member order matters: SetUstSatz maps the combo's SelectedIndex 0 to the normal
		/// rate, 1 to the reduced rate and any other index to zero.
		/// </summary>
		[TypeConverter(typeof(VELVORA.Core.ComponentModel.GenericEnumConverter))]
		private enum USTSatzArten
		{
			[ml_Description(4858, "normal")]
			normal,
			[ml_Description(4859, "ermäßigt")]
			ermäßigt,
			[ml_Description(938, "keine")]
			keine
		}

		/// <summary>
		/// Built in CreateVorschussRtfSymbole for each request; the transaction handlers and the
		/// XRechnung properties read amount, invoice number and totals from it.
		/// </summary>
		private GEObüro.Data.RTF.Symbols.Vorschuss vorsch;
		private Vorgang v;
		/// <summary>
		/// Set by SetUstSatz; stored on every booking and passed as the rate of the single
		/// XRechnung position.
		/// </summary>
		private float ustSatz;

		private readonly XRechnungController xRechnungController;

		/// <summary>
		/// Exists only while vorschussFordern runs; the handlers and AuftragsNummer dereference it,
		/// so they work only during that time.
		/// </summary>
		private GBSchriftverkehrAssistent ass;

		public GBVorschuss(XRechnungController xRechnungController)
		{
			this.xRechnungController = xRechnungController;

			// Dieser Aufruf ist für den Windows Form-Designer erforderlich.
			InitializeComponent();
			// Fills the combo from the enum, so the combo's indices follow the enum's member
			// order.
			this.USTSatz.SetDataSourceFor(typeof(USTSatzArten));

			new CloseFormOnFirmaChangedInitializer(this);
		}

		/// <summary>
		/// When the address needs no XRechnung output this is true at once; otherwise the invoice
		/// data is built and verified up front, so errors show before an invoice number is drawn.
		/// </summary>
		private bool IsSetCorrectlyForXRechnung()
			=> !this.xRechnungController.HasAdresseXRechnungAusgabe()
				|| this.CanCreateXRechnung();

		private bool CanCreateXRechnung()
		{
			try
			{
				var invoice = this.xRechnungController.CreateXRechnungData(() => GEObüro.Data.RTF.Symbols.Adresse.UsePostfach);
				this.xRechnungController.Verify(invoice);

				return true;
			}
			catch (FailedException ex)
			{
				this.ErrorMessage(ex.Message);
				return false;
			}
		}
		#region Vom Komponenten-Designer verwaltete Windows Form-Designeranpassung

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBVorschuss));
			this.Kostenträger = new VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxAdresse();
			this.gbLabel1 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
			this.gbLabel36 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
			this.is_Netto = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.Betrag = new VELVORA.Core.Forms.Controls.GBCurrencyTextBox();
			this.USTSatz = new VELVORA.Core.Forms.Controls.BaseComboBox();
			this.gbLabel2 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
			this.SuspendLayout();
			// 
			// Kostenträger
			// 
			resources.ApplyResources(this.Kostenträger, "Kostenträger");
			this.Kostenträger.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
			this.Kostenträger.Name = "Kostenträger";
			// 
			// gbLabel1
			// 
			resources.ApplyResources(this.gbLabel1, "gbLabel1");
			this.gbLabel1.Name = "gbLabel1";
			// 
			// gbLabel36
			// 
			resources.ApplyResources(this.gbLabel36, "gbLabel36");
			this.gbLabel36.Name = "gbLabel36";
			// 
			// is_Netto
			// 
			resources.ApplyResources(this.is_Netto, "is_Netto");
			this.is_Netto.Checked = false;
			this.is_Netto.Name = "is_Netto";
			// 
			// Betrag
			// 
			resources.ApplyResources(this.Betrag, "Betrag");
			this.Betrag.Format = "C";
			this.Betrag.Name = "Betrag";
			// 
			// USTSatz
			// 
			resources.ApplyResources(this.USTSatz, "USTSatz");
			this.USTSatz.Name = "USTSatz";
			// 
			// gbLabel2
			// 
			resources.ApplyResources(this.gbLabel2, "gbLabel2");
			this.gbLabel2.Name = "gbLabel2";
			// 
			// GBVorschuss
			// 
			this.Controls.Add(this.gbLabel2);
			this.Controls.Add(this.Betrag);
			this.Controls.Add(this.is_Netto);
			this.Controls.Add(this.gbLabel36);
			this.Controls.Add(this.USTSatz);
			this.Controls.Add(this.Kostenträger);
			this.Controls.Add(this.gbLabel1);
			this.Name = "GBVorschuss";
			resources.ApplyResources(this, "$this");
			this.Controls.SetChildIndex(this.gbLabel1, 0);
			this.Controls.SetChildIndex(this.Kostenträger, 0);
			this.Controls.SetChildIndex(this.USTSatz, 0);
			this.Controls.SetChildIndex(this.gbLabel36, 0);
			this.Controls.SetChildIndex(this.is_Netto, 0);
			this.Controls.SetChildIndex(this.Betrag, 0);
			this.Controls.SetChildIndex(this.gbLabel2, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public override void SetSelect(VELVORA.Core.Forms.Controls.SelectEventArgs e)
		{
			_currentelem = e;
			// Lists addresses linked with Adresstyp 4 either to the selected Auftrag or, when that
			// Auftrag is a section (abschnitt not null), to its Hauptauftrag.
			Kostenträger.Filter =
				@"GBadresse.id in (select #Adresse from GBAuftragAdresse where #Adresstyp=4 and (#Auftrag={0} or #Auftrag=(select #Auftrag#Hauptauftrag from GBAuftrag where abschnitt is not null and id={0})))"._Format(
					e.ElementId);
			Kostenträger.Requery();
			// The first match is preselected; with no match the text is cleared so no stale
			// address remains shown.
			if (Kostenträger.Items.Count > 0)
				Kostenträger.SelectedIndex = 0;
			else
				Kostenträger.Text = "";
		}

		protected override void DoPrint(bool voransicht)
		{
			vorschussFordern(voransicht);
		}

		/// <summary>
		/// Returns true when input is invalid, so callers abort on true. Example: a cost bearer is
		/// chosen but Betrag is 0, so the amount message shows and the method returns true. The
		/// credit-limit check returns true without raising a message here.
		/// </summary>
		public override bool CheckAll()
		{
			if (Kostenträger.SelectedValue == null)
			{
				this.ErrorMessage(Kostenträger, ml.ml_string(2584, "Wählen Sie zunächst einen Kostenträger aus!"));
				return true;
			}
			else if (Betrag.Value == 0.0M)
			{
				this.ErrorMessage(Betrag, ml.ml_string(2585, "Geben Sie zunächst einen Betrag ein!"));
				return true;
			}
			else if (VELVORA.GEObüro.AuftragAdresse.Behaviors.PrüfeAdresseAufKreditwürdigkeitBeiKostenträger.KreditÜberschritten((int)Kostenträger.SelectedValue, Betrag.Value))
			{
				return true;
			}

			return base.CheckAll();
		}

		/// <summary>
		/// Yields -1 when no cost bearer is selected or its value is not an int.
		/// </summary>
		private int AdressId => (Kostenträger.SelectedValue as int?).GetValueOrDefault(-1);

		private void vorschussFordern(bool voransicht)
		{
			if (CheckAll())
				return;
			// The symbols are built before the XRechnung check, so vorsch and ustSatz already
			// reflect the current input when that check runs.
			CreateVorschussRtfSymbole();
			if (!IsSetCorrectlyForXRechnung())
			{
				return;
			}

			try
			{
				// The finally block closes, disposes and clears ass whether printing succeeds or
				// throws.
				ass = getNewSchriftverkehrsAssistent(false);
				ass.BeforeTransactionStarted += ass_BeforeTransactionStarted;
				ass.AfterTransactionStarted += OnTransactionStart;
				// Puts the Rechnung folder under the template path in front of the existing search
				// path, separated by a semicolon.
				ass.Suchpfad = GEObüroMain.GBEinstellungen.Vorlagenpfad + @"Rechnung\" + ";" + ass.Suchpfad;
				ass.AddMacroFileFromInstall("rechrtf.mak");

				vorsch.Init(this.ass);
				ass.AddObjekt(vorsch);

				ass.Show();

				// These values are set after Show; the transaction handlers read order and address
				// back from ass.
				ass.Auftrag.ID = this.AuftragId;
				ass.Auftrag.SetKorrespondenznr = false;
				ass.Adresse.ID = this.AdressId;
				ass.Adresstyp = "Kostenträger";
				ass.DoRtfFile("Vorschussanforderung.rtf", voransicht);
			}
			finally
			{
				ass.Close();
				ass.Dispose();
				ass = null;
			}

			return;
		}

		private void CreateVorschussRtfSymbole()
		{
			// The rate must be set first because the Vorschuss constructor takes it.
			SetUstSatz();
			vorsch = new GEObüro.Data.RTF.Symbols.Vorschuss(this.Betrag.Value, this.is_Netto.CheckState == CheckState.Checked, this.ustSatz);

			v = new Vorgang(null);
			v.VorgangsartId = (int)Contracts.Vorgangsart.Vorschussanforderung;
			// Frist is read after VorgangsartId is set, and SpeichereVorgang later copies
			// RechFrist back onto the same Vorgang.
			vorsch.RechFrist = v.Frist;
		}

		/// <summary>
		/// Example: index 1 gives UmsatzsteuerErmäßigt; index 2, or -1 with nothing selected, gives
		/// 0.
		/// </summary>
		private void SetUstSatz()
		{
			if (this.USTSatz.SelectedIndex == 0)
			{
				this.ustSatz = GEObüroMain.GBEinstellungen.Umsatzsteuer;
			}
			else if (this.USTSatz.SelectedIndex == 1)
			{
				this.ustSatz = GEObüroMain.GBEinstellungen.UmsatzsteuerErmäßigt;
			}
			else
			{
				this.ustSatz = 0.0f;
			}
		}

		private void ass_BeforeTransactionStarted(object sender, System.EventArgs e)
		{
			if (ass.Voransicht)
				return;

			VELVORA.GEObüro.Parameter.GEObüroEinstellungen.aktuelleFirma = ass.Auftrag.Firma();
			// Post-increment: if the setting holds 1000, this invoice gets 1000 and the setting
			// becomes 1001. Preview runs return earlier and draw no number.
			vorsch.RechnungsNummer = GEObüroMain.GBEinstellungen.Rechnungsnummer++;
		}

		private void OnTransactionStart(object o, System.EventArgs e)
		{
			if (ass.Voransicht)
				return;
			SetSchriftverkehrsAssistentTitel();

			// The Vorgang id links the invoice row, and the invoice id in turn links both bookings
			// and the e-invoice, so this order is required.
			int vorgangID = SpeichereVorgang(this.vorsch.RechnungsNummer);
			int rechnungID = SpeichereRechnung(this.vorsch.RechnungsNummer, vorgangID, this.vorsch.BuchungsZeichen);
			int konto = GetKonto();
			speichereBuchung(rechnungID, vorsch.VorschussNetto, konto, GEObüro.Contracts.Buchungen.BuchungsArt.Erlös);
			// Net amount goes to the revenue account, VAT to the Erlösart account with geoKonto
			// -1.
			speichereBuchung(rechnungID, vorsch.VorschussMwSt, GetKonto(-1), GEObüro.Contracts.Buchungen.BuchungsArt.Umsatzsteuer);
			WriteERechnung(rechnungID);
		}

		private void WriteERechnung(int rechnungId)
		{
			// The data is built even when it is not written; RechnungsNummer and RechnungsDatum
			// come from SpeichereRechnung, which must run first.
			var invoice = this.xRechnungController.CreateXRechnungData(() => GEObüro.Data.RTF.Symbols.Adresse.UsePostfach);

			if (this.xRechnungController.HasAdresseXRechnungAusgabe())
			{
				invoice.RechnungsId = rechnungId;
				invoice.AuftragsId = this.AuftragId;
				invoice.Rechnungsnummer = this.RechnungsNummer.Value.ToString();
				invoice.Rechnungsdatum = this.RechnungsDatum.Value;
				this.xRechnungController.CreateVorschussToAblageAndDruckliste(invoice);
			}
		}

		private void SetSchriftverkehrsAssistentTitel()
		{
			ass.Text = ass.Text + " " + vorsch.RechnungsNummer;
		}

		/// <summary>
		/// Tries the Erlösart with geoKonto -2; if that fails, falls back to the Erlöskonto of the
		/// order's Auftragsart, and rethrows the first exception if that is null too.
		/// </summary>
		private int GetKonto()
		{
			int konto = 0;
			try
			{
				konto = GetKonto(-2);
			}
			catch
			{
				int auftragsart = (int)ass.Auftrag.DataRow["#Auftragsart"];
				string sql = @"
select #Konto#Erlöskonto
from GBAuftragsart
where ID={0}
"._Format(auftragsart);
				int? k = GBDB.Instance.ExecuteScalar<int?>(sql);
				if (k != null)
				{
					konto = k.Value;
				}
				else
					throw;
			}
			return konto;
		}

		/// <summary>
		/// Any exception from the query is replaced by an ApplicationException naming the geoKonto.
		/// </summary>
		public static int GetKonto(int geoKonto)
		{
			try
			{
				string sql = @"
select #Konto
from GBErlösart
where geoKonto={0}
"._Format(geoKonto);
				return GBDB.Instance.ExecuteScalar<int>(sql);
			}
			catch
			{
				throw new System.ApplicationException(
					ml.ml_string(2586, "Erlösart {0} nicht gefunden")._Format(geoKonto));
			}
		}

		int SpeichereVorgang(long rechnr)
		{
			// Vorgang erfassen
			v.Frist = vorsch.RechFrist;
			v.AuftragId = ass.Auftrag.ID;
			v.AdresseId = ass.Adresse.ID;
			// The document id is copied only when the assistant holds an int.
			if (ass.DocumentID is int)
				v.DokumentId = (int)ass.DocumentID;
			v.Korrespondenznr = rechnr;
			// The value returned by Save is used as the Vorgang id for the invoice row.
			return v.Save();
		}

		int GetFirmaFromRechnung(int id)
		{
			string sql = @"
SELECT #FIRMA
FROM GBRechnung
WHERE ID=?
";
			return GBDB.Instance.ExecuteScalar<int>(sql, id);
		}

		private DateTime? RechnungsDatum { get; set; }
		private long? RechnungsNummer { get; set; }

		int SpeichereRechnung(long rechnr, int vorgangID, string buchungszeichen)
		{
			// Rechnung erfassen
			RechnungsDatum = DateTime.Today;
			RechnungsNummer = rechnr;

			// effektive Insert-Statement
			string sql = @"
insert into GBRechnung (Nummer,#Auftrag,#Vorgang,Datum,koLand,öffentlich_rechtlich,UstAlt,#Firma, Buchungszeichen)
values (?,?,?,?,?,?,0,?,?);
select coalesce(Scope_Identity(),@@IDENTITY)
";
			OleDbCommand rechne = GBDB.Instance.CreateCommand(sql);
			rechne.Parameters.Add(GBDB.Instance.CreateParameter(RechnungsNummer.Value));
			rechne.Parameters.Add(GBDB.Instance.CreateParameter(ass.Auftrag.ID));
			rechne.Parameters.Add(GBDB.Instance.CreateParameter(vorgangID));
			rechne.Parameters.Add(GBDB.Instance.CreateParameter(RechnungsDatum));
			// koLand gets the literal "VSA" and öffentlich_rechtlich is false for every advance
			// invoice.
			rechne.Parameters.Add(GBDB.Instance.CreateParameter("VSA"));
			rechne.Parameters.Add(GBDB.Instance.CreateParameter(false));

			var firma = new Firma(null);
			rechne.Parameters.Add(GBDB.Instance.CreateParameter(firma.GetCurrentFirmaId()));
			rechne.Parameters.Add(GBDB.Instance.CreateParameter(buchungszeichen));

			object o = rechne.ExecuteScalar();
			// A null or DBNull result means no id came back, and this becomes an exception.
			if (o != null && o != DBNull.Value)
			{
				return Convert.ToInt32(o);
			}
			else
				throw new System.Exception(ml.ml_string(2587, "Rechnung konnte nicht gespeichert werden"));
		}
		/// <summary>
		/// Methode zum Speichern der Buchungen
		/// </summary>
		void speichereBuchung(int rechnungID, decimal betrag, int konto, BuchungsArt buchungsart)
		{
			try
			{
				var bu = new GBBuchung()
				{
					C_Rechnung = rechnungID,
					Datum = DateTime.Now,
					Betrag = betrag,
					C_Konto = konto,
					UStSatz = ustSatz,
					C_Buchungsart = (int)buchungsart,
					buchen = true
				};
				// The company is read from the saved invoice row, so each booking carries the
				// invoice's company.
				bu.C_Firma = GetFirmaFromRechnung(bu.C_Rechnung.Value);
				// Signing runs after every other field is set, and the signature is inserted with
				// those same values.
				VELVORA.GEObüro.DAL.BuchungSigner.Sign(bu);
				string sql = @"
INSERT INTO GBBuchung (#Rechnung, Datum, Betrag, #Konto, USTSatz, #Buchungsart, buchen,#Firma,Signatur)
VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?);
";
				using (OleDbCommand cmd = GBDB.Instance.CreateCommand(sql))
				{
					cmd.Parameters.Add(GBDB.Instance.CreateParameter(bu.C_Rechnung));
					cmd.Parameters.Add(GBDB.Instance.CreateParameter(bu.Datum));
					cmd.Parameters.Add(GBDB.Instance.CreateParameter(bu.Betrag));
					cmd.Parameters.Add(GBDB.Instance.CreateParameter(bu.C_Konto));
					cmd.Parameters.Add(GBDB.Instance.CreateParameter(bu.UStSatz));
					cmd.Parameters.Add(GBDB.Instance.CreateParameter(bu.C_Buchungsart));
					cmd.Parameters.Add(GBDB.Instance.CreateParameter(bu.buchen));
					cmd.Parameters.Add(GBDB.Instance.CreateParameter(bu.C_Firma));
					cmd.Parameters.Add(GBDB.Instance.CreateParameter(bu.Signatur));
					cmd.ExecuteNonQuery();
				}
			}
			catch
			{
				throw new System.Exception(ml.ml_string(2588, "Buchung  konnte nicht gespeichert werden"));
			}
		}

		#region IXRechnungParameter Members

		public string AuftragsNummer => ass.Auftrag.Auftragsnummer(null);

		/// <summary>
		/// Value throws InvalidOperationException when no invoice sender address is configured.
		/// </summary>
		public int SellerAdressId => GEObüroMain.GBEinstellungen.GetRechnungsAbsenderAdresse().Value;

		public int BuyerAdressId => this.AdressId;

		/// <summary>
		/// Parses the id of the element last passed to SetSelect.
		/// </summary>
		public int AuftragId => Convert.ToInt32(_currentelem.ElementId);

		public bool IsÖrf => false;

		/// <summary>
		/// The whole advance is one position named "Pauschale" with quantity 1 at the net amount.
		/// </summary>
		public IEnumerable<VELVORA.GEObüro.Contracts.Data.ERechnung.IXRechnungRechnungsposition> Rechnungspositionen
			=> new List<XRechnungRechnungsposition>()
			{
					new XRechnungRechnungsposition(
							name: "Pauschale",
							einzelpreis: this.vorsch.VorschussNetto,
							ustSatz: Convert.ToDecimal(this.ustSatz),
							anzahlInRechnungGestellt: 1)
			};

		/// <summary>
		/// With no charges or allowances the VAT base equals net, nothing is paid yet, and the
		/// outstanding amount equals the gross total.
		/// </summary>
		public VELVORA.GEObüro.Contracts.Data.ERechnung.IXRechnungSummen XRechnungSummen
			=> new XRechnungSummen(
					summeNetto: this.vorsch.VorschussNetto,
					summeDokumentenAbgaben: 0,
					summeNettoNachlässe: 0,
					summeUstBasis: this.vorsch.VorschussNetto,
					summeUst: this.vorsch.VorschussMwSt,
					summeRechnungGesamt: this.vorsch.VorschussSumme,
					betragBereitsGezahlt: 0,
					betragAusstehend: this.vorsch.VorschussSumme);

		#endregion
	}
}
