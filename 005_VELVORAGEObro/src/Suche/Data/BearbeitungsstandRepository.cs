/*
 * Keeps an in-memory table of processing-state criteria, checks each row for the fields its Status
 * needs, and clears the fields it does not need. When a row changes, RowChanging calls
 * CheckDataRowForErrors, which throws to reject the change. RowChanged then calls
 * NullUnneededValues. Both methods take their rules from CheckStatusFields. GetDataSetString saves
 * the table as XML with schema, and LoadFromDataSet reads such XML back, renaming older column
 * names before it copies the columns both tables share.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Generic;
using System.Linq;
using VELVORA.GEObüro.Suche.Enums;

namespace VELVORA.GEObüro.Suche.Data
{
    public class BearbeitungsstandRepository
    {
        /// <summary>
        /// Statuses tied to a time range. Only these make Zeitbereich required, and NeedsDatum
        /// tests membership here.
        /// </summary>
        private static Status[] dateStatus = 
        {
            Status.KeinVorgangImZeitbereichVorhanden,
            Status.GeplantImZeitbereich,
            Status.StartInZeitbereich,
            Status.FristInZeitbereich,
            Status.EndeInZeitbereich
        };

        public DataTable DataTable { get; }

        /// <summary>
        /// Builds new wrappers on every enumeration. Select() without a filter yields the rows in
        /// their current state. The empty-list fallback applies only when DataTable is null.
        /// </summary>
        public IEnumerable<Bearbeitungsstand> GetBearbeitungsstände => DataTable?.Select().Select(r => new Bearbeitungsstand(r)) ?? new List<Bearbeitungsstand>();

        public BearbeitungsstandRepository()
        {
            // TableOnRowChanged detaches and reattaches through this property, which is why the
            // table from CreateTable is stored here.
            DataTable = CreateTable();
        }

        public DataTable CreateTable()
        {
            var bearbeitungsstandTable = new DataTable();

            var vorgangsartColumn = bearbeitungsstandTable.Columns.Add("#Vorgangsart#Full", typeof(int));
            vorgangsartColumn.AllowDBNull = false;

            var statusColumn = bearbeitungsstandTable.Columns.Add("Status", typeof(int));
            // New rows start with status MindestensEinVorgangVorhanden, which is not in dateStatus
            // and needs no extra fields.
            statusColumn.DefaultValue = Status.MindestensEinVorgangVorhanden;
            statusColumn.AllowDBNull = false;

            bearbeitungsstandTable.Columns.Add("Zeitbereich", typeof(int));
            bearbeitungsstandTable.Columns.Add("Von", typeof(DateTime));
            bearbeitungsstandTable.Columns.Add("Bis", typeof(DateTime));
            bearbeitungsstandTable.Columns.Add("#Adresse", typeof(int));
            bearbeitungsstandTable.Columns.Add("#Benutzer#Bearbeiter", typeof(int));
            bearbeitungsstandTable.Columns.Add("Bemerkung", typeof(string));

            var verknüpfungOderColumn = bearbeitungsstandTable.Columns.Add("Verknüpfung", typeof(int));
            // New rows default to the Verknüpfung member numbered 1.
            verknüpfungOderColumn.DefaultValue = 1;
            verknüpfungOderColumn.AllowDBNull = false;

            // RowChanging fires before a change is committed, so the exception thrown here stops
            // the add or edit of a row that lacks a required field.
            bearbeitungsstandTable.RowChanging += (sender, args) => { CheckDataRowForErrors(args.Row); };
            bearbeitungsstandTable.RowChanged += TableOnRowChanged;

            return bearbeitungsstandTable;
        }

        private void TableOnRowChanged(object sender, DataRowChangeEventArgs e)
        {
            // NullUnneededValues writes to the same row, which raises RowChanged again. Detaching
            // first prevents that recursion. The writes still raise RowChanging, so validation
            // runs on them.
            DataTable.RowChanged -= TableOnRowChanged;
            NullUnneededValues(e.Row);
            DataTable.RowChanged += TableOnRowChanged;
        }

        /// <summary>
        /// Example: status HatBemerkung with Zeitbereich absolut is not a date status, so
        /// ZeitbereichId, Von, Bis, AdresseId and BenutzerBearbeiterId are all set to null, and
        /// only Bemerkung keeps its value.
        /// </summary>
        private void NullUnneededValues(DataRow row)
        {
            var bearbeitungsstand = new Bearbeitungsstand(row);

            // The needs are computed once, before anything is nulled, so clearing ZeitbereichId
            // does not change the decision for Von and Bis.
            CheckStatusFields(bearbeitungsstand.Status, bearbeitungsstand.Zeitbereich, out var needsZeitbereich, out var needsVon, out var needsBis, out var needsAdressat, out var needsBearbeiter, out var needsBemerkung);

            NullUnneededValue(needsZeitbereich, () => bearbeitungsstand.ZeitbereichId = null);
            NullUnneededValue(needsVon, () => bearbeitungsstand.Von = null);
            NullUnneededValue(needsBis, () => bearbeitungsstand.Bis = null);
            NullUnneededValue(needsAdressat, () => bearbeitungsstand.AdresseId = null);
            NullUnneededValue(needsBearbeiter, () => bearbeitungsstand.BenutzerBearbeiterId = null);
            NullUnneededValue(needsBemerkung, () => bearbeitungsstand.Bemerkung = null);
        }

        /// <summary>
        /// Collects one message for each required field that is null and throws them together as a
        /// single Exception.
        /// </summary>
        private void CheckDataRowForErrors(DataRow row)
        {
            var bearbeitungsstand = new Bearbeitungsstand(row);

            CheckStatusFields(bearbeitungsstand.Status, bearbeitungsstand.Zeitbereich, out var needsZeitbereich, out var needsVon, out var needsBis, out var needsAdressat, out var needsBearbeiter, out var needsBemerkung);

            var stringBuilder = new StringBuilder();
            // Empty nullable values box to null, so the null test also catches them. An empty
            // Bemerkung string counts as present.
            AddMissingErrorTo(stringBuilder, needsZeitbereich, bearbeitungsstand.Zeitbereich, nameof(bearbeitungsstand.Zeitbereich));
            AddMissingErrorTo(stringBuilder, needsVon, bearbeitungsstand.Von, nameof(bearbeitungsstand.Von));
            AddMissingErrorTo(stringBuilder, needsBis, bearbeitungsstand.Bis, nameof(bearbeitungsstand.Bis));
            AddMissingErrorTo(stringBuilder, needsAdressat, bearbeitungsstand.AdresseId, nameof(bearbeitungsstand.AdresseId));
            AddMissingErrorTo(stringBuilder, needsBearbeiter, bearbeitungsstand.BenutzerBearbeiterId, nameof(bearbeitungsstand.BenutzerBearbeiterId));
            AddMissingErrorTo(stringBuilder, needsBemerkung, bearbeitungsstand.Bemerkung, nameof(bearbeitungsstand.Bemerkung));

            if (stringBuilder.Length > 0)
            {
                throw new Exception(stringBuilder.ToString());
            }
        }

        private void NullUnneededValue(bool needsValue, Action nullValue)
        {
            if (needsValue)
            {
                return;
            }

            nullValue();
        }

        private void AddMissingErrorTo(StringBuilder stringBuilder, bool needsValue, object value, string errorOnField)
        {
            // For example, a missing Von adds the line 'Von' erforderlich!, with each field on its
            // own line.
            const string errorTemplate = "'{0}' erforderlich!\n";
            if (needsValue && value == null)
            {
                stringBuilder.AppendFormat(errorTemplate, errorOnField);
            }
        }

        public void CheckStatusFields(Status status, Zeitbereich? zeitbereich, out bool needsZeitbereich, out bool needsVon, out bool needsBis, out bool needsAdressat, out bool needsBearbeiter, out bool needsBemerkung)
        {
            needsZeitbereich = NeedsDatum(status);
            // Example: StartInZeitbereich with absolut or relativ requires Zeitbereich, Von and
            // Bis. The same status with any other Zeitbereich, or with none, requires only
            // Zeitbereich.
            var needsFromToAndDate = needsZeitbereich && (zeitbereich == Zeitbereich.absolut || zeitbereich == Zeitbereich.relativ);
            needsBis = needsFromToAndDate;
            needsVon = needsFromToAndDate;
            // Each of these three matches one status value, so at most one of them is true.
            needsAdressat = status == Status.HatAdressat;
            needsBearbeiter = status == Status.HatBearbeiter;
            needsBemerkung = status == Status.HatBemerkung;
        }

        public static bool NeedsDatum(Status status)
        {
            return dateStatus.Contains(status);
        }
        
        public string GetDataSetString()
        {
            var dataSet = new DataSet();
            // The copy is put into the new DataSet, so the live table and its handlers stay
            // detached from it. WriteSchema stores the column types for the load.
            DataTable dataTable = DataTable.Copy();
            dataSet.Tables.Add(dataTable);

            MemoryStream memoryStream = new MemoryStream();
            using (var stream = new StreamWriter(memoryStream, Encoding.Default))
            {
                var xmlWriter = new XmlTextWriter(stream);
                dataSet.WriteXml(xmlWriter, XmlWriteMode.WriteSchema);
            }
            // Only the written bytes are decoded, with the same encoding the writer used; a byte
            // order mark that the writer put first (Mono's default encoding) is no part of the text.
            // The stream is already closed here, and ToArray still works on it.
            return Encoding.Default.GetString(memoryStream.ToArray()).TrimStart('\uFEFF');
        }

        public void LoadFromDataSet(string xmlString)
        {
            // Rows are cleared before parsing, so input that fails to parse leaves the table
            // empty. Any exception is shown in a message box and not passed on.
            DataTable.Clear();

            try
            {
                DataSet dataSet = new DataSet();

                // The string is parsed as a whole XML document. DTDs are rejected, and with no
                // resolver no external resources are fetched.
                using (XmlTextReader reader = new XmlTextReader(xmlString, XmlNodeType.Document, null))
                {
                    reader.DtdProcessing = DtdProcessing.Prohibit;
                    reader.XmlResolver = null;
                    dataSet.ReadXml(reader);
                }

                // Only the first table is imported. XML that holds no table leaves the cleared
                // table empty.
                if (dataSet.Tables.Count > 0)
                {
                    var tableToImport = dataSet.Tables[0];
                    AbwärtsKompatibilität(tableToImport);
                    foreach (DataRow fromRow in tableToImport.Rows)
                    {
                        var toRow = DataTable.NewRow();
                        Copy(tableToImport, fromRow, toRow);
                        // Each Add runs the RowChanging check. A row missing a required field
                        // throws into the catch and ends the import, and the rows added before it
                        // stay in the table.
                        DataTable.Rows.Add(toRow);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        private void Copy(DataTable tableToImport, DataRow fromRow, DataRow toRow)
        {
            foreach (DataColumn column in tableToImport.Columns)
            {
                CopyRowField(fromRow, toRow, column);
            }
        }

        private void CopyRowField(DataRow fromRow, DataRow toRow, DataColumn column)
        {
            // Imported columns that are unknown here are skipped. Columns the import lacks keep
            // the defaults of the new row.
            if (!DataTable.Columns.Contains(column.ColumnName))
                return;

            toRow[column.ColumnName] = fromRow[column];
        }

        private void AbwärtsKompatibilität(DataTable tableToImport)
        {
            // Both older names map to #Vorgangsart#Full. If both are present, only #Vorgangsart is
            // renamed and the other is skipped during the copy.
            if (tableToImport.Columns.Contains("#Vorgangsart"))
            {
                tableToImport.Columns["#Vorgangsart"].ColumnName = "#Vorgangsart#Full";
            }
            else if (tableToImport.Columns.Contains("#VorgangsartFull"))
            {
                tableToImport.Columns["#VorgangsartFull"].ColumnName = "#Vorgangsart#Full";
            }
        }
    }
}
