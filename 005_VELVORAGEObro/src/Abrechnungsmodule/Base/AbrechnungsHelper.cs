/*
 * Manages the billing types (Abrechnungsarten) of one invoice and turns them into the output table
 * TableAbrechnungsarten. User-added calculations live in BerechnungsList, a fixed set of standard
 * sum calculations lives in standardBerechnungen keyed by lowercase GUID, and group sums live in
 * gruppenBerechnungen keyed by GruppenGuid. Rebuild is the central path: after BeforeRebuild it
 * runs three passes of rows, group sums and amounts, then numbers positions, validates rows,
 * raises AfterRebuild and reorders BerechnungsList to match the table. The Stunden and Nebenkosten
 * tables of GBAbrechnungsmodule.Instance are shared state, and their rows point back to a
 * calculation through __RechnungsdatenArtikelstamm. Reset has to run before the standard
 * calculations, the standard module or FillBerechnungsList are used, because only it fills
 * standardBerechnungen and sets StandardAbrechnungsmodul.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using VELVORA.Core.Contracts;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using static VELVORA.Core.Forms.Views.WaitView;
using VELVORA.GEObüro.Abrechnungsmodule.Standard;
using VELVORA.GEObüro.Contracts.Abrechnungsmodule;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.IO.Kommandos;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
    /// <summary>
    /// Helper mit welcher alle involvierte Abrechnungsmodulen in einer einfachen und einheitlichen Weise angedient werden können.  
    /// </summary>
    public class AbrechnungsHelper : IDisposable
    {

        #region private variables

        /// <summary>
        /// Enthält alle in die Datenbank eingetragene Module, die Abrechnungsarten verwalten
        /// </summary>
        private IAbrechnungsmodul[] dbAbrechnungsmodule;

        /// <summary>
        /// Assoziative Liste leicht aufzurufen Abrechnungsmodule
        /// </summary>
        private Dictionary<int, IAbrechnungsmodul> abrechnungsModulHash = new Dictionary<int, IAbrechnungsmodul>();

        /// <summary>
        /// Table verwendet um die finale Ausgabe von den Abrechnungsarten Beträgen darzustellen
        /// </summary>
        public DataTable TableAbrechnungsarten;

        /// <summary>
        /// Assoziative Liste der in der Datenbank  verwalteten Standardabrechnungsarten
        /// </summary>
        private Dictionary<string, AbrechnungsartBerechnung> standardBerechnungen = new Dictionary<string, AbrechnungsartBerechnung>();
        /// <summary>
        /// Group sum calculations keyed by GruppenGuid, so the same group keeps one sum object
        /// across rebuilds. AddGruppenSummen adds to it and ExtractAbrechnungsarten refills it from
        /// loaded rows. Reset clears it.
        /// </summary>
        private Dictionary<string, GruppenSummenBerechnung> gruppenBerechnungen = new Dictionary<string, GruppenSummenBerechnung>();

        /// <summary>
        /// The advance or partial payment calculation found in BerechnungsList during
        /// CreateDataRows. It gets no row inside the VAT blocks and is placed only by the footer
        /// methods, depending on the Anrechnung setting. RebuildTable clears it before every pass.
        /// </summary>
        private VorschussAbschlagBerechnung vorschussAbschlagBerechnung;

        #endregion

        /// <summary>
        /// Liste der zurzeit enthaltenen Abrechnungsarten, die angezeigt befinden    
        /// </summary>
        public List<AbrechnungsartBerechnung> BerechnungsList = new List<AbrechnungsartBerechnung>();
        /// <summary>
        /// Liste der zurückgegebene Betragsarten, die zurzeit berechnet sind  
        /// </summary>
        public List<AbrechnungsartBerechnung.CalculateItem> BuchungsListe=new List<AbrechnungsartBerechnung.CalculateItem>();

        /// <summary>
        /// Exposed through NebenkostenTableHelper and disposed in Dispose.
        /// </summary>
        private NebenkostenTableHelper nebenkostenTableHelper = new NebenkostenTableHelper();
        /// <summary>
        /// Created with GBDB.Instance at construction time, exposed through StundenTableHelper and
        /// disposed in Dispose.
        /// </summary>
        private StundenTableHelper stundenTableHelper = new StundenTableHelper(GBDB.Instance);

        /// <summary>
        /// Source of temporary IDs for rows that are not saved yet. They count down from -2, so
        /// they never collide with positive database IDs or with -1, which Save treats as "no ID
        /// assigned yet". Example: three additions get -2, -3 and -4, and Reset starts again at -2.
        /// </summary>
        private int neueRechnungsdatenIDs = -2;

        /// <summary>
        /// Wird ausgelöst wenn eine Abrechnungsart entfernt wird werden soll
        /// </summary>
        public event EventHandler AbrechnungRemoved;
        /// <summary>
        /// Wird ausgelöst, wenn eine Abrechnungsart ersetzt wird
        /// </summary>
        public event EventHandler ReplacedBerechnung;
        /// <summary>
        /// Wird ausgelöst, wenn eine neue Berechnung der Abrechnungsarten Liste hinzugefügt wird
        /// </summary>
        public event EventHandler AddedBerechnung;
        /// <summary>
        /// Wird ausgelöst, wenn eine Berechnung der Abrechnungsarten Liste enfernt wird
        /// </summary>
        public event EventHandler RemovedBerechnung;
        /// <summary>
        /// Wird ausgelöst bevor die Abrechnung neu berechnen beginnt
        /// </summary>
        /// <remarks>Die Neuberechnung kann durch Setzen vom <see cref="System.ComponentModel.CancelEventArgs.Cancel"/> auf <see langword="true"/> abgebrochen werden.</remarks>
        public event EventHandler<System.ComponentModel.CancelEventArgs> BeforeRebuild;
        /// <summary>
        /// Wird ausgelöst, wenn die Abrechnung neu berechnet worden ist
        /// </summary>
        public event EventHandler<EventArgs> AfterRebuild;
        /// <summary>
        /// Wird ausgelöst, wenn die Ausgabe berechnet wird.
        /// </summary>
        public event Action BeforeAusgabe;

        /// <summary>
        /// Gibt die Abrechnungsmodule zurück, die in der Datenbank eingepflegt worden sind
        /// </summary>
        public IAbrechnungsmodul[] DBAbrechnungsmodule
        {
            get
            {
                // Lazy load: the first access creates the module array and fills
                // abrechnungsModulHash, and later calls return the cached array.
                // FillBerechnungsList and CreateBerechnungBy read the hash directly, so this
                // getter must have run before them. GetStandards triggers it while
                // StandardAbrechnungsmodul is still null.
                if (dbAbrechnungsmodule == null)
                {
                    dbAbrechnungsmodule = Abrechnungsmodul.CreateDBAbrechnungsmodule(false);
                    // The communicator is lazy, so it is created only if a duplicate module ID
                    // actually has to be reported.
                    var user = CoreFactory.CreateUserCommunicatorLazy(null);
                    Array.ForEach(dbAbrechnungsmodule, modul =>
                    {
                        try
                        {
                            // Dictionary.Add throws on a duplicate ID. The catch reports it and
                            // keeps the first module under that ID, while the returned array still
                            // contains both modules.
                            abrechnungsModulHash.Add(modul.ID, modul);
                        }
                        catch (Exception)
                        {
                            user.Value.Error("Fehler Initialisierung",
                                $"Das Abrechnungsmoduls '{modul.Kurzname}' mit der ID = {modul.ID} wurde bereits registriert.\r\nWahrscheinlich ist ein Dublikat mit dem selben Klassennamen in der Datenbank vorhanden:\r\n{modul.Klassenname}");
                        }
                    });
                }
                return dbAbrechnungsmodule;
            }
        }

       

        /// <summary>
        /// Gibt den Nebenkostenhelper zurück
        /// </summary>
        public NebenkostenTableHelper NebenkostenTableHelper { get { return nebenkostenTableHelper; } }
        /// <summary>
        /// Gibt das Standardabrechnungsmodul zurück, wenn es lizenziert ist. Andersfalls ist sie <see langword="null"/>
        /// </summary>
        public StandardAbrechnungsmodul StandardAbrechnungsmodul { get; private set; }
        /// <summary>
        /// Gibt die aktuellen Abrechnungsarten zurück
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public AbrechnungsartBerechnung[] CurrentBerechnungen { get { return BerechnungsList.ToArray(); } }

        /// <summary>
        /// Gibt die Standardabrechnungsarten zurück
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public AbrechnungsartBerechnung[] StandardBerechnungen
        {
            get
            {
                // Returns a snapshot array in dictionary enumeration order. Writing into the array
                // does not change the dictionary, but the elements are the same calculation
                // objects.
                AbrechnungsartBerechnung[] arr = new AbrechnungsartBerechnung[standardBerechnungen.Count];
                standardBerechnungen.Values.CopyTo(arr, 0);
                return arr;
            }
        }

        /// <summary>
        /// Gibt <see langword="true"/> wenn die Berechnung "rebuild" läuft, sonst <see langword="false"/>
        /// </summary>
        public bool IsRebuilding { get { return rebuilding; } }

      
        /// <summary>
        /// Gibt den Stundenliste zurück
        /// </summary>
        public StundenTableHelper StundenTableHelper { get { return stundenTableHelper; } }

        /// <summary>
        /// Gibt an, ob eine Zusammenfassung der Gruppensummen ausgegeben wird
        /// </summary>
        public bool ZusammenfassungAktiv { get; set; }


        /// <summary>
        /// Erstellt ein neues AbrechnungsmodulHelper-Objekt
        /// </summary>
        public AbrechnungsHelper()
        {
            // Columns starting with an underscore hold internal state rather than printed values.
            // _AbrechnungsartBerechnung is the top-level calculation a row belongs to,
            // _AusgabeBerechnung is the calculation the row actually shows (possibly a child), and
            // the two _Zwischensumme columns receive running totals in RebuildBeträge.
            this.TableAbrechnungsarten = new DataTable();
            this.TableAbrechnungsarten.Columns.Add("Warnung", typeof(string));
            // A new row gets the quantity 1 unless CreateBerechnungsRow writes a value. That
            // method writes DBNull when the calculation's Anzahl is 0 or less.
            this.TableAbrechnungsarten.Columns.Add("Anzahl", typeof(float)).DefaultValue = 1;
            this.TableAbrechnungsarten.Columns.Add("Position", typeof(string));
            this.TableAbrechnungsarten.Columns.Add("Paragraph", typeof(string));
            this.TableAbrechnungsarten.Columns.Add("#Abrechnungsmodul", typeof(int));
            this.TableAbrechnungsarten.Columns.Add("#Artikelstamm", typeof(int));
            this.TableAbrechnungsarten.Columns.Add("Einkaufspreis", typeof(decimal));
            this.TableAbrechnungsarten.Columns.Add("Einzelpreis", typeof(decimal));
            this.TableAbrechnungsarten.Columns.Add("Rabatt", typeof(float));
            this.TableAbrechnungsarten.Columns.Add("Listenpreis", typeof(decimal));
            this.TableAbrechnungsarten.Columns.Add("Postentyp", typeof(int));
            this.TableAbrechnungsarten.Columns.Add("Rabattausgabe", typeof(bool));
            this.TableAbrechnungsarten.Columns.Add("Materialanteil", typeof(decimal));
            this.TableAbrechnungsarten.Columns.Add("Rohertrag", typeof(decimal));
            this.TableAbrechnungsarten.Columns.Add("Gesamtpreis", typeof(decimal));
            this.TableAbrechnungsarten.Columns.Add("Betrag", typeof(decimal));
            // Typed object so that a calculation instance can be stored in the cell. Several
            // methods read it back by reference comparison.
            this.TableAbrechnungsarten.Columns.Add("_AbrechnungsartBerechnung", typeof(object));
            this.TableAbrechnungsarten.Columns.Add("_AusgabeBerechnung", typeof(object));
            this.TableAbrechnungsarten.Columns.Add("Umsatzsteuer", typeof(Umsatzsteuer));
            this.TableAbrechnungsarten.Columns.Add("_UstZwischensumme", typeof(decimal));
            this.TableAbrechnungsarten.Columns.Add("_Zwischensumme", typeof(decimal));
            this.TableAbrechnungsarten.Columns.Add("Aufteilung", typeof(BaseAufteilung.VERTEILUNG));
            this.TableAbrechnungsarten.Columns.Add("_IsSumme", typeof(bool));

            // The four flag columns default to false, so rows created with NewRow always hold a
            // bool even before CreateBerechnungsRow sets them.
            this.TableAbrechnungsarten.Columns.Add("_IsÜbernahme", typeof(bool)).DefaultValue = false;
            this.TableAbrechnungsarten.Columns.Add("_IsUnterlage", typeof(bool)).DefaultValue = false;
            this.TableAbrechnungsarten.Columns.Add("_IsÜbernahmeNeKo", typeof(bool)).DefaultValue = false;
            this.TableAbrechnungsarten.Columns.Add("_IsUnterlageNeKo", typeof(bool)).DefaultValue = false;
        }

 

        /// <summary>
        /// Fügt Rechnungen in <paramref name="destTable"/> Tabelle von den in <paramref name="srcTable"/> Tabelle vorhandenen Rechnungen hinzu
        /// </summary>
        /// <param name="srcTable"></param>
        /// <param name="destTable"></param>
        /// <param name="currentBerechnung"></param>
        public void TransferRows(DataTable srcTable, DataTable destTable, AbrechnungsartBerechnung currentBerechnung)
        {
            DataRow[] rows;
            List<string> liste;
            // Picks every unselected source row plus the rows linked to currentBerechnung. The
            // filter embeds the numeric ID directly, so negative temporary IDs such as -3 work as
            // well.
            rows = srcTable.Select("Auswahl=False OR __RechnungsdatenArtikelstamm=" + currentBerechnung.RechnungsdatenArtikelstammID);
            // These columns carry the selection and the link to a calculation. _AbrechnungsartGuid
            // is copied only when the source table has it.
            liste = new List<string>(new string[] { "Auswahl", "__RechnungsdatenArtikelstamm", "#Artikelstamm", "_Berechnung", "abgerechnet" });
            if (srcTable.Columns.Contains("_AbrechnungsartGuid"))
            {
                liste.Add("_AbrechnungsartGuid");
            }
            foreach (DataRow row in rows)
            {
                var id = (int)row["ID"];
                // Each source row is matched to a destination row by its ID column. rows2[0]
                // expects exactly that ID to exist in destTable; if no row matches, indexing
                // throws IndexOutOfRangeException. Every listed column must also exist in
                // destTable.
                DataRow[] rows2 = destTable.Select("ID=" + id);
                foreach (var item in liste)
                {
                    rows2[0][item] = row[item];
                }
            }
        }

        #region public methods

        /// <summary>
        /// Setzt die Berechnungen zurück
        /// </summary>
        public void Reset()
        {
            // Clears the user calculations and the group sums and restarts the temporary IDs.
            // GetStandards then builds new standard calculation objects, so references to earlier
            // standard objects no longer match the dictionary.
            this.BerechnungsList.Clear();
            this.gruppenBerechnungen.Clear();
            neueRechnungsdatenIDs = -2;

            GetStandards();
        }
        /// <summary>
        /// Löschte alle Abrechnungsarten
        /// </summary>
        public void ClearAbrechnungsarten()
        {
            // Only BerechnungsList is cleared and the standard calculations stay. Rebuild then
            // leaves the table empty, because RebuildTable calls RebuildTableIntern only when the
            // list has entries.
            this.BerechnungsList.Clear();
            this.Rebuild();
        }

        /// <summary>
        /// Füllt die Berechnungsliste
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        public bool FillBerechnungsList(DataTable table)
        {
            AbrechnungsartBerechnung berechnung;
            bool standardberechnungfound = false, lizenziert;
            lizenziert = true;
            // Each saved row names its module through #Rechnungsmodul. Rows of unlicensed modules
            // are deleted from the table instead of being loaded, and the method then returns
            // false so the caller can react.
            foreach (DataRow row in table.Rows)
            {
                int id = (int)row["#Rechnungsmodul"];
                // Reads abrechnungsModulHash directly, which is filled only by the
                // DBAbrechnungsmodule getter. An ID that is not registered throws
                // KeyNotFoundException.
                Abrechnungsmodul modul = (Abrechnungsmodul)abrechnungsModulHash[id];
                if (!modul.IsLizenziert)
                {
                    lizenziert = false;
                    row.Delete();
                    continue;
                }
                else
                    berechnung = modul.GetBerechnung(row);

                BerechnungsList.Add(berechnung);
                // Connects the loaded calculation to the shared Stunden and Nebenkosten tables
                // when it implements the matching interface.
                SetTables(berechnung);
                // Records whether a saved advance payment calculation was loaded, so that no
                // second one is created below.
                if (berechnung is VorschussAbschlagBerechnung)
                    standardberechnungfound = true;
            }
            if (!standardberechnungfound)
            {
                // With none saved, a fresh one is created from the standard module. It is kept
                // only if InitBerechnung found invoices to offset (RechnungsAuswahl not empty).
                // StandardAbrechnungsmodul must already be set, which Reset does.
                VorschussAbschlagBerechnung v = this.StandardAbrechnungsmodul.CreateBerechnung("c8d24009-febd-4f6a-bcc3-66fe7b0fa671") as VorschussAbschlagBerechnung;
                v.InitBerechnung();
                if (v.RechnungsAuswahl != null && v.RechnungsAuswahl.Count > 0)
                    BerechnungsList.Add(v);
            }
            // Order matters here. RefreshModulTables still sees the standard and group
            // calculations in the list and marks their linked rows, and only then does
            // ExtractAbrechnungsarten move those calculations out of BerechnungsList.
            this.RefreshModulTables();
            ExtractAbrechnungsarten();
            return lizenziert;
        }


        /// <summary>
        /// Erstellt Berechnung von einem Datenbankeneintrag, worin gepeichert sind, wie diese Berechnung aufzubauen ist
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public AbrechnungsartBerechnung CreateBerechnungBy(DataRow row)
        {
            // Same module lookup as FillBerechnungsList, but the calculation is only returned and
            // not added to any list or connected to tables.
            var modulID = (int)row["#Rechnungsmodul"];
            Abrechnungsmodul modul = (Abrechnungsmodul)abrechnungsModulHash[modulID];
            return modul.GetBerechnung(row);
        }

        /// <summary>
        /// Speichert die Abrechnungsarten, sowohl als auch der über alle Ausgabeberechnungen und fünktionale Ausgaberechnungen
        /// </summary>
        /// <param name="dt">Die Tabelle, welche die Abrechnungsarten enthält</param>
        /// <param name="rechnungsdatenID">Die Rechnung (<see cref="GBTable.GBRechnungsdaten"/>), wozu die die Abrechnungsarten hinzufügt wird</param>
        public void Save(DataTable dt, int rechnungsdatenID)
        {
            // One running sort index covers both loops. Example: three list calculations get 0, 1
            // and 2, and two dynamic table rows then get 3 and 4.
            int sortierung = 0;

            this.BerechnungsList.ForEach(berechnung =>
            {
                berechnung.Sortierung = sortierung++;
                berechnung.Save(dt);
            });

            // Dynamic calculations (IDynamicBerechnung) are found through the output table rows
            // rather than BerechnungsList. One without an ID (-1) first gets a temporary negative
            // ID, so that its saved row can be linked.
            foreach (DataRow item in this.TableAbrechnungsarten.Rows)
            {
                var berechnung = item["_AbrechnungsartBerechnung"] as AbrechnungsartBerechnung;
                if (berechnung is IDynamicBerechnung)
                {
                    if (berechnung.RechnungsdatenArtikelstammID == -1)
                    {
                        this.SetNeuRechnungsartikelID(berechnung);
                    }
                    berechnung.Sortierung = sortierung++;
                    berechnung.Save(dt);
                }
            }

            List<int> entferntArtikelstammIDs = new List<int>();
            // Live rows receive the invoice ID. Deleted rows can only be read through their
            // Original version, and only positive IDs are collected because temporary negative IDs
            // never reached the database.
            foreach (DataRow item in dt.Rows)
            {
                if (item.RowState != DataRowState.Deleted)
                {
                    item["#Rechnungsdaten"] = rechnungsdatenID;
                    continue;
                }
                var r = (int)item["ID", DataRowVersion.Original];
                if (r > 0)
                    entferntArtikelstammIDs.Add(r);
            }
            if (entferntArtikelstammIDs.Count > 0)
            {
                var id = entferntArtikelstammIDs.ToArray();
                // Clears the back-references from other tables to removed rows so they no longer
                // point at deleted entries. The ID list text comes from GBDB.GetIdAuflistung.
                var q = "UPDATE {0} SET _RechnungsdatenArtikelstamm=NULL WHERE _RechnungsdatenArtikelstamm IN ({1})";
                var idstr = GBDB.GetIdAuflistung(id);

                // The GBTagezeile table is updated only when the BSTAGE module is licensed, while
                // GBNebenkosten is always updated.
                if (GEObüroMain.LizenzManager.Module.BSTAGE)
                {
                    string sql = string.Format(q, "GBTagezeile",idstr);
                    GBDB.Instance.CreateCommand(sql).ExecuteNonQuery();
                }

                var sql2 = string.Format(q,"GBNebenkosten", idstr);
                GBDB.Instance.CreateCommand(sql2).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Gibt die Standardabrechnungsart mit der übergebene Guid zurück 
        /// </summary>
        /// <param name="guid">Die Guid der Standardabrechnungsart</param>
        /// <returns>Die in der Liste der Standardabrechnungsarten eingetragene Berechnung</returns>
        public AbrechnungsartBerechnung GetStandardBerechnung(string guid)
        {
            // Only the GUIDs registered in GetStandards are keys, written as lowercase strings in
            // the format Guid.ToString produces. Any other GUID throws KeyNotFoundException.
            return this.standardBerechnungen[guid];
        }


        /// <summary>
        /// Löst das Ereigniss "AddedBerechnung" aus
        /// </summary>
        private void OnAddedBerechnung()
        {
            if (this.AddedBerechnung != null)
                this.AddedBerechnung(this, EventArgs.Empty);
        }

        /// <summary>
        /// Löst das Ereigniss "ReplacedBerechnung" aus
        /// </summary>
        private void OnReplacedBerechnung()
        {
            if (this.ReplacedBerechnung != null)
                this.ReplacedBerechnung(this, EventArgs.Empty);
        }

        /// <summary>
        /// Löst das Ereigniss "RemovedBerechnung" aus
        /// </summary>
        private void OnRemovedBerechnung()
        {
            if (this.RemovedBerechnung != null)
                this.RemovedBerechnung(this, EventArgs.Empty);
        }

        /// <summary>
        /// Löst das Ereigniss "AbrechnungRemoved" aus 
        /// </summary>
        /// <param name="berechnung">Die Abrechnungsart Berechnung welche entfernt wird</param>
        private void OnAbrechnungRemoved(AbrechnungsartBerechnung berechnung)
        {
            // Unlike the other events, the removed calculation is passed as sender instead of this
            // helper.
            if (this.AbrechnungRemoved != null)
                this.AbrechnungRemoved(berechnung, EventArgs.Empty);
        }

        /// <summary>
        /// Löst das Ereigniss "BeforeRebuild" aus
        /// </summary>
        /// <returns></returns>
        private bool OnBeforeRebuild()
        {
            // All handlers share one CancelEventArgs, so the Cancel value left after the last
            // handler decides. The method returns true when the rebuild may proceed.
            bool cancel = false;
            if (this.BeforeRebuild != null)
            {
                System.ComponentModel.CancelEventArgs ea = new System.ComponentModel.CancelEventArgs(false);
                this.BeforeRebuild(this, ea);
                cancel = ea.Cancel;
            }
            return !cancel;
        }

        /// <summary>
        /// Löst das Ereigniss "AfterRebuild" aus
        /// </summary>
        private void OnAfterRebuild()
        {
            AfterRebuild?.Invoke(this, EventArgs.Empty);
        }
        /// <summary>
        /// Sortiert Abrechnungsarten nach Reihenfolge in der Ausgabetabelle
        /// </summary>
        private void SortBerechnungsList()
        {
            // Walks the rows of the sorted view from last to first and moves each listed
            // calculation to the front. Example: list [C,B,A,X] and view rows A, B, A(child), C
            // give C, A, B, A reversed, ending as [A,B,C,X]. The list then follows first
            // appearance in the table, and calculations without rows stay at the end.
            foreach (DataRow row in this.TableAbrechnungsarten.DefaultView.ToTable().Select().AsEnumerable().Reverse())
            {
                AbrechnungsartBerechnung berechnung = (AbrechnungsartBerechnung)(row["_AbrechnungsartBerechnung"]);
                // Rows of standard, group or dynamic calculations are skipped because those
                // calculations are not in BerechnungsList.
                if (this.BerechnungsList.Contains(berechnung))
                {
                    this.BerechnungsList.Remove(berechnung);
                    this.BerechnungsList.Insert(0, berechnung);
                }
            }
        }
        /// <summary>
        /// Löst das Ereignis <seealso cref="AfterRebuild"/> aus 
        /// </summary>
        public void RaiseAfterBuild()
        {
            OnAfterRebuild();
        }

        /// <summary>
        /// Ersetzt beim Parent von <paramref name="original"/> die Eigenschaft, welche <paramref name="original"/> enthält, durch <paramref name="subBerechnung"/>
        /// </summary>
        /// <param name="original">Die zu ersetzende Berechnung</param>
        /// <param name="subBerechnung">Die neue Berechnung</param>
        public void ReplaceLeistungsProperty(AbrechnungsartBerechnung original, AbrechnungsartBerechnung subBerechnung)
        {
            // Uses reflection over the parent's public instance properties whose declared type
            // derives from AbrechnungsartBerechnung. IsSubclassOf excludes properties declared
            // exactly as AbrechnungsartBerechnung. original.Parent must not be null.
            foreach (var item in original.Parent.GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
            {
                if (item.PropertyType.IsSubclassOf(typeof(AbrechnungsartBerechnung)))
                {
                    // GetValue returns object, so == compares references, and only the property
                    // that holds this very instance is replaced. Only the first match is replaced.
                    if (item.GetValue(original.Parent, null) == original)
                    {
                        item.SetValue(original.Parent, subBerechnung, null);
                        break;
                    }
                }
            }
            // Children is rebuilt so that the parent's child list reflects the new property value.
            original.Parent.RebuildChildrenList();
        }

        /// <summary>
        /// Ersetzt die Abrechnungsart <paramref name="oldBerechnung"/> in der Abrechnungstabelle mit der <paramref name="newBerechnung"/>
        /// </summary>
        /// <param name="oldBerechnung">Die Berechnung, die ersetzt wird</param>
        /// <param name="newBerechnung">Die neue Berechnung</param>
        public void ReplaceAbrechnungsartBerechnung(AbrechnungsartBerechnung oldBerechnung, AbrechnungsartBerechnung newBerechnung)
        {
            // A calculation in BerechnungsList keeps its position: the new one is inserted at the
            // same index and the old one, now shifted to index + 1, is removed.
            int index = BerechnungsList.IndexOf(oldBerechnung);
            if (index != -1)
            {
                this.BerechnungsList.Insert(index, newBerechnung);
                this.BerechnungsList.RemoveAt(index + 1);
            }
            else if (oldBerechnung is GruppenSummenBerechnung)
            {
                // A calculation that is not in the list is taken as a group sum, keyed by the old
                // GruppenGuid, or else as a standard calculation, keyed by the old GUID. The cast
                // throws if newBerechnung is not a GruppenSummenBerechnung.
                gruppenBerechnungen[oldBerechnung.GruppenGuid] = (GruppenSummenBerechnung)newBerechnung;

            }
            else
            {
                this.standardBerechnungen[oldBerechnung.GUID.ToString()] = newBerechnung;
            }
            // No rebuild happens here; only the shared tables are attached and ReplacedBerechnung
            // is raised.
            SetTables(newBerechnung);
            OnReplacedBerechnung();
        }

        /// <summary>
        /// Entfernt die angegebene Abrechnungsart aus der Abrechnungstabelle und führt optional eine Neuberechnung durch.
        /// </summary>
        /// <param name="berechnung">Die zu entfernende Abrechnungsart.</param>
        /// <param name="rebuild">
        /// <see langword="true"/> wenn eine Neuberechnung nach dem Entfernen der Abrechnungsart durchgeführt werden soll , sonst <see langword="false"/>.
        /// </param>
        public void RemoveAbrechnungsartBerechnung(AbrechnungsartBerechnung berechnung, bool rebuild)
        {
            // Delegates to the private overload, which deletes the bound row, clears the selection
            // in the shared tables and raises both removal events.
            RemoveAbrechnungsartBerechnung(berechnung);

            if (rebuild)
                Rebuild();
        }

        /// <summary>
        /// Gibt <see langword="true"/> zurück wenn Zeile gelöscht werden kann, sonst <see langword="false"/>
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public bool CanDeleteRow(DataRow row)
        {
            // Only top-level rows (no Parent) may be deleted, and never sum, group sum or VAT
            // rows. The cast throws if the cell holds DBNull instead of a calculation.
            var berechnung = (AbrechnungsartBerechnung)row["_AbrechnungsartBerechnung"];
            return berechnung.Parent == null
                && !(berechnung is SummenBerechnung
                || berechnung is GruppenSummenBerechnung
                || berechnung is UmsatzsteuerBerechnung);
        }

        /// <summary>
        /// Gibt <see langword="true"/> wenn angegebene Abrechnungsart in Liste der Standardberechnungen gefunden ist, sonst <see langword="false"/>
        /// </summary>
        /// <param name="berechnung"></param>
        /// <returns></returns>
        public bool IsStandardAbrechnungsart(AbrechnungsartBerechnung berechnung)
        {
            // GUID.ToString produces lowercase text, which matches the lowercase literals used as
            // keys in GetStandards.
            return IsStandardAbrechnungsart(berechnung.GUID.ToString());
        }

        /// <summary>
        /// Gibt <see langword="true"/> wenn angegebene Guid, die Guid der Standardberechnung ist, sonst <see langword="false"/>
        /// </summary>
        /// <remarks>Es wird keine Überprüfung stattfinden, ob die Abrechnungsart auch wirklich zu dem Standardmodul gehört</remarks>
        /// <param name="guid"></param>
        /// <returns></returns>
        public bool IsStandardAbrechnungsart(string guid)
        {
            return standardBerechnungen.ContainsKey(guid);
        }

      
        /// <summary>
        /// Gibt <see langword="true"/> zurück, wenn für die Artikelberechnung ein fester Betrag vorgegeben ist
        /// </summary>
        /// <param name="berechnung"></param>
        /// <returns></returns>
        private bool IsForceBetrag(AbrechnungsartBerechnung berechnung)
        {
            // ForceBetrag is nullable, and any value, including 0, counts as a fixed amount.
            if (berechnung is ArtikelBerechnung artikelBerechnung)
            {
                return artikelBerechnung.ForceBetrag.HasValue;
            }
            return false;
        }

        /// <summary>
        /// Gibt <see langword="true"/> zurück, wenn die Zelle von <paramref name="columnName"/> in der Reihe <paramref name="row"/> Readonly ist, sonst <see langword="false"/>
        /// </summary>
        /// <param name="row"></param>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public bool IsReadOnly(DataRowView row, string columnName)
        {
            AbrechnungsartBerechnung berechnung = row["_AbrechnungsartBerechnung"] as AbrechnungsartBerechnung;
            ArtikelBerechnung artikelBerechnung = berechnung as ArtikelBerechnung;
            IRabattBerechnung rabattBerechnung = berechnung as IRabattBerechnung;
            // && binds tighter than ||, so the Postentyp exception applies only to
            // BuchungsfreieBerechnung. Group sums and subtotals stay read-only in every column.
            bool isReadOnly = berechnung is GruppenSummenBerechnung || berechnung is ZwischensummenBerechnung || berechnung is BuchungsfreieBerechnung && columnName != "Postentyp";
            if (!isReadOnly)
            {
                switch (columnName)
                {
                    case "Einkaufspreis":
                        // The purchase price is editable only for GAEB BoQ body items.
                        isReadOnly = !(berechnung is GaebBoQBodyItemBerechnung);
                        break;
                    case "Einzelpreis":
                        // IEinzelpreis calculations are always editable. Discount calculations are
                        // read-only when the discount is defined as a percentage, because the
                        // price then follows from it; all others are decided by IsReadonly.
                        isReadOnly = !(berechnung is IEinzelpreis) && (rabattBerechnung != null ? rabattBerechnung.ProzentDefinition : IsReadonly(berechnung, artikelBerechnung));
                        break;
                    case "Paragraph":
                        // Parses as (not an article and not free text) or a GAEB position. A GAEB
                        // position is therefore read-only even when it is also an article.
                        isReadOnly = !(berechnung is ArtikelBerechnung) && !(berechnung is FreierText) || berechnung is IGaebPosition;
                        break;
                    case "Anzahl":
                        // IAnzahl calculations are always editable. Fee-schedule, standard and
                        // discount calculations are otherwise read-only, and all others are
                        // editable.
                        isReadOnly = !(berechnung is IAnzahl) && (berechnung is IKostenordnungsBerechnung || berechnung is StandardAbrechnungsartBerechnung || berechnung is IRabattBerechnung);
                        break;
                    case "Rabattausgabe":
                        isReadOnly = artikelBerechnung == null && rabattBerechnung == null;
                        break;
                    case "Rabatt":
                        // Articles allow editing the discount only when it is defined as a
                        // percentage. Other rows go through GetWert, which makes the cell
                        // read-only when the row has no discount calculation.
                        isReadOnly = artikelBerechnung != null ? !artikelBerechnung.RabattBerechnung.ProzentDefinition : GetWert(rabattBerechnung);
                        break;
                    case "Postentyp":
                        isReadOnly = berechnung is SummenBerechnung;
                        break;
                    case "Gesamtpreis":
                        string berechnungsGuid = berechnung.GUID.ToString();
                        // Editable for the four sum GUIDs that IsBruttoSumme and IsNettoSumme
                        // recognise, which SetFestpreis(SummenBerechnung) handles. Otherwise only
                        // articles without a forced amount are editable. Example: an article with
                        // ForceBetrag null is editable, and one with a value is read-only.
                        isReadOnly = !(berechnungsGuid == "b2b6ebc9-376c-4598-ac5d-727bcf3da81a" || berechnungsGuid == "25d85dd2-4641-4c1a-a81a-3686bcd1f3f4"
                            || berechnungsGuid == "4e529120-40d0-4e87-bf6f-d7bbf4f25205" || berechnungsGuid == "916538db-fe18-49d1-b126-fc44576f4e8b") && (!(berechnung is ArtikelBerechnung) || IsForceBetrag(berechnung));
                        break;
                }
            }
            return isReadOnly;
        }

        /// <summary>
        /// Setzt <paramref name="preis"/> als Festpreis für die Abrechnungsart <paramref name="berechnung"/>
        /// </summary>
        /// <param name="preis"></param>
        /// <param name="berechnung"></param>
        public void SetFestpreis(decimal preis, ArtikelBerechnung berechnung)
        {
            // The target total is spread over the quantity and rounded away from zero to money
            // precision. Example with a precision of 2: 100 over a quantity of 3 gives 33.33. A
            // quantity of 0 throws DivideByZeroException.
            berechnung.RabattBerechnung.RabattEinzelpreis = Math.Round(preis / (decimal)berechnung.Anzahl, MoneyNachkommastellenKommandoAttribute.PrecisionForMoney, MidpointRounding.AwayFromZero);
            // The discount percentage is derived from the new discounted unit price.
            berechnung.RabattBerechnung.CalcRabattProzent();
            // The list price is set only when it is still 0. An existing list price is kept, and
            // the difference appears as the discount percentage.
            if (berechnung.Einzelpreis == 0)
            {
                berechnung.Einzelpreis = berechnung.RabattBerechnung.RabattEinzelpreis;
            }
        }
        /// <summary>
        /// Setzt <paramref name="preis"/> als Festpreis für die Abrechnungsart <paramref name="berechnung"/>
        /// </summary>
        /// <param name="preis"></param>
        /// <param name="berechnung"></param>
        public void SetFestpreis(decimal preis, SummenBerechnung berechnung)
        {
            // A gross sum is converted to net and handled as the net sum of the same VAT rate.
            // Example: 119 at a rate of 19 gives 119 / 1.19 = 100.
            if (IsBruttoSumme(berechnung.GUID))
            {
                SummenBerechnung summenBerechnung = GetNettoSummenBerechnung(berechnung.UstSatz);
                decimal nettoWert = Math.Round(preis / (((decimal)berechnung.GetSteuersatz() / 100m) + 1m), MoneyNachkommastellenKommandoAttribute.PrecisionForMoney, MidpointRounding.AwayFromZero);
                SetFestpreis(nettoWert, summenBerechnung);
            }
            else if (IsNettoSumme(berechnung.GUID))
            {
                ErlösRabattBerechnung erlösRabatt;
                // Reuses a revenue discount placed directly above the net sum. Otherwise it
                // creates one for Normal or for the other rate, adds it with a temporary ID and
                // rebuilds so that it gets its place.
                erlösRabatt = GetErlösRabatt(berechnung);
                if (erlösRabatt == null)
                {
                    erlösRabatt = (ErlösRabattBerechnung)this.StandardAbrechnungsmodul.CreateBerechnung(berechnung.UstSatz == Umsatzsteuer.Normal ? "d089f3a7-04e0-4e0a-bf58-ea94ae1af103" : "f1e31971-3fbe-4511-a29b-4588cfdf722f");

                    this.AddAbrechnung(erlösRabatt, true);
                    Rebuild();
                }
                // The discount becomes a fixed amount, and its percentage is derived from it. The
                // table shows the new amount only after the next Rebuild.
                erlösRabatt.ProzentDefinition = false;
                erlösRabatt.RabattEinzelpreis = preis;
                erlösRabatt.CalcRabattProzent();
            }
        }

        /// <summary>
        /// Compares the lowercase GUID text against the two gross sum GUIDs.
        /// </summary>
        private bool IsBruttoSumme(Guid guid)
        {
            var s = guid.ToString();
            return s == "916538db-fe18-49d1-b126-fc44576f4e8b" || s == "4e529120-40d0-4e87-bf6f-d7bbf4f25205";
        }
        /// <summary>
        /// Compares against the two net sum GUIDs that GetNettoSummenBerechnung maps to Normal and
        /// Verringert.
        /// </summary>
        private bool IsNettoSumme(Guid guid)
        {
            var s = guid.ToString();
            return s == "25d85dd2-4641-4c1a-a81a-3686bcd1f3f4" || s == "b2b6ebc9-376c-4598-ac5d-727bcf3da81a";
        }

        /// <summary>
        /// Returns the two taxed net sums and the sum that AddFooterSteuerfreieBerechnungen adds.
        /// Before Reset has filled standardBerechnungen, the lookup throws KeyNotFoundException.
        /// </summary>
        public IEnumerable<SummenBerechnung> GetNettoSummenberechnungen()
        {
            return new List<SummenBerechnung>
            {
                (SummenBerechnung)this.standardBerechnungen["b2b6ebc9-376c-4598-ac5d-727bcf3da81a"],
                (SummenBerechnung)this.standardBerechnungen["25d85dd2-4641-4c1a-a81a-3686bcd1f3f4"],
                (SummenBerechnung)this.standardBerechnungen["5bdec04c-b5f2-48ad-9dcb-cdabefd43d30"]
            };
        }
        /// <summary>
        /// Only Normal and Verringert have a net sum; every other rate yields null.
        /// </summary>
        private SummenBerechnung GetNettoSummenBerechnung(Umsatzsteuer ustSatz)
        {
            if (ustSatz == Umsatzsteuer.Normal)
                return (SummenBerechnung)this.standardBerechnungen["b2b6ebc9-376c-4598-ac5d-727bcf3da81a"];
            else if (ustSatz == Umsatzsteuer.Verringert)
                return (SummenBerechnung)this.standardBerechnungen["25d85dd2-4641-4c1a-a81a-3686bcd1f3f4"];
            return null;
        }
        /// <summary>
        /// Scans from the end, looks only at items of the same VAT rate and skips sums. Example:
        /// [Artikel(N), ErlösRabatt(N), Artikel(V)] for N returns the rebate, while
        /// [ErlösRabatt(N), Artikel(N)] returns null because the article is reached first.
        /// </summary>
        private ErlösRabattBerechnung GetErlösRabatt(SummenBerechnung summenBerechnung)
        {
            for (int i = BerechnungsList.Count - 1; i >= 0; i--)
            {
                AbrechnungsartBerechnung item = BerechnungsList[i];
                if (item.UstSatz == summenBerechnung.UstSatz)
                {
                    if (item is ErlösRabattBerechnung)
                        return (ErlösRabattBerechnung)item;
                    else if (!(item is SummenBerechnung))
                        return null;
                }
            }
            return null;
        }


        /// <summary>
        /// With no discount calculation the cell is read-only. Otherwise it is editable only when
        /// the discount is defined as a percentage.
        /// </summary>
        private bool GetWert(IRabattBerechnung rabattBerechnung)
        {
            if (rabattBerechnung == null)
                return true;
            return !rabattBerechnung.ProzentDefinition;
        }

        /// <summary>
        /// Fee-schedule and standard calculations are always read-only here. For articles the price
        /// is read-only when the discount is defined as a percentage.
        /// </summary>
        private bool IsReadonly(AbrechnungsartBerechnung berechnung, ArtikelBerechnung artikelBerechnung)
        {
            bool isReadonly = berechnung is IKostenordnungsBerechnung || berechnung is StandardAbrechnungsartBerechnung;
            if (!isReadonly && artikelBerechnung != null)
            {
                isReadonly = artikelBerechnung.RabattBerechnung.ProzentDefinition;
            }
            return isReadonly;
        }

        /// <summary>
        /// Needs an exact type match as well as the same VAT rate and booking type, so subclasses
        /// do not match. Only BerechnungsList is searched.
        /// </summary>
        public AbrechnungsartBerechnung GetFirstBerechnungOfType<TBerechnung>(Umsatzsteuer ust, Buchungsart buchungsart)
        {
            return BerechnungsList.Find(b => b.GetType() == typeof(TBerechnung) && b.UstSatz == ust && b.Buchungsart == buchungsart);
        }
        public AbrechnungsartBerechnung GetFirstBerechnungOfType<TBerechnung>()
        {
            // Uses is, so subclasses match too, unlike the overload above.
            return BerechnungsList.Find(b => b is TBerechnung);
        }

        public IRabattBerechnung GetRabattBerechnung(AbrechnungsartBerechnung berechnung)
        {
            // Articles return their embedded discount calculation. Other calculations return
            // themselves when they implement IRabattBerechnung, and null otherwise.
            IRabattBerechnung rabattBerechnung = berechnung as IRabattBerechnung;
            if (berechnung is ArtikelBerechnung)
            {
                rabattBerechnung = ((ArtikelBerechnung)berechnung).RabattBerechnung;
            }
            return rabattBerechnung;
        }

        /// <summary>
        /// Refresh die Tabellenvariable von alle Module, welche  die <see cref="NebenkostenTable"/>, <see cref="StundenTable"/> verwialtet. <br />
        /// Auswahl True für die Artikel, deren Rechnungsdatenartikelstamm zu einer Berechnung der Berechnungsliste gehört.
        /// </summary>
        public void RefreshModulTables()
        {
            // Marks and links the rows of the shared Stunden and Nebenkosten tables for each
            // listed calculation. Rows of calculations no longer in the list are not unmarked
            // here; RemoveAuswahl does that.
            this.BerechnungsList.ForEach(berechnung =>
            {
                SetArtikelstammIDs(berechnung, GBAbrechnungsmodule.Instance.StundenTable);
                SetArtikelstammIDs(berechnung, GBAbrechnungsmodule.Instance.NebenkostenTable);
            });
        }

        #endregion

        #region private methods
        /// <summary>
        /// Set while Rebuild runs. It also blocks nested Rebuild calls, for example from event
        /// handlers or from removals during the rebuild.
        /// </summary>
        private bool rebuilding;
        /// <summary>
        /// Makes Dispose idempotent.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Berechnet die Abrechnung neu
        /// </summary>
        public void Rebuild()
        {
            // A Rebuild started while another one runs returns at once, and BeforeRebuild is not
            // even raised for it.
            if (this.IsRebuilding || !OnBeforeRebuild())
                return;
            try
            {
                // The wait view is hidden in the finally block, also when a step throws.
                WaitController.Show("Ansatz", "Berechnen...");
                this.rebuilding = true;

                int phase;
                // Every phase from 0 to 2 rebuilds the table, group rows and amounts from
                // scratch. Phase is static, so each calculation can tell which pass it is in.
                for (phase = 0; phase <= 2; phase++)
                {
                    AbrechnungsartBerechnung.Phase = phase;
                    this.RebuildTable();
                    this.ProcessGruppierungen();
                    // false because berechnungsStart already ran inside RebuildTable through
                    // ResetStaticBerechnungen.
                    RebuildBeträge(false);

                }

                WaitController.Description = "Generiere Ausgabe...";
                OnBeforeAusgabe();
                // Numbering and validation run once, on the table of the last pass.
                this.RebuildKapitel();
                this.ValidateTable();


                // AfterRebuild fires before SortBerechnungsList, so handlers still see the list in
                // its old order.
                this.OnAfterRebuild();

                SortBerechnungsList();
            }
            finally
            {
                // Cleared in finally, so a failing rebuild does not block every later one.
                this.rebuilding = false;
                WaitController.Hide();
            }
        }

        /// <summary>
        /// Löst das Ereignis "BeforeAusgabe" aus
        /// </summary>
        private void OnBeforeAusgabe()
        {
            BeforeAusgabe?.Invoke();
        }

        private void ValidateTable()
        {
            // Uses the module's validator for the shown calculation. Modules without a validator
            // factory leave the row as it is.
            foreach (DataRow row in TableAbrechnungsarten.Rows)
            {
                AbrechnungsartBerechnung berechnung = (AbrechnungsartBerechnung)row["_AusgabeBerechnung"];
                if (berechnung.Abrechnungsmodul.ValidatorFactory != null)
                {
                    IAbrechnungsartValidator validator = berechnung.Abrechnungsmodul.ValidatorFactory.CreateValidator(berechnung);
                    if (validator != null)
                    {
                        string error = validator.GetError();
                        string warning = validator.GetWarning();

                        // When the IgnorePlausifehler setting is on, errors are demoted to
                        // warnings and placed before any existing warning.
                        if (GEObüroMain.GBEinstellungen.IgnorePlausifehler && !string.IsNullOrEmpty(error))
                        {
                            warning = string.IsNullOrEmpty(warning) ? error : error + Environment.NewLine + warning;
                            error = null;
                        }
                        if (!string.IsNullOrEmpty(error))
                        {
                            // Appends to the RowError that CheckRowError set during the amount
                            // pass, keeping both messages separated by a new line.
                            string rowerror = row.RowError ?? "";
                            if (!string.IsNullOrEmpty(rowerror))
                            {
                                rowerror += Environment.NewLine;
                            }
                            row.RowError = rowerror + error;
                        }
                        // Writes DBNull when there is no warning, so the column stays empty.
                        row["Warnung"] = warning ?? (object)DBNull.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Die Buchungsliste wird neu berechnet, rekursiver "CleanUp"
        /// und "Calculate(buchungsartBetrag, summeBetrag, fehlerListe)" werden durchgeführt bei alle Berechnungen<br />
        /// Aktuelle Betragsarten liegen unter <see cref="BuchungsListe"/>
        /// </summary>        
        private void RebuildBeträge(bool sendbeginBerechnung)
        {
            // Bookings are recollected from scratch. The running totals follow table order, so a
            // sum row sees only the amounts of the rows above it.
            BuchungsListe.Clear();

            if (sendbeginBerechnung)
                berechnungsStart();

            decimal summeBetrag = 0;
            Dictionary<Umsatzsteuer, decimal> ustSummen = new Dictionary<Umsatzsteuer, decimal>();
            List<string> fehlerListe = new List<string>();
            foreach (DataRow row in TableAbrechnungsarten.Rows)
            {
                RebuildBeträge(fehlerListe, ref summeBetrag, ustSummen, row);
            }
            // Resets the static reference so that no calculation remains marked as the current one
            // after the pass.
            AbrechnungsartBerechnung.BezugsAbrechnungsart = null;
            // Cleanup runs for top-level calculations only; the recursion reaches their children.
            this.BerechnungsList.ForEach(CleanUp);
        }

        private Umsatzsteuer GetUmsatzsteuer(AbrechnungsartBerechnung berechnung, object o)
        {
            // A row without a rate, or with Keine, falls back to the calculation's rate. Example:
            // row Keine and calculation Normal give Normal.
            Umsatzsteuer ust = o is System.DBNull ? berechnung.UstSatz : (Umsatzsteuer)o;
            if (ust == Umsatzsteuer.Keine)
            {
                ust = berechnung.UstSatz;
            }
            return ust;
        }

        private void RebuildBeträge(List<string> fehlerListe, ref decimal betragSumme, Dictionary<Umsatzsteuer, decimal> ustSummen, DataRow row)
        {
            var berechnung = row["_AusgabeBerechnung"] as AbrechnungsartBerechnung;
            // Static reference to the calculation being computed, kept until the next row replaces
            // it.
            AbrechnungsartBerechnung.BezugsAbrechnungsart = berechnung;

            Umsatzsteuer ust = GetUmsatzsteuer(berechnung, row["Umsatzsteuer"]);
            decimal ustSumme = ustSummen.ContainsKey(ust) ? ustSummen[ust] : 0m;
            // Receives the rate subtotal and the overall total so far. Example: rows A (Normal,
            // 100), B (Verringert, 50) and a Normal sum give the sum 100 for its rate and 150
            // overall.
            decimal betrag = berechnung.Calculate(BuchungsListe, ust, berechnung.Buchungsart, ustSumme, betragSumme, fehlerListe);
            // CheckRowError overwrites the row error with this row's messages only, and the list
            // is emptied for the next row.
            CheckRowError(row, fehlerListe);
            fehlerListe.Clear();
            // A sum's own result is not added to the running totals, so later sums do not count it
            // twice.
            if (!(berechnung is SummenBerechnung))
            {
                betragSumme = betragSumme + betrag;
                ustSumme += betrag;
            }
            ustSummen[ust] = ustSumme;

            row["_Zwischensumme"] = betragSumme;
            row["_UstZwischensumme"] = ustSumme;
            row["Gesamtpreis"] = betrag;
            // Gesamtpreis always holds the full amount. Betrag shows the distributed total instead
            // when IsAufgeteilterBetrag applies.
            row["Betrag"] = IsAufgeteilterBetrag(berechnung) ? ((AufteilbareBerechnung)berechnung).GetGesamtAufteilungsBetrag(ust, berechnung.Buchungsart) : betrag;
            // Runs after Betrag has been written, because the gross profit (Rohertrag) is computed
            // from it.
            SetColumnBeträge(row, berechnung);
        }

        private bool IsAufgeteilterBetrag(AbrechnungsartBerechnung berechnung)
        {
            // Applies only when a cost unit is selected (KostenträgerID not -1). In Gesamtsumme
            // mode it covers row-list calculations, and in Einzeln mode any distributable
            // calculation.
            return AbrechnungsartBerechnung.BerechnungsInfo.KostenträgerID != -1 && (
                (berechnung is RowListBerechnung && AufteilungsManager.AufteilungsArt == AufteilungsManager.AUFTEILUNGSART.Gesamtsumme)
                ||  (AufteilungsManager.AufteilungsArt == AufteilungsManager.AUFTEILUNGSART.Einzeln && (berechnung is AufteilbareBerechnung))
                );
        }

        private void CleanUp(AbrechnungsartBerechnung berechnung)
        {
            //rufe allen Kindern dieser Berechnung das CleanUp Prozess auf
            if (berechnung.VirtualChildren != null)
                Array.ForEach(berechnung.VirtualChildren, CleanUp);
            // Virtual children, then real children, then the calculation itself, so children are
            // always cleaned before their parent.
            Array.ForEach(berechnung.Children, CleanUp);
            berechnung.CleanUpCalculation(this.TableAbrechnungsarten, this.BuchungsListe);
        }

        /// <summary>
        /// Gibt die Kapitelnummer und berechnet neu
        /// </summary>
        public void RebuildKapitel()
        {
            RebuildKapitel(TableAbrechnungsarten);
        }
        private void RebuildKapitel(DataTable table)
        {

            // Detach, then attach: this is the only place the handler is subscribed, and removing
            // it first prevents a second subscription on repeated calls.
            table.ColumnChanged -= tableAbrechnungsarten_ColumnChanged;
            KapitelNummerGenerator kapitelNummerGenerator = new KapitelNummerGenerator(null);
            Dictionary<AbrechnungsartBerechnung, string> ebenenDict = new Dictionary<AbrechnungsartBerechnung, string>();

            // Numbers follow the order of the default view, and the level (Ebene) of each shown
            // calculation drives the generator.
            foreach (DataRowView drv in table.DefaultView)
            {
                AbrechnungsartBerechnung berechnung = drv["_AusgabeBerechnung"] as AbrechnungsartBerechnung;
                string kapitel;
                if (!ebenenDict.TryGetValue(berechnung, out kapitel))
                    kapitel = kapitelNummerGenerator.GetNext(berechnung.Ebene);
                drv["Position"] = kapitel;
                // The number is also stored on the calculation. A calculation shown in several
                // rows keeps the number of the last one.
                berechnung.Position = kapitel;
            }
            table.ColumnChanged += tableAbrechnungsarten_ColumnChanged;
        }

        private void AddRowToDictionary(Dictionary<Buchungsart, List<DataRow>> rowDict, AbrechnungsartBerechnung berechnung, Umsatzsteuer umsatzsteuer, Buchungsart buchungsart, AbrechnungsartBerechnung ausgabeBerechnung)
        {
            // The new row is not added to the table yet. AddRowsToTable adds it later, block by
            // block.
            DataRow berechnungsRow = this.CreateBerechnungsRow(berechnung, ausgabeBerechnung, umsatzsteuer);
            if (!rowDict.ContainsKey(buchungsart))
                rowDict[buchungsart] = new List<DataRow>();
            rowDict[buchungsart].Add(berechnungsRow);
        }

        private bool IsRowAddable(AbrechnungsartBerechnung ausgabeBerechnung)
        {
            // Top-level calculations always get a row, and child calculations only when they are
            // not empty.
            return ausgabeBerechnung != null && (ausgabeBerechnung.Parent == null || !ausgabeBerechnung.IsEmptyState);
        }

        private void AddRow(AbrechnungsartBerechnung berechnung, Umsatzsteuer umsatzsteuer, Dictionary<Umsatzsteuer, Dictionary<Buchungsart, List<DataRow>>> dictUst, Buchungsart[] buchungsarten)
        {
            // One collection per booking type, Erlös before Auslagen, in the order of the
            // buchungsarten array.
            Array.ForEach(buchungsarten, buchungsart => CollectBerechnungByBuchungsart(berechnung, umsatzsteuer, dictUst, buchungsart));
        }

        private void CollectBerechnungByBuchungsart(AbrechnungsartBerechnung berechnung, Umsatzsteuer umsatzsteuer, Dictionary<Umsatzsteuer, Dictionary<Buchungsart, List<DataRow>>> dictUst, Buchungsart buchungsart)
        {
            // The static reference points to the top-level calculation during collection and is
            // cleared afterwards. Rows record it as _AbrechnungsartBerechnung and the shown child
            // as _AusgabeBerechnung.
            AbrechnungsartBerechnung.BezugsAbrechnungsart = berechnung;
            List<AbrechnungsartBerechnung> list = new List<AbrechnungsartBerechnung>();
            FillBerechnungenFürÜbersicht(list, berechnung, umsatzsteuer, buchungsart);
            list.ForEach(ausgabeBerechnung =>
            {
                if (IsRowAddable(ausgabeBerechnung))
                {
                    AddRowToDictionary(dictUst[umsatzsteuer], berechnung, umsatzsteuer, buchungsart, ausgabeBerechnung);
                }
            });
            AbrechnungsartBerechnung.BezugsAbrechnungsart = null;
        }

        private Dictionary<Umsatzsteuer, Dictionary<Buchungsart, List<DataRow>>> CreateRowDictionary()
        {
            // Normal and Verringert share one inner dictionary, so both taxed rates fill the same
            // per-booking-type lists. AddRowsToTable therefore reads that block once, through the
            // Normal key.
            Dictionary<Umsatzsteuer, Dictionary<Buchungsart, List<DataRow>>> dictUst = new Dictionary<Umsatzsteuer, Dictionary<Buchungsart, List<DataRow>>>();
            var dictU = new Dictionary<Buchungsart, List<DataRow>>();
            dictUst.Add(Umsatzsteuer.Normal, dictU);
            dictUst.Add(Umsatzsteuer.Verringert, dictU);
            dictUst.Add(Umsatzsteuer.Frei, new Dictionary<Buchungsart, List<DataRow>>());
            dictUst.Add(Umsatzsteuer.Keine, new Dictionary<Buchungsart, List<DataRow>>());
            return dictUst;
        }

        private void ResetStaticBerechnungen()
        {//neue AB. angelegt und AB. die nicht mehr benötigt ist entfernt
            List<IStaticBerechnung> staticBerechnungenList;
            // Standard calculations are included, so their needed GUIDs also count.
            var list = new List<AbrechnungsartBerechnung>(this.BerechnungsList);
            list.AddRange(StandardBerechnungen);
            // Removes unneeded static calculations and creates missing ones before
            // berechnungsStart, so that new ones are initialised too.
            ResetStaticBerechnungen(list, out staticBerechnungenList);
            berechnungsStart();
            // Null entries come from created calculations that do not implement IStaticBerechnung.
            staticBerechnungenList.RemoveAll(s => s == null);
            // Every static calculation is offered every listed calculation. A static calculation
            // whose IsNeeded is then false is removed, which raises the removal events during the
            // rebuild.
            this.BerechnungsList.ForEach(berechnung => { staticBerechnungenList.ForEach(staticBerechnung => staticBerechnung.Add(berechnung)); });
            staticBerechnungenList.ForEach(berechnung => { if (!berechnung.IsNeeded) RemoveAbrechnungsartBerechnung((AbrechnungsartBerechnung)berechnung); });
        }

        private void RemoveUnusedGruppenBerechnungen()
        {
            // ToList takes a snapshot because each removal changes BerechnungsList.
            GetUnusedGruppenSummenBerechnung(BerechnungsList).ToList().ForEach(berechnung => { RemoveAbrechnungsartBerechnung(berechnung); });
        }

        private void CreateDataRows(Dictionary<Umsatzsteuer, Dictionary<Buchungsart, List<DataRow>>> dictUst, Buchungsart[] buchungsarten)
        {
            // Iterates a copy of BerechnungsList.
            var list = new List<AbrechnungsartBerechnung>(this.BerechnungsList);
            list.ForEach(berechnung =>
            {
                if (berechnung is VorschussAbschlagBerechnung)
                {
                    // The advance payment gets no row in the rate blocks and is remembered for the
                    // footers.
                    vorschussAbschlagBerechnung = (VorschussAbschlagBerechnung)berechnung;
                }
                else
                {
                    // Visits all four rate keys. ShouldShowInÜbersicht decides whether the
                    // calculation shows up for a given rate.
                    foreach (Umsatzsteuer ust in dictUst.Keys)
                    {
                        AddRow(berechnung, ust, dictUst, buchungsarten);
                    }
                }
            });
        }

        private void AddRowsToTable(Dictionary<Umsatzsteuer, Dictionary<Buchungsart, List<DataRow>>> dictUst, Buchungsart[] buchungsarten)
        {
            List<DataRow> list;

            // Order of the output: taxed rows with their subtotals, then the taxed footers,
            // tax-free rows with their sum, rows without rate and the final footer.
            var rowdict = dictUst[Umsatzsteuer.Normal];
            AddRowsToTable(buchungsarten, rowdict, Umsatzsteuer.Normal);
            // With UstAbrechnung_ equal to 0, the taxed rows are still added but no net, VAT or
            // gross footers follow.
            if (AbrechnungsartBerechnung.BerechnungsInfo.UstAbrechnung_ != 0)
                list = AddFooterVersteuerteBerechnungen(GetGesamtList(rowdict));
            else
                list = new List<DataRow>();

            rowdict = dictUst[Umsatzsteuer.Frei];
            AddRowsToTable(buchungsarten, rowdict, Umsatzsteuer.Frei);
            // Returns null when there are no tax-free rows, so nothing is added for the final sum.
            DataRow row = AddFooterSteuerfreieBerechnungen(GetGesamtList(rowdict));
            if (row != null)
            {
                list.Add(row);
            }
            rowdict = dictUst[Umsatzsteuer.Keine];
            AddRowsToTable(buchungsarten, rowdict, Umsatzsteuer.Keine);
            // The final sum totals the rows without rate together with the footer rows collected
            // above.
            AddFooter(GetGesamtList(rowdict), list);
        }

        private void RebuildTableIntern()
        {
            // Static calculations are reconciled first, then unused group sums removed, and only
            // then rows collected, so that the table shows the final list.
            this.ResetStaticBerechnungen();
            this.RemoveUnusedGruppenBerechnungen();
            // Erlös und Auslagen in verschiedene Tabellen ausfüllen, diese enthalten
            // die Berechnungen, mit denen die Abrechnungsartliste später aufgeteilt wird
            Dictionary<Umsatzsteuer, Dictionary<Buchungsart, List<DataRow>>> dictUst = CreateRowDictionary();

            // Fixes the block order within each rate: Erlös rows come before Auslagen rows.
            var buchungsarten = new Buchungsart[] { Buchungsart.Erlös, Buchungsart.Auslagen };

            this.CreateDataRows(dictUst, buchungsarten);
            this.AddRowsToTable(dictUst, buchungsarten);
        }

        /// <summary>
        /// Diese Methode baut die Ausgabetabelle aus den Berechnungen neu auf,
        /// die Berechung selbst wird aber nicht ausgeführt
        /// </summary>
        private void RebuildTable()
        {
            try
            {
                vorschussAbschlagBerechnung = null;
                // AcceptChanges after Clear leaves no pending deletions from the previous pass.
                TableAbrechnungsarten.Rows.Clear();
                TableAbrechnungsarten.AcceptChanges();

                if (this.BerechnungsList.Count > 0)
                    this.RebuildTableIntern();
                TableAbrechnungsarten.AcceptChanges();
            }
            catch (Exception e)
            {
                // The error is shown and swallowed, so Rebuild continues with whatever rows exist.
                // The inner exception is shown with the outer stack trace.
                CoreFactory.CreateUserCommunicator().Error(ml.ml_string(4380, "Fehler während RebuildTable"), e.Message + "\n" + e.StackTrace);

                if (e.InnerException != null)
                {
                    CoreFactory.CreateUserCommunicator().Error(ml.ml_string(4380, "Fehler während RebuildTable"), e.InnerException.Message + "\n" + e.StackTrace);
                }
            }
        }


        /// <summary>
        /// Berechnen und Erstellen der Liste anzeigende Berechnungen ausgehend von den angelaufenen Berechnungen <paramref name="berechnung"/>
        /// </summary>
        /// <param name="list"></param>
        /// <param name="berechnung"></param>
        /// <param name="umsatzsteuer"></param>
        /// <param name="buchungsart"></param>
        private void FillBerechnungenFürÜbersicht(List<AbrechnungsartBerechnung> list, AbrechnungsartBerechnung berechnung, Umsatzsteuer umsatzsteuer, Buchungsart buchungsart)
        {
            // Pre-order walk. A calculation whose IsFirstItem is true goes to the front. Example:
            // parent P with children C1 and C2, where C2 is first, gives [C2, P, C1].
            if (berechnung.ShouldShowInÜbersicht(umsatzsteuer, buchungsart))
            {
                if (berechnung.IsFirstItem(umsatzsteuer, buchungsart))
                    list.Insert(0, berechnung);
                else
                    list.Add(berechnung);
            }
            //bei jeder zu berechnende Abrechnungsartberechnung gehe zu den Kindern, falls sie welche hat
            Array.ForEach(berechnung.Children, subBerechnung => FillBerechnungenFürÜbersicht(list, subBerechnung, umsatzsteuer, buchungsart));
        }

        private void ProcessGruppierungen()
        {

            // Group sums are added only if some row has the Postentyp Gruppe.
            if (this.ExistGruppierteAbrechnungsarten())
            {
                this.AddGruppenSummen();
            }
            if (this.ZusammenfassungAktiv)
            {
                // The summary runs after AddGruppenSummen, because it looks for group sum rows
                // that only that call inserts.
                if (this.ExistGruppenSummen())
                {
                    this.AddGruppenZusammenfassung();
                }
            }


        }

        private void AddGruppenZusammenfassung()
        {
            var gruppenSummen = GetGruppenSummenBerechnungen();
            // The group summary standard calculation receives all group sums. Its row is appended
            // after every other row, including the footers.
            GruppenZusammenfassung berechnung = (GruppenZusammenfassung)standardBerechnungen["4a7fa96b-ffcb-4f63-aff2-67d85152a731"];
            berechnung.GruppenSummen = gruppenSummen.ToArray();
            var row = CreateBerechnungsRow(berechnung, berechnung, berechnung.UstSatz);
            TableAbrechnungsarten.Rows.Add(row);
        }

        private bool ExistGruppenSummen()
        {
            return GetGruppenSummenBerechnungen().Any();
        }

        private IEnumerable<GruppenSummenBerechnung> GetGruppenSummenBerechnungen()
        {
            // ToList materialises the result, so callers work on a snapshot even if rows are added
            // afterwards.
            return TableAbrechnungsarten.Rows
                .Cast<DataRow>()
                .Where(row => row["_AusgabeBerechnung"] is GruppenSummenBerechnung)
                .Select(row => (GruppenSummenBerechnung)row["_AusgabeBerechnung"])
                .ToList();
        }

        private void AddGruppenSummen()
        {
            GruppenSummenBerechnung gruppenBerechnung = null;
            var addFooter = new List<DataRow>();
            var folgendeBerechnungen = new List<GruppenSummenBerechnung>();

            // A row with a GruppenGuid opens a group. Following rows are collected until a row of
            // another group, a sum row or a discount row closes it, and the group sum row is then
            // inserted before that closing row.
            for (int i = 0; i < TableAbrechnungsarten.Rows.Count; i++)
            {
                DataRow row = TableAbrechnungsarten.Rows[i];
                AbrechnungsartBerechnung berechnung = row["_AusgabeBerechnung"] as AbrechnungsartBerechnung;
                AbrechnungsartBerechnung.BezugsAbrechnungsart = berechnung;
                if (gruppenBerechnung != null)
                {
                    // Parses as (another non-null group) or a sum or a discount. A row without
                    // GruppenGuid does not close the group.
                    if (berechnung.GruppenGuid != null && berechnung.GruppenGuid != gruppenBerechnung.GruppenGuid || berechnung is SummenBerechnung || berechnung is IRabattBerechnung)
                    {
                        //set footer info && insert footer
                        gruppenBerechnung.Rows = addFooter.ToArray();
                        DataRow newRow = CreateBerechnungsRow(gruppenBerechnung, gruppenBerechnung, gruppenBerechnung.UstSatz);
                        // InsertAt moves the current row to i + 1. The extra increment keeps i on
                        // it, so the loop's own increment moves past it instead of visiting it
                        // twice.
                        TableAbrechnungsarten.Rows.InsertAt(newRow, i);
                        i++;
                        folgendeBerechnungen.Add(gruppenBerechnung);
                        gruppenBerechnung = null;
                    }
                    else if (!(berechnung is UmsatzsteuerBerechnung) && !(berechnung is SummenBerechnung))
                    {
                        // Member rows of the group, excluding VAT and sum rows, become the group
                        // sum's Rows.
                        addFooter.Add(row);
                    }
                }
                if (gruppenBerechnung == null && berechnung.GruppenGuid != null)
                {
                    // An existing sum object for this GruppenGuid is reused, so it stays the same
                    // across passes.
                    if (!gruppenBerechnungen.TryGetValue(berechnung.GruppenGuid, out gruppenBerechnung))
                    {
                        gruppenBerechnung = (GruppenSummenBerechnung)StandardAbrechnungsmodul.Instance.CreateBerechnung("993338d0-284e-474c-be84-fe2ca294daf6");
                        gruppenBerechnungen.Add(berechnung.GruppenGuid, gruppenBerechnung);
                    }
                    // The opening row's calculation becomes the group head, and collection
                    // restarts with that row.
                    gruppenBerechnung.GruppenBerechnung = berechnung;
                    addFooter.Clear();
                    addFooter.Add(row);
                }
            }

            AbrechnungsartBerechnung.BezugsAbrechnungsart = null;
        }

        private bool ExistGruppierteAbrechnungsarten()
        {
            // Postentyp is stored as int, so the filter compares against the enum's numeric value.
            DataRow[] rows = TableAbrechnungsarten.Select($"{"Postentyp"}={(int)Postentyp.Gruppe}");
            return rows.Length != 0;
        }


        private IEnumerable<AbrechnungsartBerechnung> GetUnusedGruppenSummenBerechnung(IEnumerable<AbrechnungsartBerechnung> berechnungen)
        {
            foreach (var item in berechnungen.ToList())
            {
                // A group sum whose Rows is null or empty counts as unused.
                if (item is GruppenSummenBerechnung && !(((GruppenSummenBerechnung)item).Rows?.Length > 0))
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// Setzt alle Tabellenvariablen für den Artikel der sich in der Reihe zum akutellen AR des aktuellen Artikels befindet (auch andere Tabellenvariablen)
        /// </summary>
        /// <param name="rows"></param>
        /// <param name="auswahl"></param>
        /// <param name="berechnung"></param>
        private void setArtikelRows(DataRow[] rows, bool auswahl, AbrechnungsartBerechnung berechnung)
        {
            Array.ForEach(rows, row => SetArtikelRow(row, auswahl, berechnung));
        }

        private void SetArtikelRow(DataRow row, bool auswahl, AbrechnungsartBerechnung berechnung)
        {
            // Marks the row as selected and links it to the calculation and its row ID;
            // RemoveAuswahl undoes these columns.
            row["Auswahl"] = auswahl;
            row["#Artikelstamm"] = berechnung.ArtikelstammID;
            row["_Berechnung"] = berechnung;
            row["__RechnungsdatenArtikelstamm"] = berechnung.RechnungsdatenArtikelstammID;
        }

        private void SetArtikelstammIDs(AbrechnungsartBerechnung berechnung, DataTable table)
        {
            // The ID is written into the filter as a number, so negative temporary IDs match too.
            string filter = $"__RechnungsdatenArtikelstamm = {berechnung.RechnungsdatenArtikelstammID}";
            DataRow[] rows = table.Select(filter);
            setArtikelRows(rows, true, berechnung);
        }


        /// <summary>
        /// Extrahiert Abrechnungsarten, die austauschbar sind (StandardAbrechnungsmodul) aus allgemeiner Abrechnungsartbuchhaltung
        /// </summary>
        private void ExtractAbrechnungsarten()
        {
            // Example: [A, S, G] with S a standard calculation and G a group sum: S replaces the
            // fresh entry in standardBerechnungen, G goes to gruppenBerechnungen, and the list
            // ends as [A].
            gruppenBerechnungen.Clear();
            for (int i = 0; i < this.BerechnungsList.Count; i++)
            {
                bool setnull = false;
                AbrechnungsartBerechnung berechnung = this.BerechnungsList[i];
                string guid = berechnung.GUID.ToString();

                if (this.IsStandardAbrechnungsart(guid))
                {
                    this.standardBerechnungen[guid] = berechnung;
                    setnull = true;
                }
                else if (berechnung is GruppenSummenBerechnung)
                {
                    // The first group sum per GruppenGuid is kept. Later duplicates are dropped
                    // from the list as well.
                    if (!gruppenBerechnungen.ContainsKey(berechnung.GruppenGuid))
                        gruppenBerechnungen.Add(berechnung.GruppenGuid, (GruppenSummenBerechnung)berechnung);
                    setnull = true;
                }
                if (setnull)
                {
                    this.BerechnungsList.RemoveAt(i);
                    // Steps back after RemoveAt, so the element that moved into slot i is not
                    // skipped.
                    i--;
                }
            }
        }

        /// <summary>
        /// Holt die Standards und Gruppierung - Berechungen von Datenbank
        /// </summary>
        private void GetStandards()
        {
            standardBerechnungen.Clear();
            // Searched only once. Reading DBAbrechnungsmodule here also fills
            // abrechnungsModulHash.
            if (this.StandardAbrechnungsmodul == null)
            {
                foreach (var item in this.DBAbrechnungsmodule)
                {
                    if (item is StandardAbrechnungsmodul)
                    {
                        this.StandardAbrechnungsmodul = (StandardAbrechnungsmodul)item;
                        break;
                    }
                }
            }

            // These thirteen GUIDs are the only keys that GetStandardBerechnung,
            // IsStandardAbrechnungsart and the footer methods can find.
            this.fillStandardBerechnungenDict("4a7fa96b-ffcb-4f63-aff2-67d85152a731");
            this.fillStandardBerechnungenDict("e0fa2fec-2b42-4077-9aeb-897d5f171842");
            this.fillStandardBerechnungenDict("be7d2149-8daa-4eac-910d-778a72188aad");
            this.fillStandardBerechnungenDict("1d4c830d-0f12-42ef-a208-02b2860e2da6");
            this.fillStandardBerechnungenDict("5f606c82-2d8b-45d1-b12b-960258473187");
            this.fillStandardBerechnungenDict("ad2a3a41-9f65-44b4-8acf-b31085efcf4b");
            this.fillStandardBerechnungenDict("f2c5cac4-a65d-4b79-b05f-4cb206df0cae");

            this.fillStandardBerechnungenDict("5bdec04c-b5f2-48ad-9dcb-cdabefd43d30");
            this.fillStandardBerechnungenDict("b2b6ebc9-376c-4598-ac5d-727bcf3da81a");
            this.fillStandardBerechnungenDict("25d85dd2-4641-4c1a-a81a-3686bcd1f3f4");
            this.fillStandardBerechnungenDict("4e529120-40d0-4e87-bf6f-d7bbf4f25205");
            this.fillStandardBerechnungenDict("916538db-fe18-49d1-b126-fc44576f4e8b");
            this.fillStandardBerechnungenDict("9d860ba8-8704-4e62-882f-7da1ee534a7b");
        }

        private void fillStandardBerechnungenDict(string guid)
        {
            // Without a standard module nothing is added, and later lookups by GUID throw
            // KeyNotFoundException.
            if (this.StandardAbrechnungsmodul != null)
            {
                AbrechnungsartBerechnung standardBerechnung = this.StandardAbrechnungsmodul.CreateBerechnung(guid);
                // The freshly created standard calculation starts in state Unchanged.
                standardBerechnung.DataState = VELVORA.Core.Contracts.Data.DataStates.Unchanged;
                // Add throws on a duplicate key; GetStandards clears the dictionary first.
                standardBerechnungen.Add(guid, standardBerechnung);
            }
        }

        /// <summary>
        /// Entfernt Abrechnungsart <paramref name="berechnung"/> von der Abrechnungsart-Liste und setzt Reihe, wo diese Abrechnungsart  
        /// angekoppelt ist, am Unbearbeiteten 
        /// </summary>
        /// <param name="berechnung"></param>
        private void RemoveAbrechnungsartBerechnung(AbrechnungsartBerechnung berechnung)
        {
            // Deletes the saved row bound to the calculation, if there is one, before the link
            // columns in the shared tables are reset.
            if (berechnung.Row != null)
                berechnung.Row.Delete();
            RemoveAuswahl(berechnung.RechnungsdatenArtikelstammID);
            this.BerechnungsList.Remove(berechnung);
            // AbrechnungRemoved is raised with the calculation as sender, and RemovedBerechnung
            // follows.
            this.OnAbrechnungRemoved(berechnung);
            this.OnRemovedBerechnung();
        }
        private void RemoveAuswahl(int rechnungsdatenArtikelstammID)
        {
            RemoveAuswahl(rechnungsdatenArtikelstammID, GBAbrechnungsmodule.Instance.NebenkostenTable);
            RemoveAuswahl(rechnungsdatenArtikelstammID, GBAbrechnungsmodule.Instance.StundenTable);
        }
        private void RemoveAuswahl(int rechnungsdatenArtikelstammID, DataTable table)
        {
            DataRow[] rows;
            // Finds every row linked to this ID; the link columns are then reset to DBNull.
            rows = table.Select("[__RechnungsdatenArtikelstamm]=" + rechnungsdatenArtikelstammID.ToString());
            Array.ForEach(rows, row =>
            {
                row["Auswahl"] = false;
                row["#Artikelstamm"] = DBNull.Value;
                row["_Berechnung"] = DBNull.Value;
                row["__RechnungsdatenArtikelstamm"] = DBNull.Value;
                if (table.Columns.Contains("_AbrechnungsartGUID"))
                {
                    row["_AbrechnungsartGUID"] = DBNull.Value;
                }
            });
            // AcceptChanges commits all pending changes of the shared table, not just these
            // resets.
            table.AcceptChanges();
        }

        /// <summary>
        /// Fügt Abrechnungsart <paramref name="berechnung"/> der Abrechnungsart-Liste hinzu und falls <paramref name="createNeueRechnungsartikelID"/>
        /// <see langword="true"/> ist, wird neu eingefügter Datenbankeintry von der Abrechnung eine neue ID zugeordnet. Andersfalls <see langword="false"/>
        /// </summary>
        /// <param name="berechnung"></param>
        /// <param name="createNeueRechnungsartikelID"></param>
        private void AddAbrechnung(AbrechnungsartBerechnung berechnung, bool createNeueRechnungsartikelID)
        {
            // -1 means append at the end.
            AddAbrechnung(berechnung, createNeueRechnungsartikelID, -1);
        }

        /// <summary>
        /// Fügt Abrechnungsart <paramref name="berechnung"/> der Abrechnungsart-Liste an Stelle <paramref name="insertIndex"/> hinzu und falls <paramref name="createNeueRechnungsartikelID"/>
        /// <see langword="true"/> ist, wird neu eingefügter Datenbankeintry von der Abrechnung eine neue ID zugeordnet. Andersfalls <see langword="false"/>
        /// </summary>
        /// <param name="berechnung"></param>
        /// <param name="createNeueRechnungsartikelID"></param>
        /// <param name="insertIndex"></param>
        public void AddAbrechnung(AbrechnungsartBerechnung berechnung, bool createNeueRechnungsartikelID, int insertIndex)
        {
            if (createNeueRechnungsartikelID)
            {
                // The temporary ID is assigned before the shared tables are attached.
                this.SetNeuRechnungsartikelID(berechnung);
            }
            this.SetTables(berechnung);
            if (insertIndex < 0)
                BerechnungsList.Add(berechnung);
            else
                BerechnungsList.Insert(insertIndex, berechnung);
            OnAddedBerechnung();
        }

        public void SetTables(AbrechnungsartBerechnung berechnung)
        {
            // Both checks run, so a calculation implementing both interfaces gets both tables.
            if (berechnung is INebenkostenBerechnung)
            {
                ((INebenkostenBerechnung)berechnung).NebenkostenTable = GBAbrechnungsmodule.Instance.NebenkostenTable;
            }
            if (berechnung is IStundenBerechnung)
            {
                ((IStundenBerechnung)berechnung).StundenTable = GBAbrechnungsmodule.Instance.StundenTable;
            }
        }

        /// <summary>
        /// Fügt die Abrechnungsart <paramref name="berechnung"/> mit neuer Rechnungsartikel-ID der Abrechnungsart-Liste hinzu
        /// und führt optional eine Neuberechnung durch
        /// </summary>
        /// <param name="berechnung"></param>
        /// <param name="rebuild"></param>
        public void AddAbrechnungsartBerechnung(AbrechnungsartBerechnung berechnung, bool rebuild = true)
        {
            // Gets a new temporary ID and, unless rebuild is false, triggers a full Rebuild.
            AddAbrechnung(berechnung, true);
            if (rebuild)
                Rebuild();
        }

        public void AddAbrechnungsartBerechnungen(AbrechnungsartBerechnung[] berechnungen)
        {
            for (int i = 0; i < berechnungen.Length; i++)
            {
                // Copies are added, so the passed calculations are not shared with this helper.
                AbrechnungsartBerechnung berechnung = berechnungen[i].Copy();

                AddAbrechnung(berechnung, true);
            }
            // Standard copies replace the dictionary entries. The shared tables are marked, and a
            // single Rebuild follows for the whole batch.
            this.ExtractAbrechnungsarten();
            this.RefreshModulTables();
            this.Rebuild();
        }

        /// <summary>
        /// Setzt die Neue Rechnungsartikel ID von der Abrechnung
        /// </summary>
        /// <param name="berechnung"></param>
        private void SetNeuRechnungsartikelID(AbrechnungsartBerechnung berechnung)
        {
            if (berechnung != null)
            {
                // Post-decrement: with the counter at -2 the calculation gets -2, and the counter
                // becomes -3.
                berechnung.RechnungsdatenArtikelstammID = neueRechnungsdatenIDs--;
            }
        }

        /// <summary>
        /// Fügt die Standardabrechnungsart <paramref name="guid"/> der Tabelle hinzu und übergibt ihr die <paramref name="rowlist"/>.<br />
        /// Gibt die Row zurück
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="umsatzsteuer"></param>
        /// <param name="rowlist"></param>
        /// <returns></returns>
        private DataRow AddStandardRowToList(string guid, Umsatzsteuer umsatzsteuer, List<DataRow> rowlist)
        {
            // Throws KeyNotFoundException for a GUID that GetStandards did not register.
            return AddRowToList(umsatzsteuer, rowlist, standardBerechnungen[guid]);
        }
        private DataRow AddRowToList(Umsatzsteuer umsatzsteuer, List<DataRow> rowlist, AbrechnungsartBerechnung berechnung)
        {
            DataRow row = null;
            // A row-list calculation is handed the rows it totals before ShouldShowInÜbersicht is
            // asked.
            if (berechnung is RowListBerechnung)
            {
                ((RowListBerechnung)berechnung).SetRowList(rowlist);
            }
            // Returns null when the calculation is not shown; then no row is added to the table.
            if (berechnung.ShouldShowInÜbersicht(umsatzsteuer, Buchungsart.Undefiniert))
            {
                row = this.CreateBerechnungsRow(berechnung, berechnung, umsatzsteuer);
                this.TableAbrechnungsarten.Rows.Add(row);
            }
            return row;
        }

        private void SetFirstLast(AbrechnungsartBerechnung berechnung, bool value)
        {
            // Sets both flags at once. Callers then clear one of them when two rows form a pair.
            berechnung.First = value;
            berechnung.Last = value;
        }
        /// <summary>
        /// Fügt die Berechnungen für die normale und die verringerte MwSt in die Footerberechnungsliste hinzu
        /// </summary>
        /// <param name="list"></param>
        /// <param name="guidNormal"></param>
        /// <param name="guidVerringert"></param>
        /// <param name="rowList"></param>
        private void AddUstBerechnungenToList(List<DataRow> list, string guidNormal, string guidVerringert, List<DataRow> rowList)
        {
            bool verringert = false;

            DataRow row = null;
            // The normal-rate calculation totals the rows of list, and its row is collected in
            // rowList.
            row = AddStandardRowToList(guidNormal, Umsatzsteuer.Normal, list);
            bool normal = row != null;
            if (row != null)
            {
                rowList.Add(row);
            }
            row = AddStandardRowToList(guidVerringert, Umsatzsteuer.Verringert, list);
            verringert = row != null;
            if (verringert)
            {
                rowList.Add(row);
            }

            // Alone, a row is both first and last. Example: with both rows present, the normal row
            // is first only and the reduced row last only.
            SetFirstLast(this.standardBerechnungen[guidNormal], true);
            SetFirstLast(this.standardBerechnungen[guidVerringert], true);
            if (normal && verringert)
            {
                this.standardBerechnungen[guidNormal].Last = false;
                this.standardBerechnungen[guidVerringert].First = false;
            }
        }
        /// <summary>
        /// Fügt Standardabrechnungsarten Nettosumme, Mehrwertsteuer und Bruttosumme der Tabelle an
        /// </summary>
        /// <param name="list"></param>
        private List<DataRow> AddFooterVersteuerteBerechnungen(List<DataRow> list)
        {
            List<DataRow> rowList = new List<DataRow>();
            if (list.Count > 0)
            {
                // The first pair totals the taxed rows, and its rows land in rowList.
                this.AddUstBerechnungenToList(list, "b2b6ebc9-376c-4598-ac5d-727bcf3da81a", "25d85dd2-4641-4c1a-a81a-3686bcd1f3f4", rowList);

                // With the Nettobetrag setting, the advance payment comes after the net sums and
                // is totalled by the next pair.
                if (vorschussAbschlagBerechnung != null && GEObüroMain.GBEinstellungen.Anrechnung == Parameter.GEObüroEinstellungen.ANRECHNUNG.Nettobetrag)
                {
                    DataRow row = AddRowToList(Umsatzsteuer.Normal, rowList, vorschussAbschlagBerechnung);
                    if (row != null)
                    {
                        rowList.Add(row);
                    }
                }

                // The same list is passed as input and output, so the second pair totals the rows
                // collected so far and then appends its own.
                this.AddUstBerechnungenToList(rowList, "ad2a3a41-9f65-44b4-8acf-b31085efcf4b", "f2c5cac4-a65d-4b79-b05f-4cb206df0cae", rowList);

                // The gross sums get their flags before they are added, unlike in
                // AddUstBerechnungenToList.
                this.SetFirstLast(this.standardBerechnungen["4e529120-40d0-4e87-bf6f-d7bbf4f25205"], true);
                this.SetFirstLast(this.standardBerechnungen["916538db-fe18-49d1-b126-fc44576f4e8b"], true);

                DataRow normalRow = this.AddStandardRowToList("4e529120-40d0-4e87-bf6f-d7bbf4f25205", Umsatzsteuer.Normal, rowList);
                DataRow verringertRow = this.AddStandardRowToList("916538db-fe18-49d1-b126-fc44576f4e8b", Umsatzsteuer.Verringert, rowList);
                // Only the gross rows are returned, so the final sum totals them rather than the
                // net and VAT rows.
                rowList.Clear();
                if (normalRow != null)
                    rowList.Add(normalRow);
                if (verringertRow != null)
                {
                    rowList.Add(verringertRow);
                    if (normalRow != null)
                    {
                        this.standardBerechnungen["4e529120-40d0-4e87-bf6f-d7bbf4f25205"].Last = false;
                        this.standardBerechnungen["916538db-fe18-49d1-b126-fc44576f4e8b"].First = false;
                    }
                }
            }
            return rowList;
        }
        /// <summary>
        /// Fügt StandardAbrechnungsart Steuerfreie-Summeberechnung der Tabelle an, wenn sie Berechnungen enthält
        /// </summary>
        /// <param name="list"></param>
        private DataRow AddFooterSteuerfreieBerechnungen(List<DataRow> list)
        {
            // The tax-free sum is added only when there are tax-free rows.
            if (list.Count > 0)
                return AddStandardRowToList("5bdec04c-b5f2-48ad-9dcb-cdabefd43d30", Umsatzsteuer.Frei, list);
            return null;
        }
        /// <summary>
        /// Fügt Standardabrechnungsart Betragssumme-Berechnung der Tabelle an.
        /// </summary>
        /// <param name="list"></param>
        /// <param name="rowList"></param>
        private void AddFooter(List<DataRow> list, List<DataRow> rowList)
        {
            // Without any row in the table the final sum is left out.
            if (this.TableAbrechnungsarten.Rows.Count > 0)
            {
                rowList.AddRange(list);
                // With the Bruttobetrag setting the advance payment is offset after the gross
                // amounts, and the final sum totals it too.
                if (vorschussAbschlagBerechnung != null && GEObüroMain.GBEinstellungen.Anrechnung == Parameter.GEObüroEinstellungen.ANRECHNUNG.Bruttobetrag)
                {
                    DataRow row = AddRowToList(Umsatzsteuer.Keine, rowList, vorschussAbschlagBerechnung);
                    if (row != null)
                    {
                        rowList.Add(row);
                    }
                }


                // The final sum totals the gross rows, the tax-free sum, the rows without rate
                // and, where added, the advance payment.
                AddStandardRowToList("9d860ba8-8704-4e62-882f-7da1ee534a7b", Umsatzsteuer.Keine, rowList);
            }
        }
        /// <summary>
        /// Prüft ob Liste <paramref name="list"/> mindestens eine benutzerdefinierte Abrechnungsart enthält
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        private bool CheckZwischensumme(List<DataRow> list)
        {
            bool gotBerechnung = false;
            foreach (DataRow row in list)
            {
                // Checks the top-level calculation, so a non-empty child row does not count on its
                // own.
                var berechnung = row["_AbrechnungsartBerechnung"] as AbrechnungsartBerechnung;
                if (berechnung != null && !berechnung.IsEmptyState)
                {
                    gotBerechnung = true;
                    break;
                }
            }
            return gotBerechnung;
        }
        private string GetZwischensummenGuid(Umsatzsteuer umsatzsteuer, Buchungsart buchungsart)
        {
            // Normal and Verringert share one subtotal GUID because they share one block. Keine
            // gets none, so null is returned.
            string guid = null;
            if (buchungsart == Buchungsart.Erlös)
            {
                if (umsatzsteuer == Umsatzsteuer.Normal || umsatzsteuer == Umsatzsteuer.Verringert)
                {
                    guid = "5f606c82-2d8b-45d1-b12b-960258473187";
                }
                else if (umsatzsteuer == Umsatzsteuer.Frei)
                {
                    guid = "1d4c830d-0f12-42ef-a208-02b2860e2da6";
                }
            }
            else
            {
                if (umsatzsteuer == Umsatzsteuer.Normal || umsatzsteuer == Umsatzsteuer.Verringert)
                {
                    guid = "be7d2149-8daa-4eac-910d-778a72188aad";
                }
                else if (umsatzsteuer == Umsatzsteuer.Frei)
                {
                    guid = "e0fa2fec-2b42-4077-9aeb-897d5f171842";
                }
            }
            return guid;
        }
        /// <summary>
        /// Fügt eine Liste von kategorisierten Rows in die Tablle an und ergänzt Zwischensummen, wenn es
        /// für Auslagen und Erlöse jeweils mindestens eine Abrechungsart gibt, die nicht leer ist
        /// </summary>
        /// <param name="buchungsarten"></param>
        /// <param name="rowDict"></param>
        /// <param name="umsatzsteuer"></param>
        private void AddRowsToTable(Buchungsart[] buchungsarten, Dictionary<Buchungsart, List<DataRow>> rowDict, Umsatzsteuer umsatzsteuer)
        {
            // Subtotals need the setting and a non-empty calculation in both Erlös and Auslagen.
            // Example: a block with only Erlös rows gets none.
            bool addSSum = GEObüroMain.GBEinstellungen.ZwischensummenAnzeigen &&

                rowDict.ContainsKey(Buchungsart.Auslagen) && rowDict.ContainsKey(Buchungsart.Erlös) &&
                rowDict[Buchungsart.Auslagen].Count > 0 && rowDict[Buchungsart.Erlös].Count > 0 &&
                this.CheckZwischensumme(rowDict[Buchungsart.Auslagen]) && this.CheckZwischensumme(rowDict[Buchungsart.Erlös]);

            foreach (Buchungsart buchungsart in buchungsarten)
            {
                if (rowDict.ContainsKey(buchungsart))
                {
                    List<DataRow> list = rowDict[buchungsart];
                    this.AddRowsToTable(list);
                    if (addSSum)
                    {
                        string guid = GetZwischensummenGuid(umsatzsteuer, buchungsart);
                        if (guid != null)
                        {
                            // The shared standard calculation is told its booking type before its
                            // row is added after the block.
                            standardBerechnungen[guid].Buchungsart = buchungsart;
                            AddRowToList(umsatzsteuer, list, standardBerechnungen[guid]);
                        }
                    }
                }
            }
        }
        private void AddRowsToTable(List<DataRow> rowList)
        {
            rowList.ForEach(x => TableAbrechnungsarten.Rows.Add(x));
        }
        private List<DataRow> GetGesamtList(Dictionary<Buchungsart, List<DataRow>> rowdict)
        {
            // Joins the lists of all booking types into one new list.
            List<DataRow> rowList = new List<DataRow>();
            foreach (Buchungsart buchungsart in rowdict.Keys)
            {
                rowList.AddRange(rowdict[buchungsart]);
            }
            return rowList;
        }

        /// <summary>
        /// Diese Methode ruft für alle Abrechnungsarten in der Berechnungsliste die GetNeededBerechnungsGuids
        /// Methode auf und trägt die zurückgegebenen Guids in die <paramref name="neededStaticGuidList"/> Liste ein.
        /// </summary>
        /// <param name="berechnungen"></param>
        /// <param name="staticBerechnungenList"></param>
        /// <param name="neededStaticGuidList"></param>
        private void FillNeededStaticGuidList(List<AbrechnungsartBerechnung> berechnungen, List<IStaticBerechnung> staticBerechnungenList, List<string> neededStaticGuidList)
        {
            for (int i = 0; i < berechnungen.Count; i++)
            {
                IStaticBerechnung staticBerechnung = berechnungen[i] as IStaticBerechnung;
                if (staticBerechnung != null)
                {
                    staticBerechnungenList.Add(staticBerechnung);
                }

                //fülle die Liste neededStaticGuidList mit den benötigten Guids von der Berechnung
                List<string> subList = berechnungen[i].GetNeededBerechnungsGuids();
                if (subList != null)
                {
                    neededStaticGuidList.AddRange(subList);
                }
            }
        }
        /// <summary>
        /// Entfernt nicht mehr benötigte statische Berechnungen
        /// </summary>
        /// <param name="staticBerechnungenList"></param>
        /// <param name="neededStaticGuidList"></param>
        private void RemoveUnusedStaticBerechnungen(List<IStaticBerechnung> staticBerechnungenList, List<String> neededStaticGuidList)
        {
            foreach (AbrechnungsartBerechnung item in staticBerechnungenList)
            {
                string guid = item.GUID.ToString();
                // A needed calculation is reset and its GUID removed, so it is not created again.
                // Example: two static calculations share a needed GUID, the first is kept, and the
                // second is removed when AutoRemove is set.
                if (neededStaticGuidList.Contains(guid))
                {
                    ((IStaticBerechnung)item).Reset();
                    neededStaticGuidList.RemoveAll(s => s == guid);
                }
                else if (!(item is IStaticBerechnung) || ((IStaticBerechnung)item).AutoRemove)
                {
                    this.RemoveAbrechnungsartBerechnung(item);
                }
            }
        }

        /// <summary>
        /// Neue statische Berechnungen erstellen, die in der abzurechnende Liste vorhanden sein sollten
        /// </summary>
        /// <param name="staticBerechnungenList"></param>
        /// <param name="neededStaticGuidList"></param>
        private void CreateMissingStaticBerechnungen(List<IStaticBerechnung> staticBerechnungenList, List<String> neededStaticGuidList)
        {
            // Creates one calculation per remaining distinct GUID. The result may be null when it
            // does not implement IStaticBerechnung.
            while (neededStaticGuidList.Count > 0)
            {
                //silently add
                string guid = neededStaticGuidList[0];
                IStaticBerechnung berechnung = this.AddAbrechnung(guid);
                staticBerechnungenList.Add(berechnung);
                neededStaticGuidList.RemoveAll(s => s == guid);
            }
        }
        private void ResetStaticBerechnungen(List<AbrechnungsartBerechnung> berechnungen, out List<IStaticBerechnung> staticBerechnungenList)
        {
            staticBerechnungenList = new List<IStaticBerechnung>();
            List<string> neededStaticGuidList = new List<string>();

            this.FillNeededStaticGuidList(berechnungen, staticBerechnungenList, neededStaticGuidList);

            // Adds the GUIDs required by the Nebenkosten, Übernahme and Unterlagen classes.
            neededStaticGuidList.AddRange(NebenkostenBerechnung.GetNeededNebenkostenGuids());
            neededStaticGuidList.AddRange(ÜbernahmeGebührenNebenkostenBerechnung.GetNeededÜbernahmeNebenkostenGuids());
            neededStaticGuidList.AddRange(UnterlagenGebührenNebenkostenBerechnung.GetNeededUnterlagenNebenkostenGuids());

            for (int i = 0; i < neededStaticGuidList.Count; i++)
            {
                // Lowercased to match Guid.ToString output in the comparisons.
                neededStaticGuidList[i] = neededStaticGuidList[i].ToLower();
            }

            this.RemoveUnusedStaticBerechnungen(staticBerechnungenList, neededStaticGuidList);
            this.CreateMissingStaticBerechnungen(staticBerechnungenList, neededStaticGuidList);
        }

        /// <summary>
        /// Fügt Abrechnungsart mit der Guid <paramref name="guid"/> der Abrechnungsart-Liste hinzu.<br />
        /// Gibt die gefüllte Abrechnungsartsberechnung zurück
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        private IStaticBerechnung AddAbrechnung(string guid)
        {
            // Apostrophes are doubled so the GUID fits into the quoted SQL literal.
            string sql = $"SELECT #Rechnungsmodul FROM GBArtikelstamm WHERE Guid = '{guid?.Replace("'", "''")}'";
            int id = Convert.ToInt32(GBDB.Instance.ExecuteScalar<object>(sql));
            // Creates a fresh module instance from the database ID instead of using
            // abrechnungsModulHash.
            var berechnung = Abrechnungsmodul.CreateDBAbrechnungsmodul(id).CreateBerechnung(guid);
            this.AddAbrechnung(berechnung, true);
            return berechnung as IStaticBerechnung;
        }

        /// <summary>
        /// Gibt Row mit den Abrechnungsinformationen zurück
        /// </summary>
        /// <param name="berechnung"></param>
        /// <param name="ausgabeBerechnung"></param>
        /// <param name="umsatzsteuer"></param>
        /// <returns></returns>
        private DataRow CreateBerechnungsRow(AbrechnungsartBerechnung berechnung, AbrechnungsartBerechnung ausgabeBerechnung, Umsatzsteuer umsatzsteuer)
        {
            DataRow row = this.TableAbrechnungsarten.NewRow();
            // A quantity of 0 or less is written as DBNull, so the cell stays empty.
            row["Anzahl"] = berechnung.Anzahl > 0 ? berechnung.Anzahl : (object)DBNull.Value;
            row["_AbrechnungsartBerechnung"] = berechnung;
            row["Paragraph"] = berechnung.Paragraph;
            row["#Abrechnungsmodul"] = berechnung.Abrechnungsmodul.ID;
            row["#Artikelstamm"] = ausgabeBerechnung.ArtikelstammID;
            row["_AusgabeBerechnung"] = ausgabeBerechnung;
            row["Postentyp"] = (int)berechnung.Posten;
            AufteilbareBerechnung ab = ausgabeBerechnung as AufteilbareBerechnung;
            // 0 when no distribution is active.
            row["Aufteilung"] = (BaseAufteilung.VERTEILUNG)(ab != null && ab.AufteilungsBerechnung != null && ab.AufteilungsBerechnung.AufteilungAktiv ? (int)ab.AufteilungsBerechnung.Aufteilung.Verteilung : 0);
            // Standard sum rows keep their price columns empty. _IsSumme is true for them except
            // for group sums.
            if (IsReadOnlyRow(berechnung))
            {
                row["_IsSumme"] = !(berechnung is GruppenSummenBerechnung);
                row["Einkaufspreis"] = DBNull.Value;
                row["Einzelpreis"] = DBNull.Value;
                row["Rabatt"] = DBNull.Value;
                row["Rabattausgabe"] = DBNull.Value;
                row["Umsatzsteuer"] = umsatzsteuer;
            }
            else
            {
                row["Einkaufspreis"] = berechnung.Einkaufspreis;
                row["Rabattausgabe"] = berechnung.Rabatt;
                row["Umsatzsteuer"] = umsatzsteuer;
                if (berechnung is ArtikelBerechnung)
                {
                    // Articles show the discounted unit price and the discount percentage.
                    IRabattBerechnung rabattBerechnung = GetRabattBerechnung(berechnung);
                    row["Einzelpreis"] = rabattBerechnung.RabattEinzelpreis;
                    row["Rabatt"] = rabattBerechnung.RabattProzent;
                }
                else
                {
                    row["Einzelpreis"] = berechnung.Einzelpreis;
                    row["Rabatt"] = DBNull.Value;
                }

            }
            row["_IsÜbernahme"] = ausgabeBerechnung is ÜbernahmeBerechnung && ((ÜbernahmeBerechnung)ausgabeBerechnung).UnterlagenAktiv;
            row["_IsUnterlage"] = ausgabeBerechnung is UnterlagenBerechnung && ((UnterlagenBerechnung)ausgabeBerechnung).UnterlagenAktiv;
            row["_IsÜbernahmeNeKo"] = ausgabeBerechnung is ÜbernahmeGebührenNebenkostenBerechnung;
            row["_IsUnterlageNeKo"] = ausgabeBerechnung is UnterlagenGebührenNebenkostenBerechnung;
            return row;
        }

        private bool IsReadOnlyRow(AbrechnungsartBerechnung berechnung)
        {
            var guid = berechnung.GUID.ToString();
            // Both the standard module and one of the listed GUIDs are required.
            return berechnung.Abrechnungsmodul is StandardAbrechnungsmodul && (
                  guid == "5bdec04c-b5f2-48ad-9dcb-cdabefd43d30"
                || guid == "b2b6ebc9-376c-4598-ac5d-727bcf3da81a"
                || guid == "25d85dd2-4641-4c1a-a81a-3686bcd1f3f4"
                || guid == "4e529120-40d0-4e87-bf6f-d7bbf4f25205"
                || guid == "916538db-fe18-49d1-b126-fc44576f4e8b"
                || guid == "9d860ba8-8704-4e62-882f-7da1ee534a7b"
                || guid == "ad2a3a41-9f65-44b4-8acf-b31085efcf4b"
                || guid == "f2c5cac4-a65d-4b79-b05f-4cb206df0cae"
                || guid == "993338d0-284e-474c-be84-fe2ca294daf6" //summe für gruppe
                || guid == "4a7fa96b-ffcb-4f63-aff2-67d85152a731" //summe für gruppenergebnis
                );
        }
        private void SetColumnBeträge(DataRow row, AbrechnungsartBerechnung berechnung)
        {
            if (!IsReadOnlyRow(berechnung))
            {
                // Repeated after every calculation, because the prices can change during it.
                if (berechnung is ArtikelBerechnung || berechnung is IRabattBerechnung)
                {
                    IRabattBerechnung rabattBerechnung = GetRabattBerechnung(berechnung);
                    row["Einzelpreis"] = rabattBerechnung.RabattEinzelpreis;
                    row["Rabatt"] = rabattBerechnung.RabattProzent;
                }
                else
                {
                    row["Einzelpreis"] = berechnung.Einzelpreis;
                    row["Rabatt"] = DBNull.Value;
                }

                if (berechnung is ArtikelBerechnung)
                {
                    // Example: quantity 2, purchase price 10 and Betrag 50 give a Materialanteil
                    // of 20 and a Rohertrag of 30.
                    row["Materialanteil"] = (decimal)berechnung.Anzahl * berechnung.Einkaufspreis;
                    row["Rohertrag"] = (decimal)row["Betrag"] - (decimal)berechnung.Anzahl * berechnung.Einkaufspreis;
                    row["Listenpreis"] = berechnung.Einzelpreis;
                }
            }
        }

        public void ResetModulBerechnungen()
        {
            // Called from berechnungsStart before the calculations are initialised.
            Array.ForEach(DBAbrechnungsmodule, modul => modul.ResetBerechnungen());
        }

        /// <summary>
        /// berechnungsStart von jeder Berechnungsliste starten
        /// </summary>
        private void berechnungsStart()
        {
            // Resets the distribution and the modules, then initialises list calculations before
            // standard ones, with the static reference set to each.
            AufteilungsBerechnung.AufteilungsManager.ResetVerteilung();
            ResetModulBerechnungen();
            BerechnungsList.ForEach(berechnung =>
            {
                AbrechnungsartBerechnung.BezugsAbrechnungsart = berechnung;
                berechnung.InitBerechnung();
            });
            foreach (var item in standardBerechnungen.Values)
            {
                (AbrechnungsartBerechnung.BezugsAbrechnungsart = item).InitBerechnung();
            }
            // Cleared so no calculation stays marked as current.
            AbrechnungsartBerechnung.BezugsAbrechnungsart = null;
        }

        /// <summary>
        /// SetzenText als RowError
        /// </summary>
        /// <param name="row"></param>
        /// <param name="liste"></param>
        private void CheckRowError(DataRow row, List<string> liste)
        {
            // Joins messages with new lines. An empty list clears the row error.
            System.Text.StringBuilder build = new System.Text.StringBuilder();
            liste.ForEach(item =>
            {
                if (build.Length > 0)
                {
                    build.Append(Environment.NewLine);
                }
                build.Append(item);
            });
            row.RowError = build.ToString();
        }

        /// <summary>
        /// Löst, falls der Parameter <paramref name="e"/> die Spalte "Anzahl" ist, die Methode <see cref="SetAnzahl"/> aus.
        /// </summary>
        /// <param name="e"></param>
        private void tableAbrechnungsarten_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            // SetAnzahl writes Anzahl into other rows, which raises this event again. The flag
            // stops that recursion.
            if (!blockColumnChanged && e.Column.ColumnName == "Anzahl")
            {
                blockColumnChanged = true;
                SetAnzahl(e.Row);
                blockColumnChanged = false;
            }
        }

        /// <summary>
        /// True only while SetAnzahl runs.
        /// </summary>
        private bool blockColumnChanged = false;


        /// <summary>
        /// Anzahl in allen Reihen derselben Abrechnungsart aktualisieren
        /// </summary>
        /// <param name="row"></param>
        private void SetAnzahl(DataRow row)
        {
            AbrechnungsartBerechnung berechnung = row["_AbrechnungsartBerechnung"] as AbrechnungsartBerechnung;
            var anzahl = row["Anzahl"];

            // Only float values propagate. A cleared cell (DBNull) changes nothing.
            if (anzahl is float)
            {
                foreach (DataRow r in TableAbrechnungsarten.Rows)
                {
                    // Reference comparison: every row of the same top-level calculation gets the
                    // quantity.
                    if (r["_AbrechnungsartBerechnung"] == berechnung)
                        r["Anzahl"] = anzahl;
                }
            }
        }
        #endregion


        public void Dispose()
        {
            // The standard dispose pattern: managed cleanup, and the finalizer is skipped.
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Stellt sicher, dass das <see cref="StundenTableHelper"/> Objekt und auch das <see cref="NebenkostenTableHelper"/> Objekt von der Garbage Collector ordnungsgemäß behandelt werden.
        /// </summary>
        private void Dispose(bool disposing)
        {
            // Runs once; later calls do nothing.
            if (!disposed)
            {
                if (disposing)
                {
                    // Collections are set to null, so members that use them throw
                    // NullReferenceException after disposal.
                    dbAbrechnungsmodule = null;
                    abrechnungsModulHash = null;
                    standardBerechnungen = null;
                    gruppenBerechnungen = null;
                    vorschussAbschlagBerechnung = null;
                    BerechnungsList = null;
                    BuchungsListe = null;
                    // The handler is detached before the table is disposed.
                    TableAbrechnungsarten.ColumnChanged -= tableAbrechnungsarten_ColumnChanged;

                    TableAbrechnungsarten.Dispose();
                    if (NebenkostenTableHelper != null)
                    {
                        NebenkostenTableHelper.Dispose();
                        nebenkostenTableHelper = null;
                    }
                    if (StundenTableHelper != null)
                    {
                        StundenTableHelper.Dispose();
                        stundenTableHelper = null;
                    }
                }
                // The table reference is cleared on the finalizer path too.
                TableAbrechnungsarten = null;
            }
            disposed = true;
        }

        ~AbrechnungsHelper()
        {
            // Only clears the table reference; the helpers are disposed only by Dispose().
            Dispose(false);
        }
    }
}
