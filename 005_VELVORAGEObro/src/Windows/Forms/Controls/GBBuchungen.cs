/*
 * Lists bookings from GBBuchung, left-joined to invoices, orders, processes and incoming invoices.
 * The list is filtered by the firm chosen in the main form's filter combobox and is re-queried
 * whenever that filter changes. SetSelect builds the query, and AfterSelect negates the Betrag1
 * display copy. SaveChanges negates edited values back into Betrag and then saves through a
 * narrowed single-table select. The export button runs a booking export in its own Autofac
 * container; each time the export reports a written file, a second instance of this class is built
 * with an extra join limiting it to the exported bookings, and that instance is printed.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Autofac;
using VELVORA.GEObüro;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.ML;
using VELVORA.Core.Data;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;
using DevExpress.XtraEditors;
using System.Linq;
using System.ComponentModel;

namespace VELVORA.GEObüro.Windows.Forms.Controls {
  /// <summary>
  /// Summary description for GBBuchungen.
  /// </summary>
  public class GBBuchungen : GBBasisListe {
    /// <summary>
    /// Serves both as the logger entry name and as the name passed to FormDetail when the
    /// balance-check detail form is opened.
    /// </summary>
    private const String STR_Saldenprüfung = "Saldenprüfung";

    private VELVORA.Core.Forms.Controls.GBButton btnSaldenprüfung;
    private VELVORA.Core.Forms.Controls.GBButton btnExport;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    /// <summary>
    /// Appended to the title by getTitel; it is only filled on the temporary copy created for
    /// printing.
    /// </summary>
    private String titelZusatz="";
    /// <summary>
    /// Spliced into the SQL between the joins and the where clause; it stays empty for the normal
    /// list and holds the export-restricting JOIN on the print copy.
    /// </summary>
    private String buchungsJoin="";

    public GBBuchungen() {
      // Diese Seite substituiert Buchungsarten
      MappingHeaderTextHash.Add("BETRAG1", ml.ml_string(1073, "Betrag"));
      MappingHeaderTextHash.Add("#RECHNUNG", ml.ml_string(2231, "GEObüro Rechnung"));
      MappingHeaderTextHash.Add("RECHNUNGSNR", ml.ml_string(2233, "andere Rechnung"));
      MappingHeaderTextHash.Add("USTSATZ", "Ust-Satz");

      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      StandardQuer=true;
      // wegen dem falschen Zusammenhang zwischen Beträgen und Rechnungsstatus ist neu-Anlegen nicht möglich
      DataGrid.AllowNew=false;

      // The export button is enabled only when the license reports the BS_FIBU module.
      btnExport.Enabled = GEObüroMain.LizenzManager.Module.BS_FIBU;

      // This subscription must be paired with the removal in Dispose, because the main form's
      // combobox outlives this control.
      if (GEObüroMain.gbform.FirmaFilterCombobox != null) {
        GEObüroMain.gbform.FirmaFilterCombobox.BarEditItem.EditValueChanged
          += new EventHandler(FirmaFilterCombobox_SelectedIndexChanged);
      }
    }

    protected override void Dispose(bool disposing) {
      // A new delegate for the same method and target compares equal, so this removes the handler
      // added in the constructor.
      if (GEObüroMain.gbform.FirmaFilterCombobox != null) {
        GEObüroMain.gbform.FirmaFilterCombobox.BarEditItem.EditValueChanged
          -= new EventHandler(FirmaFilterCombobox_SelectedIndexChanged);
      }

      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Vom Windows Form Designer generierter Code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBBuchungen));
      this.btnSaldenprüfung = new VELVORA.Core.Forms.Controls.GBButton();
      this.btnExport = new VELVORA.Core.Forms.Controls.GBButton();
      ((System.ComponentModel.ISupportInitialize)this.Grid).BeginInit();
      ((System.ComponentModel.ISupportInitialize)this.GBControlConvertedLayout).BeginInit();
      this.GBControlConvertedLayout.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)this.layoutControlGroup1).BeginInit();
      ((System.ComponentModel.ISupportInitialize)this.layoutControlGroupAnsicht).BeginInit();
      this.SuspendLayout();
      // 
      // Grid
      // 
      resources.ApplyResources(this.Grid, "Grid");
      // 
      // GBControlConvertedLayout
      // 
      this.GBControlConvertedLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(995, 29, 371, 924);
      this.GBControlConvertedLayout.OptionsFocus.AllowFocusGroups = false;
      this.GBControlConvertedLayout.OptionsFocus.EnableAutoTabOrder = false;
      this.GBControlConvertedLayout.OptionsSerialization.DiscardOldItems = true;
      this.GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
      this.GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemText = false;
      this.GBControlConvertedLayout.Controls.SetChildIndex(this.ansicht, 0);
      this.GBControlConvertedLayout.Controls.SetChildIndex(this.Grid, 0);
      // 
      // btnSaldenprüfung
      // 
      resources.ApplyResources(this.btnSaldenprüfung, "btnSaldenprüfung");
      this.btnSaldenprüfung.Name = "btnSaldenprüfung";
      this.btnSaldenprüfung.UseVisualStyleBackColor = false;
      this.btnSaldenprüfung.Click += new System.EventHandler(this.btnSaldenprüfung_Click);
      // 
      // btnExport
      // 
      resources.ApplyResources(this.btnExport, "btnExport");
      this.btnExport.Name = "btnExport";
      this.btnExport.UseVisualStyleBackColor = false;
      this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
      // 
      // GBBuchungen
      // 
      this.Controls.Add(this.btnExport);
      this.Controls.Add(this.btnSaldenprüfung);
      this.Name = "GBBuchungen";
      this.Controls.SetChildIndex(this.btnSaldenprüfung, 0);
      this.Controls.SetChildIndex(this.btnExport, 0);
      this.Controls.SetChildIndex(this.GBControlConvertedLayout, 0);
      ((System.ComponentModel.ISupportInitialize)this.Grid).EndInit();
      ((System.ComponentModel.ISupportInitialize)this.GBControlConvertedLayout).EndInit();
      this.GBControlConvertedLayout.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)this.layoutControlGroup1).EndInit();
      ((System.ComponentModel.ISupportInitialize)this.layoutControlGroupAnsicht).EndInit();
      this.ResumeLayout(false);

    }
    #endregion


    /// <summary>
    /// Docks both buttons on the right and then runs SetSelect(null), which performs the first load
    /// using the current firm filter.
    /// </summary>
    public override void InitializeForFirstUsage() {
      base.InitializeForFirstUsage();
      AddControlRechts(btnSaldenprüfung);
      AddControlRechts(btnExport);
      SetSelect(null);
    }

    /// <returns>Wenn im Filter eine Firma ausgwählt ist, wird diese zurückgegeben, sonst -1</returns>
    private int GetFirmaID() {
      // Stays -1 only when no firm combobox exists; otherwise the combobox's SelectedValue is
      // unboxed as an int.
      int firmaID = -1;
      if(GEObüroMain.gbform.FirmaFilterCombobox != null) {
        firmaID = (int)GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue;
      }
      return firmaID;
    }
    public override void SetSelect(SelectEventArgs ea) {
      int firmaID = GetFirmaID();
      // For example, firm 3 gives "and (GBBuchung.#Firma=3 or GBAuftrag.#Firma=3)", so a booking
      // matches when either the booking or its order belongs to that firm.
      String firmaWhere = firmaID != -1 ? String.Format("and (GBBuchung.#Firma={0} or GBAuftrag.#Firma={0})", firmaID) : "";

      String sql =
@"
select
	GBBuchung.ID,
	GBBuchung.ID Nr,
	GBRechnung.#Auftrag,
	#Rechnung,
	GBBuchung.RechnungsNr,
	GBBuchung.Datum,
	Betrag,
	Betrag Betrag1,
	#Konto,
	USTSatz,
	GBBuchung.Belegnr,
	Buchungstext,
	#Konto#Gegenkonto,
	ISNULL(GBBuchung.#Kostenstelle, ISNULL(GBEingangsrechnung.#Kostenstelle, GBRechnung.#Kostenstelle)) #Kostenstelle,
	ISNULL(GBVorgang.#Adresse,GBEingangsrechnung.#Adresse) as #Adresse,
	GBBuchung.#Firma
from GBBuchung 
left join GBRechnung on GBRechnung.ID = #Rechnung 
left join GBAuftrag on GBAuftrag.ID = GBRechnung.#Auftrag 
left join GBAuftragsart on GBAuftragsart.ID = #Auftragsart 
left join GBVorgang on GBRechnung.#Vorgang = GBVorgang.ID 
left join GBEingangsrechnung on GBBuchung.#Eingangsrechnung = GBEingangsrechnung.ID 
" + buchungsJoin + @"
where buchen = 1 and (#Buchungsart=-1 or (#rechnung is null and #eingangsrechnung is null)) 
" + firmaWhere + @"
order by GBBuchung.ID desc";

      // ds.Tables[0] exists only after the base select, so the column flags below must be set
      // afterwards.
      base.SetSelect(new SelectEventArgs(sql));
      // Betrag must be writable because SaveChanges assigns it from Betrag1, and assigning to a
      // read-only DataColumn throws.
      ds.Tables[0].Columns["Betrag"].ReadOnly=false;
      // Löschen sollte eigentlich funktionieren, schlägt bislang aber fehlt
      ((CustomDataGrid)Grid).AllowDelete = false;
      ds.Tables[0].Columns["#Kostenstelle"].ReadOnly = false;
    }

    /// <summary>
    /// Negates every Betrag1 value, so a stored Betrag of 100 shows as -100. AcceptChanges then
    /// clears the modified state, which means only the user's own edits count as Modified in
    /// SaveChanges.
    /// </summary>
    protected override void AfterSelect() {
      base.AfterSelect();
      // Beträge aus Sicht des Steuerbüros anzeigen
      foreach (DataRow row in ds.Tables[0].Rows) {
        row["Betrag1"] = -(decimal)row["Betrag1"];
      }
      ds.AcceptChanges();
    }

    // Auf Datenbankebene werden Veränderungen regeltechnisch verhindert; deshalb hier anders als in GBBasisform
    public override void SaveChanges() {
      if (ConfirmMessage(ml.ml_string(2230, "Achtung: Änderungen in diesem Dialog wirken sich nicht auf den Status der zugehörigen Rechnungen/Aufträge aus. Benutzen Sie diesen Dialog ausschließlich, um fehlerhafte Buchungen zu korrigieren. Wollen Sie die Änderungen wirklich speichern ?"), true)) {
        foreach (DataRow row in ds.Tables[0].Rows) {
          if (row.RowState == DataRowState.Modified) {
            // Reverses the display sign: a Betrag1 entry of -120 is stored as Betrag 120.
            row["Betrag"] = -(decimal)row["Betrag1"];
          }
        }

        // The base save runs against a plain select of the writable GBBuchung columns instead of
        // the joined query. The original text is restored afterwards so that later requeries still
        // use the full select.
        String format = da.SelectCommand.CommandText;
        da.SelectCommand.CommandText =
          "select ID, RechnungsNr, Datum, Betrag, USTSatz, Belegnr, Buchungstext, #Konto, #Konto#Gegenkonto, #Kostenstelle from GBBuchung";
        base.SaveChanges();
        da.SelectCommand.CommandText = format;
      }
    }

    /// <summary>
    /// Any change of the firm filter reloads the list with the new firm condition.
    /// </summary>
    private void FirmaFilterCombobox_SelectedIndexChanged(object sender, EventArgs e) {
      Requery();
    }

    private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();
    private void btnSaldenprüfung_Click(object sender, EventArgs e) {
      Logger.LogOpen(STR_Saldenprüfung);
      FormDetail.CreateFormDetail(new SelectEventArgs(STR_Saldenprüfung, null));
    }
    /// <summary>
    /// Betrag gets no column style, so only its negated copy Betrag1 carries one. #Adresse, Nr and
    /// #Rechnung get styles that are fixed as read-only.
    /// </summary>
    protected override CustomDataGridColumnStyle CreateColumnStyle(DataColumn c, CustomDataGridColumnStyle cs) {
      if (c.ColumnName == "Betrag") {
        return null;
      } else {
        cs = base.CreateColumnStyle(c, cs);
        switch (c.ColumnName) {
        case "#Adresse":
        case "Nr":
          cs.ReadOnly = true;
          break;
        case "#Rechnung":
          cs.ReadOnly = true;
          break;
        }
        return cs;
      }
    }

    /// <summary>
    /// Reports every cell as read-only, whatever its column or row.
    /// </summary>
    protected override bool isReadOnly(CustomDataGridColumnStyle cs, DataRowView row) {
      return true;
    }

    private void btnExport_Click(object sender, System.EventArgs e) {

      // Ein Datum wird zum Filtern abgefragt und ggf. eine Voransicht angezeigt
      using (var form = new VELVORA.GEObüro.Windows.Forms.BuchungExportDetailForm()) {
        // Defaults to the first of the current month minus one day, which is the last day of the
        // previous month.
        form.Datum = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddDays(-1);
        if (form.ShowDialog() == DialogResult.OK) {
          if (form.Datum != null) {
            try {
              ExportiereUndDruckeBuchungen(form.Datum.Value, form.Voransicht);
            } catch (System.ApplicationException err) {
              ErrorMessage(err.Message);
            }
          }
        }
      }
      // Reloads the list after the dialog closes, whether or not an export ran.
      Requery();
    }

    private void ExportiereUndDruckeBuchungen(DateTime datum, bool voransicht) {
      // Each export builds and disposes its own container, so the modules receive this call's
      // preview flag and date.
      var builder = new Autofac.ContainerBuilder();
      builder.RegisterModule(new AutoFacModules.DataExportModule(true));
      builder.RegisterModule(new AutoFacModules.BuchungsExportModule(voransicht, 
        VELVORA.GEObüro.Contracts.Buchungen.ExportArt.Rechnungen, datum));
      try {
        using (var container = builder.Build()) {
          var export = container.Resolve<GEObüro.IO.Buchungen.BuchungExport>();
          // The handler prints the overview of the exported bookings each time the exporter raises
          // BuchFileWritten during Export.
          export.BuchFileWritten += buch_BuchFileWritten;
          export.Export(voransicht);
        }
      } catch (System.Exception e) {
        // Any exception from building, resolving or exporting is shown to the user and not
        // rethrown.
        CoreFactory.CreateUserCommunicator(this.FindForm()).Error("Buchungsexport", e);
      }
    }

    void buch_BuchFileWritten(object sender, EventArgs e) {
      PrintBuchungsübersicht((GEObüro.IO.Buchungen.BuchungExport)sender);
    }

    private void PrintBuchungsübersicht(GEObüro.IO.Buchungen.BuchungExport buch) {
      // "select".Length is 6, so 8 characters are cut: the keyword plus two following characters.
      // What remains is appended after "GBBuchung.ID #Buchung," to form a derived table.
      int startOfSelect = "select".Length + 2;

      // den Operation-Typ wegtrimmen, um einen Inline-View zu bilden
      var derivate0 = buch.Exporter.RechnungsBuchungen[0].GetSelect().Substring(startOfSelect);
      var derivate1 = buch.Exporter.RechnungsBuchungen[1].GetSelect().Substring(startOfSelect);
      var derivate2 = buch.Exporter.RechnungsBuchungen[2].GetSelect().Substring(startOfSelect);
      // The three selects are combined with UNION ALL into one list of booking IDs. Joining that
      // list onto GBBuchung limits the print copy to the bookings just exported, so
      // RechnungsBuchungen must hold at least three entries.
      string selectString = String.Format(@"
JOIN 
(SELECT #Buchung 
FROM (
SELECT GBBuchung.ID #Buchung,{0}
) b
UNION ALL
SELECT #Buchung 
FROM (
SELECT GBBuchung.ID #Buchung,{1}
) c
UNION ALL
SELECT #Buchung 
FROM (
SELECT GBBuchung.ID #Buchung,{2}
) d
) buchungen ON buchungen.#Buchung=GBBuchung.ID",
                                  derivate0,
                                  derivate1,
                                  derivate2);
      // The print copy shares this control's Settings and gets its own buchungsJoin. Its
      // constructor subscribes to the firm combobox and its disposal unsubscribes, which the using
      // block guarantees.
      using (var form = new GBBuchungen {
        Parent = this, 
        buchungsJoin = selectString,
        Settings = this.Settings
      }) {
        form.SetSelect(null);

        form.titelZusatz=" bis "+buch.Exporter.Datum.ToShortDateString();
        int firmaID = GetFirmaID();
        // The firm name is looked up and added to the title only for positive IDs, so -1 adds
        // nothing.
        if (firmaID > 0) {
          String firmaName = DbConnectorExtension.CreateCommand(GBDB.Instance, "SELECT Name FROM GBFirma WHERE ID = " + firmaID).ExecuteScalar().ToString();
          form.titelZusatz += String.Format(" ({0})", firmaName);
        }
        form.OnDrucken();
      }
    }

    public override string getTitel() {
      // titelZusatz is empty on the normal list, and on the print copy it adds " bis " plus the
      // export date and the firm name.
      return ml.ml_string(2427, "Liste der Buchungen")+titelZusatz;
    }

    private void b_Click(object sender, System.EventArgs e) {
      // Leaves the form open when the IsBSMULTINOhneFirmenauswahl check returns true.
      if (GEObüroMain.IsBSMULTINOhneFirmenauswahl(true)) {
        return;
      }

      // Closes the form that holds the clicked control and reports OK as the dialog result.
      Control b=sender as Control;
      b.FindForm().DialogResult=DialogResult.OK;
      b.FindForm().Close();
    }
  }
}
