/*
 * Queues documents for printing by inserting rows into GBDruckliste and starts processing each new
 * row. A print-type (Druckart) name is resolved to a global GBDruckart ID, and one row is inserted
 * per semicolon-separated name. The first insert also calls GetDokumentFilePath, which the code's
 * own comment describes as moving the document into the Druckliste. After each insert the
 * Druckliste form is refreshed and the DruckController processes the new row, after commit when a
 * transaction is open. The nested PrintThread runs an STA loop that hands queued PrintJob objects
 * one at a time to a callback on the main form.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Xml;
using VELVORA.GEObüro.BL.Drucken;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Dokumente;
using VELVORA.GEObüro.Drawing.Printing;
using VELVORA.GEObüro.Forms.Mail;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using static VELVORA.GEObüro.Windows.Forms.Controls.DruckauftragEditWrapper;
using Action = System.Action;
using Application = System.Windows.Forms.Application;
using Exception = System.Exception;
using MessageBox = System.Windows.Forms.MessageBox;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
using Thread = System.Threading.Thread;

namespace VELVORA.GEObüro.IO
{
    public class DruckManager : IDruckManager
    {
        /// <summary>
        /// Shared instance, assigned by every DruckManager constructor.
        /// </summary>
        private static IDruckManager instance;
        public static IDruckManager Instance
        {
            get
            {
                // The constructor stores itself in Instance, so the new object does not have to be
                // kept here.
                if (instance == null)
                {
                    new DruckManager();
                }
                return instance;
            }
            set
            {
                instance = value;
            }
        }
        public DruckManager()
        {
            // Each construction replaces the shared instance, so the most recently created
            // DruckManager wins.
            Instance = this;
        }
        public bool IsInDruckliste(int dokumentId)
        {
            // dokumentId is an int, so the concatenated text can only be a number; the count tells
            // whether any queue row references the document.
            string query = @"
SELECT COUNT(ID)
FROM GBDruckliste
WHERE #Dokument=" + dokumentId.ToString();
            return GBDB.Instance.ExecuteScalar<int>(query) > 0;
        }

        public void Drucke(object docID, object auftragsID, object adressID)
        {
            // A null druckart makes the print type come from the document itself. Status "B" maps
            // to drucken = 1, there is no archiving, and sofort_löschen is true.
            AddDruckAuftrag(docID, null, auftragsID, adressID, "B", false, true);
        }
        public void AddDruckAuftrag(object dokumentID, string druckart, object auftragID, object adresseID, string jobstatus, bool archivieren)
        {
            // DBNull is turned into null so the later null checks and int casts work; this
            // overload always passes sofort_löschen = false.
            if (auftragID is DBNull) { auftragID = null; }
            if (adresseID is DBNull) { adresseID = null; }
            AddDruckAuftrag(dokumentID, druckart, auftragID, adresseID, jobstatus, archivieren, false);
        }

        /// <summary>
        /// Finds a DruckId for DokumentId
        /// </summary>
        public int GetDruckId(int docId)
        {
            // "top 1" without an ORDER BY returns any matching row. With no match ExecuteScalar
            // yields null, which Convert.ToInt32 turns into 0.
            using (var cmd = GBDB.CreateCommand($@"
select top 1 ID 
from GBDruckliste 
where #Dokument={docId};
"))
            {
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
        }
        /// <summary>
        /// Copies GBDruckliste entry wit new docId
        /// Does not copy GBDokument.
        /// </summary>
        /// <returns>Druckid: new GBDruckliste Id</returns>
        public int CopyDruckDokument(int srcDokId, int destDokId)
        {
            // Copies one source row with only #Dokument replaced. The @@ROWCOUNT check returns 0
            // when the source document has no row; otherwise it returns the new identity.
            using (var cmd = GBDB.CreateCommand($@"
insert into gbdruckliste(#Benutzer,drucken,archivieren,#Druckart,#Dokument,#Auftrag,Datum, #Adresse, sofort_löschen) 
select top 1 #Benutzer,drucken,archivieren,#Druckart,{destDokId},#Auftrag,Datum, #Adresse, sofort_löschen 
from GBDruckliste 
where #Dokument={srcDokId};

SELECT CASE WHEN @@ROWCOUNT = 0 THEN 0 ELSE coalesce(Scope_Identity(),@@IDENTITY) END"))
            {
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
        }

        public void SetAdressId(int druckId, int adressId)
        {
            GBDB.CreateCommand($@"
UPDATE GBDruckliste 
SET #Adresse={adressId}
WHERE ID={druckId}
").ExecuteNonQuery();
        }
        /// <summary>
        /// Will add/insert DruckJobs.
        /// </summary>
        public void AddDruckAuftrag(object dokumentID, string druckart, object auftragID, object adresseID, string jobstatus, bool archivieren, bool sofort_löschen)
        {
            // Only a boxed int 0 matches here; zero IDs are then stored as NULL like absent ones.
            if (object.Equals(auftragID,0)) { auftragID = null; }
            if (object.Equals(adresseID,0)) { adresseID = null; }

            // Without an explicit print type, the name of the document's own Druckart is used. If
            // the document has none, the localized "Standard" is used instead.
            if (druckart == null)
            {
                OleDbCommand drCmd = GBDB.Instance.CreateCommand(@"
SELECT GBDruckart.Name
FROM GBDokument
JOIN GBDruckart ON GBDokument.#Druckart = GBDruckart.ID
WHERE GBDokument.ID = ?");
                drCmd.Parameters.Add(GBDB.Instance.CreateParameter(dokumentID));
                object dr = drCmd.ExecuteScalar();
                if (dr == null)
                {
                    druckart = ml.ml_string(1098, "Standard");
                }
                else
                {
                    druckart = dr.ToString();
                }
            }
            if (jobstatus == null) { jobstatus = "B"; }

            Object jobState = null;
            // Maps the status letter to the drucken column: "B" gives 1 and "E" gives 0. "Z", and
            // any other letter, gives NULL.
            switch (jobstatus)
            {
                case "B": jobState = 1; break;
                case "E": jobState = 0; break;
                case "Z": jobState = null; break;
            }
            // Example: "Standard; Fax" yields two entries, which become "Standard" and "Fax" after
            // Trim. Each gets its own insert and its own processing call.
            string[] druckarten = druckart.Split(";".ToCharArray());
            for (int i = 0; i < druckarten.Length; i++)
            {
                // The parameters are positional and must be added in placeholder order: dokument,
                // druckart, benutzer, auftrag, adresse, drucken, archivieren, sofort_löschen.
                // Datum is computed in SQL as Central European time without fractional seconds.
                using (var cmd = GBDB.Instance.CreateCommand(@"insert into gbdruckliste (#dokument, #druckart, #benutzer,#auftrag,#adresse,datum,drucken,archivieren, sofort_löschen) values (?,?,?,?,?,CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'),?,?,?) ; SELECT coalesce(Scope_Identity(),@@IDENTITY)"))
                {
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(GBDB.Instance.CreateParameter(dokumentID));
                    cmd.Parameters.Add(GBDB.Instance.CreateParameter(GetDruckart(druckarten[i].Trim())));
                    cmd.Parameters.Add(GBDB.Instance.CreateParameter(GBForm.UserID));                                              
                    // A non-null auftragID must be a boxed int for this cast; a negative value is
                    // stored as NULL.
                    if (auftragID != null) { cmd.Parameters.Add(GBDB.Instance.CreateParameter((int)auftragID > 0 ? auftragID : null)); } 
                    else { cmd.Parameters.Add(GBDB.Instance.CreateParameter(null)); }
                    if (adresseID != null) { cmd.Parameters.Add(GBDB.Instance.CreateParameter((int)adresseID > 0 ? adresseID : null)); }
                    else { cmd.Parameters.Add(GBDB.Instance.CreateParameter(null)); }
                    cmd.Parameters.Add(GBDB.Instance.CreateParameter(jobState));                    
                    cmd.Parameters.Add(GBDB.Instance.CreateParameter(archivieren));
                    cmd.Parameters.Add(GBDB.Instance.CreateParameter(sofort_löschen));
                    // The identity of the inserted row, which the processing action below
                    // receives.
                    int id = Convert.ToInt32(cmd.ExecuteScalar());

                    // move doc form root to GBDruckliste
                    if (i == 0)
                    {
                        // Runs only for the first print type, because all rows of this call share
                        // the same document.
                        DokumentenManagement.Instance.GetDokumentFilePath((int)dokumentID, true, false, "Dokument in Druckliste verschoben");
                    }
                    RefreshDruckliste();
                    // id is declared inside the loop, so each action captures its own row ID.
                    Action action = () =>
                    {
                        // Prefers the static DruckController and falls back to the main form's
                        // controller; if neither exists, the row is not processed here.
                        if (DruckController.Instance != null)
                        {
                            DruckController.Instance.ProcessDruckJobs(id);
                        }
                        else if (GEObüroMain.gbform != null)
                        {
                            GEObüroMain.gbform.DruckController.ProcessDruckJobs(id);
                        }
                    };
                    // Inside a transaction, processing is queued in AfterCommit so it runs only
                    // after commit; otherwise it runs immediately.
                    if (GBDB.Instance.ExistTransaction()) { GBDB.Instance.AfterCommit.Add(action); }
                    else { action(); }
                }
            }
        }

        private void RefreshDruckliste()
        {
            FormDetail f = GEObüroMain.gbform.FindFormDetail("Druckliste", true);
            // The list is reloaded only when the Druckliste form is the active document.
            if (f != null && f == DocumentActivationMonitor.ActiveDocumentForm)
            { f.ObjektController.OnAktualisieren(); }
        }

        private object GetDruckart(string name)
        {
            // Only global print types match, meaning those bound to no computer and no user.
            OleDbCommand cmd = GBDB.Instance.CreateCommand(@"select gbdruckart.id from gbdruckart left join gbcomputer on gbdruckart.#computer=gbcomputer.ID where (gbdruckart.name=?) and #computer is null and #benutzer is null");
            cmd.Parameters.Add(GBDB.Instance.CreateParameter(name));
            object d = cmd.ExecuteScalar();
            if (d == null)
            {
                MessageBox.Show(string.Format(ml.ml_string(4607, "Druckart {0} nicht vorhanden.\nWird durch 'Standard' ersetzt."), name), GEObüroMain.gbform?.Text ?? "Druckart");
                // After the message, the global "Standard" ID is returned; if that type is missing
                // too, ExecuteScalar yields null.
                return GBDB.Instance.CreateCommand(@"select gbdruckart.id from gbdruckart left join gbcomputer on gbdruckart.#computer=gbcomputer.ID where (gbdruckart.name='Standard') and #computer is null and #benutzer is null").ExecuteScalar();
            }
            else { return d; }
        }

        public class PrintThread
        {
            public delegate bool PrintDelegate(PrintJob job);
            public delegate void PrintDoneDelegate(PrintJob job);
            public delegate void CreateMAPIDelegate();
            private delegate void PrintPDFCallback(string fileName, bool überWordKonvertieren);

            PrintDoneDelegate PrintDone;
            Thread thread;
            bool stopping;

            /// <summary>
            /// While true, queued jobs stay in the list and the loop keeps sleeping.
            /// </summary>
            public bool Suspended = false;

            /// <summary>
            /// FIFO queue read by Start: index 0 is the job in progress and is removed once it
            /// finishes.
            /// </summary>
            ArrayList PrintJobs = new ArrayList();
            DokumentDruck[] dokumentDruckObjekte;

            readonly IDbConnector dbConnector;
            readonly IUserCommunicator userCommunicator;

            /// <summary>
            /// The thread starts at once. SetApartmentState has to be called before Start, because
            /// the state cannot be changed once the thread is running.
            /// </summary>
            public PrintThread(PrintDoneDelegate done)
            {
                dbConnector = GBDB.Instance;
                userCommunicator = CoreFactory.CreateUserCommunicator(null);

                PrintDone = done;
                thread = new Thread(new ThreadStart(Start));
                thread.SetApartmentState(ApartmentState.STA);
                thread.Name = Application.ProductName + ml.ml_string(12467, " Druck-Thread");
                thread.Start();
            }

            void Start()
            {
                Application.ThreadExit += Application_ThreadExit;

                // Polls once per second while the queue is empty or suspended, until stopping
                // becomes true.
                while (!stopping)
                {
                    if (PrintJobs.Count != 0 && !Suspended)
                    {
                        PrintJob pj = PrintJobs[0] as PrintJob;

                        try
                        {
                            // Invoke runs PrintDone on the main form's UI thread and blocks until
                            // it returns. The job is then removed whether it succeeded or failed,
                            // so a failing job is not retried.
                            GEObüroMain.gbform.Invoke(PrintDone, pj);
                        }
                        catch (Exception ex)
                        {
                            string printerrorMsg = string.Format(ml.ml_string(4611, "Fehler beim Drucken von {0}\n\n{1}"), pj.datei, ex.Message);
                            MessageBox.Show(printerrorMsg, Thread.CurrentThread.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            // Appends the message and stack trace to printerror.txt in the temp
                            // directory, using the system default encoding.
                            using (var sw = new StreamWriter(GEObüroMain.TempVerzeichnis + "printerror.txt", true, System.Text.Encoding.Default))
                            {
                                sw.WriteLine(printerrorMsg);
                                sw.WriteLine(ex.StackTrace);
                            }
                        }
                        PrintJobs.RemoveAt(0);
                    }
                    else
                    {
                        Thread.Sleep(1000);
                    }
                }

                // MailSender is shut down only after the loop ends.
                MailSender.ShutDown();
            }


            void Application_ThreadExit(object sender, EventArgs e)
            {
                // Unsubscribes first, so the cleanup runs only once even if several threads exit.
                Application.ThreadExit -= Application_ThreadExit;
                if (dokumentDruckObjekte == null) { return; }
                foreach (DokumentDruck dd in dokumentDruckObjekte)
                {
                    dd.Quit();
                }
            }

            public class PrintJob
            {
                public DruckAuftragComboBoxItem cbItem;
                public string datei;
                public string name;
                public string email;
                public string fax;
                public string konfig;
                public string ccMail;
                public string bccMail;
                public int dokumentId;
                /// <summary>
                /// The row must provide the konfig, Fax and DokumentId columns, and DokumentId must
                /// be a non-null int. email, ccMail and bccMail are left unset here.
                /// </summary>
                public PrintJob(DruckAuftragComboBoxItem item, DataRow r)
                {
                    cbItem = item;
                    datei = DokumentenManagement.Instance.GetDokumentFilePath(item.DokumentID, false, false, null);
                    name = item.Titel;
                    konfig = r["konfig"] as string;
                    fax = r["Fax"] as string;
                    dokumentId = (int)r["DokumentId"];
                }
            }

            /// <summary>
            /// A null or empty string gives a default DruckartKonfig. Otherwise the string is
            /// parsed as XML text with DTD processing prohibited and deserialized.
            /// </summary>
            public static GBDruckart.DruckartKonfig getDruckartKonfig(string xmlString)
            {
                if (xmlString != null && xmlString != string.Empty)
                {
                    XmlReader xmlReader = new XmlTextReader(xmlString, XmlNodeType.Document, null) { DtdProcessing = DtdProcessing.Prohibit };
                    return (GBDruckart.DruckartKonfig)Serializer.CreateXmlSerializer<GBDruckart.DruckartKonfig>().Deserialize(xmlReader);
                }
                return new GBDruckart.DruckartKonfig();
            }
        }
    }
}
