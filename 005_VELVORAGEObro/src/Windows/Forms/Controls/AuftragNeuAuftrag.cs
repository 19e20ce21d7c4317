/*
 * Wizard step that collects the data for a new order (Auftrag) and writes it to the database.
 * Choosing an order type, on leaving its combo box or through the next-number button, fills in the
 * number, subject and counter state from that type's numbering data. Save uses that state to
 * advance the counter when the number was not typed by hand. Save checks the type and number, then
 * inside one transaction inserts the order, a process record, an optional remark, the parcel rows,
 * user data and planning, storing the new ID in AuftragNeu.AuftragID. The map button places a
 * marker and keeps the coordinate fields in step with later marker moves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VELVORA.Core;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.IO;
using VELVORA.GEObüro.Auftrag.Forms;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.DAL.OleDb;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.GeoMap;
using VELVORA.GEObüro.ML;
using VELVORA.Trafo;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public partial class AuftragNeuAuftrag : WizardStep
    {
        /// <summary>
        /// Set from GBDB.Instance only outside design mode, so it stays null in the designer; used
        /// by every insert and query here except the Vorgang save and the transaction calls.
        /// </summary>
        private readonly IDbConnector connector;
        private readonly IUserCommunicator userCommunicator;
        /// <summary>
        /// Guards OnCreateControl so the currency fields are zeroed only on the first call.
        /// </summary>
        private bool isCreateControl;

        /// <summary>
        /// Everything that touches the database or global settings sits inside the design-mode
        /// check, because the designer has no connection or main form.
        /// </summary>
        public AuftragNeuAuftrag()
        {
            userCommunicator = CoreFactory.CreateUserCommunicator(this);

            InitializeComponent();
            if (Designer.DesignMode == false)
            {
                Projekt.DoubleClick += Combo_Click;
                Projekt.Filter = "ausblenden=0";
                Mitarbeiter_verantwortlich.DoubleClick += Combo_Click;
                Auftragsart.DoubleClick += Combo_Click;
                connector = GBDB.Instance;
                // The user-data control is built here rather than in InitializeComponent because
                // its constructor needs the connector; its Selected event goes to the same handler
                // as the parcel list.
                AuftragUserdaten = new GBAuftragUserdaten(connector);
                AuftragUserdaten.EnableUmbruch = false;
                AuftragUserdaten.Dock = DockStyle.Fill;
                AuftragUserdaten.TabIndex = 20;
                groupBoxZusAuftragsdaten.Controls.Add(AuftragUserdaten);
                AuftragUserdaten.Selected += Elem_Selected;
                // Each MaxLength comes from the width of the matching GBAuftrag column, so typed
                // text cannot exceed what the insert in SaveAuftrag can store; each call runs one
                // schema query.
                Nummer.MaxLength = GetMaxFieldLength("Nummer");
                Objekt.MaxLength = GetMaxFieldLength(ObjektName);
                Lage.MaxLength = GetMaxFieldLength("Lage");
                Mitarbeiter_verantwortlich.FirmaFilterActive = false;
                // Uses += so the condition is appended to whatever filter text the combo already
                // holds.
                Mitarbeiter_verantwortlich.Filter += "#Mitarbeitergruppe<>1";
                GBComboBoxMitarbeiter.SetContextMenuForDefaultVerantwortlicher(Mitarbeiter_verantwortlich);
                // Defaults the date to now; the same value is later used for the Vorgang record
                // and the planning.
                Datum.Value = DateTime.Now;
                SupportsAccept = false;

                dropDownButtonVisualisierung.Click += (_, __) => OnVisualisieren();

                // In IngModus the building value, the parcel panel and its splitter are hidden,
                // and every panel3 control lower than Gebäudewert moves up 24 pixels to close the
                // gap; for example, a control at Top 120 with Gebäudewert at Top 96 moves to 96.
                if (GEObüroMain.GBEinstellungen.IngModus)
                {
                    gbLabel4.Visible = false;
                    Gebäudewert.Visible = false;
                    panel1.Visible = false;
                    splitter2.Visible = false;
                    foreach (Control c in panel3.Controls)
                    {
                        if (c.Top > Gebäudewert.Top)
                        {
                            c.Top -= 24;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Order type ID taken from the numbering data in Auftragsart_Leave and passed to
        /// IncrementAuftragsnummer when an automatic number is saved.
        /// </summary>
        private int CounterID;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets both currency fields to 0 once; the isCreateControl flag makes any later call leave
        /// entered values alone.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            if (Designer.DesignMode)
            {
                return;
            }

            if (isCreateControl)
            {
                return;
            }

            isCreateControl = true;

            Bodenwert.Value = Gebäudewert.Value = 0m;
        }

        /// <summary>
        /// Shared by the parcel list and the user-data control: opens the MDI form for the selected
        /// element type and ID.
        /// </summary>
        private void Elem_Selected(object sender, SelectEventArgs args)
        {
            GEObüroMain.gbform.ShowMdiForm(args.ElementTyp, args.ElementId);
        }


        protected override void OnEnter(EventArgs e)
        {
            // Kurzzeitig AcceptButton deaktivieren um TextEditBroweser bedienen zu können 
            FindForm().AcceptButton = null;

            base.OnEnter(e);
        }

        /// <summary>
        /// Binds the parcel list to the GBAuftragGemarkung rows of the current
        /// AuftragNeu.AuftragID; the second SelectEventArgs wraps the first and adds the column
        /// query. AllowNew lets the user add rows, which SaveFlurstücke inserts later.
        /// </summary>
        protected override void OnFirstLoad()
        {
            base.OnFirstLoad();

            SelectEventArgs args = new SelectEventArgs("Auftrag", AuftragNeu.AuftragID.ToString());
            args = new SelectEventArgs(args, "Select #Auftrag, #Gemarkung, Flur, Flurstück, #Flurstücksinfo FROM GBAuftragGemarkung");

            Flurstücke.SetSelect(args);
            ((CustomDataGrid)Flurstücke.DataGrid).AllowNew = true;

            Mitarbeiter_verantwortlich.SelectedValue = GBComboBoxMitarbeiter.DefaultVerantwortlicherMitarbeiterID;
        }

        /// <summary>
        /// Runs only when the selected type is an int. It copies the numbering data into the fields
        /// and sets Nummer.Modified to false, which marks the number as generated so Save takes the
        /// automatic-number path. It then switches the user data to the type with ID -1.
        /// btnNächste_Click also calls it with null arguments, which are not read. Errors are
        /// reported to the user, not rethrown.
        /// </summary>
        private void Auftragsart_Leave(object o, EventArgs e)
        {
            try
            {
                // Auftragsnummer bzw. Betreff auffüllen
                if (Auftragsart.SelectedValue is int intVal)
                {
                    var ap = new Auftragsart(
                        new OleDbAuftragsartRepository(GBDB.Instance),
                        new OleDbAuftragRepository(GBDB.Instance));
                    var auftragsnummerDaten = ap.GetAuftragsnummerDaten(intVal);
                    if (auftragsnummerDaten != null)
                    {
                        NextNummer = auftragsnummerDaten.NächsteNummer;
                        Nummer.Text = auftragsnummerDaten.Nummer;
                        Nummer.Modified = false;
                        Increment = auftragsnummerDaten.Inkrement;
                        CounterID = auftragsnummerDaten.AuftragsartId;
                        Betreff.Text = auftragsnummerDaten.Betreff;
                        if (Nummer.Text != null)
                        {
                            Projekt.Focus();
                        }
                    }

                    AuftragUserdaten.SetAuftragsart((int)Auftragsart.SelectedValue);
                    AuftragUserdaten.SetSelect(new SelectEventArgs("AuftragUserdaten", -1));
                }
            }
            catch (Exception ex)
            {
                CoreFactory.CreateUserCommunicator(this).Error("Auftragsart", ex);
            }
        }

        /// <summary>
        /// True while Nummer holds any text; Save clears Nummer after the commit, so a saved step
        /// reports no changes.
        /// </summary>
        public override bool HasChanges()
        {
            return Nummer.Text != null;
        }

        /// <summary>
        /// Returns false without writing when the type or number is missing. Otherwise every insert
        /// runs in the transaction opened here; an exception in any step skips CommitTransaction
        /// and goes straight to the finally block.
        /// </summary>
        public override bool Save()
        {
            GBDB.Instance.BeginTransaction();
            try
            {
                if (Auftragsart.SelectedValue != null && Nummer.Text != null)
                {
                    // Modified stays false after Auftragsart_Leave fills the number, and becomes
                    // true once the user edits it.
                    if (Nummer.Modified == false)
                    {
                        //Auto Nummer
                        if (NextNummer != null)
                        {
                            int intVal = CounterID;
                            // Advances the type's counter using the increment and next-number
                            // values captured in Auftragsart_Leave.
                            IncrementAuftragsnummer(intVal, Increment, NextNummer);
                        }
                    }
                    else
                    {
                        // Manuelle Nummer
                        AuftragsNummernPrüfziffer nummernprüfziffer = new AuftragsNummernPrüfziffer();
                        // A hand-typed number is passed through the check-digit builder, and the
                        // result replaces the text before it is saved.
                        Nummer.Text = nummernprüfziffer.Build(Nummer.Text.ToString(), null);
                    }

                    // Checks the subject before the number is uppercased and stored.
                    VerifyBetreff();

                    // The stored number and the title below both use the uppercase form; for
                    // example, "ab-12" becomes "AB-12".
                    Nummer.Text = ((string)Nummer.Text).ToUpper();

                    this.Parent.Text =
                        string.Format(ml.ml_string(2773, "Auftrag anlegen: {0}"), Nummer.Text);

                    // SaveAuftrag must run first because the Vorgang, remark, parcel, user-data
                    // and planning steps all use the new order ID it returns.
                    AuftragNeu.AuftragID = SaveAuftrag();
                    SaveVorgang();
                    SaveInfo();
                    SaveFlurstücke();

                    // User data gets the new ID only when it has changes, so an untouched form
                    // adds no rows.
                    if (AuftragUserdaten.HasChanges())
                    {
                        AuftragUserdaten.SetID(AuftragNeu.AuftragID);
                        AuftragUserdaten.SaveChanges();
                    }

                    // Planung
                    var planungHelper = new PlanungHelper();
                    planungHelper.BuildPlanung(
                        AuftragNeu.AuftragID,
                        (int)Auftragsart.SelectedValue,
                        (DateTime)Datum.Value);

                    // Nummer is cleared after the commit, which makes HasChanges return false.
                    GBDB.Instance.CommitTransaction();
                    Nummer.Text = null;
                }
                else
                {
                    // Reports the missing type first; the number error appears only when a type is
                    // selected.
                    if (Auftragsart.SelectedValue == null)
                    {
                        ErrorMessage(Auftragsart, ml.ml_string(2774, "Auftragsart auswählen!"));
                    }
                    else
                    {
                        ErrorMessage(Nummer, ml.ml_string(2775, "Auftragsnummer eingeben!"));
                    }
                    return false;
                }
            }
            finally
            {
                // Runs on every exit from the try block, including the validation return and after
                // the commit.
                GBDB.Instance.RollbackTransaction();
            }
            return true;
        }

        private void VerifyBetreff()
        {
            // Betreff.Text as string yields null for a non-string value, so the verifier receives
            // null instead of throwing a cast error.
            var verifier = new BetreffVerifier(CoreFactory.CreateUserCommunicatorLazy(this));
            verifier.Verify(Betreff.Text as string);
        }

        /// <summary>
        /// Inserts one GBAuftrag row and returns its new ID. The 15 positional parameters must
        /// follow the column order: 14 values, then the type ID again for the #Firma subquery. The
        /// trailing SELECT returns the identity value, which Convert.ToInt32 turns into the ID.
        /// </summary>
        private int SaveAuftrag()
        {
            int stundensatzId = new StundensatzManager(connector).GetDefaultStundensatzId();

            string cmdtext = @"
INSERT INTO GBAuftrag (Nummer, #Projekt, Objekt, Lage, #Auftragsart, Gebäudewert
, Bodenwert, Betreff, Technikpfad, archiviert, #Mitarbeiter#verantwortlich,#Stundensatz, Rechtswert, Hochwert, #Firma) 
VALUES(?,?,?,?,?,?,?,?,?,?,?,?,?,?, (SELECT #Firma FROM GBAuftragsart WHERE ID=?)); SELECT coalesce(Scope_Identity(),@@IDENTITY)";

            var sqlcmd = connector.CreateCommand(cmdtext);
            sqlcmd.Parameters.Add(connector.CreateParameter(Nummer.Text));
            sqlcmd.Parameters.Add(connector.CreateParameter(Projekt.SelectedValue != null ? Projekt.SelectedValue : null));
            sqlcmd.Parameters.Add(connector.CreateParameter(Objekt.Text != null ? Objekt.Text : null));
            sqlcmd.Parameters.Add(connector.CreateParameter(Lage.Text != null ? Lage.Text : null));
            sqlcmd.Parameters.Add(connector.CreateParameter(Auftragsart.SelectedValue != null ? Auftragsart.SelectedValue : null));
            // The two value fields fall back to decimal 0 when their text is null.
            sqlcmd.Parameters.Add(connector.CreateParameter(Gebäudewert.Text != null ? Gebäudewert.Text : Convert.ToDecimal(0)));
            sqlcmd.Parameters.Add(connector.CreateParameter(Bodenwert.Text != null ? Bodenwert.Text : Convert.ToDecimal(0)));
            sqlcmd.Parameters.Add(connector.CreateParameter(Betreff.Text != null ? Betreff.Text : null));
            sqlcmd.Parameters.Add(connector.CreateParameter(Technikpfad.Text != null ? Technikpfad.Text : null));
            sqlcmd.Parameters.Add(connector.CreateParameter(false));
            sqlcmd.Parameters.Add(connector.CreateParameter(Mitarbeiter_verantwortlich.SelectedValue != null ? Mitarbeiter_verantwortlich.SelectedValue : null));
            sqlcmd.Parameters.Add(connector.CreateParameter(stundensatzId));
            // Coordinates are stored as text with commas turned into dots, so "5432,1" becomes
            // "5432.1"; an empty editor gives a null parameter.
            sqlcmd.Parameters.Add(connector.CreateParameter(textEditRechtswert.EditValue?.ToString().Replace(",", ".")));
            sqlcmd.Parameters.Add(connector.CreateParameter(textEditHochwert.EditValue?.ToString().Replace(",", ".")));
            sqlcmd.Parameters.Add(connector.CreateParameter(Auftragsart.SelectedValue));

            return Convert.ToInt32(sqlcmd.ExecuteScalar());
        }

        /// <summary>
        /// Records an order-created process with the picker's date and the current user for the new
        /// order ID.
        /// </summary>
        private void SaveVorgang()
        {
            Vorgang v = new Vorgang(null)
            {
                VorgangsartId = (int)Contracts.Vorgangsart.AuftragAngelegt,
                AuftragId = AuftragNeu.AuftragID,
                Datum = (DateTime)Datum.Value,
                BenutzerId = GBForm.UserID
            };
            v.Save();
        }

        /// <summary>
        /// Writes nothing when the remark is null. Any row count other than 1 throws, which skips
        /// the commit in Save.
        /// </summary>
        private void SaveInfo()
        {
            string txt = (string)Bemerkung.Text;
            if (txt == null)
            {
                return;
            }

            string cmdtext = "INSERT INTO GBBemerkung (#Auftrag, #Bemerkungsart, Datum, #Benutzer#Bearbeiter, Bemerkung) VALUES (?,?,?,?,?)";
            var sqlcmd = connector.CreateCommand(cmdtext);
            sqlcmd.Parameters.Add(connector.CreateParameter(AuftragNeu.AuftragID));
            sqlcmd.Parameters.Add(connector.CreateParameter(1));
            sqlcmd.Parameters.Add(connector.CreateParameter(DateTime.Now));
            sqlcmd.Parameters.Add(connector.CreateParameter(GBForm.UserID));
            sqlcmd.Parameters.Add(connector.CreateParameter(txt));

            if (sqlcmd.ExecuteNonQuery() != 1)
            {
                throw new Exception(
                    ml.ml_string(2776, "Info zum Auftrag konnte nicht gespeichert werden."));
            }
        }

        /// <summary>
        /// Inserts one GBAuftragGemarkung row per grid row, writing the new order ID into the grid
        /// row as well; DBNull in the optional columns is passed as null, and #Gemarkung is passed
        /// unchanged.
        /// </summary>
        private void SaveFlurstücke()
        {
            string cmdtext = "INSERT INTO GBAuftragGemarkung (#Auftrag, #Gemarkung, Flur, Flurstück, #Flurstücksinfo) VALUES (?,?,?,?,?)";
            foreach (DataRow r in Flurstücke.DataSet.Tables[0].Rows)
            {
                r["#Auftrag"] = AuftragNeu.AuftragID;
                var sqlcmd = connector.CreateCommand(cmdtext);
                sqlcmd.Parameters.Add(connector.CreateParameter(r["#Auftrag"]));
                sqlcmd.Parameters.Add(connector.CreateParameter(r["#Gemarkung"]));
                sqlcmd.Parameters.Add(connector.CreateParameter(r["Flur"] is DBNull == false ? r["Flur"] : null));
                sqlcmd.Parameters.Add(connector.CreateParameter(r["Flurstück"] is DBNull == false ? r["Flurstück"] : null));
                sqlcmd.Parameters.Add(connector.CreateParameter(r["#Flurstücksinfo"] is DBNull == false ? r["#Flurstücksinfo"] : null));
                sqlcmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Static wrapper that hands the counter update to a GBAuftragsart instance and returns its
        /// result.
        /// </summary>
        public static string IncrementAuftragsnummer(int auftragsartId, string Increment, string NextNummer)
        {
            var auftragsart = GBAuftragsart.CreateAuftragsart();
            return auftragsart.IncrementAuftragsnummer(auftragsartId, Increment, NextNummer);
        }

        /// <summary>
        /// Fills the land value with the highest Bodenrichtwert of the parcels' Gemarkungen. One
        /// placeholder is built per row, and the trailing comma is removed; for example, three rows
        /// give "?,?,?," and then "?,?,?". With no rows no query runs, and a non-decimal result
        /// such as DBNull leaves the value as it is.
        /// </summary>
        private void Bodenwert_Enter(object sender, EventArgs e)
        {
            var sb = new StringBuilder();
            var gemarkungen = new List<object>();
            foreach (DataRow r in Flurstücke.DataSet.Tables[0].Rows)
            {
                gemarkungen.Add(r["#gemarkung"]);
                sb.Append("?");
                sb.Append(",");
            }
            if (sb.Length > 0)
            {
                sb.Length--;
                string cmdtext = string.Format("SELECT max(Bodenrichtwert) FROM GBGemarkung WHERE ID in ({0})",
                    sb.ToString());
                var sqlcmd = connector.CreateCommand(cmdtext);
                foreach (object gemarkung in gemarkungen)
                {
                    sqlcmd.Parameters.Add(connector.CreateParameter(gemarkung));
                }
                object o = sqlcmd.ExecuteScalar();
                if (o is decimal)
                {
                    Bodenwert.Value = (decimal)o;
                }
            }
        }

        /// <summary>
        /// Opens the order search for the selected parcel, or the first row when none is selected;
        /// does nothing for an empty table or when the search cannot be opened. DBNull values for
        /// Flur and Flurstück become empty strings.
        /// </summary>
        private void btnVorhanden_Click(object sender, EventArgs e)
        {
            DataTable dtbl = Flurstücke.DataSet.Tables[0];
            if (dtbl != null)
            {
                if (dtbl.Rows.Count > 0)
                {
                    // Wechseln zur Suche-Tabseite, und die GBSuche-Instanz holen. 
                    FormDetail FD = GEObüroMain.gbform.OpenAuftragSuche();
                    if (FD == null)
                    {
                        return;
                    }

                    var gs = FD.ObjektControl as GBSuche;
                    if (gs != null)
                    {
                        DataRow r = dtbl.Rows[0];
                        if (Flurstücke.DataGrid.ExistSelectedRows())
                        {
                            r = Flurstücke.DataGrid.SelectedRows[0];
                        }
                        gs.SucheGemarkung(r["#Gemarkung"], r["Flur"].ToString(), r["Flurstück"].ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Fetches the numbering data again for the current type, so a fresh next number replaces
        /// the one shown.
        /// </summary>
        private void btnNächste_Click(object sender, EventArgs e)
        {
            if (Auftragsart.SelectedValue is int)
            {
                Auftragsart_Leave(null, null);
            }
            else
            {
                ErrorMessage(Auftragsart, ml.ml_string(2778, "Wählen Sie zunächst eine Auftragsart!"));
            }
        }

        private void Flurstücke_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Querying ID -1 returns the column schema without data rows; ColumnSize of the first
        /// schema row is the width of the requested column.
        /// </summary>
        private int GetMaxFieldLength(string columnName)
        {
            string sql = "select " + columnName + " from GBAuftrag where ID = -1";

            using (var sqlcmd = connector.CreateCommand(sql))
            {
                DataTable dataTable = sqlcmd.ExecuteReader().GetSchemaTable();
                DataRow dataRow = dataTable.Rows[0];
                return (int)dataRow["ColumnSize"];
            }
        }

        /// <summary>
        /// Clears the map and places a marker from the coordinates or the location text. If that
        /// gives no point, it tries the office address, and then a marker without a location. The
        /// point found is written back into the coordinate fields.
        /// </summary>
        public void OnVisualisieren()
        {
            GBVisualisieren visualisieren = GEObüroMain.gbform.GetVisualisierungControl();

            if (visualisieren != null)
            {
                visualisieren.VisualisierenController.ResetMap();

                // Fallback zum Lage ermitteln
                double? x = string.IsNullOrEmpty(textEditRechtswert.Text)
                  ? null
                  : (double?)Convert.ToDouble(textEditRechtswert.EditValue);

                double? y = string.IsNullOrEmpty(textEditHochwert.Text)
                  ? null
                  : (double?)Convert.ToDouble(textEditHochwert.EditValue);

                // x and y are null when the editor text is empty; otherwise the EditValue is
                // converted to double.
                Koordinaten pinkPoint = visualisieren.VisualisierenController.AddMarker(Lage.Text as string, "Neuer Auftrag", "-1", x, y, true);

                if (pinkPoint == null)
                {
                    string addresse = visualisieren.VisualisierenController.GetBüroAdresseLage();
                    pinkPoint = visualisieren.VisualisierenController.AddMarker(addresse, "Neuer Auftrag", "-1", null, null, true);
                    if (pinkPoint == null)
                    {
                        pinkPoint = visualisieren.VisualisierenController.AddNoLocationMarker("Neuer Auftrag", "-1", true);
                    }
                }

                if (pinkPoint != null)
                {
                    textEditRechtswert.EditValue = pinkPoint.x;
                    textEditHochwert.EditValue = pinkPoint.y;
                }

                // The handler is removed before it is added, so repeated clicks leave only one
                // subscription and each marker move updates the fields once.
                visualisieren.VisualisierenController.Load(false);

                // Änderungen nachführen
                visualisieren.VisualisierenController.MarkerPositionChanged -= Controller_MarkerChanged;
                visualisieren.VisualisierenController.MarkerPositionChanged += Controller_MarkerChanged;
            }
        }

        /// <summary>
        /// Copies a moved marker's position into the coordinate fields, so SaveAuftrag stores the
        /// position the marker was dragged to.
        /// </summary>
        private void Controller_MarkerChanged(object sender, MarkerEventArgs e)
        {
            textEditRechtswert.EditValue = e.Koordinaten.x;
            textEditHochwert.EditValue = e.Koordinaten.y;
        }
    }
}
