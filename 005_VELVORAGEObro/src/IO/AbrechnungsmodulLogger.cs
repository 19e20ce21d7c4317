/*
 * Collects a report body as HTML fragments in a StringBuilder and writes it, wrapped in Header and
 * Footer, to a file under LogPath. The constructor creates that directory, so Write can open files
 * there without further checks. Setting AbrechnungsmodulID looks the module up in GBRechnungsmodul
 * and fills ModulKurzname and ModulName. A typical cycle is to set Header and Footer, append
 * content, call Write with a file name, then call Clear before the next report.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using System.Data.OleDb;
using System.IO;
using System.Text;

namespace VELVORA.GEObüro.IO
{
    public class AbrechnungsmodulLogger
    {
        #region Private Fields

        string header;
        string footer;

        private int abrechnungsmodulID;

        #endregion Private Fields

        #region Public Properties

        public string ModulName { get; private set; }
        public string ModulKurzname { get; private set; }
        /// <summary>
        /// The query runs only when the ID actually changes, so assigning the same value twice
        /// reads nothing. If no row matches, ModulKurzname and ModulName keep the values of the
        /// previous module.
        /// </summary>
        public int AbrechnungsmodulID
        {
            get { return abrechnungsmodulID; }
            set
            {
                if (value != abrechnungsmodulID)
                {
                    abrechnungsmodulID = value;
                    using (OleDbDataReader r = GBDB.Instance.CreateCommand("Select Kurzname, Name from GBRechnungsmodul where id = " + value).ExecuteReader())
                    {
                        if (r.Read())
                        {
                            ModulKurzname = r.GetString(0);
                            ModulName = r.GetString(1);
                        }
                        r.Close();
                    }
                }
            }
        }

        #endregion Public Properties

        #region Private Fields

        private StringBuilder builder = new StringBuilder();

        #endregion Private Fields

        #region Public Constructors

        public AbrechnungsmodulLogger(string path)
        {
            LogPath = path;
            if (!Directory.Exists(LogPath))
                Directory.CreateDirectory(LogPath);
        }

        #endregion Public Constructors

        #region Public Properties

        public string LogPath { get; private set; }
        public string Header { get => header; set => header = value; }
        public string Footer { get => footer; set => footer = value; }
        public int Length
        {
            get { return builder.Length; }
        }

        #endregion Public Properties

        #region Public Methods

        public void Append(string content)
        {
            builder.Append(content);
        }

        /// <summary>
        /// Writes the column name in bold, then the cell value in one paragraph; for column
        /// "Betrag" holding 12 this gives "&lt;P&gt;&lt;STRONG&gt;Betrag:
        /// &lt;/STRONG&gt;12&lt;/P&gt;".
        /// </summary>
        public void AppendCell(System.Data.DataRow r, string column)
        {
            builder.Append(@"<P><STRONG>" + column + @": </STRONG>" + r[column] + "</P>");
        }
        /// <summary>
        /// Puts the column name on its own line and the value between two horizontal rules with a
        /// trailing break, which suits longer multi-line values.
        /// </summary>
        public void AppendCellAsBlock(System.Data.DataRow r, string column)
        {
            builder.Append(@"<P><STRONG>" + column + @":</STRONG></P>");
            builder.Append("<HR style=\"margin:5px;\" >" + r[column] + "<HR style=\"margin:5px;\" ><BR/>");
        }

        /// <summary>
        /// position is a character index into the body built so far and must lie between 0 and
        /// Length.
        /// </summary>
        public void Insert(string content, int position)
        {
            builder.Insert(position, content);
        }

        /// <summary>
        /// Header and Footer are emptied too, so they must be set again after each Clear.
        /// </summary>
        public void Clear()
        {
            header = "";
            footer = "";
            builder.Length = 0;
        }

        /// <summary>
        /// The target file is overwritten, not appended to, and is written in the system's default
        /// ANSI encoding. Header and footer appear only here, not in ToString or Length.
        /// </summary>
        public void Write(string Filename)
        {
            using (StreamWriter write = new StreamWriter(Path.Combine(LogPath, Filename), false, System.Text.Encoding.Default))
            {
                write.Write(header + builder.ToString() + footer);
            }
        }

        /// <summary>
        /// Returns only the body, without Header and Footer.
        /// </summary>
        public override string ToString()
        {
            return builder.ToString();
        }

        #endregion Public Methods
    }
}
