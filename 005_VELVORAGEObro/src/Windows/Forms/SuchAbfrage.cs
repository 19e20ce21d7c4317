/*
 * Holds saved search queries and stores them in the database. SuchAbfrage carries a named query
 * with SQL text and a list of Suchkriterium entries, each pairing a control name with its value.
 * SuchabfragenContainer keeps all saved queries and stores them as one XML text in the GBParameter
 * row named 'Suchabfragen', with a static cache for loading. Adding or deleting a query writes the
 * whole container back and clears the cache flag. SuchInfo bundles a join, a where clause, two
 * flags and an optional table name for one search condition.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using VELVORA;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.Core.Forms;
using VELVORA.GEObüro;
using VELVORA.GEObüro.ML;
using System.Xml;
using System.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms
{
	public class SuchAbfrage
	{
        public SuchAbfrage(string name, string typ, ArrayList kriterien, string sqlStatement, bool einfacheSucheActive)
        {
            this.AbfrageName = name;
            this.AbfrageTyp = typ;
            this.Kriterien = kriterien;
            // The user id is taken from GBForm when the query is created, not passed in by the
            // caller.
            this.UserID = GBForm.UserID;
            this.SQLStatement = sqlStatement;
            this.EinfacheSucheActive = einfacheSucheActive;

        }

        public SuchAbfrage()
        {
        }

        public string AbfrageName { get; set; }

        public string AbfrageTyp { get; set; }

        public int UserID { get; set; }

        public ArrayList Kriterien { get; set; }

        public string SQLStatement { get; set; }

        public string GetSQLStatement()
        {
            // $MID$ in the stored SQL is replaced at call time by the current employee id, so a
            // saved query uses whoever runs it; SQLStatement itself is not changed.
            return SQLStatement.Replace("$MID$", GEObüroMain.MitarbeiterID.ToString());
        }

        public string CalculatedSQLStatement { get; set; }

        public bool EinfacheSucheActive { get; set; }

        public object getControlValue(string controlName)
        {
            // Returns the value of the first criterion whose control name matches, or null when
            // none does. Null entries in the list are skipped by the ?. check.
            foreach (Suchkriterium kriterium in Kriterien)
            {
                if (kriterium?.ControlName == controlName)
                {
                    return kriterium.ControlValue;
                }
            }

            return null;
        }

        public override string ToString()
        {
            return AbfrageName;
        }
    }

    /// <summary>
    /// The ArrayLists are untyped, so every concrete type that may appear in them is declared here
    /// for XmlSerializer to write and read.
    /// </summary>
    [XmlInclude(typeof(Suchkriterium))]
    [XmlInclude(typeof(SuchAbfrage)), XmlInclude(typeof(GBSuche.SerializableAuftragsfilterItem)), XmlInclude(typeof(UmkreisObjekt))]
    public class SuchabfragenContainer
    {
        private System.Collections.ArrayList _suchAbfragen;

        public SuchabfragenContainer()
        {
            _suchAbfragen = new System.Collections.ArrayList();
        }

        public System.Collections.ArrayList GespeicherteAbfragen
        {
            get { return _suchAbfragen; }
            set { _suchAbfragen = value; }
        }

        public bool addSuchabfrage(SuchAbfrage abfrage)
        {
            return addSuchabfrage(abfrage, true);
        }

        public bool addSuchabfrage(SuchAbfrage abfrage, bool mitFrage)
        {
            bool sucAbfrageÜberschrieben = false;
            // Names are compared case-sensitively. The loop continues after a match, so every
            // entry with the same name is asked about and replaced, and a single "No" returns
            // false without saving.
            for (int i = 0; i < _suchAbfragen.Count; i++)
            {
                if (((SuchAbfrage) _suchAbfragen[i]).AbfrageName == abfrage.AbfrageName)
                {
                    DialogResult diagRes = DialogResult.Yes;
                    if (mitFrage)
                        diagRes = MessageBox.Show(string.Format(ml.ml_string(2486, "Soll die bereits vorhandene Abfrage mit dem Namen '{0}' überschrieben werden?"), abfrage.AbfrageName), ml.ml_string(2487, "Überschreiben?"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (diagRes == DialogResult.Yes)
                    {
                        _suchAbfragen[i] = abfrage;
                        sucAbfrageÜberschrieben = true;
                    }
                    else
                        return false;
                }
            }
            // A name that was not found is appended; in both cases the whole container is saved.
            if (!sucAbfrageÜberschrieben)
                _suchAbfragen.Add(abfrage);
            saveSuchabfragenContainer(this);
            return true;
        }

        public bool deleteSuchabfrage(string abfrageName)
        {
            for (int i = 0; i < _suchAbfragen.Count; i++)
            {
                if (((SuchAbfrage) _suchAbfragen[i]).AbfrageName == abfrageName)
                {
                    // Only the first entry with the name is removed, and the change is saved at
                    // once.
                    _suchAbfragen.RemoveAt(i);
                    saveSuchabfragenContainer(this);
                    return true;
                }
            }
            return false;
        }

        public static bool CacheSuchabfragen = false;
        static SuchabfragenContainer SuchabfragenContainerCache;

        public static SuchabfragenContainer GetSuchAbfragenContainerFromDatabase()
        {
            // The cache is used only while CacheSuchabfragen is true. saveSuchabfragenContainer
            // sets it to false, so the first load after a save reads the database again.
            if (CacheSuchabfragen && SuchabfragenContainerCache != null)
                return SuchabfragenContainerCache;

            // The flag is set before reading so this load's result is stored in the cache. A null
            // or empty stored value returns a new empty container, which is not cached.
            CacheSuchabfragen = true;

            string abfragen = GBDB.Instance.ExecuteScalar<string>("SELECT Wert FROM GBParameter WHERE Name = 'Suchabfragen'");

            if (string.IsNullOrEmpty(abfragen))
                return new SuchabfragenContainer();
            XmlReader tr = new XmlTextReader(abfragen.ToString(), XmlNodeType.Document, null) { DtdProcessing = DtdProcessing.Prohibit };
            XmlSerializer reader = VELVORA.Core.Xml.Serializer.CreateXmlSerializer<SuchabfragenContainer>();
            var result = (SuchabfragenContainer) reader.Deserialize(tr);

            SuchabfragenContainerCache = CacheSuchabfragen ? result : null;

            return result;
        }

        public static void saveSuchabfragenContainer(SuchabfragenContainer such)
        {
            MemoryStream ms = new MemoryStream();
            var writer = VELVORA.Core.Xml.Serializer.CreateXmlSerializerByObject(such);
            var sw = new StreamWriter(ms, Encoding.Default);
            writer.Serialize(sw, such);
            sw.Close();

            // Only the written bytes are decoded, with the same encoding the writer used; a byte
            // order mark that the writer put first (Mono's default encoding) is no part of the text.
            string xml = Encoding.Default.GetString(ms.ToArray()).TrimStart('\uFEFF');

            // The UPDATE runs first. If no row changed, the same command and parameters are reused
            // as an INSERT whose column order Wert, Name matches the parameter order.
            var command = GBDB.Instance.CreateCommand("UPDATE GBParameter SET Wert=? WHERE Name=?");
            // LongVarChar with a size of int.MaxValue lets the stored XML be of any length that
            // the type allows.
            command.Parameters.Add("value", System.Data.OleDb.OleDbType.LongVarChar, int.MaxValue).Value = xml;
            command.Parameters.Add(GBDB.Instance.CreateParameter("Suchabfragen"));

            if (command.ExecuteNonQuery() < 1)
            {
                command.CommandText = "INSERT INTO GBParameter (Wert, Name) VALUES (?,?)";
                command.ExecuteNonQuery();
            }

            // Clearing the flag makes the next load read the database instead of the cached
            // container.
            CacheSuchabfragen = false;
        }
    }

    public class SuchInfo
    {
        public readonly string join;
        public readonly string where;
        public readonly bool obligatorisch;
        public readonly bool invers;

        public string TableName { get; private set; }

        public SuchInfo(string join, string where, bool obligatorisch = false, bool invers = false, string tableName = null)
        {
            this.join = join;
            this.where = where;
            this.obligatorisch = obligatorisch;
            this.invers = invers;
            this.TableName = tableName;
        }
    }

    public class Suchkriterium
    {
        public Suchkriterium()
        {
        }

        public Suchkriterium(string controlName, object controlValue)
        {
            ControlName = controlName;
            ControlValue = controlValue;
        }

        public string ControlName { get; set; }

        public object ControlValue { get; set; }
    }
}
