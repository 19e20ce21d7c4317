/*
 * Edits the GBTagezeile time rows of one employee and one day in a data grid, and keeps derived
 * values and day totals current while the user types. SetSelect builds the query from
 * MitarbeiterID and Datum and hands it to the base list. It also sets column defaults for new rows
 * and attaches the table and grid handlers on the first load. From then on ColumnChanging keeps
 * Auftragstunden and _kosten in step with Stunden and #Auftrag, and setGesamtTextBoxes recomputes
 * the total and overtime boxes. Before a save, CheckAll validates the rows and snapshots them for
 * the repeat button; SaveChanges then maintains Vorgang records and the other rows of a _master
 * group before the base writes the table, and the employee table loaded once in the constructor is
 * shared by the cost calculator, the detail repository and the group lookups.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VELVORA.Core;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// Members used here without a declaration, such as ds, _bm, Grid, FSet, SelectParameter and
    /// MappingHeaderTextHash, come from the TagebuchListe base.
    /// </summary>
    public class TagezeileListe : TagebuchListe
    {
        /// <summary>
        /// Snapshot of the grid table, copied at the end of every successful CheckAll. The repeat
        /// button re-adds its non-deleted rows to whatever day is loaded at that time. It stays
        /// null until the first successful check, and SetSelect enables the button only when it is
        /// set. Because of this a snapshot survives reloads and can be repeated on another day.
        /// </summary>
        private DataTable eingabeWiederholenTable;
        private GBGroupBox groupBox1;
        private VELVORA.Core.Forms.Controls.GBFloatTextBox gbTextBoxGesamtstunden;
        private System.ComponentModel.IContainer components;
        private GBGroupBox groupBoxÜberstunden;
        private VELVORA.Core.Forms.Controls.GBFloatTextBox gbFloatTextBoxÜberstunden;
        private VELVORA.Core.Forms.Controls.GBButton gbButtonNebenkosten;
        private System.Windows.Forms.StatusBar statusBar;
        private VELVORA.Core.Forms.Controls.GBButton gbButtonEingabeWiederholen;
        private GBComboBoxTätigkeitsart comboTätigkeitsart;
        private GBComboBoxAuftrag comboboxAuftrag;
        private TypComboBox comboCheckBoxMitarbeitergruppeAbrechnenAls;
        /// <summary>
        /// Cost calculator built from the employee table. It is only created outside design time,
        /// so in the designer it stays null. ColumnChanging uses it for _kosten when Stunden
        /// changes, and GetKosten uses it for the hourly rate needed by the repeat button.
        /// </summary>
        private readonly Data.TagezeileCalculator tagezeileCalculator;

        /// <summary>
        /// Optional target hours handed in from outside. When set, setGesamtTextBoxes uses this
        /// value instead of asking TagebuchDetails; null falls back to the repository.
        /// </summary>
        private double? tagestammSollstunden = null;



        public DevExpress.XtraEditors.PanelControl panelControl1;
        private System.Windows.Forms.ErrorProvider errorProvider1;

        /// <summary>
        /// Setting to avoid always notifying the user about locked auftraege
        /// </summary>
        private static object lastCheckedAuftrag;
        /// <summary>
        /// Null until the first SetSelect, which sets it from whether the FSet column list has an
        /// ID column; in every other case SetSelect sets it to true. A value of false makes
        /// SetSelect hide the ID column again after a reload.
        /// </summary>
        private bool? existIdSpalte;
        /// <summary>
        /// Unlocks the Auftragstunden cell of the current row. Grid_MouseClick sets it when an
        /// Auftragstunden cell is clicked, and every change of the current cell clears it again. As
        /// a result isReadOnly releases the cell only after a click, not when the user moves into
        /// it with the keyboard.
        /// </summary>
        private bool auftragStundenEnabled = false;

        /// <summary>
        /// Raised by the repeat button, and by PerformWiederholen, before the snapshot rows are
        /// copied in, so listeners act before the new rows appear.
        /// </summary>
        public event EventHandler Wiederholen;

        #region Properties
        /// <summary>
        /// Vorgabe der offiziellen Sollstunden für 
        /// diesen Tag (unabhängig von Urlaub und Krankheit)
        /// </summary>
        public double? TagestammSollStunden
        {
            get { return this.tagestammSollstunden; }
            set
            {
                this.tagestammSollstunden = value;
                // Recomputing here lets the overtime box reflect new target hours at once, without
                // waiting for a grid change.
                setGesamtTextBoxes();
            }
        }


        /// <summary>
        /// Liefert die Soll-Stunden zzgl. Urlaub (ohne Krankheit)
        /// </summary>
        public double SollStunden { get; private set; }

        /// <summary>
        /// Gibt an, ob die ausgewählten Daten zu einet bereits ausgewerteten Periode gehören.
        /// </summary>
        public bool Ausgewertet { get; private set; }

        /// <summary>
        /// Gibt an, ob gespeichert werden darf.
        /// </summary>
        public bool SaveAllowed { get; set; }

        /// <summary>
        /// Konfiguration des Tagebuchs bezogen auf Überstunden
        /// </summary>
        public bool ShowÜberstunden
        {
            // The overtime group's visibility also switches the overtime calculation:
            // setGesamtTextBoxes only sets SollStunden and the overtime box while the group is
            // visible.
            get { return groupBoxÜberstunden.Visible; }
            set { groupBoxÜberstunden.Visible = value; }
        }
        #endregion


        /// <summary>
        /// Holds all employees with their per-weekday target hours, hourly cost, AusgewertetBis,
        /// group and user. It is filled once in the constructor and only outside design time.
        /// Lookups use Select("ID=..."), so changes to employees made after the control was created
        /// are not seen here.
        /// </summary>
        private DataTable mitarbeiter = new DataTable();

        /// <summary>
        /// Steuert Anzeige auf Mitarbeiter Tagebuch
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int MitarbeiterID { get; set; } = -1;

        /// <summary>
        /// Steuert Anzeige von TagezeilenListen im Tagebuch
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public object Datum { get; set; } = DBNull.Value;




        /// <summary>
        /// TRUE gibt an, dass im Tagebuch für diesen Mitarbeiter und die in der Tagesliste enthaltenen Sonderstunden automatisch Look-ups erzeugt werden
        /// 
        /// <see cref="TagebuchListeBase.SetSelect(VELVORA.Core.Forms.Controls.SelectEventArgs)"/> 
        /// </summary>
        public bool EnableFeiertagAutomatik { get; set; }




        /// <summary>
        /// The header captions are registered before InitializeComponent. Everything that touches
        /// the database is skipped at design time, which leaves mitarbeiter empty and the
        /// calculator and TagebuchDetails null there.
        /// </summary>
        public TagezeileListe()
            : base()
        {
            // Maps the query's column names to the captions shown in the grid header, with the
            // German text as fallback.
            MappingHeaderTextHash.Add("VON", VELVORA.GEObüro.ML.ml.ml_string(2175, "Von"));
            MappingHeaderTextHash.Add("BIS", VELVORA.GEObüro.ML.ml.ml_string(1866, "Bis"));
            MappingHeaderTextHash.Add("STUNDEN", VELVORA.GEObüro.ML.ml.ml_string(2066, "Stunden (geleistet)"));
            MappingHeaderTextHash.Add("AUFTRAGSTUNDEN", VELVORA.GEObüro.ML.ml.ml_string(1716, "Stunden (abzurechnen)"));
            MappingHeaderTextHash.Add("KM", VELVORA.GEObüro.ML.ml.ml_string(1906, "Km"));
            MappingHeaderTextHash.Add("PRIVAT KFZ", VELVORA.GEObüro.ML.ml.ml_string(1905, "Privat KFZ"));
          
            showId = true;
           
            InitializeComponent();

            if (!(GEObüroMain.DesignTime))
            {
                using (OleDbDataAdapter da = Data.OleDb.GBDB.Instance.CreateDataAdapter("Select SollStd_SO, SollStd_MO, SollStd_DI, SollStd_MI, SollStd_DO,SollStd_FR,SollStd_SA, ID, KostenProStd, AusgewertetBis, #Mitarbeitergruppe, #Benutzer from GBMitarbeiter"))
                { da.Fill(mitarbeiter); }

                // The calculator and the repository below receive the same employee table
                // instance, so all three work on the same loaded data.
                tagezeileCalculator = new Data.TagezeileCalculator(mitarbeiter, new VELVORA.GEObüro.DAL.Tagebuch.TätigkeitsartRepository(Data.OleDb.GBDB.Instance));




                // Feiertag automation is switched on only at runtime; in the designer the property
                // keeps its default of false.
                EnableFeiertagAutomatik = true;

                // Any change of the total text refreshes the error icon, including the
                // programmatic updates made by setGesamtTextBoxes.
                gbTextBoxGesamtstunden.TextChanged += new EventHandler(FehlermeldungBeiTagesstundenÜberschreitung);



                // setGesamtTextBoxes reads TagebuchDetails to get the employee's target hours for
                // the day whenever TagestammSollStunden is null.
                TagebuchDetails = new Data.TagestammDetailRespository(Data.OleDb.GBDB.Instance, GEObüroMain.GBEinstellungen.Feiertage, mitarbeiter);
            }
        }

        /// <summary>
        /// Shows an error icon beside the total once the total reaches the configured
        /// StundenProTag. The comparison is inclusive: with a limit of 10, a total of 10 already
        /// shows "Maximal 10 Stunden", while 9.5 clears the icon. An empty string removes the icon.
        /// This only marks the box and blocks nothing; the hard limit of 24 is enforced by
        /// checkGesamtstunden.
        /// </summary>
        private void FehlermeldungBeiTagesstundenÜberschreitung(object sender, EventArgs e)
        {
            float currentValue = gbTextBoxGesamtstunden.Value;
            string errorString = string.Empty;

            if (currentValue >= GEObüroMain.GBEinstellungen.StundenProTag)
            { 
                errorString = string.Format("Maximal {0} Stunden", GEObüroMain.GBEinstellungen.StundenProTag); 
            }

            errorProvider1.SetError(gbTextBoxGesamtstunden, errorString);
        }

        /// <summary>
        /// Für die Logi-UP
        /// </summary>
        [Browsable(false)]
        public bool HasAussenStunden { get; private set; }

        /// <summary>
        /// Setting to allow only tätigkeitsarten where tätigkeitsart==3
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool NurAussenTätigkeitsarten { get; set; }

        /// <summary>
        /// Prüft den Datengrid Inhalt vor dem Speichern  (überschriebene Methode: <see cref="TagebuchListeBase.CheckAll"/>)
        /// </summary>
        /// <returns>Retourniert true, wenn überprüft nicht o.k. ist</returns>
        public override bool CheckAll()
        {
            // Reset so that HasAussenStunden reflects only the rows seen in this run.
            HasAussenStunden = false;
            bool error = base.CheckAll();
            // The tolerance settings widen the band that saves without asking. With an overtime
            // tolerance of 0.25, an overtime of 0.5 asks "Wirklich Überstunden?" while 0.2 does
            // not. Missing hours work the same way on the negative side, using the Fehlstunden
            // tolerance. Answering no in either dialog stops the save.
            if (!error)
            {
                if (_bm.Count == 0)
                {
                    ErrorMessage(VELVORA.GEObüro.ML.ml.ml_string(2724, "Es wurden keine Tätigkeiten eingegeben."));
                    error = true;
                }
                else if (!checkGesamtstunden())
                {
                    // Stunden über 24
                    error = true;
                }
                else if (gbFloatTextBoxÜberstunden.Value > 0
                    && gbFloatTextBoxÜberstunden.Value - GEObüroMain.GBEinstellungen.UeberstundenToleranz > 0f
                    && !(ConfirmMessage(VELVORA.GEObüro.ML.ml.ml_string(2725, "Wirklich Überstunden?"), true)))
                {
                    // Auswahl bei Überstunden
                    error = true;
                }
                else if (gbFloatTextBoxÜberstunden.Value < 0
                    && gbFloatTextBoxÜberstunden.Value + GEObüroMain.GBEinstellungen.Fehlstundentoleranz < 0f
                    && !(ConfirmMessage(VELVORA.GEObüro.ML.ml.ml_string(2726, "Wirklich Fehlstunden?"), true)))
                {
                    // Auswahl bei Fehlstunden
                    error = true;
                }
            }
            // The row index is used twice: the zero-cost question is asked only for index 0, and
            // IstÜberschneidung uses it to leave the row itself out of the overlap test.
            if (!error)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    DataRow row = ds.Tables[0].Rows[i];

                    // Error auf leer setzen - notwendig in der Korrektur
                    row.RowError = null;

                    // Deleted rows are skipped because their current values can't be read.
                    if (row.RowState != DataRowState.Deleted)
                    {
                        // Remove time portion from dates
                        if (row["Datum"] is DateTime)
                        {
                            DateTime datum = (DateTime)row["Datum"];
                            if (datum.Hour != 0 || datum.Minute != 0)
                            {
                                // Only hour and minute are tested. A value of 08:30 is cut back to
                                // midnight of the same day, while a value that carries seconds
                                // only is left as it is.
                                row["Datum"] = new DateTime(datum.Year, datum.Month, datum.Day);
                            }
                        }

                        // The case where both values are missing is tested first so that the
                        // message names exactly what is missing. A row missing only one of them
                        // gets the matching single message.
                        if (row["#Tätigkeitsart"] is DBNull && row["Stunden"] is DBNull)
                        {
                            row.RowError = VELVORA.GEObüro.ML.ml.ml_string(2727, "Die Werte für Tätigkeitsart und Stunden müssen angegeben werden");
                            error = true;
                        }
                        else if (row["#Tätigkeitsart"] is DBNull)
                        {
                            row.RowError = VELVORA.GEObüro.ML.ml.ml_string(2728, "Der Wert für Tätigkeitsart muss angegeben werden");
                            error = true;
                        }
                        else if (row["Stunden"] is DBNull)
                        {
                            row.RowError = VELVORA.GEObüro.ML.ml.ml_string(2729, "Der Wert für Stunden muss angegeben werden!");
                            error = true;
                        }
                        else if ((float)row["Stunden"] < 0 && !(row["#Auftrag"] is DBNull))
                        {
                            // Negative hours are only refused on rows with an Auftrag; a negative
                            // value without an Auftrag passes this check.
                            row.RowError = VELVORA.GEObüro.ML.ml.ml_string(2731, "Stunden dürfen nicht negativ sein");
                            error = true;
                        }
                        else if (i == 0
                            && ((float)row["Stunden"]) > 0
                            && (decimal)row["_kosten"] == 0m
                            && base.FindForm().Text == VELVORA.GEObüro.ML.ml.ml_string(1009, "Tagebuch")
                            && !(ConfirmMessage(VELVORA.GEObüro.ML.ml.ml_string(2732, "Mitarbeiter mit 0 € installiert; Eingabe o.k.?"), true)))
                        {
                            // The zero-cost question is asked only for the first row, and only
                            // when the hosting form's title equals the localized "Tagebuch".
                            // Answering no stops the save without setting a RowError on the row.
                            error = true;
                        }
                        else if (256.Equals(row["#Tätigkeitsart"])
                            && gbFloatTextBoxÜberstunden.Value > 0)
                        {
                            // A Tätigkeitsart ID of 256 is refused while the overtime box shows a
                            // positive value.
                            row.RowError = VELVORA.GEObüro.ML.ml.ml_string(2733, "Bei dieser Tätigkeitsart dürfen keine Überstunden anfallen!");
                            error = true;
                        }
                        else if (IstÜberschneidung(row, i))
                        {
                            // IstÜberschneidung only compares times when TagezeileUhrzeit is on;
                            // without that setting this branch cannot fire.
                            row.RowError = VELVORA.GEObüro.ML.ml.ml_string(2734, "Überschneidung der Zeitbereiche! Stunden können nicht doppelt gespeichert werden!");
                            error = true;
                        }
                        else
                        {
                            // Prüfen, ob Auftragsstunden in auftragsbezogener Tätigkeitsart eingegeben wurden
                            string sQuery = "select auftragsbezogen, aussen from GBTätigkeitsart where ID=?";
                            // Each row that reaches this point costs one database query. The rule
                            // is that the row must carry an Auftrag exactly when its Tätigkeitsart
                            // is auftragsbezogen. When no GBTätigkeitsart record is found,
                            // auftragsbezogen stays false, so the row is then rejected if it has
                            // an Auftrag.
                            bool auftragsbezogen = false;
                            OleDbCommand cmdTätigkeitsart = Data.OleDb.GBDB.Instance.CreateCommand(sQuery);
                            cmdTätigkeitsart.Parameters.Add(Data.OleDb.GBDB.Instance.CreateParameter(row["#Tätigkeitsart"]));
                            using (var reader = cmdTätigkeitsart.ExecuteReader())
                            {
                                if (reader.Read())
                                {
                                    auftragsbezogen = (bool)reader[0];
                                    // HasAussenStunden is raised for aussen Tätigkeitsarten whose
                                    // ID is above 5.
                                    if ((bool)reader[1] && (int)row["#Tätigkeitsart"] > 5)
                                    {
                                        // Aussenstunden, die nicht der vorgegebenen Arbeit entsprechen
                                        HasAussenStunden = true;
                                    }
                                }
                            }

                            if (auftragsbezogen && row["#Auftrag"] is DBNull)
                            {
                                row.RowError = VELVORA.GEObüro.ML.ml.ml_string(2735, "Dies ist eine auftragsbezogene Tätigkeitsart. Geben Sie einen Auftrag an.");
                                error = true;
                            }
                            else if (!auftragsbezogen && !(row["#Auftrag"] is DBNull))
                            {
                                row.RowError = VELVORA.GEObüro.ML.ml.ml_string(2736, "Dies ist keine auftragsbezogene Tätigkeitsart. Löschen Sie die Auftragsangabe.");
                                error = true;
                            }
                            else if (!DBNull.Value.Equals(row["#Auftrag"]))
                            {
                                // The lock check runs only for rows with an Auftrag. Its result is
                                // OR-ed in, so it can add an error but cannot clear one set by an
                                // earlier row.
                                error |= IsTagebuchGesperrt(row, GetCaption());
                            }
                        }
                    }
                }
            }

            if (!error)
            {
                // Numbers the remaining rows 1, 2, 3 in table order and skips deleted ones. For
                // example, after deleting the second of three rows numbered 1, 2, 3, the other two
                // become 1 and 2. A value is only assigned when the stored one differs.
                int mynr = 0;
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    if (row.RowState != DataRowState.Deleted)
                    {
                        mynr++;
                        if (!row["_sortierung"].Equals(mynr))
                        {
                            row["_sortierung"] = mynr;
                        }
                    }
                }

                // Datatable für eingabeWiederholen speichern und Button aktivieren
                eingabeWiederholenTable = ds.Tables[0].Copy();
                // The copy keeps each row's state, including deleted rows, which the repeat button
                // then skips.
                gbButtonEingabeWiederholen.Enabled = true;
            }
            return error;
        }

        /// <summary>
        /// Gibt an, ob die Bearbeitung des Tagebuchs aufgrund der Sperreinstellung verhindert wird.
        /// </summary>
        /// <returns>True wenn der User NICHT speichern darf.</returns>
        public static bool IsTagebuchGesperrt(DataRow row, string errorMessageTitle)
        {
            bool error = false;
            // The first row of a table starts a new run, so a warning for an Auftrag confirmed in
            // an earlier save is asked again. A row that is not in its table gives -1 and leaves
            // the previous value in place.
            if (row.Table.Rows.IndexOf(row) == 0)
            {
                lastCheckedAuftrag = null;
            }
            // Bearbeiten blockieren, wenn Datum älter als Gesperrt_seit (GBAuftrag)
            bool tageEingabeSperren = GEObüroMain.GBEinstellungen.TageEingabeSperren == VELVORA.GEObüro.Contracts.Tagebuch.TAGEEINGABESPERREN.ohne_Warnung;
            if (!tageEingabeSperren)
            {
                if (row.RowState == DataRowState.Added
                    || row.RowState == DataRowState.Modified)
                {
                    if (row.Table.Columns.Contains("#Tätigkeitsart"))
                    {
                        OleDbCommand cmdTaetigkeit = Data.OleDb.GBDB.Instance.CreateCommand("select SperreIgnorieren from GBTätigkeitsart where ID=?");
                        cmdTaetigkeit.Parameters.Add(Data.OleDb.GBDB.Instance.CreateParameter(row["#Tätigkeitsart"]));
                        // A null or DBNull result is not equal to true, so a missing Tätigkeitsart
                        // record keeps the check active.
                        tageEingabeSperren = true.Equals(cmdTaetigkeit.ExecuteScalar());
                    }

                    if (!tageEingabeSperren)
                    {
                        // New rows of tables that have an EditDatum column are checked against
                        // that date; all other rows are checked against Datum. The time part is
                        // dropped in both cases.
                        DateTime checkDate = ((DateTime)(IsNeueZeile(row) ? row["EditDatum"] : row["Datum"])).Date;
                        // Nachschlagen ob Eingabe "sehr" alte Datums EingabeSperre unterliegt
                        string query = "select Nummer from GBAuftrag where gesperrt_seit< ? and ID= ?";
                        OleDbCommand cmd = Data.OleDb.GBDB.Instance.CreateCommand(query);
                        cmd.Parameters.Add(Data.OleDb.GBDB.Instance.CreateParameter(checkDate));
                        cmd.Parameters.Add(Data.OleDb.GBDB.Instance.CreateParameter(row["#Auftrag"]));
                        // A null result means the Auftrag is not locked for that day.
                        string auftragsNummer = cmd.ExecuteScalar() as string;
                        if (auftragsNummer != null)
                        {
                            // With mit_Warnung the question is only asked when this Auftrag
                            // differs from the last one asked about. Consecutive rows for the same
                            // Auftrag are therefore asked once, and the later ones pass with error
                            // left false.
                            if (GEObüroMain.GBEinstellungen.TageEingabeSperren == Contracts.Tagebuch.TAGEEINGABESPERREN.mit_Warnung)
                            {
                                // Speichern fragen.
                                if (!row["#Auftrag"].Equals(lastCheckedAuftrag))
                                {
                                    error = !(Core.Forms.CoreFactory.CreateUserCommunicator(GEObüroMain.gbform)
                                              .Question(errorMessageTitle, string.Format(VELVORA.GEObüro.ML.ml.ml_string(2737, "Auftrag {0} gesperrt, speichern ?"), auftragsNummer), true, null));
                                    // The Auftrag is recorded after either answer.
                                    lastCheckedAuftrag = row["#Auftrag"];
                                }
                            }
                            else
                            {
                                Core.Forms.CoreFactory.CreateUserCommunicator(GEObüroMain.gbform)
                                    .Error(errorMessageTitle, string.Format(VELVORA.GEObüro.ML.ml.ml_string(1703, "Auftrag {0} gesperrt"), auftragsNummer));
                                error = true;
                            }
                            if (error)
                            {

                                // RowError is set only when the row is actually blocked.
                                row.RowError = VELVORA.GEObüro.ML.ml.ml_string(2738, "Auftrag gesperrt");
                            }
                        }
                    }

                }
            }
            return error;
        }

        /// <summary>
        /// True for added or detached rows, and only when the table has an EditDatum column; in
        /// that case IsTagebuchGesperrt reads EditDatum instead of Datum.
        /// </summary>
        private static bool IsNeueZeile(DataRow row)
        {
            return (row.RowState == DataRowState.Added
                    || row.RowState == DataRowState.Detached)
                   && row.Table.Columns.Contains("EditDatum");
        }

        /// <summary>
        /// Tests the row's time span against every other non-deleted row in which both von and bis
        /// are set. An overlap means the row starts inside [von, bis) or ends inside (von, bis] of
        /// the other row. With another row at 08:00-12:00, a row at 11:00-13:00 overlaps, while
        /// 12:00-14:00 only touches and passes. A row that encloses another is caught when the
        /// enclosed row is tested in its turn. The result is false whenever a time is missing or
        /// TagezeileUhrzeit is off.
        /// </summary>
        private bool IstÜberschneidung(DataRow aktZeile, int aktNr)
        {
            bool ret = false;
            if (GEObüroMain.GBEinstellungen.TagezeileUhrzeit)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    if (i != aktNr)
                    {
                        DataRow row = ds.Tables[0].Rows[i];

                        if (row.RowState != DataRowState.Deleted
                            && !row.IsNull("von")
                            && !row.IsNull("bis")
                            && !aktZeile.IsNull("von")
                            && !aktZeile.IsNull("bis"))
                        {
                            if ((((DateTime)aktZeile["von"]) >= ((DateTime)row["von"]) && ((DateTime)aktZeile["von"]) < ((DateTime)row["bis"]))
                                || (((DateTime)aktZeile["bis"]) > ((DateTime)row["von"]) && ((DateTime)aktZeile["bis"]) <= ((DateTime)row["bis"])))
                            {
                                ret = true;
                                break;
                            }
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// After the base inserts rows, the Nebenkosten button and the totals are refreshed for the
        /// new data.
        /// </summary>
        public override bool OnEinfuegen()
        {
            bool ret = base.OnEinfuegen();
            UpdategbButtonNebenkosten();
            setGesamtTextBoxes();
            return ret;
        }

        /// <summary>
        /// Does nothing, not even the base save, unless SaveAllowed is set. Before base.SaveChanges
        /// writes the table, it walks every row. Non-deleted rows pass through SaveVorgang, which
        /// keeps the Vorgang records current. Modified or deleted rows that belong to a _master
        /// group may carry their change over to the other rows of that group.
        /// </summary>
        public override void SaveChanges()
        {
            if (SaveAllowed)
            {
                string question1 = VELVORA.GEObüro.ML.ml.ml_string(2739, "Sollen zugehörige Trupp-Datensätze der Tätigkeiten ebenfalls geändert werden?");
                // Cancel stands for "not asked yet". Once the user answers, the same answer
                // applies to every later row of this save, so each question appears at most once
                // per call.
                DialogResult dlgResult1 = DialogResult.Cancel;
                string question2 = VELVORA.GEObüro.ML.ml.ml_string(2741, "Sollen zugehörige Trupp-Datensätze der Tätigkeiten ebenfalls gelöscht werden?");
                DialogResult dlgResult2 = DialogResult.Cancel;

                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        if (row.RowState != DataRowState.Deleted
                            && !SaveVorgang(row))
                        {
                            // When SaveVorgang reports false, the row only goes on to group
                            // handling if the employee's stored group in the employee table is 1;
                            // otherwise the row is skipped.
                            DataRow[] mitarbeiterRow = mitarbeiter.Select("ID=" + row["#Mitarbeiter"]?.ToString());
                            if (mitarbeiterRow != null && (int)mitarbeiterRow[0]["#Mitarbeitergruppe"] != 1)
                            {
                                continue;
                            }
                        }

                        if (row.RowState == DataRowState.Modified
                            || row.RowState == DataRowState.Deleted)
                        {
                            // The original version is read because deleted rows expose only that
                            // version. Only a positive integer _master marks a group.
                            if (row["_master", DataRowVersion.Original] is int && ((int)row["_master", DataRowVersion.Original] > 0))
                            {
                                // The lookup runs against the database before base.SaveChanges, so
                                // it matches the stored original values, including the row's own
                                // record. More than one ID therefore means that other rows share
                                // the group.
                                int[] ids = getTagebuchIDs(row);
                                if (ids.Length > 1)
                                {
                                    if (row.RowState == DataRowState.Modified)
                                    {
                                        // A change of the sort position alone does not trigger the
                                        // question.
                                        if (dlgResult1 == DialogResult.Cancel && !isOnlySortColumnChanged(row))
                                        {
                                            dlgResult1 = MessageBox.Show(FindForm(), question1, VELVORA.GEObüro.ML.ml.ml_string(1, "Speichern"), MessageBoxButtons.YesNo);
                                        }

                                        if (dlgResult1 == DialogResult.Yes)
                                        {
                                            for (int i = 0; i < ids.Length; i++)
                                            {
                                                // Each other row of the group receives this row's
                                                // current Auftrag, Tätigkeitsart, Stunden,
                                                // Auftragstunden and start time; the row itself is
                                                // written by the base.
                                                if (!(ids[i].Equals(row["id", DataRowVersion.Original])))
                                                {
                                                    using (OleDbCommand updCmd = Data.OleDb.GBDB.Instance.CreateCommand("UPDATE gbtagezeile SET #auftrag=? ,#tätigkeitsart=? ,_Ist#Dauer=? ,Soll#Dauer=?,Start_Uhrzeit=? WHERE id = ?"))
                                                    {
                                                        updCmd.Parameters.Add(Data.OleDb.GBDB.Instance.CreateParameter(row["#auftrag"]));
                                                        updCmd.Parameters.Add(Data.OleDb.GBDB.Instance.CreateParameter(row["#tätigkeitsart"]));
                                                        updCmd.Parameters.Add(Data.OleDb.GBDB.Instance.CreateParameter(row["Stunden"]));
                                                        updCmd.Parameters.Add(Data.OleDb.GBDB.Instance.CreateParameter(row["Auftragstunden"]));
                                                        updCmd.Parameters.Add(Data.OleDb.GBDB.Instance.CreateParameter(row["von"]));
                                                        updCmd.Parameters.Add(Data.OleDb.GBDB.Instance.CreateParameter(ids[i]));
                                                        updCmd.ExecuteNonQuery();
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Declining takes the edited row out of its group; the
                                            // base then saves the cleared _master together with
                                            // the row.
                                            row["_master"] = DBNull.Value;
                                        }
                                    }
                                    else if (row.RowState == DataRowState.Deleted)
                                    {
                                        if (dlgResult2 == DialogResult.Cancel)
                                        {
                                            dlgResult2 = MessageBox.Show(FindForm(), question2,
                                                                         VELVORA.GEObüro.ML.ml.ml_string(1, "Speichern"),
                                                                         MessageBoxButtons.YesNo);
                                        }
                                        // After a yes, every other row of the group is deleted
                                        // from GBTagezeile directly.
                                        if (dlgResult2 == DialogResult.Yes)
                                        {
                                            for (int i = 0; i < ids.Length; i++)
                                            {
                                                if (!(ids[i].Equals(row["ID", DataRowVersion.Original])))
                                                {
                                                    StringBuilder sb = new StringBuilder("DELETE FROM gbtagezeile");
                                                    sb.Append(" WHERE ID=");
                                                    sb.Append(ids[i]);
                                                    Data.OleDb.GBDB.Instance.CreateCommand(sb.ToString()).ExecuteNonQuery();
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Runs last, after the Vorgang handling and the group handling.
                base.SaveChanges();
            }
        }

        /// <summary>
        /// True only when _Sortierung differs from its original value and no other column does; the
        /// first other changed column ends the loop with false. A sort change from 2 to 3 alone
        /// gives true. A change of sort plus Stunden gives false, and so does a row with no change
        /// at all.
        /// </summary>
        private bool isOnlySortColumnChanged(DataRow row)
        {
            bool ret = false;
            bool changed = false;
            foreach (DataColumn column in row.Table.Columns)
            {
                if (!row[column, DataRowVersion.Original].Equals(row[column]))
                {
                    if (column.ColumnName == "_Sortierung")
                    {
                        ret = true;
                    }
                    else
                    {
                        changed = true;
                        break;
                    }
                }
            }
            return !changed && ret;
        }

        /// <summary>
        /// Returns false for deleted rows, for rows without an Auftrag and for rows whose effective
        /// group is 1. It returns true otherwise, whether or not a Vorgang was touched. For added
        /// or modified rows whose Tätigkeitsart has a Vorgangsart, it finds the latest Vorgang of
        /// that Auftrag and Vorgangsart. It either creates that Vorgang or widens its date range to
        /// include the row's day.
        /// </summary>
        public bool SaveVorgang(DataRow row)
        {
            if (row.RowState == DataRowState.Deleted)
            {
                return false;
            }
            if (row.IsNull("#Auftrag"))
            {
                return false;
            }
            DataRow[] mitarbeiterRow = mitarbeiter.Select("ID=" + row["#Mitarbeiter"]?.ToString());
            if (mitarbeiterRow != null)
            {
                // The row's abrechnen_als group takes precedence; the employee's own group is used
                // only when that column is empty.
                int? gruppe = row["#Mitarbeitergruppe#abrechnen_als"] as int?;
                if (!gruppe.HasValue)
                {
                    gruppe = (int)mitarbeiterRow[0]["#Mitarbeitergruppe"];
                }
                if (gruppe.GetValueOrDefault() == 1)
                {
                    return false;
                }
            }
            // Unchanged rows return true without any database work.
            if (row.RowState == DataRowState.Added || row.RowState == DataRowState.Modified)
            {
                OleDbCommand cmdVorgangsart = Data.OleDb.GBDB.Instance.CreateCommand("select #Vorgangsart from GBTätigkeitsart where ID=?");
                cmdVorgangsart.Parameters.Add(Data.OleDb.GBDB.Instance.CreateParameter(row["#Tätigkeitsart"]));
                object vorgangsart = cmdVorgangsart.ExecuteScalar();
                // A Tätigkeitsart without a Vorgangsart leaves all Vorgang records alone.
                if (vorgangsart is int)
                {
                    string selectQuery = "select top 1 ID from GBVorgang where #Auftrag=? and #Vorgangsart=? order by datum desc";
                    OleDbCommand cmdVorgang = Data.OleDb.GBDB.Instance.CreateCommand(selectQuery);
                    cmdVorgang.Parameters.Add(Data.OleDb.GBDB.Instance.CreateParameter(row["#Auftrag"]));
                    cmdVorgang.Parameters.Add(Data.OleDb.GBDB.Instance.CreateParameter(vorgangsart));
                    object vorgangId = cmdVorgang.ExecuteScalar();
                    // When no matching Vorgang exists yet, a new one is created for the row's day
                    // with the row's remark, and with the employee's user when one is set.
                    if (!(vorgangId is int))
                    {
                        Vorgang vorgang = new Vorgang();
                        vorgang.VorgangsartId = (int)vorgangsart;
                        vorgang.AuftragId = (int)row["#Auftrag"];
                        vorgang.Datum = (DateTime)row["Datum"];
                        vorgang.Bemerkung = row["Bemerkung"] as string;
                        if (mitarbeiterRow != null && !(mitarbeiterRow[0]["#Benutzer"] is System.DBNull))
                        {
                            vorgang.BenutzerId = (int)mitarbeiterRow[0]["#Benutzer"];
                        }
                        vorgang.Save();
                    }
                    else
                    {
                        // Auftragsende ggf anpassen
                        Vorgang vorgang = new Vorgang((int)vorgangId);
                        vorgang.CheckEnde = false;
                        DateTime datum = ((DateTime)row["Datum"]).Date;
                        // The range is only ever widened. Take a Vorgang with Datum on day 10 and
                        // Ende on day 12. A row for day 8 moves Datum to 8, and if no Ende
                        // existed, day 10 is kept as Ende. A row for day 15 moves Ende to 15, and
                        // a row for day 11 changes nothing. When no Datum exists, a later row day
                        // becomes Datum instead of Ende.
                        if (datum != vorgang.Datum.Date)
                        {
                            if (datum < vorgang.Datum)
                            {
                                if (!vorgang.ExistEnde())
                                {
                                    // Ende belassen
                                    vorgang.Ende = vorgang.Datum;
                                }
                                vorgang.Datum = datum;
                            }
                            if (datum > vorgang.Ende)
                            {
                                if (vorgang.ExistDatum())
                                {
                                    vorgang.Ende = datum;
                                }
                                else
                                {
                                    vorgang.Datum = datum;
                                }
                            }
                        }
                        vorgang.Save();
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// With SaveAllowed and rows present, marks every remaining row deleted and saves at once
        /// through SaveChanges, so the group and Vorgang handling apply. Otherwise the base
        /// deletion runs. In the first case the method returns true regardless of what the save
        /// did.
        /// </summary>
        protected override bool Delete()
        {
            // Monatsliste kann Einträge löschen
            if (SaveAllowed
                && DataSet != null
                && DataSet.Tables.Count > 0
                && DataSet.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in DataSet.Tables[0].Rows)
                {
                    if (row.RowState != DataRowState.Deleted)
                    {
                        row.Delete();

                    }
                }
                SaveChanges();
                return true;
            }
            else
            {
                return base.Delete(); // wg. bm.calcelCurrentEdit
            }
        }


        /// <summary>
        /// Reloads through SetSelect with an element ID of -1 after the base reset.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            SetSelect(new VELVORA.Core.Forms.Controls.SelectEventArgs(null, -1));
        }

        /// <summary>
        /// Adds a temporary sum row over Stunden, Auftragstunden and Km for the printout. Blanking
        /// NullText of the first column keeps the sum row's empty cell blank. Deleting and
        /// accepting the sum row afterwards takes it out of the table again.
        /// </summary>
        public override bool WriteReport(VELVORA.GEObüro.Reports.ReportWriter rp)
        {
            DataRow sum = AddSumme(new[] { "Stunden", "Auftragstunden", "Km" });
            Grid.TableStyles[0].GridColumnStyles[0].NullText = string.Empty;
            bool ret = base.WriteReport(rp);
            // wg sort reset values of computed columns
            if (sum != null)
            {
                sum.Delete();
                sum.AcceptChanges();
            }
            return ret;
        }

        /// <summary>
        /// True only while SetSelect is running.
        /// </summary>
        public bool Loading { get; private set; }

        /// <summary>
        /// Builds the query. Bis is computed in SQL as Start_Uhrzeit plus (Stunden + Pause) / 24, a
        /// fraction of a day: 08:00 with 7.5 hours and a 0.5 pause adds 8/24 of a day and gives
        /// 16:00, while zero or negative Stunden leave Bis empty. Nachtarbeit is 1 whenever a start
        /// time exists. The außerorts column is only selected while the Tagegeld automation is
        /// active.
        /// </summary>
        public override void SetSelect(VELVORA.Core.Forms.Controls.SelectEventArgs e)
        {
            if (!existIdSpalte.HasValue && FSet != null)
            {
                existIdSpalte = FSet.Spalten.FirstOrDefault(spalte => spalte.Name == "ID") != null;
            }
            else
            {
                existIdSpalte = true;
            }

            Loading = true;
            bool initial = (ds == null);
            string sql = @"
select ID, Datum,abgerechnet,_sortierung, #Auftrag, #Tätigkeitsart, #Mitarbeiter, #Mitarbeitergruppe#abrechnen_als, Bemerkung, Start_Uhrzeit as Von, Pause,
	case when _Ist#Dauer>0 then Start_Uhrzeit + ((_Ist#Dauer + ISNULL(Pause,0)) / 24.0)
			else null end as Bis
	, _Ist#Dauer as 'Stunden', Soll#Dauer Auftragstunden,_km as 'Km', Privat as 'Privat KFZ', Beifahrer, _kosten, _master
	, cast( case when Start_Uhrzeit is null then 0 else 1 end as bit) as Nachtarbeit
	" + (GEObüroMain.GBEinstellungen.IsTagegeldAutomatikAktiv() ? ", außerorts" : "") + @"
from GBTagezeile";
            string where = string.Empty;
            // The element ID "-2" means no ID filter; any other value restricts the load to that
            // ID.
            if (!e.ElementId.Equals("-2"))
            {
                where = " ID=" + e.ElementId;
            }

            DateTime date = DateTime.Today;

            // With a valid employee and date, the load covers the half-open range from that day up
            // to, but not including, the next day. Ausgewertet becomes true when the employee's
            // AusgewertetBis falls on or after Datum. Without both an employee and a date,
            // Ausgewertet keeps its previous value.
            if (MitarbeiterID > 0
                && Datum is DateTime)
            {
                if (where.Length > 0)
                {
                    where += " and";
                }
                where += " #Mitarbeiter = " + MitarbeiterID + " and datum>='" + ((DateTime)Datum).ToString("yyyyMMdd", CultureInfo.InvariantCulture) + "' and datum<'" + ((DateTime)Datum).Date.AddDays(1).ToString("yyyyMMdd", CultureInfo.InvariantCulture) + "'";
                DataRow[] row = mitarbeiter.Select("ID=" + MitarbeiterID);
                Ausgewertet = (row[0]["AusgewertetBis"] is DateTime && ((DateTime)row[0]["AusgewertetBis"]) >= ((DateTime)Datum));
                date = (DateTime)Datum;
            }

            // The date (Datum, or today) is shifted by the NachtzeitVon setting, split into hour
            // and minute, and becomes the select parameter. With 22 hours and 0 minutes, the
            // parameter is that day at 22:00.
            int hour = VELVORA.Core.Forms.Controls.GBTimeTextBox.ConvertFloat2Stunden(GEObüroMain.GBEinstellungen.NachtzeitVon);
      
            int minute = VELVORA.Core.Forms.Controls.GBTimeTextBox.ConvertFloat2Minuten(GEObüroMain.GBEinstellungen.NachtzeitVon);
            date = date.AddHours(hour).AddMinutes(minute);
            SelectParameter = new OleDbParameter[] { Data.OleDb.GBDB.Instance.CreateParameter(date) };

            // Nothing is loaded when there is no filter, but the totals and the repeat button are
            // still updated. Rows are ordered by start time in time mode, otherwise by
            // _sortierung.
            if (where.Length > 0)
            {
                sql += " where" + where + " order by " + (GEObüroMain.GBEinstellungen.TagezeileUhrzeit ? "Start_Uhrzeit" : "_sortierung");
                base.SetSelect(new VELVORA.Core.Forms.Controls.SelectEventArgs(sql));
                // Sets the defaults for rows the user adds: the current employee and date (today
                // when Datum is not set), not billed, sort 0, no start time, no private car.
                // Tätigkeitsart may stay empty while editing; CheckAll catches it before saving.
                DataColumnCollection columns = ds.Tables[0].Columns;
                columns["#Mitarbeiter"].DefaultValue = MitarbeiterID;
                columns["#Tätigkeitsart"].AllowDBNull = true;
                DateTime wendaDate = DateTime.Today;
                if (Datum is DateTime)
                {
                    wendaDate = (DateTime)Datum;
                }
                columns["Datum"].DefaultValue = wendaDate;
                columns["abgerechnet"].DefaultValue = 0;
                columns["_sortierung"].DefaultValue = 0;
                columns["Von"].DefaultValue = System.DBNull.Value;
                columns["Privat KFZ"].DefaultValue = false;
                // Handlers are attached only on the first load, when ds was still null, so later
                // SetSelect calls do not subscribe a second time.
                if (initial)
                {
                    ds.Tables[0].ColumnChanging += new DataColumnChangeEventHandler(TagezeileListe_ColumnChanging);
                    ds.Tables[0].ColumnChanged += new DataColumnChangeEventHandler(TagezeileListe_ColumnChanged);
                    ds.Tables[0].RowDeleted += new DataRowChangeEventHandler(TagezeileListe_RowDeleted);
                    Grid.CurrentCellChanged += new EventHandler(grid_CurrentCellChanged);
                    Grid.MouseClick += new System.Windows.Forms.MouseEventHandler(Grid_MouseClick);
                    Grid.CurrencyManager.PositionChanged += new EventHandler(CurrencyManager_PositionChanged);


                }
                UpdategbButtonNebenkosten();
            }
            setGesamtTextBoxes();
            // The repeat button stays usable after a reload, so a snapshot taken on one day can be
            // repeated on another.
            gbButtonEingabeWiederholen.Enabled = (eingabeWiederholenTable != null);

            // Wenn 'ID' Spalte versteckt ist dann soll sie AUCH nach reload versteckt sein
            if (existIdSpalte == false)
            {
                // Hides the ID column again after each reload while existIdSpalte is false.
                SetColumnVisible("ID", false);
            }

            Loading = false;
        }

        /// <summary>
        /// With Tagebuchsperre at zero or above, users without save right on Personalmonatsliste
        /// have non-empty lists treated as Ausgewertet once the day is that many days old. With a
        /// value of 7, a list dated 7 days ago is locked and one dated 6 days ago is not. A locked
        /// or evaluated day forbids adding and deleting rows.
        /// </summary>
        protected override void AfterSelect()
        {
            base.AfterSelect();
            int tSperre = GEObüroMain.GBEinstellungen.Tagebuchsperre;
            if (tSperre >= 0)
            {
                if (!GEObüroMain.getZugriffsRecht("Personalmonatsliste", true).Speichern.Erlaubt)
                {
                    Ausgewertet = (Ausgewertet || (ds.Tables[0].Rows.Count > 0 && (DateTime)Datum <= DateTime.Today.AddDays(-tSperre)));
                }
            }
            Grid.AllowNew = !Ausgewertet;
            Grid.AllowDelete = !Ausgewertet;
        }

        /// <summary>
        /// #Mitarbeiter and _kosten are not copied, so a pasted row keeps the target's employee and
        /// cost. Copied Von, Bis and Datum values are moved onto this list's day by setDatum.
        /// </summary>
        protected override void copyRowColumnData(DataColumn column, object data, DataRow destRow)
        {
            if (!column.ColumnName.Equals("#Mitarbeiter") && !column.ColumnName.Equals("_kosten"))
            {
                base.copyRowColumnData(column, data, destRow);
            }
            if (column.ColumnName.Equals("Von") || column.ColumnName.Equals("Bis") || column.ColumnName.Equals("Datum"))
            {
                if (destRow[column] is DateTime)
                {
                    setDatum(destRow, column.ColumnName);
                }
            }
        }



        /// <summary>
        /// Wird von der Grid.ColumnStyle get aufgerufen
        /// </summary>
        protected override VELVORA.Core.Forms.Components.CustomDataGridColumnStyle CreateColumnStyle(DataColumn dataColumn,
                                                                                                 VELVORA.Core.Forms.Components.CustomDataGridColumnStyle columnStyle)
        {
            if (!GEObüroMain.GBEinstellungen.TagezeileUhrzeit)
            {
                if (dataColumn.ColumnName == "Von" || dataColumn.ColumnName == "Bis")
                {
                    return null; // damit wird sie nicht im Grid angezeigt
                }
            }
            if (GEObüroMain.GBEinstellungen.TagezeileUhrzeit && dataColumn.ColumnName == "Nachtarbeit")
            {
                return null;
            }

            if (dataColumn.ColumnName == "Von" || dataColumn.ColumnName == "Bis")
            {
                // Von and Bis get a time editor before the base builds the style.
                columnStyle = new VELVORA.Core.Forms.Components.DataGridTimeColumn();
            }
            columnStyle = base.CreateColumnStyle(dataColumn, columnStyle);
            if (columnStyle != null)
            {
                switch (dataColumn.ColumnName)
                {
                    case "#Auftrag":
                        comboboxAuftrag = columnStyle.Control as GBComboBoxAuftrag;
                        comboboxAuftrag.AutoCompleteEnabled = GEObüroMain.GBEinstellungen.TageAutoComplete;
                        comboboxAuftrag.Order += " desc";
                        // The company filter is off only when the user may book for other
                        // companies and their Auftrag rights are exactly nur_eigene_Firma.
                        comboboxAuftrag.FirmaFilterActive = (!GEObüroMain.meineRechte.Tagebuch_auch_Fremdfirma || GEObüroMain.meineRechte.AuftragsRechte != Rechtegruppe.Enums.Auftrags_Rechte.nur_eigene_Firma);
                        comboboxAuftrag.Enter -= ComboboxAuftragEnter;
                        comboboxAuftrag.Enter += ComboboxAuftragEnter;
                        columnStyle.AfterCommit -= AuftragsColumn_AfterCommit;
                        columnStyle.AfterCommit += AuftragsColumn_AfterCommit;
                        break;
                    case "#Tätigkeitsart":
                        comboTätigkeitsart = (GBComboBoxTätigkeitsart)columnStyle.Control;
                        comboTätigkeitsart.TruppFilterAktiv = this.NurAussenTätigkeitsarten;
                        // The list starts with non-auftragsbezogen entries only;
                        // comboTätigkeitsart_Enter resets the filter for each row from that row's
                        // Auftrag.
                        comboTätigkeitsart.Filter = "auftragsbezogen=0";
                        comboTätigkeitsart.Enter -= new EventHandler(comboTätigkeitsart_Enter);
                        comboTätigkeitsart.Enter += new EventHandler(comboTätigkeitsart_Enter);
                        comboTätigkeitsart.ReadOnly = Ausgewertet;
                        columnStyle.ReadOnly = Ausgewertet;
                        columnStyle.AfterCommit -= Tätigkeit_AfterCommit;
                        columnStyle.AfterCommit += Tätigkeit_AfterCommit;
                        break;
                    case "#Mitarbeitergruppe#abrechnen_als":
                        comboCheckBoxMitarbeitergruppeAbrechnenAls = (TypComboBox)columnStyle.Control;
                        dataColumn.DefaultValue = null;
                        comboCheckBoxMitarbeitergruppeAbrechnenAls.Enter -= ComboBoxMitarbeitergruppeAbrechnenAls_Enter;
                        comboCheckBoxMitarbeitergruppeAbrechnenAls.Enter += ComboBoxMitarbeitergruppeAbrechnenAls_Enter;
                        columnStyle.AfterCommit -= setDefaultValue_AfterCommit;
                        columnStyle.AfterCommit += setDefaultValue_AfterCommit;
                        break;
                    case "Privat KFZ":
                        columnStyle.AfterCommit -= setDefaultValue_AfterCommit;
                        columnStyle.AfterCommit += setDefaultValue_AfterCommit;
                        columnStyle.ReadOnly = Ausgewertet;
                        break;
                    case "Stunden":
                    case "Pause":
                        // In time mode, a committed Pause recomputes Stunden from Von and Bis. A
                        // committed Stunden value, which is editable only while one of the two
                        // times is empty, recomputes Bis.
                        dataColumn.ReadOnly = Ausgewertet;
                        columnStyle.ReadOnly = dataColumn.ReadOnly;
                        ((VELVORA.Core.Forms.Controls.GBFloatTextBox)columnStyle.Control).Dezimalstellen = 2;
                        columnStyle.AfterCommit -= cs_AfterCommitVonBis;
                        columnStyle.AfterCommit += cs_AfterCommitVonBis;
                        break;
                    case "Auftragstunden":
                        // Auftragstunden stays editable at column level; isReadOnly decides for
                        // each cell.
                        dataColumn.ReadOnly = false;
                        columnStyle.ReadOnly = dataColumn.ReadOnly;
                        ((VELVORA.Core.Forms.Controls.GBFloatTextBox)columnStyle.Control).Dezimalstellen = 2;
                        break;
                    case "Km":
                        columnStyle.ReadOnly = Ausgewertet;
                        break;
                    case "Von":
                    case "Bis":
                        dataColumn.ReadOnly = Ausgewertet;
                        columnStyle.ReadOnly = Ausgewertet;
                        columnStyle.AfterCommit -= cs_AfterCommitVonBis;
                        columnStyle.AfterCommit += cs_AfterCommitVonBis;
                        break;
                    case "Nachtarbeit":
                        dataColumn.ReadOnly = Ausgewertet;
                        columnStyle.ReadOnly = Ausgewertet;
                        // Nachtarbeit is a plain on/off box; committing it sets or clears Von
                        // through cs_AfterCommitNachtarbeit.
                        dataColumn.DefaultValue = 0;
                        ((CheckBox)columnStyle.Control).ThreeState = false;
                        columnStyle.AfterCommit -= cs_AfterCommitNachtarbeit;
                        columnStyle.AfterCommit += cs_AfterCommitNachtarbeit;
                        break;
                    case "außerorts":
                        dataColumn.ReadOnly = Ausgewertet;
                        columnStyle.ReadOnly = Ausgewertet;
                        ((CheckBox)columnStyle.Control).ThreeState = false;
                        break;
                }
                // For Bis, a second handler also makes the committed end time the default start of
                // the next new row.
                if (dataColumn.ColumnName == "Bis")
                {
                    columnStyle.AfterCommit -= cs_AfterCommit;
                    columnStyle.AfterCommit += cs_AfterCommit;
                }
            }
            return columnStyle;
        }

        /// <summary>
        /// The Auftrag list is narrowed to the row's Tätigkeitsart only while the Tätigkeitsart box
        /// is read-only and the row has a Tätigkeitsart; otherwise the filter is removed.
        /// </summary>
        private void ComboboxAuftragEnter(object sender, EventArgs e)
        {
            this.comboboxAuftrag.TätigkeitsartFilterId = this.comboTätigkeitsart.ReadOnly && this.CurrentRow["#Tätigkeitsart"] is int 
                                                       ? (int?)this.CurrentRow["#Tätigkeitsart"] 
                                                       : null;
        }

        /// <summary>
        /// A click on an Auftragstunden cell unlocks that cell for the current row until the
        /// current cell changes.
        /// </summary>
        private void Grid_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (Grid.Hti.Type == System.Windows.Forms.DataGrid.HitTestType.Cell)
            {
                if (Grid.TableStyles[0].GridColumnStyles[Grid.Hti.Column].MappingName == "Auftragstunden")
                {
                    auftragStundenEnabled = true;
                }
            }
        }


        /// <summary>
        /// Adds row-level locks on top of the base rules. In time mode, Stunden is locked while Von
        /// and Bis are both set, because the hours are then derived from them. Auftragstunden is
        /// locked when there is no Auftrag. With an Auftrag, it is also locked while it equals a
        /// non-zero Stunden value, unless the user clicked it in the current row. So Stunden 8 with
        /// Auftragstunden 8 stays locked until clicked, while Auftragstunden 6 is editable.
        /// abrechnen_als can only be edited when the row has an Auftrag.
        /// </summary>
        protected override bool isReadOnly(VELVORA.Core.Forms.Components.CustomDataGridColumnStyle cs, DataRowView row)
        {
            bool ret = base.isReadOnly(cs, row);
            if (!ret)
            {
                if (cs.MappingName == "Stunden"
                    && GEObüroMain.GBEinstellungen.TagezeileUhrzeit)
                {
                    ret = (row["Von"] is DateTime && row["Bis"] is DateTime);
                }
                else if (cs.MappingName == "Auftragstunden")
                {
                    ret = row["#Auftrag"] is DBNull
                        || ((object)row != Bm.Current || !auftragStundenEnabled)
                           && !(row["Stunden"] is DBNull) && !0f.Equals(row["Stunden"])
                              && row["Stunden"].Equals(row["Auftragstunden"]);
                }
                else if (cs.MappingName == "#Mitarbeitergruppe#abrechnen_als")
                {
                    ret = row["#Auftrag"] is DBNull;
                }
            }
            return ret;
        }

        /// <summary>
        /// For a Tätigkeitsart ID below 4 on a row without hours, the row is filled with the target
        /// hours. Auftragstunden is set to 0 before Stunden is written. ColumnChanging then copies
        /// the target hours into Auftragstunden when the row has an Auftrag, leaves 0 otherwise,
        /// and computes _kosten.
        /// </summary>
        private void Tätigkeit_AfterCommit(VELVORA.Core.Forms.Components.CustomDataGridColumnStyle sender, VELVORA.Core.Forms.Components.DataGridColumnStyleEventArgs e)
        {
            setDefaultValue_AfterCommit(sender, e);
            if (comboTätigkeitsart.SelectedValue != null
                && (int)comboTätigkeitsart.SelectedValue < 4)
            {
                DataRowView row = DataGrid.CurrencyManager.Current as DataRowView;
                if (row != null
                    && row["Auftragstunden"] is DBNull
                    && row["Stunden"] is DBNull)
                {
                    row["Auftragstunden"] = 0;
                    row["Stunden"] = SollStunden;
                }
            }
        }

        /// <summary>
        /// Opens the side costs for the list's date and the current row's Auftrag; the button is
        /// only enabled when the current row has an Auftrag.
        /// </summary>
        private void gbButtonNebenkosten_Click(object sender, EventArgs e)
        {
            DataRowView row = DataGrid.CurrencyManager.Current as DataRowView;
            DateTime datum = (DateTime)Datum;
            int auftragsid = (int)row.Row["#Auftrag"];
            GEObüroMain.OpenNebenkostenWith(datum, auftragsid);
        }

        /// <summary>
        /// Rows with an Auftrag only offer auftragsbezogen entries allowed for that Auftrag, and
        /// rows without one only offer the others. The Auftrag also becomes the default for the
        /// next new row.
        /// </summary>
        private void comboTätigkeitsart_Enter(object sender, EventArgs e)
        {
            var auftragId = this.GetCurrentRowAuftragId();
            comboTätigkeitsart.Filter = "auftragsbezogen=" + (auftragId.HasValue ? 1 : 0);
            comboTätigkeitsart.AuftragsIdFilter = auftragId;
            SetAuftragsDefaultValue(auftragId);
        }

        /// <summary>
        /// The row's Auftrag, or DBNull, becomes the default for new rows. When it already was the
        /// default, the Tätigkeitsart selection is cleared first.
        /// </summary>
        private void SetAuftragsDefaultValue(int? auftragId)
        {
            DataRow row = CurrentRow;
            if (auftragId.Equals(row.Table.Columns["#Auftrag"].DefaultValue))
            {
                comboTätigkeitsart.SelectedIndex = -1;
            }
            row.Table.Columns["#Auftrag"].DefaultValue = auftragId ?? (object)DBNull.Value;
        }

        /// <summary>
        /// Hides the groups that the Auftrag forbids; for example, forbidden IDs 2 and 5 give the
        /// filter "ID not in (2,5)". No Auftrag, or nothing forbidden, removes the filter.
        /// </summary>
        private void ComboBoxMitarbeitergruppeAbrechnenAls_Enter(object sender, EventArgs e)
        {
            var currentAuftragId = GetCurrentRowAuftragId();

            if (!currentAuftragId.HasValue)
            {
                this.comboCheckBoxMitarbeitergruppeAbrechnenAls.Filter = null;
                return;
            }

            int[] notAllowedItemIds = GBComboboxMitarbeitergruppe.GetForbiddenMitarbeitergruppenIdsForAuftrag(currentAuftragId.Value);

            if (notAllowedItemIds.Length > 0)
            {
                this.comboCheckBoxMitarbeitergruppeAbrechnenAls.Filter = "ID not in (" + string.Join(",", notAllowedItemIds) + ")";
            }
            else
            {
                this.comboCheckBoxMitarbeitergruppeAbrechnenAls.Filter = null;
            }
        }

        private int? GetCurrentRowAuftragId()
        {
            // DBNull gives null.
            return this.CurrentRow["#Auftrag"] as int?;
        }

        /// <summary>
        /// After an Auftrag is committed, it becomes the default for new rows. A Tätigkeitsart that
        /// the new Auftrag forbids is cleared from the row, and the Tätigkeitsart box is reset and
        /// repainted.
        /// </summary>
        private void AuftragsColumn_AfterCommit(object sender, EventArgs e)
        {
            int? auftragId = GetCurrentRowAuftragId();
            SetAuftragsDefaultValue(auftragId);

            if (auftragId != null)
            {
                int tatigkeitsartId;
                if (this.CurrentRow["#Tätigkeitsart"] is int)
                {
                    tatigkeitsartId = (int)this.CurrentRow["#Tätigkeitsart"];
                    int[] notAllowedItemIds = GBComboBoxTätigkeitsart.GetForbiddenTätigkeitsartenForAuftrag(auftragId.Value);
                    if (notAllowedItemIds.Contains(tatigkeitsartId))
                    {
                        this.CurrentRow["#Tätigkeitsart"] = DBNull.Value;
                    }
                }
            }

            this.comboTätigkeitsart.SelectedValue = null;
            this.comboTätigkeitsart.Refresh();
        }

        /// <summary>
        /// Runs after a value is stored. Clearing the Auftrag also clears abrechnen_als, which
        /// isReadOnly only allows together with an Auftrag. Auftrag changes refresh the status line
        /// and the Nebenkosten button, and Stunden changes refresh the totals.
        /// </summary>
        private void TagezeileListe_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if (e.Column.ColumnName == "#Auftrag")
            {
                if (e.ProposedValue == DBNull.Value)
                {
                    e.Row["#Mitarbeitergruppe#abrechnen_als"] = DBNull.Value;
                }

                UpdateStatusLine();
                UpdategbButtonNebenkosten();
            }

            if (e.Column.ColumnName == "Stunden")
            {
                setGesamtTextBoxes();
            }
        }

        /// <summary>
        /// Deleted rows drop out of the grid's list, so the totals are recomputed.
        /// </summary>
        private void TagezeileListe_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            setGesamtTextBoxes();
        }

        /// <summary>
        /// Runs before a value is stored and derives the dependent columns; the sum row added for
        /// reports is left alone. It reacts to type changes of #Auftrag and to every Stunden
        /// change. The repeat button detaches it while copying rows.
        /// </summary>
        private void TagezeileListe_ColumnChanging(object sender, DataColumnChangeEventArgs e)
        {
            if (e.Row.Table.Columns.Contains(SummenSpaltenName))
            {
                if (true.Equals(e.Row[SummenSpaltenName]))
                {
                    // Gesamtzeile
                    return;
                }
            }
            if (e.Column.ColumnName == "#Auftrag")
            {
                // Only setting or clearing an Auftrag gets here, because switching between two
                // Aufträge keeps the type int. When the day is evaluated, the old value is put
                // back, which cancels the change.
                if (e.Row["#Auftrag"].GetType() != e.ProposedValue.GetType())
                {
                    if (Ausgewertet)
                    {
                        e.ProposedValue = e.Row["#Auftrag"];
                    } 
                    if (e.ProposedValue is int)
                    {
                        // Setting an Auftrag copies Stunden into Auftragstunden. With
                        // AuftragsMitarbeiterstundenTrennen on, this only happens when
                        // Auftragstunden is exactly 0. Clearing the Auftrag resets Auftragstunden
                        // to 0.
                        if (!GEObüroMain.GBEinstellungen.AuftragsMitarbeiterstundenTrennen || 0f.Equals(e.Row["Auftragstunden"]))
                        {
                            e.Row["Auftragstunden"] = e.Row["Stunden"];
                        }
                    }
                    else
                    {
                        e.Row["Auftragstunden"] = 0;
                    }
                }
            }
            else if (e.Column.ColumnName == "Stunden")
            {
                // With an Auftrag, Auftragstunden follows the new hours as long as it matched the
                // old hours or was 0. Stunden 8 with Auftragstunden 8, changed to 6, gives 6;
                // Auftragstunden 5 stays 5. Without an Auftrag, Auftragstunden is 0.
                if (e.Row["#Auftrag"] is int)
                {
                    if (e.Row["Stunden"].Equals(e.Row["Auftragstunden"])
                        || e.Row["Auftragstunden"].ToString() == "0")
                    {
                        e.Row["Auftragstunden"] = e.ProposedValue;
                    }
                }
                else
                {
                    e.Row["Auftragstunden"] = 0;
                }
                if (e.ProposedValue != DBNull.Value)
                {
                    // The cost is recomputed from the proposed hours, using the list's
                    // MitarbeiterID. Clearing the hours keeps the old cost.
                    e.Row["_kosten"] = tagezeileCalculator.GetKosten(MitarbeiterID, e.Row, "_kosten", "Stunden", Convert.ToDecimal(e.ProposedValue));
                }
            }
        }

        private void grid_CurrentCellChanged(object sender, EventArgs e)
        {
            // Any move of the current cell locks Auftragstunden again.
            auftragStundenEnabled = false;
            UpdategbButtonNebenkosten();
        }

        /// <summary>
        /// Enabled only when a current row exists and carries an integer Auftrag.
        /// </summary>
        private void UpdategbButtonNebenkosten()
        {
            CurrencyManager cm = Grid.CurrencyManager;
            bool hatAuftrag = false;
            if (cm != null && cm.Position >= 0)
            {
                DataRowView row = cm.Current as DataRowView;
                if (row != null)
                {
                    if (row["#Auftrag"] is int)
                    {
                        hatAuftrag = true;
                    }

                }

            }
            gbButtonNebenkosten.Enabled = hatAuftrag;
        }

        /// <summary>
        /// Listeners run first; then every non-deleted snapshot row is added to the current table
        /// as a new row. The change handlers are detached while copying, so the copied
        /// Auftragstunden and _kosten are not overwritten column by column, and they are attached
        /// again afterwards.
        /// </summary>
        private void gbButtonEingabeWiederholen_Click(object sender, EventArgs e)
        {
            if (Wiederholen != null)
            {
                Wiederholen(this, e);
            }

            if (eingabeWiederholenTable != null
                && eingabeWiederholenTable.Rows.Count > 0)
            {
                ds.Tables[0].ColumnChanging -= new DataColumnChangeEventHandler(TagezeileListe_ColumnChanging);
                ds.Tables[0].ColumnChanged -= new DataColumnChangeEventHandler(TagezeileListe_ColumnChanged);
                foreach (DataRow row in eingabeWiederholenTable.Rows)
                {
                    if (row.RowState != DataRowState.Deleted)
                    {
                        DataRow newRow = ds.Tables[0].NewRow();
                        // Km and private car are only carried over when the snapshot row belongs
                        // to the same employee.
                        bool sameMitarbeiter = row["#Mitarbeiter"].Equals(MitarbeiterID);
                        // Copying starts at column index 1. ID, Datum and #Mitarbeiter come from
                        // the new row's defaults, so the copy lands on the loaded employee and
                        // day.
                        for (int i = 1, l = row.ItemArray.Length; i < l; i++)
                        {
                            if (row.Table.Columns[i].ColumnName == "ID")
                            {
                                continue;
                            }
                            if (row.Table.Columns[i].ColumnName == "Datum")
                            {
                                continue;
                            }
                            if (row.Table.Columns[i].ColumnName == "#Mitarbeiter")
                            {
                                continue;
                            }
                            if (!sameMitarbeiter)
                            {
                                if (row.Table.Columns[i].ColumnName == "Km")
                                {
                                    continue;
                                }
                                if (row.Table.Columns[i].ColumnName == "Privat KFZ")
                                {
                                    continue;
                                }
                            }
                            newRow[i] = row[i];
                        }
                        // Only a call through PerformWiederholen (null sender) with a single-row
                        // snapshot resets the hours to SollStunden, and Auftragstunden too when
                        // there is an Auftrag. The count includes deleted snapshot rows.
                        if (sender == null
                            && eingabeWiederholenTable.Rows.Count == 1)
                        {
                            newRow["Stunden"] = SollStunden;
                            if (newRow["#Auftrag"] is int)
                            {
                                newRow["Auftragstunden"] = SollStunden;
                            }
                        }
                        // The casts hold because CheckAll only takes the snapshot when every
                        // non-deleted row has a Tätigkeitsart and Stunden. The cost is rate times
                        // hours; a rate of 45 at 7.5 hours gives 337.5.
                        int mitarbeiterID = (int)newRow["#Mitarbeiter"];
                        int tätigkeitsartId = (int)newRow["#Tätigkeitsart"];
                        // There might be no kosten for a Tätigkeitsart e.g. id=2
                        decimal kostenProStunde = GetKosten(mitarbeiterID, tätigkeitsartId);
                        decimal gesamtstunden = Convert.ToDecimal(newRow["Stunden"]);
                        newRow["_kosten"] = kostenProStunde * gesamtstunden;
                        ds.Tables[0].Rows.Add(newRow);
                    }
                }
                ds.Tables[0].ColumnChanging += new DataColumnChangeEventHandler(TagezeileListe_ColumnChanging);
                ds.Tables[0].ColumnChanged += new DataColumnChangeEventHandler(TagezeileListe_ColumnChanged);
                UpdategbButtonNebenkosten();
                setGesamtTextBoxes();
            }
        }

        /// <summary>
        /// Uses the committed Bis as the default Von of the next new row, so consecutive entries
        /// join up.
        /// </summary>
        private void cs_AfterCommit(VELVORA.Core.Forms.Components.CustomDataGridColumnStyle sender, VELVORA.Core.Forms.Components.DataGridColumnStyleEventArgs e)
        {
            DataRow row = ((DataRowView)e.Row).Row;
            ds.Tables[0].Columns["Von"].DefaultValue = row["Bis"];
        }

        /// <summary>
        /// In time mode with both times set, both are moved onto the list's day and Stunden becomes
        /// Bis minus Von minus Pause. An end before the start counts as the next day, so 22:00 to
        /// 06:00 with a 0.5 pause gives 7.5. When a time is missing, it falls back to deriving Bis
        /// from Stunden. Writing Stunden runs ColumnChanging, which updates Auftragstunden and
        /// _kosten.
        /// </summary>
        private void cs_AfterCommitVonBis(VELVORA.Core.Forms.Components.CustomDataGridColumnStyle sender, VELVORA.Core.Forms.Components.DataGridColumnStyleEventArgs e)
        {
            DataRow row = ((DataRowView)e.Row).Row;
            if (GEObüroMain.GBEinstellungen.TagezeileUhrzeit)
            {
                if (row["von"] is DateTime && row["bis"] is DateTime)
                {
                    DateTime von = setDatum(row, "von");
                    DateTime bis = setDatum(row, "bis");
                    if (bis < von)
                    {
                        bis = bis.AddDays(1); // z.B. Nachtarbeit
                    }
                    TimeSpan span = bis.Subtract(von);
                    float pause = GetPause(row);
                    row["Stunden"] = span.TotalHours - pause;
                }
                else
                {
                    cs_AfterCommitStunden(sender, e);
                }
            }
        }



        /// <summary>
        /// Bis = Von + Stunden + Pause: 08:00 with 7.5 hours and a 0.5 pause gives 16:00, which
        /// also becomes the next default Von. This needs a start time and a float Stunden value.
        /// </summary>
        private void cs_AfterCommitStunden(VELVORA.Core.Forms.Components.CustomDataGridColumnStyle sender, VELVORA.Core.Forms.Components.DataGridColumnStyleEventArgs e)
        {
            DataRow row = ((DataRowView)e.Row).Row;
            if (GEObüroMain.GBEinstellungen.TagezeileUhrzeit
                && row["von"] is DateTime
                && row["Stunden"] is float)
            {
                DateTime von = setDatum(row, "von");
                float pause = GetPause(row);
                row["bis"] = von.AddHours((float)row["Stunden"] + pause);
                cs_AfterCommit(sender, e);
            }
        }

        /// <summary>
        /// A missing pause counts as 0.
        /// </summary>
        private float GetPause(DataRow row)
        {
            if (!(row["Pause"] is DBNull))
            {
                return (float)row["Pause"];
            }
            return 0;
        }

        /// <summary>
        /// Moves a time value onto the list's day and keeps hour and minute. A value with another
        /// date at 07:45:30 becomes Datum's day at 07:45. A value already on that day is left
        /// untouched, including its seconds. Datum must be a DateTime.
        /// </summary>
        private DateTime setDatum(DataRow row, string column)
        {
            DateTime ret = (DateTime)row[column];
            DateTime datum = ((DateTime)Datum).Date;
            if (ret.Date != datum)
            {
                ret = new DateTime(datum.Year, datum.Month, datum.Day, ret.Hour, ret.Minute, 0);
                row[column] = ret;
            }
            return ret;
        }

        /// <summary>
        /// Rebuilds the side-cost rows of Nebenkostenart 4 and 3 for one date. The first query sums
        /// km per Auftrag and prices them. The second query shares each employee's daily amounts
        /// from GBTagestamm out over the Aufträge in proportion to their aussen hours, and counts
        /// employees per Auftrag. Existing rows of that date are updated or removed, aggregates
        /// without an existing row are added, and a single adapter update writes everything.
        /// </summary>
        public void SaveNebenkosten(DateTime oDatum)
        {
            string queryKm =
  @"select * from (select a.#Auftrag, a.km as anzahl, a.km * b.preis as Betrag from (select #Auftrag, sum(_km) as km from GBTagezeile where Datum='" + oDatum.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + @"' group by #Auftrag) a cross join (select preis from gbnebenkostenart where id = 4) b where km is not null) DERIVEDTBL cross join (select #abrechnungsart from gbnebenkostenart where id = 4) e";

            // An employee with 6 aussen hours on A, 2 on B and 40 in daily amounts gives A 30 and
            // B 10; a total of zero hours gives 0.
            string queryAu =
@"select * from (select #Auftrag, sum(gesamtbetrag) as Betrag, count(#Mitarbeiter) as anzahl from (select a.#Mitarbeiter, a.#Auftrag, case when c.gesamtstunden=0 then 0 else a.stunden * b.Betrag / c.gesamtstunden end as gesamtbetrag from (select #Mitarbeiter, #Auftrag, sum(_Ist#Dauer) as stunden from GBTagezeile where (Datum = '" + oDatum.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + @"') and (#Tätigkeitsart IN (select id from gbtätigkeitsart where aussen = 1)) group by #Auftrag, #Mitarbeiter) a inner join (select #Mitarbeiter, isnull(TGsteuerfrei, 0) + isnull(TGsteuerpflichtig, 0) + isnull(Zulage1, 0) + isnull(Zulage2, 0) + isnull(Zulage3, 0) + isnull(Auslagen, 0) as Betrag from GBTagestamm where (Datum = '" + oDatum.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + @"')) b on a.#Mitarbeiter = b.#Mitarbeiter inner join (select #Mitarbeiter, sum(_Ist#Dauer) as gesamtstunden from GBTagezeile where _Ist#Dauer>0 and (Datum = '" + oDatum.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + @"') and (#Tätigkeitsart IN (select id from gbtätigkeitsart where aussen = 1)) group by #Mitarbeiter) c on a.#Mitarbeiter = c.#Mitarbeiter) DERIVEDTBL group by #Auftrag) DERIVEDTBL cross join (select #abrechnungsart from gbnebenkostenart where id = 3) e";

            DataTable dtKm = new DataTable();
            DataTable dtAu = new DataTable();
            DataTable dt = new DataTable();

            using (OleDbDataAdapter dak = Data.OleDb.GBDB.Instance.CreateDataAdapter(queryKm))
            { dak.Fill(dtKm); }

            using (OleDbDataAdapter daa = Data.OleDb.GBDB.Instance.CreateDataAdapter(queryAu))
            { daa.Fill(dtAu); }

            using (OleDbDataAdapter da = Data.OleDb.GBDB.Instance.CreateDataAdapter("select * from GBNebenkosten where Datum='" + oDatum.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + "' and #Nebenkostenart in (3,4)",
                d => new VELVORA.Core.Data.CommandBuilder(d, true, false),
                null,
                null))
            {
                da.Fill(dt);
                // Rows that are not billed start at 0. They are then filled from the matching
                // aggregate, or deleted when its count or amount is 0; one without a matching
                // aggregate keeps Betrag 0. Billed rows keep their values.
                foreach (DataRow row in dt.Rows)
                {
                    bool abgerechnet = (bool)row["abgerechnet"];
                    if (!abgerechnet)
                    {
                        row["Betrag"] = 0;
                    }
                    DataRow[] rows = row["#nebenkostenart"].Equals(4) ? dtKm.Select("[#Auftrag]=" + row["#Auftrag"].ToString()) : dtAu.Select("[#Auftrag]=" + row["#Auftrag"]?.ToString());
                    if (rows.Length > 0)
                    {
                        if (!abgerechnet)
                        {
                            if (rows[0]["Anzahl"].Equals(0) || rows[0]["Betrag"].Equals(0.0))
                            {
                                row.Delete();
                            }
                            else
                            {
                                row["Anzahl"] = rows[0]["Anzahl"];
                                row["Betrag"] = rows[0]["Betrag"];
                            }
                        }
                        // The matched aggregate row is marked deleted, so addNebenkostenZeilen
                        // adds only Aufträge that have no existing row, billed or not.
                        rows[0].Delete();
                    }
                }
                addNebenkostenZeilen(dtKm, dt, 4, oDatum);
                addNebenkostenZeilen(dtAu, dt, 3, oDatum);
                da.Update(dt);
            }
        }

        /// <summary>
        /// Adds a row that is not billed for each remaining aggregate with an integer Auftrag and a
        /// non-zero count. For Nebenkostenart 3 the amount must also be non-zero, and an empty
        /// amount is stored as 0.
        /// </summary>
        private void addNebenkostenZeilen(DataTable sourceTable, DataTable nebenkostenTable, int nebenkostenartID, DateTime oDatum)
        {
            foreach (DataRow row in sourceTable.Rows)
            {
                if (row.RowState != DataRowState.Deleted
                    && row["#auftrag"] is int && !row["Anzahl"].Equals(0))
                {
                    if (nebenkostenartID != 3 || !row["Betrag"].Equals(0.0))
                    {
                        DataRow newRow = nebenkostenTable.NewRow();
                        newRow["Datum"] = oDatum;
                        newRow["abgerechnet"] = 0;
                        newRow["#Nebenkostenart"] = nebenkostenartID;
                        newRow["#Abrechnungsart"] = row["#abrechnungsart"];
                        newRow["#Auftrag"] = row["#auftrag"];
                        newRow["Anzahl"] = row["Anzahl"];
                        newRow["Betrag"] = row.IsNull("Betrag") ? 0.0 : row["Betrag"];
                        nebenkostenTable.Rows.Add(newRow);
                    }
                }
            }
        }



        public decimal GetKosten(int mitarbeiterID, int tätigkeitsartId)
        {
            // Returns the hourly rate for an employee and Tätigkeitsart from the calculator; the
            // repeat button uses it.
            return this.tagezeileCalculator.GetKostenProStunde(mitarbeiterID, tätigkeitsartId);
        }

        /// <summary>
        /// Indicates whether the employee is a messgehilfe (Gruppe 1).
        /// </summary>
        public bool IsMessgehilfe(int mitarbeiterID)
        {
            // An unknown ID gives false.
            bool message = false;
            DataRow[] MitarbeiterRow = mitarbeiter.Select("ID=" + mitarbeiterID);
            if (MitarbeiterRow.Length >0)
            {
                message = 1.Equals(MitarbeiterRow[0]["#Mitarbeitergruppe"]);
            }
            return message;
        }

        public bool DeleteAllRows()
        {
            // With SaveAllowed, this deletes and saves all rows at once; see Delete.
            return Delete();
        }

        public void PerformWiederholen()
        {
            // The null sender makes a single-row snapshot take the target hours instead of the
            // copied ones.
            gbButtonEingabeWiederholen_Click(null, null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// berechnet Zeilensumme (Gesamtzeile)
        /// Anzeige Überstundenzeile
        /// </summary>
        private void setGesamtTextBoxes()
        {
            // Nothing happens before the grid is bound. Sums Stunden over the rows in the grid's
            // bound list. On a holiday, rows with Tätigkeitsart 3 are left out, so 8 hours of that
            // kind plus 2 other hours give 2. Setting the total triggers the error icon check, and
            // checkGesamtstunden may show its message on every recompute. With overtime shown and
            // a date set, overtime is the total minus the target hours: 9.5 against 8 gives 1.5,
            // and 6 gives -2.
            if (Grid.CurrencyManager == null)
            {
                return;
            }

            // Summe
            float wsumme = 0;

            bool isFeiertag;
            var feiertage = GEObüroMain.GBEinstellungen.Feiertage;
            isFeiertag = Datum is DateTime && VELVORA.Core.Data.Feiertag.IsDatumFeiertag(feiertage, (DateTime)Datum);

            foreach (DataRowView row in Grid.CurrencyManager.List)
            {
                if (row["Stunden"] is float)
                {
                    if (!isFeiertag || row["#Tätigkeitsart"].Equals(3) == false)
                    {
                        // Abwesenheiten mit Stundenangabe (reduziert die Sollstunden)
                        wsumme += (float)row["Stunden"];
                    }
                }
            }
            gbTextBoxGesamtstunden.Text = wsumme;
            checkGesamtstunden();

            // Anz.  Sollstunden
            if (ShowÜberstunden && Datum is DateTime)
            {
                this.SollStunden = this.TagestammSollStunden ?? TagebuchDetails.GetSollStunden((DateTime)Datum, MitarbeiterID, true);

                this.gbFloatTextBoxÜberstunden.Text = wsumme - SollStunden;
            }
        }


        /// <summary>
        /// Set only in the constructor, and only outside design time.
        /// </summary>
        public Data.TagestammDetailRespository TagebuchDetails { get; }

        /// <summary>
        /// Prüfung auf 24 Stunden
        /// </summary>
        private bool checkGesamtstunden()
        {
            // A total over 24 hours, or pause hours over 24 summed across the table, shows an
            // error and moves focus to the Stunden editor; exactly 24 passes. Called from CheckAll
            // and from every total recompute.
            if (gbTextBoxGesamtstunden.Value > 24
                || IsPauseOver24Hours())
            {
                ErrorMessage(VELVORA.GEObüro.ML.ml.ml_string(2742, "Der Tag hat nur 24 Stunden!"));
                ((VELVORA.Core.Forms.Components.CustomDataGridColumnStyle)(((DataGrid)DataGrid).TableStyles[0].GridColumnStyles["Stunden"])).Control.Focus();
                return false;
            }
            return true;
        }

        private bool IsPauseOver24Hours()
        {
            // Only a float sum is compared. When no row has a pause, the sum is DBNull and the
            // check passes.
            object value = DataSet.Tables[0].Compute("SUM (Pause)", string.Empty);
            
            if (value as float? is float pause)
            {
                return pause > 24;
            }

            return false;
        }

        private int[] getTagebuchIDs(DataRow row)
        {
            return getIDs("select ID from GBTagezeile", row);
        }

        /// <summary>
        /// Finds the stored records of a _master group by the row's original values. The database
        /// still holds those values, because SaveChanges calls this before the base saves. When the
        /// row had an original start time, the match is narrowed to that time as well.
        /// </summary>
        private int[] getIDs(string select, DataRow row)
        {
            System.Collections.ArrayList list = new System.Collections.ArrayList();
            OleDbCommand cmdSelect = Data.OleDb.GBDB.Instance.CreateCommand(select + " where _master=? AND #Auftrag=? and #Tätigkeitsart=? and _Ist#Dauer=? AND Soll#Dauer=?");
            cmdSelect.Parameters.Add(Data.OleDb.GBDB.Instance.CreateParameter(row["_master", DataRowVersion.Original]));
            cmdSelect.Parameters.Add(Data.OleDb.GBDB.Instance.CreateParameter(row["#Auftrag", DataRowVersion.Original]));
            cmdSelect.Parameters.Add(Data.OleDb.GBDB.Instance.CreateParameter(row["#Tätigkeitsart", DataRowVersion.Original]));
            cmdSelect.Parameters.Add(Data.OleDb.GBDB.Instance.CreateParameter(row["Stunden", DataRowVersion.Original]));
            cmdSelect.Parameters.Add(Data.OleDb.GBDB.Instance.CreateParameter(row["Auftragstunden", DataRowVersion.Original]));
            // Für Tagesabrechnung können auch beide Stundenarten geändert werden, aber keine Masterzeile!
            object oVon = row["von", DataRowVersion.Original];
            if (oVon != DBNull.Value)
            {
                // Für das Update mit eindeutiger Uhrzeit
                cmdSelect.CommandText += " and Start_Uhrzeit=?";
                cmdSelect.Parameters.Add(Data.OleDb.GBDB.Instance.CreateParameter(oVon));
            }
            using (OleDbDataReader reader = cmdSelect.ExecuteReader())
            {
                while (reader.Read())
                {
                    list.Add(reader[0]);
                }
            }
            return (int[])list.ToArray(typeof(int));
        }

        #endregion


        /// <summary>
        /// Entering the control refreshes the status line for the current row.
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            UpdateStatusLine();
        }

        private void CurrencyManager_PositionChanged(object sender, EventArgs e)
        {
            UpdateStatusLine();
        }

        /// <summary>
        /// Shows the Auftragsart name, Objekt, Lage and Gemarkung name of the current row's
        /// Auftrag. A missing Gemarkung leaves the last part empty, and a row without an Auftrag
        /// clears the line.
        /// </summary>
        private void UpdateStatusLine()
        {
            statusBar.Text = string.Empty;
            if (_bm != null && _bm.Count > 0)
            {
                DataRowView row = _bm.Current as DataRowView;
                if (row != null)
                {
                    object auftr = row.Row["#Auftrag"];
                    if (auftr is int)
                    {
                        var r = Data.OleDb.GBDB.Instance.CreateCommand("select top 1 aa.Name, a.Objekt, a.Lage, g.Name from GBAuftrag a join GBAuftragsart aa on a.#Auftragsart=aa.ID left join GBAuftragGemarkung on a.ID=GBAuftragGemarkung.#Auftrag left join GBGemarkung g on GBAuftragGemarkung.#Gemarkung=g.ID where a.ID=" + (int)auftr).ExecuteReader();
                        using (r)
                        {
                            if (r.Read())
                            {
                                statusBar.Text = r[0] + ", " + r[1] + ", " + r[2] + ", " + r[3];
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Designer layout: both hour boxes are read-only, untabbable and formatted f2, and only
        /// show values written by setGesamtTextBoxes. The two button click handlers are wired here,
        /// and the error provider is bound to this control.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TagezeileListe));
            this.groupBox1 = new GBGroupBox();
            this.gbTextBoxGesamtstunden = new VELVORA.Core.Forms.Controls.GBFloatTextBox();
            this.groupBoxÜberstunden = new GBGroupBox();
            this.gbFloatTextBoxÜberstunden = new VELVORA.Core.Forms.Controls.GBFloatTextBox();
            this.gbButtonNebenkosten = new VELVORA.Core.Forms.Controls.GBButton();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.gbButtonEingabeWiederholen = new VELVORA.Core.Forms.Controls.GBButton();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).BeginInit();
            this.GBControlConvertedLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupAnsicht)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxÜberstunden)).BeginInit();
            this.groupBoxÜberstunden.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // Grid
            // 
            resources.ApplyResources(this.Grid, "Grid");
            // 
            // ansicht
            // 
            resources.ApplyResources(this.ansicht, "ansicht");
            // 
            // GBControlConvertedLayout
            // 
            this.GBControlConvertedLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(995, 29, 371, 924);
            this.GBControlConvertedLayout.OptionsFocus.AllowFocusGroups = false;
            this.GBControlConvertedLayout.OptionsFocus.EnableAutoTabOrder = false;
            this.GBControlConvertedLayout.OptionsSerialization.DiscardOldItems = true;
            this.GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
            this.GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemText = false;
            resources.ApplyResources(this.GBControlConvertedLayout, "GBControlConvertedLayout");
            this.GBControlConvertedLayout.Controls.SetChildIndex(this.ansicht, 0);
            this.GBControlConvertedLayout.Controls.SetChildIndex(this.Grid, 0);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.Size = new System.Drawing.Size(640, 310);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.gbTextBoxGesamtstunden);
            this.groupBox1.Name = "groupBox1";
            // 
            // gbTextBoxGesamtstunden
            // 
            this.gbTextBoxGesamtstunden.Dezimalstellen = -1;
            resources.ApplyResources(this.gbTextBoxGesamtstunden, "gbTextBoxGesamtstunden");
            this.gbTextBoxGesamtstunden.Format = "f2";
            this.gbTextBoxGesamtstunden.Name = "gbTextBoxGesamtstunden";
            this.gbTextBoxGesamtstunden.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            this.gbTextBoxGesamtstunden.ReadOnly = true;
            this.gbTextBoxGesamtstunden.TabStop = false;
            // 
            // groupBoxÜberstunden
            // 
            resources.ApplyResources(this.groupBoxÜberstunden, "groupBoxÜberstunden");
            this.groupBoxÜberstunden.Controls.Add(this.gbFloatTextBoxÜberstunden);
            this.groupBoxÜberstunden.Name = "groupBoxÜberstunden";
            // 
            // gbFloatTextBoxÜberstunden
            // 
            this.gbFloatTextBoxÜberstunden.Dezimalstellen = -1;
            resources.ApplyResources(this.gbFloatTextBoxÜberstunden, "gbFloatTextBoxÜberstunden");
            this.gbFloatTextBoxÜberstunden.Format = "f2";
            this.gbFloatTextBoxÜberstunden.Name = "gbFloatTextBoxÜberstunden";
            this.gbFloatTextBoxÜberstunden.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            this.gbFloatTextBoxÜberstunden.ReadOnly = true;
            this.gbFloatTextBoxÜberstunden.TabStop = false;
            // 
            // gbButtonNebenkosten
            // 
            resources.ApplyResources(this.gbButtonNebenkosten, "gbButtonNebenkosten");
            this.gbButtonNebenkosten.Name = "gbButtonNebenkosten";
            this.gbButtonNebenkosten.UseVisualStyleBackColor = false;
            this.gbButtonNebenkosten.Click += new System.EventHandler(this.gbButtonNebenkosten_Click);
            // 
            // statusBar
            // 
            resources.ApplyResources(this.statusBar, "statusBar");
            this.statusBar.Name = "statusBar";
            // 
            // gbButtonEingabeWiederholen
            // 
            resources.ApplyResources(this.gbButtonEingabeWiederholen, "gbButtonEingabeWiederholen");
            this.gbButtonEingabeWiederholen.Name = "gbButtonEingabeWiederholen";
            this.gbButtonEingabeWiederholen.UseVisualStyleBackColor = false;
            this.gbButtonEingabeWiederholen.Click += new System.EventHandler(this.gbButtonEingabeWiederholen_Click);
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.groupBox1);
            this.panelControl1.Controls.Add(this.statusBar);
            this.panelControl1.Controls.Add(this.gbButtonEingabeWiederholen);
            this.panelControl1.Controls.Add(this.groupBoxÜberstunden);
            this.panelControl1.Controls.Add(this.gbButtonNebenkosten);
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.Name = "panelControl1";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // TagezeileListe
            // 
            this.Controls.Add(this.panelControl1);
            this.Name = "TagezeileListe";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this.panelControl1, 0);
            this.Controls.SetChildIndex(this.GBControlConvertedLayout, 0);
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).EndInit();
            this.GBControlConvertedLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupAnsicht)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxÜberstunden)).EndInit();
            this.groupBoxÜberstunden.ResumeLayout(false);
            this.groupBoxÜberstunden.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The select derives Nachtarbeit from whether a start time exists, so the box is stored
        /// through Von. Ticking it sets Von to the row's day at NachtzeitVon, and clearing it
        /// empties Von. Outside time mode, this is the only grid column that sets Von.
        /// </summary>
        private void cs_AfterCommitNachtarbeit(VELVORA.Core.Forms.Components.CustomDataGridColumnStyle sender, VELVORA.Core.Forms.Components.DataGridColumnStyleEventArgs e)
        {
            DataRow row = ((DataRowView)e.Row).Row;
            if (true.Equals(row["Nachtarbeit"]))
            {
                DateTime datum = (DateTime)row["Datum"];
                int hour = VELVORA.Core.Forms.Controls.GBTimeTextBox.ConvertFloat2Stunden(GEObüroMain.GBEinstellungen.NachtzeitVon);
                int minute = VELVORA.Core.Forms.Controls.GBTimeTextBox.ConvertFloat2Minuten(GEObüroMain.GBEinstellungen.NachtzeitVon);
                row["Von"] = datum.AddHours(hour).AddMinutes(minute);
            }
            else
            {
                row["Von"] = DBNull.Value;
            }
        }
    }
}
