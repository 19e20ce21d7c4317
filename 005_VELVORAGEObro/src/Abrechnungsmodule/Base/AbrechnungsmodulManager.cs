/*
 * Imports billing modules from XML files into the database and exports them back to XML. An import
 * run is bracketed by BeginImport and EndImport, which toggle the importing flag; the per-file
 * Import refuses to run outside such a bracket. For each file the XML is read into a DataSet and
 * its version is checked. The module row and its Erlöskonto rows are then inserted or updated, and
 * the module ID is stored on the logger, where the article adapter and Transfer read it. Imported
 * articles are merged into the module's existing GBArtikelstamm rows by GUID, unreferenced rows
 * are optionally deleted, and the result is written back, with an HTML log of silently overwritten
 * formats. Export does the reverse: it loads a module, its articles and the Erlöskonto rows they
 * reference, strips database-only columns, adds Version and Vollständig, and writes the XML with
 * its schema.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VELVORA.Core.Contracts;
using VELVORA.Core.Data;
using VELVORA.Core.Extensions;
using static VELVORA.Core.Forms.Views.WaitView;
using VELVORA.GEObüro.Artikelstamm.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
    /// <summary>
    /// One instance carries state across a run: the importing flag, the sticky hasNewErlöskonten
    /// flag and the logger's current module ID, which each file import overwrites.
    /// </summary>
    public class AbrechnungsmodulManager
    {
        /// <summary>
        /// Besides collecting log text, the logger holds the current AbrechnungsmodulID. Import
        /// sets it from ImportRechnungsmodul before the article adapter is built, because that
        /// adapter's select parameter and Transfer's default values read it.
        /// </summary>
        AbrechnungsmodulLogger abrechnungsmodulLogger = new AbrechnungsmodulLogger(Path.Combine(GEObüroMain.GBEinstellungen.Basispfad, "Logs"));

        /// <summary>
        /// The list overload of Import sets this to true and does not reset it; IsSuperUserMode
        /// needs it together with the super-user flag before any supervisor question is asked.
        /// </summary>
        public bool ManuellerImport
        {
            get;
            set;
        }

        /// <summary>
        /// Set by BeginImport and cleared by EndImport; the private per-file Import throws when it
        /// is false.
        /// </summary>
        private bool importing;
        /// <summary>
        /// Lazy, so the communicator is only resolved the first time a message or question is
        /// actually shown.
        /// </summary>
        private readonly Lazy<IUserCommunicator> userCommunicator;
        /// <summary>
        /// Used only to clear article links right before RemoveUnusedArtikel marks rows for
        /// deletion.
        /// </summary>
        private readonly ArtikelReferenceManager artikelReferenceManager;

        public AbrechnungsmodulManager(Lazy<IUserCommunicator> userCommunicator)
        {
            this.userCommunicator = userCommunicator;
            // Bound to the shared GBDB instance at construction, so every import through this
            // manager uses the same reference manager.
            artikelReferenceManager = new ArtikelReferenceManager(GBDB.Instance);
        }

        /// <summary>
        /// Runs cannot nest: a second BeginImport without an EndImport in between throws instead of
        /// silently continuing.
        /// </summary>
        public void BeginImport()
        {
            if (importing) throw new InvalidOperationException(ml.ml_string(4408, "Es wird bereits importiert. Es muss zuerst EndImport aufgerufen werden."));
            importing = true;
        }

        /// <summary>
        /// Clears the flag first, so even if opening the dialog below throws, a new run can begin.
        /// </summary>
        public void EndImport()
        {
            if (!importing) throw new InvalidOperationException(ml.ml_string(4409, "Es muss zuerst BeginImport aufgerufen werden."));
            importing = false;

            // hasNewErlöskonten is only ever OR-ed to true, so once any file of this manager's
            // lifetime added a new Erlöskonto, every later EndImport reaches this branch when
            // access is allowed.
            if (hasNewErlöskonten && CanOpenArtikelstamm())
            {
                // The info is shown before the Artikelstamm form opens; the null-conditional chain
                // leaves the selection untouched if no form is returned or its control is not a
                // GBArtikelstamm.
                userCommunicator.Value.Info(ml.ml_string(4410, "Erlöskonten-Import abgeschlossen"), ml.ml_string(4411, "Es wird nun der Dialog \"Artikelstamm\" zur manuellen Überprüfung der Kontenzuordnung geöffnet."));
                (GEObüroMain.gbform.ShowMdiForm("Artikelstamm")?.ObjektControl as GBArtikelstamm)?.ArtikelstammController.TreeController.SetSelectedItemToArtikelgruppen();
            }
        }

        /// <summary>
        /// Asks the access-rights lookup whether the current user may open (Aufrufen) the
        /// Artikelstamm form.
        /// </summary>
        private bool CanOpenArtikelstamm()
        {
            return GEObüroMain.getZugriffsRecht("Artikelstamm", true).Aufrufen.Erlaubt;
        }

        /// <summary>
        /// The dialog receives this manager and the lazy communicator, so its own imports go
        /// through the same importing flag and shared state.
        /// </summary>
        public void ShowImportDialog()
        {
            using var dialog = new AbrechnungsmodulImportForm();
            dialog.Init(this, userCommunicator);
            dialog.ShowDialog();
        }

        private bool hasNewErlöskonten;

        /// <summary>
        /// ValidateImportFiles edits the caller's list in place, so the count check below sees only
        /// existing module files. The icon-and-colour question is asked once for the whole list,
        /// not per file.
        /// </summary>
        public void Import(List<string> fileNames)
        {
            ValidateImportFiles(fileNames);

            if (fileNames != null && fileNames.Count > 0)
            {
                bool overwriteIconAndFarbe = userCommunicator.Value.Question(ml.ml_string(2622, "Abrechnungsmodul-Import"), ml.ml_string(2143, "Sollen beim Import auch die Icons und Farben überschrieben werden?"), true);

                // Marks the run as manual before BeginImport so that IsSuperUserMode, and with it
                // the supervisor prompts, can apply during this run.
                ManuellerImport = true;
                BeginImport();

                // The finally block hides the wait display and calls EndImport even when a file
                // throws something other than a version error. This keeps the importing flag from
                // staying set.
                try
                {
                    WaitController.Show("Artikel", "Importieren...");
                    foreach (string fileName in fileNames)
                    {
                        try
                        {
                            // The bool result is ignored here; a file that fails in Transfer has
                            // already reported its own error and the loop goes on with the next
                            // file.
                            Import(fileName, overwriteIconAndFarbe);
                        }
                        catch (AbrechnungsmodulVersionException e)
                        {
                            // Only version mismatches are caught per file, so one outdated XML is
                            // reported and the remaining files are still imported; other
                            // exceptions end the whole loop.
                            string message = string.Format(ml.ml_string(4336, "Beim Importieren aus der Datei '{0}' ist ein Fehler aufgetreten: {1}\n\nStellen Sie sicher, dass Sie die aktuellen XML-Dateien aus dem Verzeichnis /Demo/Install/ verwenden."), fileName, e.Message);
                            userCommunicator.Value.Error(ml.ml_string(2622, "Abrechnungsmodul-Import"), message);
                        }
                    }
                }
                finally
                {
                    WaitController.Hide();
                    EndImport();
                }
            }
        }

        /// <summary>
        /// Iterates over a ToList copy because removing from the list being enumerated would throw.
        /// Missing files are dropped silently, while existing non-module files are dropped with a
        /// message naming the file.
        /// </summary>
        private void ValidateImportFiles(List<string> fileNames)
        {
            // A null list is left as null; Import then skips the run because of its own null
            // check.
            if (fileNames == null) return;

            foreach (var fileName in fileNames.ToList())
            {
                if (!File.Exists(fileName))
                {
                    fileNames.Remove(fileName);
                }
                else if (!IsRechnungsmodulFile(fileName))
                {
                    fileNames.Remove(fileName);
                    string message = string.Format(ml.ml_string(4412, "Die Datei '{0}' konnte nicht importiert werden, da es sich hierbei um keine Abrechnungsmodul-XML handelt."), fileName);
                    userCommunicator.Value.Info(ml.ml_string(4413, "Abrechnungsmodul importieren"), message);
                }
            }
        }

        /// <summary>
        /// Loads the whole file into a DataSet; it counts as a module file only if a table named
        /// GBRechnungsmodul appears. Malformed XML makes ReadXml throw, and that exception reaches
        /// the caller of Import.
        /// </summary>
        private bool IsRechnungsmodulFile(string filename)
        {
            using var dataSet = new DataSet();
            dataSet.ReadXml(filename);
            dataSet.AcceptChanges();
            return dataSet.Tables.Contains("GBRechnungsmodul");
        }

        /// <summary>
        /// Single-file entry point that never overwrites icons and colours. It does not call
        /// BeginImport itself, so the caller must have opened a run or the private overload throws.
        /// </summary>
        public bool Import(string xmlFile)
        {
            try
            {
                WaitController.Show("Importiere", xmlFile);
                return Import(xmlFile, false);
            }
            finally
            {
                WaitController.Hide();
            }
        }

        private OleDbDataAdapter CreateGBArtikelstammDataAdapter(DataSet ds)
        {
            // The left join over the distinct #Artikelstamm values adds a computed protect bit. It
            // is 1 when any GBRechnungsdatenArtikelstamm row references the article, so
            // RemoveUnusedArtikel knows which rows it must keep.
            string sql = @"
SELECT GBArtikelstamm.*, CASE WHEN a.#artikelstamm IS NULL THEN cast(0 as bit) ELSE cast(1 as bit) END protect 
FROM GBArtikelstamm 
LEFT JOIN ( 
SELECT DISTINCT #Artikelstamm FROM GBRechnungsdatenArtikelstamm) a ON a.#artikelstamm=gbartikelstamm.ID 
WHERE #Rechnungsmodul = ?";

            var dataAdapter = GBDB.Instance.CreateDataAdapter(sql, da => new CommandBuilder(da));
            // AddWithKey loads the primary key, so the filled table knows its key columns for the
            // later Update.
            dataAdapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;
            // Reads the logger's module ID at this moment, which is why Import assigns that ID
            // before calling this method.
            dataAdapter.SelectCommand.Parameters.Add(GBDB.Instance.CreateParameter(abrechnungsmodulLogger.AbrechnungsmodulID));
            dataAdapter.Fill(ds, "GBArtikelstamm");
            // After filling, the select is reduced to plain GBArtikelstamm columns, so further use
            // of the adapter is based only on the real table. The protect column then exists only
            // in the DataSet, and TransferData never overwrites it.
            dataAdapter.SelectCommand.CommandText = "SELECT GBArtikelstamm.* FROM GBArtikelstamm WHERE #Rechnungsmodul = ?";
            return dataAdapter;
        }

        /// <summary>
        /// Files without a Vollständig column count as complete. With the column, only a boolean
        /// true counts, so DBNull or false means a partial export.
        /// </summary>
        private bool IsKonsistentesModul(DataSet importDS)
        {
            if (importDS.Tables["GBRechnungsmodul"].Columns.Contains("Vollständig"))
            {
                // Only the first module row is consulted; Export writes true here only when it was
                // called without an article ID filter.
                return true.Equals(importDS.Tables["GBRechnungsmodul"].Rows[0]["Vollständig"]);
            }

            return true;
        }

        /// <summary>
        /// With the KOMASTER module licensed, every existing row gets Aktualisieren set to true.
        /// TransferData would otherwise return early for rows whose aktualisieren flag is not true.
        /// </summary>
        private void ForceAktualisierenGBArtikelstammForKoMaster(DataSet destDataSet)
        {
            if (GEObüroMain.LizenzManager.Module.KOMASTER)
            {
                foreach (DataRow row in destDataSet.Tables["GBArtikelstamm"].Rows)
                {
                    row["Aktualisieren"] = true;
                }
            }
        }

        private bool Import(string xmlFile, bool overwriteIconAndFarbe)
        {
            // Guards against calls outside BeginImport/EndImport, including through the public
            // single-file overload.
            if (!importing) throw new InvalidOperationException(ml.ml_string(4409, "Es muss zuerst BeginImport aufgerufen werden."));

            DataSet importDS = ReadXmlToDataSet(xmlFile);
            // Only the first GBRechnungsmodul row is used; the file is treated as one module.
            DataRow rechnungsmodulRow = importDS.Tables["GBRechnungsmodul"].Rows[0];

            // Modules of the LV class skip the check; all others must carry a Version string equal
            // to the running Revision, or the file is rejected with a version exception.
            if (!IsLeistungsverzeichnis(rechnungsmodulRow) && !IsRichtigeVersion(rechnungsmodulRow))
            {
                throw new AbrechnungsmodulVersionException($"Die XML-Datei für das Modul '{rechnungsmodulRow["Kurzname"]}' hat nicht die korrekte Versionsnummer.");
            }

            var dsDest = new DataSet();
            // Writes the module row and its Erlöskonten first; the resulting ID must be on the
            // logger before the adapter below is created and before Transfer sets default values.
            abrechnungsmodulLogger.AbrechnungsmodulID = ImportRechnungsmodul(importDS, dsDest);
            using var dataAdapter = CreateGBArtikelstammDataAdapter(dsDest);

            // Must run before Transfer, because TransferData checks the aktualisieren flag on each
            // existing row.
            ForceAktualisierenGBArtikelstammForKoMaster(dsDest);

            DataTable dataTable = importDS.Tables["GBArtikelstamm"];
            // Export removes _Benutzeränderung, so it is added back here; Transfer writes false
            // into it for every imported row.
            if (!dataTable.Columns.Contains("_Benutzeränderung"))
            {
                dataTable.Columns.Add("_Benutzeränderung", typeof(bool));
            }

            try
            {
                // A false result means the user cancelled the format conflict dialog. Nothing is
                // saved to GBArtikelstamm then, although the module row and its Erlöskonten were
                // already written.
                if (!Transfer(importDS.Tables["GBArtikelstamm"], dsDest.Tables["GBArtikelstamm"], overwriteIconAndFarbe)) return false;
            }
            catch (Exception ex)
            {
                // The inner exception message is appended on a new line when present, e.g. for the
                // NoNullAllowedException raised for articles missing a change date.
                string innerExMessage = (ex.InnerException == null) ? "" : "\n" + ex.InnerException.Message;
                string errorMessage = ex.Message + innerExMessage;
                userCommunicator.Value.Error(Application.ProductName, string.Format(ml.ml_string(4334, "Abbruch des Imports der Datei\n{0}"), xmlFile) + "\n" + errorMessage);
                return false;
            }

            // Deleting articles absent from the file only makes sense for a complete export; a
            // partial export lists only some articles and would otherwise remove the rest.
            if (IsKonsistentesModul(importDS))
            {
                // Links are cleared before rows are marked for deletion, which happens right below
                // and is written by the Update that follows.
                artikelReferenceManager.ClearArtikelstammLinks();
                RemoveUnusedArtikel(importDS.Tables["GBArtikelstamm"], dsDest.Tables["GBArtikelstamm"]);
            }

            try
            {
                // One Update writes inserts, changes and deletions together. An OleDbException is
                // shown as an error about links that cannot be removed, and the method still goes
                // on to write the log and return true.
                dataAdapter.Update(dsDest, "GBArtikelstamm");
            }
            catch (OleDbException ex)
            {
                userCommunicator.Value.Error(Application.ProductName,
                    String.Format(ml.ml_string(4414, "Bei dem Versuch die Datei\n{0}\nzu importieren wurde ein Fehler festgestellt.\n\n") +
                                  ml.ml_string(4415, "Es bestehen im vorhandenen Abrechnungsmodul Verknüpfungen (z.B. Verweise in Ansätzen), die nicht gelöscht werden können."), xmlFile
                    ) + ml.ml_string(4416, "\n\nInterner Fehler: ") + ex.Message);
            }

            WriteLog();
            return true;
        }

        /// <summary>
        /// AcceptChanges marks all loaded rows as Unchanged, so the imported DataSet starts without
        /// pending changes.
        /// </summary>
        private DataSet ReadXmlToDataSet(string xmlFile)
        {
            var importDS = new DataSet();
            importDS.ReadXml(xmlFile);
            importDS.AcceptChanges();
            return importDS;
        }

        /// <summary>
        /// Writes only when Log appended text, i.e. when deferred format conflicts were applied
        /// without the monitoring dialog. The header names the module, date and time. The file name
        /// joins the program version and the module short name, e.g.
        /// Format_Import_&lt;version&gt;_&lt;Kurzname&gt;.htm.
        /// </summary>
        private void WriteLog()
        {
            if (abrechnungsmodulLogger.Length > 0)
            {
                // The stylesheet links are relative to the log directory, so the page finds them
                // only if an HTML folder sits next to Logs.
                abrechnungsmodulLogger.Header = "<HTML><HEAD><LINK rel=stylesheet type=text/css href=\"../HTML/rechnung.css\"/><LINK rel=stylesheet type=text/css href=\"../HTML/rech_kunden.css\"/></HEAD><BODY>" +
                                                String.Format(ml.ml_string(4417, "<h1>Alte Formate des Imports der Artikel aus dem Abrechnungsmodul {0}") + Environment.NewLine +
                                                              ml.ml_string(4418, "Datum: {1}") + Environment.NewLine +
                                                              ml.ml_string(4419, "Uhrzeit: {2}</h1>") + Environment.NewLine,
                                                              abrechnungsmodulLogger.ModulName, DateTime.Today.ToShortDateString(), DateTime.Now.ToShortTimeString());
                abrechnungsmodulLogger.Footer = "</BODY></HTML>" + Environment.NewLine;
                string filename = String.Format("Format_Import_{0}_{1}.htm", GEObüroMain.Version, abrechnungsmodulLogger.ModulKurzname);
                abrechnungsmodulLogger.Write(filename);
                // Opens the written log with its associated viewer right away.
                Process.Start(Path.Combine(abrechnungsmodulLogger.LogPath, filename));
                // Clears the buffer so the next file of the run starts with an empty log.
                abrechnungsmodulLogger.Clear();
            }
        }

        /// <summary>
        /// Exact, case-sensitive match on the stored class name; only this class bypasses the
        /// version check.
        /// </summary>
        private bool IsLeistungsverzeichnis(DataRow row)
        {
            // e.g.VELVORA.GEObüro.Abrechnungsmodule.LV.LVAbrechnungsmodul
            return row["_Klassenname"].ToString() ==
             "VELVORA.GEObüro.Abrechnungsmodule.LV.LVAbrechnungsmodul";
        }

        /// <summary>
        /// Plain string equality, so any difference in the revision text rejects the file.
        /// </summary>
        private bool IsRichtigeVersion(DataRow row)
        {
            return GEObüroMain.Revision.Equals(row["Version"].ToString());
        }

        /// <summary>
        /// The &amp;&amp; short-circuits, so the supervisor is only asked when super-user mode is
        /// active. Transfer calls this once per file, and only when the module already had
        /// articles.
        /// </summary>
        private bool IsSuperUserModeForArtikelImport()
        {
            return IsSuperUserMode() && userCommunicator.Value.Question("Supervisor", ml.ml_string(4420, "Soll 'Aktualisieren' vernachlässigt, und alle Artikeleigenschaften überschrieben werden?"), true);
        }

        /// <summary>
        /// Requires both the global super-user flag and a manual import started through the list
        /// overload.
        /// </summary>
        private bool IsSuperUserMode()
        {
            return GEObüroMain.IsSuperUser && ManuellerImport;
        }

        private string GetMessageForMissingÄnderungsdatum(DataRow srcRow)
        {
            return string.Format(
                ml.ml_string(4421, "Der Artikel '{0}'(guid {1}) besitzt kein Änderungsdatum. Der Artikel kann nicht abgeglichen werden."),
                srcRow["kurzname"],
                srcRow["guid"]);
        }

        /// <summary>
        /// With KOMASTER licensed or overwrite requested, the user is only told and the row is
        /// still processed. Otherwise NoNullAllowedException is thrown, which Import's catch around
        /// Transfer turns into an error and aborts this file.
        /// </summary>
        private void InformUserThatÄnderungsDatumIsMissing(DataRow srcRow, bool overwrite)
        {
            string message = GetMessageForMissingÄnderungsdatum(srcRow);
            if (GEObüroMain.LizenzManager.Module.KOMASTER | overwrite)
            {
                userCommunicator.Value.Info(ml.ml_string(4422, "Abrechnungsmodule-Import"), message);
            }
            else throw new NoNullAllowedException(message);
        }

        /// <summary>
        /// Data is transferred when KOMASTER is licensed, when overwrite is chosen, or when the
        /// change dates differ. Example: both rows carry the same date and neither flag is set, so
        /// the row is skipped entirely and stays as it is.
        /// </summary>
        private bool ShouldTransferData(DataRow srcRow, DataRow destRow, bool overwrite)
        {
            return GEObüroMain.LizenzManager.Module.KOMASTER | overwrite || !destRow["_Änderungsdatum"].Equals(srcRow["_Änderungsdatum"]);
        }

        /// <summary>
        /// Decides whether an existing row must wait. It waits only if the change dates differ, the
        /// Format text differs, the local row is flagged false in _Benutzeränderung and KOMASTER is
        /// not licensed. Example: new date and new Format on a row with _Benutzeränderung false
        /// gives false, so the GUID is deferred.
        /// </summary>
        private bool CanTransferNow(DataRow srcRow, DataRow destRow)
        {
            if (!destRow["_Änderungsdatum"].Equals(srcRow["_Änderungsdatum"]))
            {
                if (srcRow["Format"].ToString() != destRow["Format"].ToString())
                {
                    // false.Equals is false for DBNull, so a local row with no _Benutzeränderung
                    // value is transferred immediately instead of waiting.
                    return false.Equals(destRow["_Benutzeränderung"]) && !GEObüroMain.LizenzManager.Module.KOMASTER;
                }
            }
            return true;
        }

        /// <summary>
        /// Merges imported article rows into the module's local rows. It returns false only when
        /// the user cancels the conflict dialog.
        /// </summary>
        private bool Transfer(DataTable importingArtikels, DataTable localArtikels, bool overwriteIconAndFarbe)
        {
            // These defaults apply to rows created via NewRow below, so new rows get the current
            // module ID and aktualisieren true. The true value lets TransferData fill them instead
            // of returning early.
            localArtikels.Columns["#Rechnungsmodul"].DefaultValue = abrechnungsmodulLogger.AbrechnungsmodulID;
            localArtikels.Columns["aktualisieren"].DefaultValue = true;

            // When the module has no local articles yet, every imported row is simply added and no
            // column decider or supervisor question is needed.
            bool isFreshTable = localArtikels.Rows.Count == 0;

            // The decider is built from the module class name and told per GUID which row is
            // current; ForceAktualisieren comes from the supervisor question, asked once here.
            var entscheider = isFreshTable ? null : new ArtikelSpaltenAktualisierenEntscheider(GetKlassenNameFrom(importingArtikels))
            {
                ForceAktualisieren = IsSuperUserModeForArtikelImport()
            };

            List<Guid> wartendeDatensätze = new List<Guid>();
            foreach (DataRow importRow in importingArtikels.Rows)
            {
                // Reset on every imported row, so every imported row carries false in this column
                // and the value copied into local rows is false.
                importRow["_Benutzeränderung"] = false;
                if (isFreshTable)
                {
                    AddDataToTable(importRow, localArtikels);
                }
                else
                {
                    string guid = importRow["GUID"].ToString();
                    // Matching is by GUID text; with no match a new detached row is prepared and
                    // added only if its data is actually transferred.
                    DataRow[] localRows = localArtikels.Select("Guid='" + guid + "'");
                    bool addMode = localRows.Length == 0;
                    var localRow = (addMode) ? localArtikels.NewRow() : localRows[0];
                    // Must precede any TransferData call for this row, because the decider answers
                    // SpalteAktualisierbar for the GUID last set.
                    entscheider.SetGuid(guid);

                    // A missing change date either only informs the user or throws and aborts the
                    // file, depending on KOMASTER and the overwrite choice.
                    if (importRow["_Änderungsdatum"] is DBNull)
                    {
                        InformUserThatÄnderungsDatumIsMissing(importRow, overwriteIconAndFarbe);
                    }

                    if (ShouldTransferData(importRow, localRow, overwriteIconAndFarbe))
                    {
                        // Only existing rows can be deferred; new rows are never checked against
                        // CanTransferNow.
                        if (!addMode && !CanTransferNow(importRow, localRow))
                        {
                            wartendeDatensätze.Add(new Guid(guid));
                        }
                        else
                        {
                            // New rows get no decider and no icon/colour protection, so all
                            // non-protected columns are copied. Existing rows keep their icon and
                            // colour unless overwrite was chosen.
                            var entscheiderTimeout = addMode ? null : entscheider;
                            TransferData(importRow, localRow, !addMode && !overwriteIconAndFarbe, entscheiderTimeout);
                        }

                        // Set even for deferred rows, which already belong to this module since
                        // they were loaded by its ID.
                        localRow["#Rechnungsmodul"] = abrechnungsmodulLogger.AbrechnungsmodulID;
                        if (localRow.RowState == DataRowState.Detached)
                        {
                            localArtikels.Rows.Add(localRow);
                        }
                    }
                }
            }

            // Deferred rows are either resolved in the FormatConflictForm, when
            // FormatImportÜberwachen is on, or overwritten directly and written to the HTML log.
            if (wartendeDatensätze.Count > 0)
            {
                if (GEObüroMain.GBEinstellungen.FormatImportÜberwachen)
                {
                    // The wait display is hidden before the modal dialog and shown again
                    // afterwards with its previous caption and description.
                    WaitController.Hide();
                    WaitController.Hide();

                    var dialog = new FormatConflictForm(localArtikels, importingArtikels, wartendeDatensätze, abrechnungsmodulLogger.AbrechnungsmodulID);

                    // Any result other than OK cancels this file: Transfer returns false and
                    // Import saves no article changes.
                    if (dialog.ShowDialog() != DialogResult.OK)
                    {
                        return false;
                    }

                    WaitController.Show(WaitController.Caption, WaitController.Description);
                }

                // Every deferred GUID came from both tables, so the two Select calls each find a
                // row and index 0 exists.
                foreach (var guid in wartendeDatensätze)
                {
                    string filter = $"Guid='{guid}'";
                    DataRow[] importRows = importingArtikels.Select(filter);
                    DataRow[] localRows = localArtikels.Select(filter);
                    entscheider.SetGuid(guid.ToString());

                    // The last argument enables logging only without the monitoring dialog, so the
                    // log lists exactly the rows overwritten without asking.
                    TransferData(importRows[0], localRows[0], !overwriteIconAndFarbe, entscheider, !GEObüroMain.GBEinstellungen.FormatImportÜberwachen);
                }
            }

            return true;
        }

        /// <summary>
        /// Reaches back through the table's DataSet to the first module row, so the table must
        /// still belong to the imported DataSet.
        /// </summary>
        private string GetKlassenNameFrom(DataTable srcTable)
        {
            return srcTable.DataSet.Tables["GBRechnungsmodul"].Rows[0]["_Klassenname"].ToString();
        }

        /// <summary>
        /// Used for modules without local articles: there is no decider and no icon/colour
        /// protection, and the new row is added right after filling.
        /// </summary>
        private void AddDataToTable(DataRow row, DataTable table)
        {
            DataRow newRow = table.NewRow();
            TransferData(row, newRow, false, null);
            table.Rows.Add(newRow);
        }

        /// <summary>
        /// Writes one HTML line per row with Kurzname, Name, ID, GUID and the Format as a block.
        /// </summary>
        private void Log(DataRow destRow)
        {
            abrechnungsmodulLogger.Append("<BR/>");
            abrechnungsmodulLogger.AppendCell(destRow, "Kurzname");
            abrechnungsmodulLogger.AppendCell(destRow, "Name");
            abrechnungsmodulLogger.AppendCell(destRow, "ID");
            abrechnungsmodulLogger.AppendCell(destRow, "GUID");
            abrechnungsmodulLogger.AppendCellAsBlock(destRow, "Format");
        }

        /// <summary>
        /// Copies each column of the destination row from the source row by name. Key, module
        /// reference, Version, KDL, protect and aktualisieren are never copied, and Icon and Farbe
        /// only when not protected.
        /// </summary>
        private void TransferData(DataRow srcRow, DataRow destRow, bool protectIconAndFarbe, ArtikelSpaltenAktualisierenEntscheider entscheider, bool logging = false)
        {
            List<string> protectedColumnNames = new List<string>
            {
                "ID",
                "#Rechnungsmodul",
                "Version",
                "KDL",
                "protect",
                "aktualisieren",
            };
            if (protectIconAndFarbe)
            {
                protectedColumnNames.AddRange(new string[] { "Icon", "Farbe" });
            }

            // The aktualisieren check and the decider apply only to GBArtikelstamm rows; other
            // tables are copied column by column without them.
            bool istArtikelstamm = destRow.Table.TableName == "GBArtikelstamm";

            // An article whose aktualisieren flag is not true, including DBNull, is left
            // untouched. New rows pass because their column default is true.
            if (istArtikelstamm && !true.Equals(destRow["aktualisieren"])) return;

            foreach (DataColumn column in destRow.Table.Columns)
            {
                string columnName = column.ColumnName;
                // Logging is tied to the ID column so each row is logged once, before its values
                // are overwritten; ID is checked here before the protected-column test skips it.
                if (logging && istArtikelstamm && columnName == "ID")
                {
                    Log(destRow);
                }
                if (!protectedColumnNames.Contains(columnName))
                {
                    // With a decider present, only columns it approves are overwritten; without
                    // one, every non-protected column is copied.
                    if (!istArtikelstamm || entscheider == null || entscheider.SpalteAktualisierbar(columnName))
                    {
                        if (srcRow.Table.Columns.Contains(columnName))
                        {
                            destRow[columnName] = srcRow[columnName];
                        }
                        else if (columnName == "GUID")
                        {
                            destRow[columnName] = Guid.NewGuid();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collects every imported GUID, then deletes local rows not in that set whose protect flag
        /// is false. Rows referenced by GBRechnungsdatenArtikelstamm or added in this run are kept.
        /// </summary>
        private void RemoveUnusedArtikel(DataTable srcTable, DataTable destTable)
        {
            List<Guid> guids = new List<Guid>();

            foreach (DataRow srcRow in srcTable.Rows)
            {
                // The cast requires the imported GUID column to be typed Guid, which the schema
                // written by Export provides.
                guids.Add((Guid)srcRow["GUID"]);
            }

            foreach (DataRow destRow in destTable.Rows)
            {
                // false.Equals is false for DBNull, so rows with no protect value are not deleted.
                if (false.Equals(destRow["protect"]) && !guids.Contains((Guid)destRow["GUID"]))
                {
                    // Delete on rows loaded from the database only marks them as Deleted, so
                    // enumeration over Rows continues and the adapter's Update removes them.
                    destRow.Delete();
                }
            }
        }

        /// <summary>
        /// Imports Erlöskonto rows when the file contains that table and returns true if at least
        /// one new row was added. Existing rows are only overwritten in super-user mode.
        /// </summary>
        private bool ImportErlöskontos(DataSet importDS, DataSet ds)
        {
            bool hasNewErlöskonten = false;

            if (importDS.Tables.Contains("GBErlöskonto"))
            {
                // All Erlöskonto rows are loaded, so imported GUIDs are matched against every
                // module's accounts, not just this one.
                using (var dataAdapter = GBDB.Instance.CreateDataAdapter("SELECT * FROM GBErlöskonto", da => new CommandBuilder(da)))
                {
                    dataAdapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;
                    dataAdapter.Fill(ds, "GBErlöskonto");

                    DataTable erlöskontoTable = ds.Tables["GBErlöskonto"];
                    string abrechnungsmodulKurzname = (string)importDS.Tables["GBRechnungsmodul"].Rows[0]["Kurzname"];

                    // The chapter key is GLOBAL for the module named Standard and otherwise the
                    // first two characters of its short name, e.g. NW1007 gives NW.
                    string modulKürzel = "GLOBAL";
                    if (abrechnungsmodulKurzname != "Standard")
                    {
                        modulKürzel = abrechnungsmodulKurzname.Substring(0, 2);
                    }
                    DataTable erlösartTable = new DataTable();
                    // Loads the Erlösart rows of that chapter plus the GLOBAL ones; GetGeoKonto
                    // searches exactly this table for the geoKonto value.
                    using (var erlösartAdapter = GBDB.Instance.CreateDataAdapter("SELECT * FROM GBErlösart WHERE Kapitel = ? OR Kapitel = 'GLOBAL'", da => new CommandBuilder(da)))
                    {
                        erlösartAdapter.SelectCommand.Parameters.Add(GBDB.Instance.CreateParameter(modulKürzel));
                        erlösartAdapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;
                        erlösartAdapter.Fill(erlösartTable);
                    }


                    foreach (DataRow importRow in importDS.Tables["GBErlöskonto"].Rows)
                    {
                        string guid = importRow["GUID"].ToString();
                        DataRow[] matchingRows = erlöskontoTable.Select("GUID='" + guid + "'");
                        // An unknown GUID becomes a new row; every column is copied from the
                        // import except #Konto, which is resolved through GetGeoKonto.
                        if (matchingRows.Length == 0)
                        {
                            hasNewErlöskonten = true;

                            DataRow erlöskontenRow = erlöskontoTable.NewRow();
                            // transfer all columns, exclude #Konto from transfer to Erlöskontentabel (we have to determine the link with gekonto first
                            foreach (DataColumn col in erlöskontoTable.Columns)
                            {
                                if (col.ColumnName == "#Konto")
                                {
                                    int? geoKonto = GetGeoKonto(abrechnungsmodulKurzname, guid, erlösartTable);
                                    // If no account is found, #Konto is left as the new row's
                                    // default and the row is still added.
                                    if (geoKonto.HasValue)
                                    {
                                        erlöskontenRow["#Konto"] = geoKonto;
                                    }//else gibt es den Fall, dass in geokonst die ID erst nachträglich angelegt wurde und der Erlöskonto dann nicht gefunden wird.
                                }
                                else
                                {
                                    erlöskontenRow[col] = importRow[col.ColumnName];
                                }

                            }

                            erlöskontoTable.Rows.Add(erlöskontenRow);
                        }
                        else if (IsSuperUserMode())
                        {
                            var excludedColumns = new List<string>()
                            {
                                "GUID",
                                "#Konto"
                            };
                            foreach (DataColumn col in erlöskontoTable.Columns)
                            {
                                if (!excludedColumns.Contains(col.ColumnName))
                                {
                                    matchingRows[0][col] = importRow[col.ColumnName];
                                }
                            }
                        }

                    }

                    // Writes the new and changed Erlöskonto rows before the articles are merged in
                    // Import.
                    dataAdapter.Update(ds, "GBErlöskonto");
                }
            }

            return hasNewErlöskonten;
        }

        /// <summary>
        /// Built lazily on the first GetErlöskontoGeoKonto call and kept for the lifetime of this
        /// manager.
        /// </summary>
        private Dictionary<string, Dictionary<string, int>> erlöskontoGeoKonto;

        /// <summary>
        /// Outer key is the module short name, inner key an upper-case GUID string, value an
        /// integer. GetGeoKonto compares that integer with the geoKonto column of GBErlösart; the
        /// same GUID can map to different values in different modules.
        /// </summary>
        public Dictionary<string, Dictionary<string, int>> GetErlöskontoGeoKonto()
        {
            if (erlöskontoGeoKonto == null)
            {
                erlöskontoGeoKonto = new Dictionary<string, Dictionary<string, int>>()
                {
                    {
                        "NS0809", new Dictionary<string, int>()
                        {
                            {"FB379477-6E23-495E-8BEE-81457753447E", 40},//Leistungsabgrenzung Kanalhausanschlüsse=Leistungsabgrenzung T,V,D,UI,Gleis//"Leistungsabgrenzung Kanalhausanschlüsse"
                            {"8F7F8C64-7736-4F31-A13B-1E095A525959", 25},//Abwasseranlagen  "Abwasseranlagen"

                            {"587994DA-E9B9-4C6A-A65D-D3F3F83A6D41", -1 },//Leistungsabgrenzung
                            {"E0DA7F81-48DC-4134-B675-56BF2632CAB0", -2 },//Hausanschlüsse
                            {"D2C6C9DE-0237-4CC3-A1A8-795D1BB9472F", -3 },//Sonstige Leistungen
                            {"D30F0D4B-3433-4028-A764-132229A14C83", 10 },//Wasserversorgungsanlagen
                            {"3E6F1C36-6577-425F-B11E-5F6E56B348B9", 41 },//Potenzielle Anschlussnehmer
                            {"08775F06-9180-4C83-ABF0-F4BD11BA159D", 5 },//Gesamtnetzverarbeitung
                            {"7586CBAF-7142-4480-BFB7-040A1090DC81", 1 },//Allgemeine Leistungen
                            {"689EF88A-370E-4168-B7F9-17DADDA65A3E", 13 },//Anschlussleitungsversorgung
                            {"2BB0EBD9-1811-4D71-81A6-9ADD866E1A3B", 12 },//Anschlussleitungserneuerung
                            {"428032F7-A89B-4A14-BA04-C87F167CEB40", 14 },//Sonstiges   "Sonstiges"
                            {"75055B3A-B6B5-4319-90D6-AB95E21066F2", 20 },//Strom Erzeugung//"Strom Erzeugung"
                            {"22678CB4-B27C-443B-84B4-8FA2C1D834A0", 4 },//Anlagenagentur
                            {"80031397-7396-48CE-8D56-852643BDBCAC", 6 },//Kanäle
                            {"FF9CB099-A4ED-4DD7-80AE-E7E5F4917815", 6 },//Fremdleitungen
                            {"EF5227E3-0EB1-4AE6-B8F1-3AD98DE3E4C4", 2 },//Medienleitungen
                            {"A9C1D0B0-7DC5-41DE-83DE-D9B16515BB93", 7 },//Hydranten und Schieber
                            {"3F26C75C-6A75-48C7-9020-15AF3406EDE2", 3 },//Versorgung und Abwasser
                            {"6389DAE1-AF20-437C-88B7-0BF361145BFE", 40 },//Bestandsnetze
                            {"86E8D6F6-3269-440B-A2A1-0E0A7BFEB02F", 57 },
                            {"232C36B1-ADAF-4A11-B39A-7AEE143D6C53", 55 },
                            {"0907E729-6AA2-4194-858E-B8D5072AEDC9", 8 },
                            {"541A5837-986E-4B8F-9146-329B6EB78F3A", 11 }//Haus- und Grundstücksanschlüsse
                        }
                    },
                    {
                        "NW1007", new Dictionary<string, int>()
                        {
                            {"74EBDB9A-C849-4797-80AA-653A71CA903A", 30 },//Bestand und reine Planung//"Insolvenzverzeichnis"
                            {"ED0021EE-181D-4C9F-9679-1DB878899764", 15 },//Hausanschluss in WGE//"Buchführung, Supportleistungen"
                            {"6DC3E634-1846-4D28-B7DD-37C2E3AA5D77", 4 },//Bauvorbereitung//"Bauvorbereitung"
                            {"3F26C75C-6A75-48C7-9020-15AF3406EDE2", 3 },//Projektvorbereitung und -nachbereitung (ohne HK)//"Versorgung und Abwasser"
                            {"B5C65734-6432-4C55-8392-3E0FD77BE439", 1 },//Wasserhausanschluss//"Allgemeine Leistungen"
                            {"0907E729-6AA2-4194-858E-B8D5072AEDC9", 1 },//Grundlagenbeschaffung//"Allgemeine Leistungen"
                            {"EF5227E3-0EB1-4AE6-B8F1-3AD98DE3E4C4", 2 },//Medienkoordination//"Medienleitungen"
                            {"A9C1D0B0-7DC5-41DE-83DE-D9B16515BB93", 2 },//Zeitplaung//"Medienleitungen"
                            {"2BB0EBD9-1811-4D71-81A6-9ADD866E1A3B", 8 },//Gasmessanlage//"Anschlussleitungserneuerung"
                            {"6389DAE1-AF20-437C-88B7-0BF361145BFE", 40 }

                        }
                    },
                    {
                        "SN1207", new Dictionary<string, int>()
                        {
                            {"232C36B1-ADAF-4A11-B39A-7AEE143D6C53",-3 },//Nebenkosten//"Sonstige Leistungen"
                            {"B5C65734-6432-4C55-8392-3E0FD77BE439",2 },//Wasserhausanschluss//"Medienleitungen"
                            {"6F913411-A404-4F90-89E4-294D54EE1D12",3 },//WGE-Versorgungsnetz//"Anschlussleitungsversorgung"
                            {"3F26C75C-6A75-48C7-9020-15AF3406EDE2",4 },//Versorgung und Abwasser//"Bestandsnetze"
                            {"C51E8841-8265-4EB0-8A54-6CCBE8A9B027",6 },//Gelb-und Gasverteilanlagen//"Hydranten und Schieber"
                            {"D7CAB6EB-F961-4474-B392-56F5CAC68333",7 },//Telekommunikationsleitungen//"Fremdleitungen"
                            {"09FE7297-2A2A-465F-B27F-20A3BB099FB6",8 },//Stmversorgungsnetze/NS-Netz//"Stromversorgung"
                            {"91199485-EC35-4D39-9D50-C31021E49EDC",8 },//Stromversorgungsnetze/NS-Netz//"sonderbauwerke"
                            {"186D47E2-9626-4A60-BE97-CB2FD583876A",9 },//Wasserversorgungsanlagen//"Abwasserversorgung"
                            {"7242B718-55C1-49B5-8C2C-E084933F39EF",12 },//Abwassereinleitungen//"Telekommunikationsversorgung"
                            {"428032F7-A89B-4A14-BA04-C87F167CEB40",18 },//Sonstiges ohne MWSt.//"Stromanlagen"
                            {"AE37B511-DBED-41E0-B982-C8C7B11FAA2C",20 },//Planunterlagen//"ampeln"
                            {"6389DAE1-AF20-437C-88B7-0BF361145BFE",40 }//Bestandsnetze//"Stromversorgung"

                        }
                    },
                    {
                        "BW1107", new Dictionary<string, int>()
                        {
                            {"7586CBAF-7142-4480-BFB7-040A1090DC81", 2 },//Projektvorbereitung//""
                            {"2BB0EBD9-1811-4D71-81A6-9ADD866E1A3B", 8 },//Gasmessanlage//""
                            {"7242B718-55C1-49B5-8C2C-E084933F39EF", 9 },//Abwassereinleitung//""
                            {"6389DAE1-AF20-437C-88B7-0BF361145BFE", 40 },//Bestandsnetze//""
                            {"3F26C75C-6A75-48C7-9020-15AF3406EDE2", 7 },//Versorgung und Abwasser//""
                            {"22678CB4-B27C-443B-84B4-8FA2C1D834A0", 5 },//HA&GA//""
                            {"5E93B96D-32EE-4CF6-ACBD-034FB215DC39", 60 },//Sonstiges ohne MWSt.//""
                            {"EF5227E3-0EB1-4AE6-B8F1-3AD98DE3E4C4", 1 },//Medienleitungskoordination//""
                            {"232C36B1-ADAF-4A11-B39A-7AEE143D6C53", 61},//Nebenkosten//""
                            {"75055B3A-B6B5-4319-90D6-AB95E21066F2", 20 },//Planunterlagen//""
                        }
                    },
                    {
                        "BE1307", new Dictionary<string, int>()
                        {
                            {"B5C65734-6432-4C55-8392-3E0FD77BE439", 1 },//Wasserhausanschluss//""
                            {"EF5227E3-0EB1-4AE6-B8F1-3AD98DE3E4C4", 2 },//Medienleitungskoordination//""
                            {"22678CB4-B27C-443B-84B4-8FA2C1D834A0", 3 },//HA&GA//""
                            {"80031397-7396-48CE-8D56-852643BDBCAC", 5 },//Kanäle//""
                            {"ABD5A0F9-ECBE-4609-9ABA-0FECF0FE343D", 6 },//Gelb-und Gasverteilanlagen//""
                            {"59B0B68E-F93C-46E7-9409-C59D77DE7F61", 7 },//Ampelanlage//""
                            {"08775F06-9180-4C83-ABF0-F4BD11BA159D", 8 },//Gesamtnetzverarbeitung//""
                            {"59084742-1B5A-4C94-8810-35FD8BEFA4E6", 11 },//Rangierung der Telekununikationsanlagen FGQ 62//""
                            {"657A1DAC-003E-46F1-A2F0-F87CC0851936", 12 },//Außendienst Telekommunikation//""
                            {"75055B3A-B6B5-4319-90D6-AB95E21066F2", 20 },//Planunterlagen//""
                            {"6389DAE1-AF20-437C-88B7-0BF361145BFE", 40 }//Bestandsnetze//""
                        }
                    },
                    {
                        "TH1701", new Dictionary<string, int>()
                        {
                            {"C51E8841-8265-4EB0-8A54-6CCBE8A9B027", 13 },//Gelb-und Gasverteilanlagen//""
                            {"B24713B1-CA7B-4792-B8B4-074DC85A59C6", -3},//Nebenkosten
                            {"7242B718-55C1-49B5-8C2C-E084933F39EF", 15},//Abwassereinleitungen//""
                            {"6DC3E634-1846-4D28-B7DD-37C2E3AA5D77", 4 },//Bauvorbereitung//""
                            {"4804844E-1162-4570-95C9-6F7C106EA613", 17 },//Netzleitstelle//""
                            {"186D47E2-9626-4A60-BE97-CB2FD583876A", 1 },//Wasserversorgungsanlagen//""
                            {"8265865C-F386-4869-B3F7-26975F56E69C", 5 },//Gesamtnetzverarbeitung//""
                            {"3F26C75C-6A75-48C7-9020-15AF3406EDE2", 7 },//Versorgung und Abwasser//""
                            {"FED38335-1997-457F-B50D-2A0B9191916F", 18 },//Sonstiges ohne MWSt.//""
                            {"0907E729-6AA2-4194-858E-B8D5072AEDC9", 12 },//Grundlagenbeschaffung//""
                            {"5E70A762-0975-49F7-BA72-AD6CD691CC1A", 9 },//Stromversorgungsnetze//""
                            {"09FE7297-2A2A-465F-B27F-20A3BB099FB6", 16 },//Stromversorgungsnetze//""
                            {"232C36B1-ADAF-4A11-B39A-7AEE143D6C53", -3 },//Nebenleistungen//""
                            {"6389DAE1-AF20-437C-88B7-0BF361145BFE", 40 },//Bestandsnetze//""
                            {"7586CBAF-7142-4480-BFB7-040A1090DC81", 2 },//Projektvorbereitung//""
                            {"F5AA4ABD-98E8-4599-8F22-79F25AF3481E", -5 },//Nebenleistungen//""
                            {"FBB8EE2B-0817-4521-8CCB-762546AFA323", 21 }//Planvorlagen//""
                        }
                    },
                    {
                        "RP1801", new Dictionary<string, int>()
                        {
                            {"6389DAE1-AF20-437C-88B7-0BF361145BFE", 40},//Bestandsnetze
                            {"713609F6-014B-40B6-98B3-A223562748AF", 60},//Hausanschluss//"Sonstiges ohne MWSt."
                            {"7242B718-55C1-49B5-8C2C-E084933F39EF", 60},//Sonstiges ohne MWSt.//"Sonstiges ohne MWSt."
                            {"F5AA4ABD-98E8-4599-8F22-79F25AF3481E", -5},//Planunterlagen
                            {"FBB8EE2B-0817-4521-8CCB-762546AFA323", 21},//Planvorlagen
                            {"267BD153-CF05-40FC-939C-5E0539CAE9C9", 2},//Medienleitungskoordinatio//"Medienleitungen"
                            {"6DC3E634-1846-4D28-B7DD-37C2E3AA5D77", 11},//Baustellenbüro//"Hausanschlussleitungen"
                            {"A4E6F76D-17F6-4BBB-8376-C5042C0B44E8", 16},//Netzleitstelle Strom//"Stromversorgung"
                            {"3A3FD8EE-774A-474B-AE94-CACB9EE7F7B5", 4},//Bauvorbereitung//"Bestandsnetze"
                            {"6B7CC610-D642-44D5-9CA1-9EEDA35FBD75", 4},//Areitsvorb. GDS//"Bestandsnetze"
                            {"CB3C9E74-234C-4287-B6F1-87CE0A09F7E2", 13},//Gasmessanlagen//"Gasanlagen"
                            {"232C36B1-ADAF-4A11-B39A-7AEE143D6C53", -3},//Nebenkosten
                            {"A5995C22-6961-4942-AB7E-307E78CEC613", 22}//Planzeichenerklärung
                        }
                    },
                    {
                        "SH1907", new Dictionary<string, int>()
                        {
                            {"B5C65734-6432-4C55-8392-3E0FD77BE439", 1},//Wasserhausanschluss//"Allgemeine Leistungen"
                            {"0907E729-6AA2-4194-858E-B8D5072AEDC9", 1},//Grundlagenbeschaffung//"Allgemeine Leistungen"
                            {"E9B7BB75-27A4-4215-AE7B-CF6137A815AE", 2},//HA Strom//"Medienleitungen"
                            {"9F13DB05-C137-4A3A-9C91-CC14456B787E", 3},//Bauabwicklung Strom (inkl. Anlagenagenturleistungen, Baustellenlogistik)//"Hausanschlussleistungen (netzseitig)"
                            {"C9A4737F-A2F2-4ED9-93CD-225548286826", 4},//Bauleitung Strom//"Anlagenagentur
                            {"3F26C75C-6A75-48C7-9020-15AF3406EDE2", 5},//Versorgung und Abwasser//"Versorgung und Abwasser"
                            {"6389DAE1-AF20-437C-88B7-0BF361145BFE", 40},//Bestandsnetze//"Bestandsnetze"
                            {"7242B718-55C1-49B5-8C2C-E084933F39EF", 30}//Sonstiges ohne MwSt.//"Sonstiges"
                        }
                    },
                    {
                        "SH2301", new Dictionary<string, int>()
                        {
                            {"B5C65734-6432-4C55-8392-3E0FD77BE439", 1},//Wasserhausanschluss//"Allgemeine Leistungen"
                            {"0907E729-6AA2-4194-858E-B8D5072AEDC9", 1},//Grundlagenbeschaffung//"Allgemeine Leistungen"
                            {"E9B7BB75-27A4-4215-AE7B-CF6137A815AE", 2},//HA Strom//"Medienleitungen"
                            {"9F13DB05-C137-4A3A-9C91-CC14456B787E", 3},//Bauabwicklung Strom (inkl. Anlagenagenturleistungen, Baustellenlogistik)//"Hausanschlussleistungen (netzseitig)"
                            {"C9A4737F-A2F2-4ED9-93CD-225548286826", 4},//Bauleitung Strom//"Anlagenagentur
                            {"3F26C75C-6A75-48C7-9020-15AF3406EDE2", 5},//Versorgung und Abwasser//"Versorgung und Abwasser"
                            {"6389DAE1-AF20-437C-88B7-0BF361145BFE", 40},//Bestandsnetze//"Bestandsnetze"
                            {"7242B718-55C1-49B5-8C2C-E084933F39EF", 30}//Sonstiges ohne MwSt.//"Sonstiges"
                        }
                    },
                    {
                        "MV2109", new Dictionary<string, int>()
                        {
                            {"6389DAE1-AF20-437C-88B7-0BF361145BFE", 40},//Bestandsnetze//"Bestandsnetze"
                            {"7586CBAF-7142-4480-BFB7-040A1090DC81", 1},//Projektvorbereitung//"Allgemeine Leistungen"
                            {"0907E729-6AA2-4194-858E-B8D5072AEDC9", 1},//Grundlagenbeschaffung//"Allgemeine Leistungen"
                            {"3F26C75C-6A75-48C7-9020-15AF3406EDE2", 5},//Versorgung und Abwasser//"Versorgung und Abwasser"
                            {"CB3C9E74-234C-4287-B6F1-87CE0A09F7E2", 9},//Gaserzeugungsanlagen//"Stromversorgung"
                            {"186D47E2-9626-4A60-BE97-CB2FD583876A", 3},//Wasserversorgungsanlagen//"Hausanschlussleistungen (netzseitig)"
                            {"C51E8841-8265-4EB0-8A54-6CCBE8A9B027", 8},//Gelb-und Gasverteilanlagen//"Gasbauabwicklung (inkl. Anlagenagenturleistungen, Baustellenlogistik)"
                            {"6DC3E634-1846-4D28-B7DD-37C2E3AA5D77", 4},//Bauvorbereitung//"Bauleitung Strom"
                            {"E80E42ED-F52E-49E2-A5AC-ADBFC2E3DB0A", 6},//Stromverteilungsanlagen//"Bauabwicklung Wasser (inkl. Anlagenagenturleistungen)"
                            {"CF3E51D8-9A2D-405E-8942-ECC470A4AA21", 7},//Schaltanlagen//"Bauleitung Wasser"
                            {"08775F06-9180-4C83-ABF0-F4BD11BA159D", 2},//Gesamtnetzverarbeitung//"Suchschachtung"
                            {"8E2CC768-17F1-49F8-9C2F-4BD2DFF67A82", 7},//Messstationen//"Vermessung Bestand"
                            {"7242B718-55C1-49B5-8C2C-E084933F39EF", 7},//Abwassereinleitungen//"Vermessung Leitung und Hausanschluss"
                            {"E68287BC-B44B-4167-93FA-E271E50192BA", 7},//Wasserqualitätsmessanlage//"Abnahme Vermessung"
                            {"BB72DEC2-1706-4064-BBBE-9A5A41C141F2", 7},//Wasserwerke//"Pauschalen"
                            {"B41B8333-0730-4B9D-B371-8A4470F1B348", 7}//Wasserspeicher//"umbuch Wasser auf Strom"
                        }
                    },
                    {
                        "SA2406", new Dictionary<string, int>()
                    {
                        {"6389DAE1-AF20-437C-88B7-0BF361145BFE", 40},//Bestandsnetze//"Bestandsnetze"
                        {"EF5227E3-0EB1-4AE6-B8F1-3AD98DE3E4C4", 1},//Medienleitungskoordination//"Suchschachtung"
                        {"B5C65734-6432-4C55-8392-3E0FD77BE439", 2},//Wasserhausanschluss//"Vermessung Bestand"
                        {"0907E729-6AA2-4194-858E-B8D5072AEDC9", 3},//Grundlagenbeschaffung//"Vermessung Leitung und Hausanschluss"
                        {"9F675AE7-3689-4EB0-A45C-D145D0FE59A9", 13},//Fernwärme Verteilanlagen (Transport, BHKW)//"Abnahme Vermessung"
                        {"6DC3E634-1846-4D28-B7DD-37C2E3AA5D77", 4},//Bauvorbereitung//"Bauleitung Wasser"
                        {"2BB0EBD9-1811-4D71-81A6-9ADD866E1A3B", 6},//Gasmessanlage//"Gasbauabwicklung (inkl. Anlagenagenturleistungen, Baustellenlogistik)"
                        {"8265865C-F386-4869-B3F7-26975F56E69C", 7},//Gesamtnetzverarbeitung//"Bauleitung Erdgas"
                        {"E9B7BB75-27A4-4215-AE7B-CF6137A815AE", 9},//HA Strom//"Pauschalen"
                        {"CBD9D68A-1510-4D7D-A4CE-57D2047F0CE5", 41}//Leistungsabgrenzung Hausanschlüsse//"umbuch Wasser auf Strom"
                        }
                    },
                    {
                        "Standard", new Dictionary<string, int>()
                        {
                            {"587994DA-E9B9-4C6A-A65D-D3F3F83A6D41", -1 },//Leistungsabgrenzung
                            {"E0DA7F81-48DC-4134-B675-56BF2632CAB0", -2 },//Hausanschlüsse
                            {"D2C6C9DE-0237-4CC3-A1A8-795D1BB9472F", -3 },//Sonstige Leistungen
                            {"75055B3A-B6B5-4319-90D6-AB95E21066F2", -9 }//Sonstige Leistungen                          
                        }
                    },

                };
            }
            // Returns the same dictionary instance on every call, so changes made by a caller
            // remain for later lookups.
            return erlöskontoGeoKonto;
        }

        /// <summary>
        /// Versucht zu einem Erlöskonto im Abrechnungsmodul das zugehörige GEO-Konto zu finden.
        /// </summary>
        private int? GetGeoKonto(string abrechnungsmodulKurzname, string guid, DataTable erlösartTable)
        {
            // Stays null unless every step succeeds. The module and upper-cased GUID must be in
            // the map, exactly one Erlösart row must match, its #Konto must be an int, and GBKonto
            // must contain that ID. Example: GUID maps to 40, one row with geoKonto 40 has #Konto
            // 7, GBKonto has ID 7, so the result is 7.
            int? geoKonto = null;
            if (GetErlöskontoGeoKonto().TryGetValue(abrechnungsmodulKurzname, out var erlöskontos))
            {
                // Keys are stored in upper case, so a lower-case GUID from an exported file still
                // matches.
                if (erlöskontos.TryGetValue(guid.ToUpper(), out int geoKontoID))
                {
                    var rows = erlösartTable.Select("geoKonto=" + geoKontoID.ToString());
                    // Zero or several matching Erlösart rows both leave the account unresolved.
                    if (rows.Length == 1)
                    {
                        var erlösartRow = rows[0];
                        if (erlösartRow["#Konto"] is int)//es ist möglich, dass das geokonto noch nicht existiert.
                        {
                            int geoKontoGBartikelstamm = (int)erlösartRow["#Konto"];
                            // Confirms the account row still exists before linking to it.
                            int kontoExists = (int)GBDB.Instance.CreateCommand("select count(1) from GBKonto where ID =" + geoKontoGBartikelstamm.ToString()).ExecuteScalar();
                            if (kontoExists != 0)
                            {
                                geoKonto = geoKontoGBartikelstamm;
                            }
                        }
                    }
                }
            }
            return geoKonto;
        }

        /// <summary>
        /// Finds the module by Kurzname plus _Klassenname, renames it only when allowed, or inserts
        /// it. It imports its Erlöskonten in both cases and returns the module ID.
        /// </summary>
        private int ImportRechnungsmodul(DataSet importDS, DataSet ds)
        {
            int IDmodul = -1;
            DataTable importTable = importDS.Tables["GBRechnungsmodul"];
            DataRow importRow = importTable.Rows[0];

            //Eine Hilfsspalte speichert den aktuellen Namen, der gesetzt werden muss, wenn sich der Name nach dem Import geändert hat.
            if (!importTable.Columns.Contains("_Name"))
            {
                importTable.Columns.Add("_Name", typeof(string));
            }
            // _Name records the last imported name. Because isImportColumn includes it, a newly
            // inserted module starts with _Name equal to Name.
            importRow["_Name"] = importRow["Name"];

            string kurzname = (string)importRow["Kurzname"];
            string klassenname = (string)importRow["_Klassenname"];

            string sql = @"SELECT ID From GBRechnungsmodul WHERE Kurzname = ? AND _Klassenname = ?";

            using (var dataAdapter = GBDB.Instance.CreateDataAdapter(sql, da => new CommandBuilder(da)))
            {
                dataAdapter.SelectCommand.Parameters.Add(GBDB.Instance.CreateParameter(kurzname));
                dataAdapter.SelectCommand.Parameters.Add(GBDB.Instance.CreateParameter(klassenname));
                dataAdapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;

                // Fills only the ID column; just the existence check and the ID are needed.
                dataAdapter.Fill(ds, "GBRechnungsmodul");

                if (ds.Tables["GBRechnungsmodul"].Rows.Count > 0)
                {
                    IDmodul = (int)ds.Tables["GBRechnungsmodul"].Rows[0]["ID"];
                    //Anpassung des Namens nur, wenn der Name im Import geändert wurde.
                    DbConnectorExtension.ExecuteNonQuery(GBDB.Instance, $@"
UPDATE GBRechnungsmodul
SET Name=?
WHERE ID={IDmodul} AND (_name=name OR _NAME is NULL);

UPDATE GBRechnungsmodul
SET _Name=?
WHERE ID={IDmodul};
", importRow["Name"], importRow["Name"]);
                }
                else
                {
                    IDmodul = InsertNewRechnungsmodul(importDS.Tables["GBRechnungsmodul"]);
                }

                // importieren der Erlös/Mehrwertsteuerkontotabelle
                hasNewErlöskonten |= ImportErlöskontos(importDS, ds);
            }

            return IDmodul;
        }

        /// <summary>
        /// ID is generated by the database; Version, KDL and Vollständig are added only to exported
        /// XML and are not copied into the table.
        /// </summary>
        bool isImportColumn(DataColumn column)
        {
            return column.ColumnName != "ID"
                    && column.ColumnName != "Version"
                    && column.ColumnName != "KDL"
                    && column.ColumnName != "Vollständig";
        }

        int InsertNewRechnungsmodul(DataTable importTable)
        {
            int newId;

            // Columns
            var sqlBuilder = new System.Text.StringBuilder("INSERT INTO GBRechnungsmodul(");
            var placeholderBuilder = new System.Text.StringBuilder();
            foreach (DataColumn column in importTable.Columns)
            {
                if (isImportColumn(column))
                {
                    // Closing brackets inside a name are doubled so the name stays inside its
                    // brackets.
                    sqlBuilder.Append("[" + column.ColumnName.Replace("]", "]]") + "]");
                    sqlBuilder.Append(",");
                    placeholderBuilder.Append("?,");
                }
            }
            // Drops the trailing comma left by the loops above.
            sqlBuilder.Length--;
            placeholderBuilder.Length--;
            sqlBuilder.Append(") VALUES(");
            sqlBuilder.Append(placeholderBuilder);
            sqlBuilder.Append("); SELECT coalesce(Scope_Identity(),@@IDENTITY);");

            // Values
            string sql = sqlBuilder.ToString();
            using (var command = GBDB.Instance.CreateCommand(sql))
            {
                var row = importTable.Rows[0];
                // Must run before the parameters are read, so the copied account values are
                // inserted with the row.
                SetKonto(row);
                foreach (DataColumn column in importTable.Columns)
                {
                    if (isImportColumn(column))
                    {
                        // Iterates the columns in the same order and with the same filter as the
                        // column list, so each value lines up with its ?.
                        command.Parameters.Add(GBDB.Instance.CreateParameter(row[column]));
                    }
                }
                newId = System.Convert.ToInt32(command.ExecuteScalar());
            }
            return newId;
        }

        /// <summary>
        /// Copies #Konto, #Abschlagskonto and Buchungsart from an existing module with the same
        /// two-character prefix, taking the one whose Kurzname sorts last. Example: NW2401 searches
        /// NW% and copies from the highest NW module; with no match the row stays unchanged.
        /// </summary>
        void SetKonto(DataRow row)
        {
            var modulId = ((string)row["Kurzname"]).Substring(0, 2);
            using (var konto = GBDB.CreateCommand(@"
select TOP 1 #Konto, #Abschlagskonto, Buchungsart 
from gbrechnungsmodul
WHERE Kurzname like ?
order by kurzname desc;
"))
            {
                konto.Parameters.Add(GBDB.Instance.CreateParameter(modulId + "%"));
                using (var reader = konto.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        TrySet(row, "#Konto", reader[0]);
                        TrySet(row, "#Abschlagskonto", reader[1]);
                        TrySet(row, "Buchungsart", reader[2]);
                    }
                }
            }
        }

        /// <summary>
        /// Skips fields the imported table lacks, so files without these columns still insert.
        /// </summary>
        void TrySet(DataRow row, string fieldName, object value)
        {
            if (!row.Table.Columns.Contains(fieldName)) return;
            row[fieldName] = value;
        }

        /// <summary>
        /// Der Nutzer legt den Speicherpfad und den oder die zu speichernden Datensätze fest
        /// </summary>
        public void Export(Form parentForm = null)
        {
            // Opens the export dialog modally, owned by parentForm when one is given.
            using var exportForm = new AbrechnungsmodulExportForm();
            exportForm.ShowDialog(parentForm);
        }

        /// <summary>
        /// Der Nutzer legt den Speicherpfad und den oder die zu speichernden Datensätze fest
        /// </summary>
        public void Export(int modulId)
        {
            // Opens the export dialog preset to one module.
            using var exportForm = new AbrechnungsmodulExportForm();
            exportForm.ShowDialogForModul(modulId);
        }

        /// <summary>
        /// Diese Methode exportiert ein einzelnes Abrechnungsmodul in die Datei saveFile.
        /// Der Nutzer wird nicht gefragt.
        /// </summary>
        /// <param name="id">ID des Abrechnungsmoduls.</param>
        /// <param name="saveFile">Der Speicherdateiname.</param>
        public void Export(int id, string saveFile, int[] artikelIDs)
        {
            // A null article list means a full export; Vollständig is written as true, which lets
            // a later import delete articles missing from the file.
            bool vollständig = (artikelIDs == null);
            using var ds = new DataSet();
            FillData(ds, id, artikelIDs);
            AdjustTables(ds, vollständig);
            // The schema is written with the data so column types such as Guid survive and
            // RemoveUnusedArtikel's cast works on import.
            ds.WriteXml(saveFile, XmlWriteMode.WriteSchema);
        }

        /// <summary>
        /// Removes database-specific columns (IDs, the module reference, _Benutzeränderung and the
        /// Erlöskonto account link) and adds Version, KDL and Vollständig. Version is set to the
        /// running Revision or "0"; KDL is left empty.
        /// </summary>
        private void AdjustTables(DataSet ds, bool vollständig)
        {
            ds.Tables["GBRechnungsmodul"].Columns.Remove("ID");
            ds.Tables["GBRechnungsmodul"].Columns.Add("Version", typeof(string));
            ds.Tables["GBRechnungsmodul"].Columns.Add("KDL", typeof(string));
            ds.Tables["GBRechnungsmodul"].Columns.Add("Vollständig", typeof(bool));
            ds.Tables["GBRechnungsmodul"].Rows[0]["Vollständig"] = vollständig;
            ds.Tables["GBRechnungsmodul"].Rows[0]["Version"] = GEObüroMain.Revision ?? "0";

            ds.Tables["GBArtikelstamm"].Columns.Remove("ID");
            ds.Tables["GBArtikelstamm"].Columns.Remove("#Rechnungsmodul");
            ds.Tables["GBArtikelstamm"].Columns.Remove("_Benutzeränderung");
            ds.Tables["GBErlöskonto"].Columns.Remove("#Konto");

            foreach (DataRow row in ds.Tables["GBArtikelstamm"].Rows)
            {
                // GUIDs are written in lower case; GetGeoKonto upper-cases them again for its
                // lookup.
                row["GUID"] = row["GUID"].ToString().ToLower();
                if (GEObüroMain.LizenzManager.Module.KOMASTER)
                {
                    // With KOMASTER licensed, every exported article is marked for updating,
                    // matching what the import forces for existing rows.
                    row["Aktualisieren"] = true;
                }
            }
        }

        /// <summary>
        /// Loads the module row, its articles (optionally only the given IDs) and the Erlöskonto
        /// rows those articles reference. All three tables are filled into the same DataSet under
        /// their table names.
        /// </summary>
        private void FillData(DataSet ds, int modulID, int[] artikelIDs)
        {
            string sql = "SELECT * FROM GBRechnungsmodul WHERE ID=" + modulID;
            using (OleDbDataAdapter daRechnungsmodul = GBDB.Instance.CreateDataAdapter(sql))
                daRechnungsmodul.Fill(ds, "GBRechnungsmodul");

            sql = "SELECT * FROM GBArtikelstamm WHERE #Rechnungsmodul=" + modulID;
            if (artikelIDs != null)
            {
                string strIDs = String.Join(",", artikelIDs);
                sql += $" AND ID IN({strIDs})";
            }
            // The ORDER BY is added only to the adapter's text, so sql stays usable as a subquery
            // below.
            using (OleDbDataAdapter daArtikelstamm = GBDB.Instance.CreateDataAdapter(sql + " order by Paragraph, Kurzname, Name"))
                daArtikelstamm.Fill(ds, "GBArtikelstamm");

            // Erlöskontentabelle auffüllen:
            sql = sql.Replace("*", "#Erlöskonto");
            // Only the accounts used by the exported articles are written; the import later
            // matches them by GUID.
            sql = $"SELECT * FROM GBErlöskonto WHERE GUID IN({sql}) order by Name";
            using (OleDbDataAdapter daErlöskonto = GBDB.Instance.CreateDataAdapter(sql))
                daErlöskonto.Fill(ds, "GBErlöskonto");
        }
    }
}
