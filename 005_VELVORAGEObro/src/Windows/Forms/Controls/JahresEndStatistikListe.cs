/*
 * Prepares a year-end statistics table for display. The constructor maps column keys to translated
 * header texts, and setDataSource adds summary rows before passing the table to the base list. The
 * columns to total are those whose name does not start with "#", whose type is not bool, and that
 * are not "Eingangsjahr". The same column list is reused for the subtotal rows of each Auftragsart
 * group.
 */
using MultiLang;
using System;
using System.Data;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// Jahresendstatistik
    /// </summary>
    class JahresEndStatistikListe : GBBasisListe
    {
        public JahresEndStatistikListe()
        {
            MappingHeaderTextHash.Add("#ADRESSE", ml.ml_string(84, "Katasteramt"));
            
            MappingHeaderTextHash.Add("GESAMT", ml.ml_string(100, "Gesamt"));
            MappingHeaderTextHash.Add("STUNDEN_AUSSEN", ml.ml_string(101, "Stunden aussen"));
            MappingHeaderTextHash.Add("EINGANG", ml.ml_string(102, "Eingang"));
            MappingHeaderTextHash.Add("ERLEDIGT", ml.ml_string(103, "Erledigt"));
            MappingHeaderTextHash.Add("ÖRTLICH", ml.ml_string(104, "Örtlich"));
            MappingHeaderTextHash.Add("IN_ARBEIT", ml.ml_string(106, "in Arbeit"));
            MappingHeaderTextHash.Add("NICHT_IN_ARBEIT", ml.ml_string(107, "nicht in Arbeit"));

            MappingHeaderTextHash.Add("GESAMT_KM/HA", ml.ml_string(108, "Gesamt km/ha"));
            MappingHeaderTextHash.Add("EINGANG_KM/HA", ml.ml_string(109, "Eingang km/ha"));
            MappingHeaderTextHash.Add("ERLEDIGT_KM/HA", ml.ml_string(110, "Erledigt km/ha"));
            MappingHeaderTextHash.Add("ÖRTLICH_KM/HA", ml.ml_string(111, "Örtlich km/ha"));
            MappingHeaderTextHash.Add("IN_ARBEIT_KM/HA", ml.ml_string(112, "in Arbeit km/ha"));
            MappingHeaderTextHash.Add("NICHT_IN_ARBEIT_KM/HA", ml.ml_string(121, "nicht in Arbeit km/ha"));

        }
        public override void setDataSource(DataTable table)
        {
            if (table != null)
            {
                System.Collections.ArrayList cols = new System.Collections.ArrayList();

                foreach (DataColumn col in table.Columns)
                {
                    if (!col.ColumnName.StartsWith("#") 
                        && col.DataType != typeof(bool)
                        && col.ColumnName != "Eingangsjahr")
                    {
                        cols.Add(col.ColumnName);
                    }
                }
                string[] cols2 = (string[])cols.ToArray(typeof(string));                
                AddSumme(table, cols2);

                if (table.Columns.Contains("#Auftragsart"))
                {
                    //Summenzeilen pro Auftragsart

                    cols.Clear();
                    object lastAuftragsart = null;
                    // Only adjacent rows with equal #Auftragsart values form a group, so the rows
                    // must already be ordered by that column. The last row is left out of the
                    // grouping. Example: rows A, A, B plus a last row become A, A, sum(A), B,
                    // sum(B), last.
                    for (int i = 0; i < table.Rows.Count-1; i++)
                    {
                        DataRow row = table.Rows[i];
                        if (i == 0)
                        {
                            lastAuftragsart = row["#Auftragsart"];
                        }
                        else
                        {
                            if (!lastAuftragsart.Equals(row["#Auftragsart"]))
                            {
                                lastAuftragsart = row["#Auftragsart"];
                                DataRow[] p = (DataRow[])cols.ToArray(typeof(DataRow));
                                insertRow(cols2, table, p, i);

                                cols.Clear();
                                // After InsertAt(i), the current row has moved to i+1. Setting i
                                // to that index lets the loop's own increment step past it, so no
                                // row is revisited.
                                i++;
                            }
                        }
                        cols.Add(row);
                    }
                    DataRow[] p2 = (DataRow[])cols.ToArray(typeof(DataRow));
                    // The final group never reaches a change of value, so its subtotal is inserted
                    // here, just before the last row.
                    insertRow(cols2, table, p2, table.Rows.Count - 1);
                }
                // Marks the inserted subtotal rows as unchanged, so they no longer carry the Added
                // state.
                table.AcceptChanges();

            }
            // A null table skips all summing and goes straight to the base list.
            base.setDataSource(table);
        }
        private void insertRow(string[] colNames, DataTable table, DataRow[] addRows, int pos)
        {
            // Builds the subtotal from the given group's rows, over the same column names used for
            // the overall total.
            DataRow row = createSummenRow(colNames, addRows, table);
            table.Rows.InsertAt(row, pos);
        }
    }
}
