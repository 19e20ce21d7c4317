/*
 * Models one record of the GBVorgang table: it loads the record from a DataRow or by ID, keeps its
 * dates and the Frist derived from them, and writes it back with an insert or an update. While the
 * initializing flag is set, the property setters only store values. Once it is cleared, they
 * correct time stamps, recompute Frist and set the start, close and reopen flags. Save reads those
 * flags after the write to move child records, open the cost-capture and calendar dialogs, create
 * a follow-up Vorgang and add reversing bookings. Static helpers delete a Vorgang, its child
 * records, documents and calendar entries.
 */
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Data.Extensions;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Controller;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Dokumente;
using VELVORA.GEObüro.ML;
using static VELVORA.GEObüro.Windows.Forms.KalenderForm;
using System;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class Vorgang : IVorgang
    {
        /// <summary>
        /// Set at the end of every Save that gets past the database write; a Save that returns -1
        /// leaves it unchanged.
        /// </summary>
        public static DateTime? LastSavedDateTime = null;
        /// <summary>
        /// When 0, every Save sets Changed; otherwise only Saves of a Vorgang with this AuftragId
        /// do. Nothing in this class resets Changed.
        /// </summary>
        public static int TrackChangesAuftragID;
	    public static bool Changed;
        /// <summary>
        /// When true, the default user is 0 instead of GBForm.UserID, no document ID is written,
        /// and Save opens no cost-capture or calendar dialogs.
        /// </summary>
        public static bool Tagebat;

        /// <summary>
        /// A null value here makes DbConnectorInstance fall back to GBDB.Instance.
        /// </summary>
        private IDbConnector dbConnectorInstance;
        /// <summary>
        /// AuftragId and AdresseId as loaded; VerschiebeVorgang compares the current values with
        /// these to decide whether child records must follow. The parameterless constructor leaves
        /// both at 0.
        /// </summary>
        private int                 auftragOriginal;
        private int                 adresseOriginal;
        /// <summary>
        /// Days added to the start date to get Frist; 0 (also for a NULL column) means no Frist at
        /// all.
        /// </summary>
        private int                 fristTageFromVorgangsart;
        private int                 vorgangsartId;
        private string              text;
        private int                 folgevorgang;
        private int                 nebenkostenart;
        /// <summary>
        /// Raw text of the type's _kalender column; when it is empty, CreateTerminInOutlook does
        /// nothing.
        /// </summary>
        private string              xmlTerminData;
        /// <summary>
        /// The close, reopen and start flags are set by the Ende, Datum and Ende setters after
        /// initialization and are read by Save.
        /// </summary>
        private bool                vorgangSchließen;
        private bool                vorgangWiederÖffnen;
        private bool                vorgangStarten;
        /// <summary>
        /// True for a record that has a planned date but no Datum; it decides whether Datum or
        /// geplant is written and whether a calendar entry is made on insert.
        /// </summary>
        private bool                isGeplanterVorgang;
        private DateTime            datum = DateTime.Now;
        private DateTime            geplant;
        private DateTime            ende = DateTimeNotSet;
        /// <summary>
        /// Sentinel for "no date"; database NULLs are mapped to it, and it is written back as NULL.
        /// </summary>
        public readonly static DateTime DateTimeNotSet = DateTime.MinValue;
        private static int DefaultUserId => !Tagebat ? GBForm.UserID : 0;
        private IDbConnector DbConnectorInstance
        {
            get { return dbConnectorInstance ?? GBDB.Instance; }
            set { dbConnectorInstance = value; }
        }

        public bool HasBeenClosedExternally { get; set; }
        public int ID { get; set; }
        public int AuftragId { get; set; }
        public int AdresseId { get; set; }
        public int DokumentId { get; set; }
        public bool DokumentablageAktiv { get; set; }
        public bool VorOrtTermin { get; set; }

        /// <summary>
        /// Only a different value triggers the database lookup of the type data and the Frist
        /// recalculation, so assigning the current ID again does nothing. During loading the lookup
        /// still runs, but AktualisiereFrist returns early.
        /// </summary>
        public int VorgangsartId
        {
            get { return vorgangsartId; }
            set 
            {
                if (vorgangsartId != value)
                {
                    vorgangsartId = value;
                    InitialisiereVariablenVonVorgangsart(vorgangsartId);
                    AktualisiereFrist();
                }
            }
        }

        private void AktualisiereFrist()
        {
            if (IsInitialisierung())
                return;
            SetFrist(Datum);
        }

        public DateTime Geplant
        {
            get { return geplant; }
            set
            {
                geplant = value;
                isGeplanterVorgang = IsDatumDefined(geplant);
                SetFristForGeplantesDatum();
            }
        }

        private void SetFristForGeplantesDatum()
        {
            if (IsInitialisierung())
                return;
            if (!isGeplanterVorgang)
                return;
            SetFrist(geplant);
        }

        private bool IsDatumDefined(DateTime value)
        {
            return value != DateTimeNotSet;
        }

        /// <summary>
        /// Frist is overwritten, including any value set by hand: start 10 March with 14 days gives
        /// 24 March, while an unset start or 0 days gives DateTimeNotSet.
        /// </summary>
        private void SetFrist(DateTime startDatum)
        {
            Frist = IsDatumDefined(startDatum) && fristTageFromVorgangsart > 0 ? startDatum.AddDays(fristTageFromVorgangsart) : DateTimeNotSet;
        }

        /// <summary>
        /// While loading, the value is stored unchanged. Afterwards, today's date gets the current
        /// time, Frist is recomputed and a planned record is marked for starting.
        /// </summary>
        public DateTime Datum
        {
            get { return datum; }
            set
            {
                if (IsInitialisierung())
                {
                    datum = value;
                    return;
                }

                DateTime fixedValue = KorrigiereZeitStempel(value);
                SetDatumMitZeit(fixedValue);
            }
        }

        /// <summary>
        /// A value of today at 00:00 becomes DateTime.Now, so the entry time is kept. Dates on
        /// other days pass through with their own time.
        /// </summary>
        private DateTime KorrigiereZeitStempel(DateTime value)
        {
            if (value.Date == DateTime.Today)
                return DateTime.Now;
            return value;
        }

        /// <summary>
        /// Public path that skips the today correction but still recomputes Frist and the start
        /// flag.
        /// </summary>
        public void SetDatumMitZeit(DateTime value)
        {
            datum = value;
            SetFrist(datum);
            MarkGeplantenVorgangForStart();
        }

        /// <summary>
        /// Assigning a Datum to a planned record turns the planned flag into vorgangStarten and
        /// clears it. Save then creates the calendar entry for the existing record.
        /// </summary>
        private void MarkGeplantenVorgangForStart()
        {
            if (IsInitialisierung())
                return;
            if (!ExistDatum())
                return;
            vorgangStarten = isGeplanterVorgang;
            isGeplanterVorgang = false;
        }

        /// <summary>
        /// The order matters. Validation runs on the new value first, and both flag setters read
        /// the old Ende through ExistEnde, so they must run before ende is replaced.
        /// </summary>
        public DateTime Ende
        {
            get { return ende; }
            set
            {
                ValidateEnde(value);
                SetVorgangSchließen(value);
                SetVorgangWiederÖffnen(value);
                ende = value;
                KorrigiereEnde();
            }
        }

        /// <summary>
        /// Reopening means a stored Ende is cleared. Each assignment recomputes the flag from the
        /// current Ende, so a second assignment after the first can reset it.
        /// </summary>
        private void SetVorgangWiederÖffnen(DateTime value)
        {
            if (IsInitialisierung())
                return;
            vorgangWiederÖffnen = ExistEnde() && !ExistDateTime(value);
        }

        /// <summary>
        /// Closing means no Ende so far and a real date now; like the reopen flag, it reflects only
        /// the latest assignment.
        /// </summary>
        private void SetVorgangSchließen(DateTime value)
        {
            if (IsInitialisierung())
                return;
            vorgangSchließen = !ExistEnde() && ExistDateTime(value);
        }

        private void KorrigiereEnde()
        {
            if (IsInitialisierung())
                return;
            if (!IsToday(ende))
                return;
            ende = DateTime.Now;
        }

        private bool IsToday(DateTime dateTime)
        {
            return dateTime.Date == DateTime.Today;
        }

        /// <summary>
        /// Both checks compare dates only, so an Ende earlier on the same day as Datum passes.
        /// CheckEnde = false skips only the future check, and an unset Ende skips the second check.
        /// </summary>
        private void ValidateEnde(DateTime value)
        {
            if (IsInitialisierung())
                return;

            if (CheckEnde && value.Date > DateTime.Today)
                throw new ApplicationException(ml.ml_string(2763, "Ende-Datum darf nicht in der Zukunft liegen"));

            if (ExistDateTime(value) && value.Date < datum.Date)
                throw new ApplicationException(ml.ml_string(2764, "Ende-Datum darf nicht vor dem Beginn-Datum liegen"));
        }

        /// <summary>
        /// Can be set directly, but a later change of Datum, Geplant or VorgangsartId recomputes
        /// it.
        /// </summary>
        public DateTime Frist { get; set; } = DateTimeNotSet;
        public long Korrespondenznr { get; set; }
        public string Bemerkung { get; set; }
        public int VorgangÜbergeordnet { get; set; }
        /// <summary>
        /// -1 means no user; it is written as NULL and counts as missing in CreateSaveCommand.
        /// </summary>
        public int BenutzerId { get; set; } = -1;
        public bool CheckEnde { get; set; } = true;

        /// <summary>
        /// Guards the setter side effects until InitialisierungsEnde is called by a constructor.
        /// </summary>
        private bool initializing = true;

        /// <summary>
        /// Initialization ends at once here, so assignments in an object initializer (as in
        /// SetFolgeVorgang) already trigger Frist, time-stamp and flag logic.
        /// </summary>
        public Vorgang(IDbConnector dbConnector = null)
        {
            DbConnectorInstance = dbConnector;
            if (!Tagebat)
                BenutzerId = GBForm.UserID; 
		    InitialisierungsEnde();
        }

        /// <summary>
        /// First the fields are filled directly from the Original version of the row. After
        /// initialization ends, the current values are assigned through the setters. The setters
        /// then compare against the original state; for example, an Ende that was NULL and is now
        /// set raises vorgangSchließen.
        /// </summary>
        public Vorgang(DataRow row, IDbConnector dbConnector = null)
        {
            DbConnectorInstance = dbConnector;
            // ID is assigned before VorgangsartId because the type lookup drops its filter on
            // locked types only when ID is non-zero.
            ID = row.GetValue<int>("ID");
            datum = row.GetValue<DateTime?>("Datum", DataRowVersion.Original) ?? DateTimeNotSet;
            Frist = row.GetValue<DateTime?>("Frist", DataRowVersion.Original) ?? DateTimeNotSet;
            ende = row.GetValue<DateTime?>("Ende", DataRowVersion.Original) ?? DateTimeNotSet;
            auftragOriginal = row.GetValue<int?>("#Auftrag", DataRowVersion.Original) ?? 0;
            adresseOriginal = row.GetValue<int?>("#Adresse", DataRowVersion.Original) ?? 0;
            DokumentId = row.GetValue<int?>("#Dokument") ?? 0;
            BenutzerId = row.GetValue<int?>("#benutzer#bearbeiter") ?? DefaultUserId;
            Bemerkung = row.GetValue<string>("Bemerkung");
            AuftragId = row.GetValue<int?>("#Auftrag") ?? 0;
            AdresseId = row.GetValue<int?>("#Adresse") ?? 0;
            VorgangÜbergeordnet = row.GetValue<int?>("#Vorgang#übergeordnet") ?? 0;
            // Loads the type data, which includes DokumentablageAktiv, but Init then forces
            // DokumentablageAktiv to true.
            VorgangsartId = row.GetValue<int>("#Vorgangsart");
            Init();
            InitialisierungsEnde();
            // Geplant is assigned before Datum, so the Datum setter sees the planned flag and can
            // turn it into vorgangStarten.
            Geplant = row.GetValue<DateTime?>("geplant") ?? DateTimeNotSet;
            Datum = row.GetValue<DateTime?>("Datum") ?? DateTimeNotSet;
            // Frist is assigned after Geplant and Datum, so the row's own Frist replaces the
            // values computed by those setters.
            Frist = row.GetValue<DateTime?>("Frist") ?? DateTimeNotSet;
            Ende = row.GetValue<DateTime?>("Ende") ?? DateTimeNotSet;
        }

        /// <summary>
        /// The reader indexes below follow the column order of this select; #vorgangsart at index 0
        /// is read last, once ID is known.
        /// </summary>
        public Vorgang(int id, IDbConnector dbConnector = null)
        {
            DbConnectorInstance = dbConnector;
            string sql = @"
select
	#vorgangsart,
	datum,
	frist,
	ende,
	#dokument,
	#benutzer#bearbeiter,
	bemerkung,
	#auftrag,
	#adresse,
	#Vorgang#übergeordnet,
	geplant
from GBVorgang
where id={0}";

            using (var cmd = DbConnectorInstance.CreateCommand(string.Format(sql, id)))
            using (var r = cmd.ExecuteReader())
            {
                // Moves the reader onto the first row or throws if no row has this ID.
                ValidateExistVorgang(id, r);

                ID = id;
                datum = GetDateTimeOrDefault(r, 1);
                Frist = GetDateTimeOrDefault(r, 2);
                ende = GetDateTimeOrDefault(r, 3);
                DokumentId = GetIdOrDefault(r, 4, 0);
                BenutzerId = GetIdOrDefault(r, 5, DefaultUserId);
                Bemerkung = r.GetValue(6) as string;
                AuftragId = auftragOriginal = GetIdOrDefault(r, 7, 0);
                AdresseId = adresseOriginal = GetIdOrDefault(r, 8, 0);
                VorgangÜbergeordnet = GetIdOrDefault(r, 9, 0);
                // Only the field is set here; Init derives the planned flag from the missing
                // Datum, not from geplant.
                geplant = GetDateTimeOrDefault(r, 10);
                VorgangsartId = r.GetInt32(0);
                Init();
		        InitialisierungsEnde();
            }
        }

	    private void InitialisierungsEnde()
	    {
		    initializing = false;
        }

	    private bool IsInitialisierung()
	    {
		    return initializing;
	    }

	    private int GetIdOrDefault(OleDbDataReader r, int index, int defaultId = 0)
	    {
		    return r.IsDBNull(index) ? defaultId : r.GetInt32(index);
	    }

	    private DateTime GetDateTimeOrDefault(OleDbDataReader r, int index)
	    {
		    return r.IsDBNull(index) ? DateTimeNotSet : r.GetDateTime(index);
	    }

	    private void ValidateExistVorgang(int id, OleDbDataReader r)
	    {
		    if (!ExistDatensatz(r)) throw new Exception(string.Format("Vorgang mit ID {0} nicht gefunden", id));
	    }

	    /// <summary>
	    /// A loaded record without Datum counts as planned.
	    /// </summary>
	    private void Init()
        {
            DokumentablageAktiv = true;
            isGeplanterVorgang = !ExistDatum();
        }

        /// <summary>
        /// Sets vorgangsartId directly inside the lookup, bypassing the property, so Frist is not
        /// recomputed.
        /// </summary>
        public void SetVorgangsart(string kurzname)
        {
            InitialisiereVariablenVonVorgangsart(kurzname);
        }

        /// <summary>
        /// The left join makes a missing or locked Nebenkostenart read as 0. New records (ID 0) may
        /// only use unlocked types. A short name is passed as a parameter; an ID is formatted into
        /// the text.
        /// </summary>
        private void InitialisiereVariablenVonVorgangsart(object kurznameOrId)
        {
            string sql = @"
select v.ID, Frist, #Vorgangsart#Folgevorgang, _kalender, n.ID, v.Kurzname, Dokumentablage, VorOrtTermin
from GBVorgangsart v
left join GBNebenkostenart n on v.Kurzname=n.Kurzname and n.gesperrt=0
where ";
            if (ID == 0)
                sql += "v.gesperrt=0 and ";

            sql += (kurznameOrId is string ? "v.Kurzname=?" : "v.ID={0}");

            using (var cmd = DbConnectorInstance.CreateCommand(string.Format(sql, kurznameOrId)))
            {
                if (kurznameOrId is string)
                    cmd.Parameters.Add(DbConnectorInstance.CreateParameter(kurznameOrId));

                using (var r = cmd.ExecuteReader())
                {
                    // Only the first matching row is read; the call throws when there is none.
                    ValidateVorgangsart(kurznameOrId, r);

                    vorgangsartId = r.GetInt32(0);
                    fristTageFromVorgangsart = r.IsDBNull(1) ? 0 : r.GetInt32(1);
                    folgevorgang = r.IsDBNull(2) ? 0 : r.GetInt32(2);
                    // A NULL _kalender yields DBNull, whose ToString is empty, so no calendar
                    // entry is created later.
                    xmlTerminData = r.GetValue(3).ToString();
                    nebenkostenart = r.IsDBNull(4) ? 0 : r.GetInt32(4);
                    text = r.GetValue(5).ToString();
                    DokumentablageAktiv = r.GetBoolean(6);
                    // A NULL VorOrtTermin is read as false.
                    VorOrtTermin = (r[7] as bool?) ?? false;
                }
            }
        }

        private void ValidateVorgangsart(object kurznameOrId, OleDbDataReader r)
	    {
		    if (!ExistDatensatz(r)) throw new Exception(string.Format("Vorgangsart {0} nicht gefunden!", kurznameOrId));
	    }

	    /// <summary>
	    /// Has the side effect of advancing the reader to the next row.
	    /// </summary>
	    private bool ExistDatensatz(OleDbDataReader r)
	    {
		    return r.Read();
	    }

	    /// <summary>
	    /// Reads the stored Ende, so it reflects the database state before this Save writes.
	    /// </summary>
	    private bool WasClosedBefore()
        {
            string sql = $@"
select Ende
from GBVorgang WITH (NOLOCK)
where ID = {ID}
";
            var result = DbConnectorInstance.ExecuteScalar<DateTime?>(sql);
            return result.HasValue;
        }

        public int Save()
        {
            return Save(null);
        }

        /// <summary>
        /// Returns the saved ID, or -1 when the write fails; in that case the follow-up steps do
        /// not run.
        /// </summary>
        public int Save(DataRow tagebuchRow, string errorMessageTitle = null)
        {
            bool istNeuerVorgang = IsNeuerVorgang();
            // With a diary row, its Ende column alone decides whether this save closes the
            // Vorgang.
            if (tagebuchRow != null)
                vorgangSchließen = ExistEndeDatumIn(tagebuchRow);
            // Must be queried before SaveVorgang overwrites the stored Ende.
            bool wasClosedBefore = istNeuerVorgang ? false : WasClosedBefore();
		    SetChanged();
            // A new, unplanned Vorgang may take over the ID of a planned one, so the save becomes
            // an update of that record.
            istNeuerVorgang = ReplaceVorgangsIdWithGeplantenVorgang(istNeuerVorgang);

            try
            {
                SaveVorgang();
            }
            catch (Exception)
            {
                return -1;
            }

            // Runs after the write so child records move only when the save succeeded.
            VerschiebeVorgang(istNeuerVorgang);

            if (!Tagebat)
            {
			    // The cost dialog opens only on closing, with an Auftrag, with a configured
			    // Nebenkostenart and while the diary is not locked.
			    if ( vorgangSchließen && AuftragId != 0 && nebenkostenart != 0 && !IsTagebuchGesperrt(tagebuchRow, errorMessageTitle)) 
				    StarteAutomatischeNebenkostenErfassung();

                // Calendar entry for a new unplanned record, or for an existing one that has just
                // received its Datum.
                if ((istNeuerVorgang && !isGeplanterVorgang) || (!istNeuerVorgang && vorgangStarten))
                    CreateTerminInOutlook();
            }

            // A follow-up is created only when this save freshly closes the Vorgang and its type
            // names a follow-up type. For Vorgangsart 4, it is skipped while the Auftrag still has
            // open ones of that type.
            if (CanSetFolgevorgang(wasClosedBefore))
            {
                if (!IsRechnungsVorgangsart() || !ExistsOpenRechnungsVorgänge())
                    SetFolgeVorgang();
            }

            AddAusbuchungenForStornierung();
            UpdateDmsDaten();
            
            Vorgang.LastSavedDateTime = DateTime.Now;
            return ID;
        }

        /// <summary>
        /// An insert returns the new identity as decimal, which becomes the ID. An update selects
        /// the existing int ID, which is not decimal, so ID stays unchanged.
        /// </summary>
        private void SaveVorgang()
        {
            using (var cmd = CreateSaveCommand())
            {
                if (cmd == null)
                    throw new NoNullAllowedException("Vorgang kann nicht gespeichert werden.");

                object o = cmd.ExecuteScalar();
                if (o is decimal)
                    ID = Convert.ToInt32(o);
            }
        }

        /// <summary>
        /// Without a row or a message title, the diary counts as not locked.
        /// </summary>
        private bool IsTagebuchGesperrt(DataRow tagebuchRow, string errorMessageTitle)
        {
            if (tagebuchRow == null || string.IsNullOrEmpty(errorMessageTitle))
                return false;
            return TagezeileListe.IsTagebuchGesperrt(tagebuchRow, errorMessageTitle);
        }

        private void UpdateDmsDaten()
        {
            if (DokumentId > 0)
                DokumentenManagement.Instance.UpdateDokumentInfos(DokumentId);
        }

        /// <summary>
        /// Runs only on reopening and only for Vorgangsart 2 to 4; the loaded bookings are written
        /// back as counter-bookings.
        /// </summary>
        private void AddAusbuchungenForStornierung()
        {
            if (!vorgangWiederÖffnen)
                return;
            if (VorgangsartId < 2)
                return;
            if (VorgangsartId > 4)
                return;

            DataTable dt = LoadBuchungsDataTable();
            BuchungsStore bstore = new BuchungsStore(GBDB.Instance, GBForm.GEObüroParameter);
            bstore.BulkBuchungen("#Rechnung, Betrag, Datum, #Konto, UstSatz, #Buchungsart, buchen, #Firma, Signatur", dt);
        }

        /// <summary>
        /// Copies the bookings whose Buchungsart divided by 100 equals 2 from the invoice of this
        /// Vorgang. The copies get a negated Betrag, today's date and buchen = 1.
        /// </summary>
        private DataTable LoadBuchungsDataTable()
        {
            var sql = $@"
select  #Rechnung, -Betrag Betrag, CAST('{DateTime.Today.ToIso8601()}' AS DateTime) Datum, #Konto, UstSatz, #Buchungsart, cast(1 as bit) buchen, #Firma, Signatur 
from GBBuchung 
where #Buchungsart/100 = 2 and #Rechnung=(select ID from GBRechnung where #Vorgang={ID})";
            var dt = new DataTable();
            using (var da = DataBase.CreateDataAdapter(sql))
            {
                da.Fill(dt);
                return dt;
            }
        }

        /// <summary>
        /// For on-site appointments the place is taken from Bemerkung and the time from Datum. For
        /// example, "14:30" becomes "14,30" and is parsed with the current culture, which gives
        /// 14.3 where the comma is the decimal separator.
        /// </summary>
        private void CreateTerminInOutlook()
        {
            if (string.IsNullOrEmpty(xmlTerminData))
                return;
            var kal = getKalenderDataObject(xmlTerminData);

            if (VorOrtTermin)
            {
                kal.ort = Bemerkung;
                string stdmin = datum.ToShortTimeString().Replace(":", ",");
                kal.uhrzeit = float.Parse(stdmin, NumberStyles.Currency);
            }

            // SetRessourcen runs only when the template lists no resources or persons; if the user
            // cancels it, a message replaces the calendar entry.
            if (ExistRessourcen(kal) || SetRessourcen(kal))
            {
                using (var s = new KalenderSendForm(ID, AuftragId, AdresseId, kal))
                {
                    s.Send();
                }
            }
            else
            {
                MessageBox.Show(ml.ml_string(2026, "Es werden zu dem Vorgang keine Einträge im Terminkalender erzeugt"), ml.ml_string(2027, "Termineinträge"));
            }
        }

        /// <summary>
        /// Returns whether the record is still new. Planned records and existing ones are never
        /// merged.
        /// </summary>
        private bool ReplaceVorgangsIdWithGeplantenVorgang(bool isNeuerVorgang)
        {
            if (!isNeuerVorgang)
                return false;
            if (isGeplanterVorgang)
                return true;
            int? newVorgangsId = FirstGeplanteVorgangsIdZumAuftragBzwAdresseOrNull();
            isNeuerVorgang = TryToSetIdForGeplanteVorgangsId(isNeuerVorgang, newVorgangsId);
            return isNeuerVorgang;
        }

        /// <summary>
        /// The found record has no Datum but this object has one, so it stops being planned and
        /// vorgangStarten makes Save create its calendar entry.
        /// </summary>
        private bool TryToSetIdForGeplanteVorgangsId(bool isNeuerVorgang, int? newVorgangsId)
        {
            if (!newVorgangsId.HasValue)
                return isNeuerVorgang;
            // geplanten Vorgang holen (auftrag+adresse zugewiesen, aber kein Datum)
            ID = newVorgangsId.Value;
            isGeplanterVorgang = !ExistDatum();
            vorgangStarten = ExistDatum();
            return false;
        }

        private bool ExistDateTime(DateTime? dateTime)
        {
            return dateTime != null && dateTime != DateTimeNotSet;
        }

        public bool ExistDatum()
        {
            return ExistDateTime(Datum);
        }

        private bool ExistFrist()
        {
            return ExistDateTime(Frist);
        }

        public bool ExistEnde()
        {
            return ExistDateTime(Ende);
        }

        /// <summary>
        /// Sets the global Changed flag either when no Auftrag is tracked or when this Vorgang
        /// belongs to the tracked one.
        /// </summary>
        private void SetChanged()
	    {
		    if (TrackChangesAuftragID == 0 || AuftragId == TrackChangesAuftragID)
			    Changed = true;
	    }

	    /// <summary>
	    /// Both DBNull and null in the Ende column count as not closed.
	    /// </summary>
	    private bool ExistEndeDatumIn(DataRow tagebuchRow)
	    {
		    return tagebuchRow["Ende"] != DBNull.Value && tagebuchRow["Ende"] != null;
	    }

	    /// <summary>
	    /// The record itself has already been written. This method moves only child records
	    /// (#Vorgang#übergeordnet = ID), and for Vorgangsart 2 to 5 also the linked invoice, to the
	    /// new Auftrag or Adresse.
	    /// </summary>
	    private void VerschiebeVorgang(bool neu)
		{
			if (neu) return;

			if ( HasAuftragChanged() )
			{
                if (IsRechnungsVorgangsarten())
					ChangeAuftragInRechnung();
				ChangeAuftragInVorgang();
			}
			if ( HasAdresseChanged() )
				ChangeAdresseInVorgang();
		}

        private void ChangeAdresseInVorgang()
        {
            string sql = $@"
update GBVorgang
set #Adresse={AdresseId}
where #Vorgang#übergeordnet={ID}";
            DbConnectorInstance.ExecuteNonQuery(sql);
	    }

        private void ChangeAuftragInVorgang()
		{
            string sql = $@"
update GBVorgang
set #Auftrag={AuftragId}
where #Vorgang#übergeordnet={ID}";
            DbConnectorInstance.ExecuteNonQuery(sql);
        }

		private void ChangeAuftragInRechnung()
		{
            string sql = $@"
update GBRechnung
set #Auftrag={AuftragId}
where #Vorgang={ID}";
            DbConnectorInstance.ExecuteNonQuery(sql);
        }


        private bool IsRechnungsVorgangsarten()
        {
            return (vorgangsartId >= 2) && (vorgangsartId <= 5);
        }

        private bool HasAuftragChanged()
        {
            return AuftragId != auftragOriginal;
        }

        private bool HasAdresseChanged()
        {
            return AdresseId != adresseOriginal;
        }

        private bool IsNeuerVorgang()
        {
            return ID == 0;
        }

        /// <summary>
        /// With AktuellerUser, the current employee is the only resource; otherwise the user picks
        /// resources in a dialog.
        /// </summary>
        private bool SetRessourcen(KalenderData kal)
	    {
		    if (kal.AktuellerUser)
		    {
			    kal.Ressourcen = new[] {GEObüroMain.MitarbeiterID};
		    }
		    else
		    {
			    return SelectRessouces(kal);
		    }
		    return true;
	    }

	    /// <summary>
	    /// OK counts as success even when no resources are returned; kal then keeps its previous
	    /// list.
	    /// </summary>
	    private bool SelectRessouces(KalenderData kal)
	    {
		    using (var rsf = new RessourceSelectorForm())
		    {
			    if (rsf.ShowDialog() == DialogResult.OK)
			    {
				    var ress = rsf.GetRessources();

				    if (ress != null)
					    kal.Ressourcen = ress;
				    return true;
			    }
		    }
		    return false;
	    }

	    private bool ExistRessourcen(KalenderData kal)
	    {
		    return kal.Ressourcen.Length > 0 || (kal.personen != "");
	    }

	    private bool IsRechnungsVorgangsart()
        {
            return (vorgangsartId == 4);
        }

        /// <summary>
        /// Closed in this save, and either not closed in the database before or flagged as closed
        /// elsewhere.
        /// </summary>
        private bool IsFrischGeschlossen(bool wasClosedBefore)
        {
            return (vorgangSchließen && (!wasClosedBefore || HasBeenClosedExternally));
        }

        private bool CanSetFolgevorgang(bool wasClosedBefore)
        {
            return IsFrischGeschlossen(wasClosedBefore) && folgevorgang > 0;
        }

        private bool ExistsOpenRechnungsVorgänge()
        {
			string sql = $@"
				select count(ID) 
				from GBVorgang 
				where #Auftrag={AuftragId} 
					and #Vorgangsart = {4} 
					and ende is null
					";

            return !DbConnectorInstance.ExecuteScalar<int>(sql).Equals(0);
        }

        /// <summary>
        /// The initializer sets Datum before VorgangsartId, so the type lookup computes Frist from
        /// the start date. Bemerkung gets "&gt;&gt;" and this type's short name. The follow-up is
        /// attached to the Auftrag if there is one, otherwise to the Adresse.
        /// </summary>
        private void SetFolgeVorgang()
        {
            DateTime startDatum = SicherstellenFolgeVorgangKommtNachVorgang();
			Vorgang nvf = new Vorgang()
            {
                Datum = startDatum,
                VorgangsartId = folgevorgang,
                Bemerkung = ">>" + text,
            };
	        if (AuftragId != 0)
	        	nvf.AuftragId = AuftragId;
	        else
	        	nvf.AdresseId = AdresseId;
            nvf.Save();
        }

        /// <summary>
        /// With Datum 10.03 09:15 and Ende 10:00, Ende is later and is used as is. With Ende 10.03
        /// 00:00, equal to Datum's date, the time of Datum is taken and one minute added, giving
        /// 09:16. Any other Ende gets one minute added, so 08:00 becomes 08:01.
        /// </summary>
        private DateTime SicherstellenFolgeVorgangKommtNachVorgang()
        {
            if (IsEndeJüngerAlsDatum())
                return ende;
            DateTime end = ende;
            if (IsEndeOhneUhrzeitFromDatum(end))
                end = GetDatumWithTime();
            return end.AddMinutes(1d);
        }

        private bool IsEndeJüngerAlsDatum()
        {
            return ende > datum;
        }

        private bool IsEndeOhneUhrzeitFromDatum(DateTime ende)
        {
            return ende == datum.Date;
        }

        /// <summary>
        /// Deletes the Vorgang's own calendar entry first, then those of its child records; a null
        /// connector means GBDB.Instance.
        /// </summary>
        public static void DeleteConnectedAppointments(int id, IDbConnector connector = null)
        {
            if (connector == null)
                connector = GBDB.Instance;
            DeleteVorgangsTermin(id, connector);

	        DeleteAbhängigeTermine(id, connector);
        }

	    /// <summary>
	    /// The resource rows are deleted before the Termin rows because the first delete reaches
	    /// them only through the join on the still-existing Termin.
	    /// </summary>
	    private static void DeleteAbhängigeTermine(int id, IDbConnector connector)
	    {
		    string sqlcount = $@"
select count(gbtermin.id)
from gbtermin WITH (NOLOCK)
Left join GBVorgang WITH (NOLOCK) on GBVorgang.ID = GBTermin.#Vorgang
where #vorgang#übergeordnet ={id}";

		    if (connector.ExecuteScalar<int>(sqlcount) > 0)
		    {
			    MessageBox.Show(ml.ml_string(5656, "Die vom Hauptvorgang abhängigen Vorgänge und die dazugehörigen Termine werden ebenfalls gelöscht"), ml.ml_string(5655, "Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				
			    connector.ExecuteNonQuery($@"
delete gbterminressource
from gbterminressource
join gbtermin on gbtermin.id = gbterminressource.#termin
join gbvorgang on gbvorgang.id = gbtermin.#vorgang
where #vorgang#übergeordnet ={id}");

			    string sql = $@"
DELETE FROM GBTermin
FROM GBTermin
LEFT JOIN GBVorgang	ON GBVorgang.ID = GBTermin.#Vorgang
where #vorgang#übergeordnet ={id}";
			    connector.ExecuteNonQuery(sql);
		    }
	    }

	    /// <summary>
	    /// The subject serves both as the existence check and as text for the message; resource
	    /// rows go before the Termin for the same join reason.
	    /// </summary>
	    private static void DeleteVorgangsTermin(int id, IDbConnector connector)
        {
            string sqlselect = $@"
/* DeleteVorgangsTermin */
select betreff
from gbTermin WITH (NOLOCK)
where #Vorgang = {id}";

            var o = connector.ExecuteScalar<string>(sqlselect);
            if (o != null)
            {
                MessageBox.Show(string.Format(ml.ml_string(5654, "Der zugehörige Termin '{0}' wird ebenfalls gelöscht"), o), ml.ml_string(5655, "Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                connector.ExecuteNonQuery($@"
delete gbterminressource
from gbterminressource
left join gbtermin on gbtermin.id = gbterminressource.#termin
where #Vorgang = {id}");

                string sql = $@"
delete gbTermin
where #Vorgang = {id}";
                connector.ExecuteNonQuery(sql);
            }
        }

        /// <summary>
        /// The document is deleted first because its ID is read from the row that is removed next.
        /// </summary>
        public static void DeleteVorgang(int id)
        {
            DeleteDokumentFromVorgang(id);
            string sql = string.Format("delete GBVorgang where ID={0}", id);
            GBDB.Instance.ExecuteNonQuery(sql);
        }

        private static void DeleteDokumentFromVorgang(int id)
        {
            int? dokumentId = GBDB.Instance.ExecuteScalar<int?>($@"
Select #Dokument
FROM GBVorgang WITH (NOLOCK)
WHERE ID={id}");

            if (dokumentId.HasValue)
                DokumentenManagement.Instance.Delete(dokumentId.Value);
        }

        /// <summary>
        /// Deletes the documents of all child records, then the child records themselves.
        /// </summary>
        public static void DeleteVorgangÜbergeordnet(int id)
        {
            using (var cmd = GBDB.Instance.CreateCommand($@"
Select #Dokument
FROM GBVorgang WITH (NOLOCK)
WHERE #vorgang#übergeordnet={id} AND #Dokument IS NOT NULL"))
            using (var r = cmd.ExecuteReader())
            {
                while (r.Read())
                    DokumentenManagement.Instance.Delete((int)r[0]);

                GBDB.Instance.ExecuteNonQuery($@"
delete GBVorgang
where #vorgang#übergeordnet={id}");
            }
        }

        public static bool IsPlanbar(int vorgangsArtID)
        {
            string sql = $@"
SELECT planbar
FROM GBVorgangsart WITH (NOLOCK)
WHERE ID={vorgangsArtID}";
            return GBDB.Instance.ExecuteScalar<bool>(sql);
        }

        /// <summary>
        /// Candidates have no Datum and the same type. With an Auftrag, rows for the same Adresse
        /// come first: for AdresseId 7, #adresse 7 gives 0, NULL gives 1 and 9 gives 2. Without an
        /// Auftrag, only rows for this Adresse that have no Auftrag qualify.
        /// </summary>
        private int? FirstGeplanteVorgangsIdZumAuftragBzwAdresseOrNull()
        {
            if (AuftragId == 0 && AdresseId == 0)
                return null;

            string sql = $@"
select top 1 ID
from gbvorgang WITH (NOLOCK)
where Datum is null and #Vorgangsart={VorgangsartId}";

            if (AuftragId != 0)
                sql += $" and #auftrag={AuftragId}\r\norder by isnull(abs(#adresse-{AdresseId}),1)";
            else if (AdresseId != 0)
                sql += $" and #adresse={AdresseId} and #auftrag is null";

            return DbConnectorInstance.ExecuteScalar<int?>(sql);
        }

        private void AddParameter(OleDbCommand cmd, object o)
        {
            cmd.Parameters.Add(DbConnectorInstance.CreateParameter(o));
        }

        /// <summary>
        /// Returns null without a type, or when Auftrag, Adresse and user are all missing. The
        /// parameters are positional and must follow the column order in CreateQuery; the last
        /// three exist only for an insert.
        /// </summary>
        private OleDbCommand CreateSaveCommand()
        {
            if (vorgangsartId <= 0 || (AuftragId <= 0 && AdresseId <= 0 && BenutzerId <= -1))
                return null;

            string sql = CreateQuery();
            OleDbCommand cmd = DbConnectorInstance.CreateCommand(sql);

            var dtDatum = DbConnectorInstance.CreateParameter(DateTime.MinValue);
            var geplantDatum = DbConnectorInstance.CreateParameter(DateTime.MinValue);

            // Datum is written only for an unplanned record and geplant only for a planned one, so
            // at most one of the two columns is filled.
            dtDatum.Value = !isGeplanterVorgang && ExistDatum() ? GetDatumWithTime() : DBNull.Value as object;
            geplantDatum.Value = isGeplanterVorgang ? geplant : DBNull.Value as object;

            cmd.Parameters.Add(dtDatum);
            cmd.Parameters.Add(geplantDatum);

            AddParameter(cmd, ExistFrist() ? (object)Frist : null);
            AddParameter(cmd, ExistEnde() ? (object)Ende : null);
            // The document is left NULL in diary mode or when document filing is off for this
            // type.
            AddParameter(cmd, !Tagebat && DokumentId != 0 && DokumentablageAktiv ? (object)DokumentId : null);
            AddParameter(cmd, BenutzerId > -1 ? (object)BenutzerId : null);
            AddParameter(cmd, Bemerkung);
            AddParameter(cmd, AuftragId > 0 ? (object)AuftragId : null);
            AddParameter(cmd, AdresseId > 0 ? (object)AdresseId : null);
            AddParameter(cmd, vorgangsartId);
            if (IsNeuerVorgang())
            {
                AddParameter(cmd, VorgangÜbergeordnet != 0 ? (object)VorgangÜbergeordnet : null);
                AddParameter(cmd, Korrespondenznr != 0 ? (object)Korrespondenznr : null);
                AddParameter(cmd, DateTime.Now);
            }
            return cmd;
        }

        /// <summary>
        /// Drops fractions of a second, so 09:15:42.731 is stored as 09:15:42.
        /// </summary>
        private DateTime GetDatumWithTime()
        {
            return new DateTime(datum.Year, datum.Month, datum.Day, datum.Hour, datum.Minute, datum.Second);
        }

        /// <summary>
        /// The insert returns the new identity; the update selects the known ID, so SaveVorgang
        /// reads one scalar in both cases. The update does not change Korrespondenznr or the parent
        /// Vorgang.
        /// </summary>
        private string CreateQuery()
        {
            string sql;
            if (IsNeuerVorgang())
            {
                sql = @"
insert into gbvorgang (datum, geplant, frist,ende,#dokument,#benutzer#bearbeiter,bemerkung,#auftrag,#adresse,#vorgangsart,#Vorgang#übergeordnet,korrespondenznr,_erzeugt) 
values(?,?,?,?,?,?,?,?,?,?,?,?,?); 
select coalesce(Scope_Identity(),@@IDENTITY);";
            }
            else
            {
                sql = $@"
update gbvorgang 
set
	datum = ?,
	geplant = ?,
	frist=?,
	ende=?,
	#dokument=?,
	#benutzer#bearbeiter=?,
	bemerkung=?,
	#auftrag=?,
	#adresse=?,
	#vorgangsart=?  
where id={ID};
select {ID};";
            }
            return sql;
        }

        /// <summary>
        /// Nothing happens if costs are already recorded for this Vorgang; otherwise a modal dialog
        /// opens with Ende, Auftrag, ID, Nebenkostenart and Bemerkung.
        /// </summary>
        private void StarteAutomatischeNebenkostenErfassung()
        {
            if (ExistNebenkostenFürVorgang(ID))
                return;
            using (var ankf = new AutomatischeNebenkostenErfassungsForm(new AutoNebenkostenErfassungsController(ende, AuftragId, ID, nebenkostenart, Bemerkung)))
            {
                ankf.ShowDialog();
            }
        }

        private bool ExistNebenkostenFürVorgang(int ID)
        {
			string sql = $@"select ID from GBNebenkosten WITH (NOLOCK) where #Vorgang={ID}";
            var r = DbConnectorInstance.ExecuteScalar<int?>(sql);
			return r != null;
        }

    }
}
