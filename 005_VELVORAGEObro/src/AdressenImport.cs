/*
 * Imports addresses into the database and reads them back, and is exposed to COM. Address data
 * travels as an Adressdaten object whose public fields are mapped by reflection onto GBAdresse
 * columns through one shared single-row table and data adapter, so createDataRow, Find, Read and
 * Save all reuse and clear that table. Save builds the row, optionally checks for duplicates, then
 * in one transaction inserts the address, its word list and communication entries, and adds order
 * and parcel links. Find looks addresses up through the word index, and the lookup arrays lazily
 * copy combo-box items.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public class AdressenImport : IAdressenImport, IDisposable
    {
        
        public class KommunikationsElement
        {
            public Kommunikationstyp Typ;
            public string Wert;
            public string Name;
        }

        public class Auftragszuordnung
        {
            public int Auftrag;
            public int Adresstyp;
            public string Info;
        }

        public class Flurstückzuordnung
        {
            public int Auftrag;
            public string Gemarkungsschlüssel;
            public string Flur;
            public string Flurstück;
        }

        /// <summary>
        /// Field names must equal GBAdresse column names after the text up to the last '#' is
        /// removed, because Read and createDataRow match them by reflection; the nullable ints stay
        /// null when the column is null or unset.
        /// </summary>
        public class Adressdaten
        {
            public string Anrede;
            public string Firma;
            public string Vorname;
            public string Nachname;
            public string Vorname2;
            public string Nachname2;
            public string Strasse;
            public string Hausnr;
            public string PLZ;
            public string Ort;
            public string PostfachPLZ;
            public string Postfach;
            public string PostfachOrt;
            public int? PAnrede;
            public int? PAnrede2;
            
            public int? Titel;
            public int? Titel2;
            

            /// <summary>
            /// Created non-null so Read can append and Save can iterate without null checks.
            /// </summary>
            public List<KommunikationsElement> Kommunikationsdaten = new List<KommunikationsElement>();
            public List<Auftragszuordnung> Auftragsdaten = new List<Auftragszuordnung>();
            public List<Flurstückzuordnung> Flurstücksdaten = new List<Flurstückzuordnung>();
        }

        /// <summary>
        /// The combo boxes serve as item sources for the lazily built lookup arrays below.
        /// </summary>
        public GBComboBoxAuftrag CboAuftrag = new GBComboBoxAuftrag();
        public GBComboBoxAdresstyp CboAdresstyp = new GBComboBoxAdresstyp();
        public GBComboBoxUniversal CboTitel = new GBComboBoxUniversal("Titel");
        public GBComboBoxPAnrede CboAnrede = new GBComboBoxPAnrede();

        private BaseComboBox.ComboItem[] aufträge;
        /// <summary>
        /// Built on first access from the combo box's items and then cached; later changes to the
        /// combo box are not reflected.
        /// </summary>
        public BaseComboBox.ComboItem[] Aufträge
        {
            get
            {
                if (aufträge == null)
                {
                    CboAuftrag.LoadAllSearchedItems();
                    aufträge = (VELVORA.Core.Forms.Controls.BaseComboBox.ComboItem[])Array.CreateInstance(typeof(BaseComboBox.ComboItem), CboAuftrag.Items.Count);
                    for (int i = 0; i < CboAuftrag.Items.Count; i++)
                    {
                        aufträge[i] = (VELVORA.Core.Forms.Controls.BaseComboBox.ComboItem)CboAuftrag.Items[i];
                    }
                }
                return aufträge;
            }
        }

        private BaseComboBox.ComboItem[] adresstypen;
        /// <summary>
        /// Same lazy, cached copy as Aufträge, taken from the address-type combo box.
        /// </summary>
        public BaseComboBox.ComboItem[] Adresstypen
        {
            get
            {
                if (adresstypen == null)
                {
                    CboAdresstyp.LoadAllSearchedItems();
                    adresstypen = (VELVORA.Core.Forms.Controls.BaseComboBox.ComboItem[])Array.CreateInstance(typeof(BaseComboBox.ComboItem), CboAdresstyp.Items.Count);
                    for (int i = 0; i < CboAdresstyp.Items.Count; i++)
                    {
                        adresstypen[i] = (VELVORA.Core.Forms.Controls.BaseComboBox.ComboItem)CboAdresstyp.Items[i];
                    }
                }
                return adresstypen;
            }
        }

        private BaseComboBox.ComboItem[] titeldefinitionen;
        /// <summary>
        /// Same lazy, cached copy, taken from the title combo box.
        /// </summary>
        public BaseComboBox.ComboItem[] Titeldefinitionen
        {
            get
            {
                if (titeldefinitionen == null)
                {
                    CboTitel.LoadAllSearchedItems();
                    titeldefinitionen = (VELVORA.Core.Forms.Controls.BaseComboBox.ComboItem[])Array.CreateInstance(typeof(BaseComboBox.ComboItem), CboTitel.Items.Count);
                    for (int i = 0; i < CboTitel.Items.Count; i++)
                    {
                        titeldefinitionen[i] = (VELVORA.Core.Forms.Controls.BaseComboBox.ComboItem)CboTitel.Items[i];
                    }
                }
                return titeldefinitionen;
            }
        }

        /// <summary>
        /// da and table hold the single GBAdresse row used by createDataRow, Find, Read and
        /// SaveAdresse; each of these clears or overwrites it, so a row returned by createDataRow
        /// is only valid until the next such call.
        /// </summary>
        private System.Data.OleDb.OleDbDataAdapter da;
        private DataTable table = new DataTable();        
        private AdressDataManager manager = new AdressDataManager();
        
        public AdressenImport()
        {
            // The ID=-1 filter loads the schema without data; AddWithKey brings the key,
            // AutoIncrement and AllowDBNull information that createDataRow relies on.
            da = GBDB.Instance.CreateDataAdapter("select * from GBAdresse where ID=-1", d => new CommandBuilder(d), null);            
            da.MissingSchemaAction = MissingSchemaAction.AddWithKey;
            da.Fill(table);
            var idColumn = table.Columns["ID"];
            // ReadOnly is lifted so Save can write the real ID into the row; the negative seed and
            // step give unsaved rows temporary IDs -1, -2, -3 that cannot equal a positive ID.
            idColumn.ReadOnly = false;
            idColumn.AutoIncrement = true;
            idColumn.AutoIncrementSeed = -1;
            idColumn.AutoIncrementStep = -1;
        }


        /// <summary>
        /// Builds the row in the shared table, then searches with it.
        /// </summary>
        public int[] Find(Adressdaten Adresse)
        {
            var r = createDataRow(Adresse);
            return Find(r);
        }

        /// <summary>
        /// Searches the word index: each normalized word, cut to the configured index length,
        /// becomes one "Wort=?" parameter, hits are counted per address, and only addresses with at
        /// least as many hits as there are words are returned, most hits first. With two words the
        /// query ends in "where c&gt;=2". No words gives an empty array without any query.
        /// </summary>
        public int[] Find(DataRow r)
        {
            var res = new List<int>();
            var norm = new AdressNormalisierer();
            var words = norm.GetNormalizedWords(r, false);
            if (words.Count > 0)
            {
                var sql = "select * from (select #Adresse, count (#Adresse) c from GBAdresseWortindex where ";
                var s = string.Empty;
                var parameters = new List<object>();
                foreach (string w in words)
                {
                    // Truncation keeps search words within the configured index length; with a
                    // length of 5, "hauptstrasse" is searched as "haupt".
                    int maxlen = Math.Min(w.Length, Windows.Forms.GEObüroMain.GBEinstellungen.AdressenWortIndexLänge);
                    var wort = w.Substring(0, maxlen);
                    if (s.Length > 0)
                        s += " or ";
                    s += "Wort=?";
                    parameters.Add(wort);
                }
                s += " group by #Adresse) a where c>=" + words.Count.ToString();
                var sql2 = sql + s + "\r\nORDER BY c DESC\r\n";
                var command = GBDB.Instance.CreateCommand(sql2);
                foreach (var p in parameters)
                {
                    command.Parameters.Add(GBDB.Instance.CreateParameter(p));
                }
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        res.Add(reader.GetInt32(0));
                    }
                }
            }

            return res.ToArray();
        }
        
        /// <summary>
        /// Returns null when no GBAdresse row has this ID. Non-null columns are copied onto
        /// matching fields by reflection; communication entries are always loaded, in Sortierung
        /// order, while order and parcel links are loaded only when requested.
        /// </summary>
        public Adressdaten Read(int id, bool mit_Auftragsdaten, bool mit_Flurstücksdaten)
        {
            Adressdaten res = null;
            table.Rows.Clear();
            da.SelectCommand.CommandText = "select * from GBAdresse where ID=" + id.ToString();            
            da.Fill(table);
            if (table.Rows.Count > 0)
            {
                res = new Adressdaten();
                var r = table.Rows[0];
                foreach (DataColumn c in table.Columns)
                {
                    if (!r.IsNull(c))
                    {
                        // getname turns a column such as "#Adresse#übergeordnet" into
                        // "übergeordnet"; columns with no field of that name are ignored.
                        FieldInfo fi = res.GetType().GetField(getname(c.ColumnName));
                        if (fi != null)
                        {
                            fi.SetValue(res, r[c]);
                        }
                    }
                }

                string sql = "select * from GBAdresseKommunikation where #Adresse=" + id.ToString() + " order by sortierung";                
                using (var reader = GBDB.Instance.CreateCommand(sql).ExecuteReader())
                {
                    while (reader.Read())
                    {
                        KommunikationsElement k = new KommunikationsElement();
                        k.Typ = (Kommunikationstyp)reader["Typ"];
                        k.Wert = reader["Wert"] as string;
                        k.Name = reader["Name"] as string;
                        res.Kommunikationsdaten.Add(k);
                    }
                }

                if (mit_Auftragsdaten)
                {
                    sql = "select * from GBAuftragAdresse where #Adresse=" + id.ToString();
                    using (var reader = GBDB.Instance.CreateCommand(sql).ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            Auftragszuordnung z = new Auftragszuordnung();
                            z.Auftrag = (int)reader["#Auftrag"];
                            z.Adresstyp = (int)reader["#Adresstyp"];
                            z.Info = reader["Bemerkung"] as string;
                            res.Auftragsdaten.Add(z);
                        }
                    }
                }

                if (mit_Flurstücksdaten)
                {
                    sql = "select * from GBAuftragGemarkung join GBGemarkung on #Gemarkung = GBGemarkung.ID where #Adresse=" + id.ToString();
                    using (var reader = GBDB.Instance.CreateCommand(sql).ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            Flurstückzuordnung z = new Flurstückzuordnung();
                            z.Auftrag = (int)reader["#Auftrag"];
                            z.Gemarkungsschlüssel = reader["Schlüssel"] as string;
                            z.Flur = reader["Flur"] as string;
                            z.Flurstück = reader["Flurstück"] as string;
                            res.Flurstücksdaten.Add(z);
                        }
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Returns the text after the last '#', or the name unchanged if it has none: "#Auftrag"
        /// gives "Auftrag".
        /// </summary>
        private string getname(string name)
        {
            var i = name.LastIndexOf('#');
            if (i >= 0)
            {
                name = name.Substring(i+1);
            }
            return name;
        }

        private int SaveAdresse()
        {
            da.SelectCommand.Connection = GBDB.Connection;
            da.SelectCommand.Transaction = VELVORA.Core.Data.DataBase.Transaction;
            if (da.UpdateCommand != null)
            {
                da.UpdateCommand.Connection = GBDB.Connection;
                da.UpdateCommand.Transaction = VELVORA.Core.Data.DataBase.Transaction;
            }
            da.Update(table);
            return GBDB.Instance.ExecuteScalar<int> ("Select coalesce(Scope_Identity(),@@IDENTITY)");
        }

        /// <summary>
        /// Loads an empty schema via ID=-1 and adds one new row per element; Sortierung counts 0,
        /// 1, 2 in list order, which Read sorts by. Telephone, fax and mobile entries also store
        /// the result of GetFormatedNumber in _Wert.
        /// </summary>
        private void SaveKommunikationsDaten(Adressdaten Adresse, int adressID)
        {
            DataTable t = new DataTable();
            using (var da = GBDB.Instance.CreateDataAdapter("select * from GBAdresseKommunikation where ID=-1", d => { new CommandBuilder(d); }))
            {
                da.Fill(t);
                int sort = 0;
                foreach (KommunikationsElement k in Adresse.Kommunikationsdaten)
                {
                    DataRow r = t.NewRow();
                    r["#Adresse"] = adressID;
                    r["Typ"] = (int)k.Typ;
                    r["Sortierung"] = sort++;
                    r["Wert"] = k.Wert;
                    r["Name"] = k.Name;
                    if (k.Typ == Kommunikationstyp.Telefon || k.Typ == Kommunikationstyp.Fax || k.Typ == Kommunikationstyp.Handy)
                    {
                        r["_Wert"] = manager.GetFormatedNumber(r["Wert"].ToString());
                    }
                    t.Rows.Add(r);
                }
                da.Update(t);
            }
        }

        /// <summary>
        /// Adds a link only when no row in t, whether already stored or added earlier in this loop,
        /// has the same Auftrag and Adresstyp, so repeated input pairs are written once; existing
        /// links are neither changed nor deleted.
        /// </summary>
        private static void SaveAuftragszuordnung(Adressdaten Adresse, int adressID)
        {
            DataTable t = new DataTable();
            using (var da = GBDB.Instance.CreateDataAdapter("select * from GBAuftragAdresse where #Adresse = " + adressID.ToString(), d => new CommandBuilder(d))) {
                da.Fill(t);
                foreach (Auftragszuordnung z in Adresse.Auftragsdaten)
                {
                    DataRow r = t.NewRow();
                    r["#Adresse"] = adressID;
                    r["#Auftrag"] = z.Auftrag;
                    r["#Adresstyp"] = z.Adresstyp;
                    r["Bemerkung"] = z.Info;

                    DataRow[] existing = t.Select(string.Format("[#Auftrag] = {0} and [#Adresstyp] = {1}", z.Auftrag, z.Adresstyp));
                    if (existing.Length == 0)
                        t.Rows.Add(r);
                }
                da.Update(t);
            }
        }

        /// <summary>
        /// Cache of Gemarkung key and ID, filled once per instance by LoadGemarkungen and extended
        /// when SaveFlurstücksZuordnung creates a Gemarkung.
        /// </summary>
        private DataTable Gemarkungen = null;
        private void LoadGemarkungen()
        {
            if (Gemarkungen == null)
            {
                Gemarkungen = new DataTable();
                using (var da = GBDB.Instance.CreateDataAdapter("select Schlüssel, ID from GBGemarkung where schlüssel is not null"))
                {
                    da.Fill(Gemarkungen);
                }
            }
        }

        /// <summary>
        /// Needs LoadGemarkungen to have run first, since it reads the Gemarkungen cache. Each key
        /// is resolved to an ID from the cache, or created with CreateGemarkung and added to the
        /// cache so later entries with that key reuse it; a link is skipped when one with the same
        /// Auftrag, Gemarkung, Flur and Flurstück is already in t.
        /// </summary>
        private void SaveFlurstücksZuordnung(Adressdaten Adresse, int adressID)
        {
            DataTable t = new DataTable();
            using (var da = GBDB.Instance.CreateDataAdapter("select * from GBAuftragGemarkung where #Adresse = " + adressID.ToString(), d => new CommandBuilder(d))) {
                da.Fill(t);
                foreach (Flurstückzuordnung z in Adresse.Flurstücksdaten)
                {
                    DataRow r = t.NewRow();
                    r["#Adresse"] = adressID;
                    r["#Auftrag"] = z.Auftrag;

                    DataRow[] g = Gemarkungen.Select(string.Format("Schlüssel='{0}'", z.Gemarkungsschlüssel));
                    if (g.Length > 0)
                    {
                        r["#Gemarkung"] = g[0][1];
                    }
                    else
                    {
                        int iGemarkung = CreateGemarkung(z.Gemarkungsschlüssel);
                        DataRow rGemarkung = Gemarkungen.NewRow();
                        rGemarkung[0] = z.Gemarkungsschlüssel;
                        rGemarkung[1] = iGemarkung;
                        Gemarkungen.Rows.Add(rGemarkung);

                        r["#Gemarkung"] = iGemarkung;
                    }

                    r["Flur"] = z.Flur;
                    r["Flurstück"] = z.Flurstück;
                    
                    DataRow[] existing = t.Select(string.Format("[#Auftrag] = {0} and [#Gemarkung] = {1} and [Flur] = '{2}' and [Flurstück] = '{3}'", z.Auftrag, r["#Gemarkung"], EscapeFilterValue(z.Flur), EscapeFilterValue(z.Flurstück)));
                    if (existing.Length == 0)
                        t.Rows.Add(r);
                }
                da.Update(t);
            }
        }

        /// <summary>
        /// Doubles single quotes for DataTable.Select string literals: "12'3" becomes "12''3"; null
        /// stays null.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// id starts at -1, meaning a new address. With checkSchonVorhanden, the result of
        /// CheckDoppelteAdressen decides: 0 cancels and returns null, and a positive ID reuses that
        /// address, so only order and parcel links are added while address and communication data
        /// are not written. All writes share one transaction, which is rolled back and the
        /// exception rethrown on any failure; the ID is returned boxed.
        /// </summary>
        public object Save(Adressdaten Adresse, bool checkSchonVorhanden, Form parentForm)
        {
            DataRow r = createDataRow(Adresse);
            int id = -1;
            if (checkSchonVorhanden)
                id = GBAdresse.CheckDoppelteAdressen(parentForm, r, true);
            
            if (id == 0) //Vorgang abbrechen            
                return null;

            GBDB.Instance.BeginTransaction();
            try
            {
                if (id < 0)
                {
                    // The real identity replaces the temporary negative ID in the row before the
                    // word list is built from it.
                    r["ID"] = id = SaveAdresse();
                    manager.SetAdressWortListe(r, true);
                    SaveKommunikationsDaten(Adresse, id);
                }

                SaveAuftragszuordnung(Adresse, id);
                LoadGemarkungen();
                SaveFlurstücksZuordnung(Adresse, id);

                GBDB.Instance.CommitTransaction();

                return id;
            }
            catch (Exception ex)
            {
                GBDB.Instance.RollbackTransaction();
                throw ex;
            }
        }

        /// <summary>
        /// Inserts a Gemarkung using the key as both Name and Schlüssel and returns the new
        /// identity from the same command batch.
        /// </summary>
        private int CreateGemarkung(string schlüssel)
        {
            string cmd = "INSERT INTO GBGemarkung(Name,Schlüssel)VALUES(?,?);SELECT coalesce(Scope_Identity(),@@IDENTITY)";
            var command = GBDB.Instance.CreateCommand(cmd);
            command.Parameters.Add(GBDB.Instance.CreateParameter (schlüssel));
            command.Parameters.Add(GBDB.Instance.CreateParameter(schlüssel));
            return Convert.ToInt32(command.ExecuteScalar());
        }

        /// <summary>
        /// Clears the shared table and fills a new row from same-named Adressdaten fields, skipping
        /// read-only columns and null fields. Required, non-auto-increment columns that are still
        /// null get 0 converted to the column type, e.g. 0 for int, false for bit, "0" for text.
        /// The row is added to the table so SaveAdresse inserts it.
        /// </summary>
        private DataRow createDataRow(Adressdaten Adresse)
        {
            table.Rows.Clear();
            DataRow r = table.NewRow();
            foreach (DataColumn c in table.Columns)
            {
                if (c.ReadOnly == false)
                {
                    FieldInfo fi = Adresse.GetType().GetField(getname(c.ColumnName));
                    if (fi != null)
                    {
                        object val = fi.GetValue(Adresse);
                        if (val != null)
                        {
                            r[c] = val;
                        }
                    }
                    if (c.AllowDBNull == false && c.AutoIncrement == false)
                    {
                        if (r.IsNull(c))
                        {
                            r[c] = Convert.ChangeType(0, c.DataType);
                        }
                    }
                }
            }
            table.Rows.Add(r);

            return r;
        }

        #region IDisposable Members
        /// <summary>
        /// Dispose(true) frees the adapter and manager once; the finalizer calls Dispose(false),
        /// which only sets disposed.
        /// </summary>
        bool disposed=false;
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if(!this.disposed){
                if(disposing){
                    if (da != null)
                    {
                        da.Dispose();
                    }
                    if (manager != null)
                    {
                        manager.Dispose ();
                    }
                }
                this.disposed=true;
            }
        }
        #endregion

        ~AdressenImport()
        {
            Dispose(false);
        }
    }
}
