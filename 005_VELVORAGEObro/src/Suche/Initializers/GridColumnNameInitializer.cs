/*
 * Sets readable captions on grid columns whenever the data source changes. Each column's field
 * name is matched case-insensitively against a fixed table, so "adresse#name" becomes "Name" and
 * "GEZAHLT" becomes "gezahlt". Columns not in the table keep their current caption.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace VELVORA.GEObüro.Suche.Initializers
{
    internal class GridColumnNameInitializer
    {
        public GridColumnNameInitializer(GridView gridView)
        {
            gridView.DataSourceChanged += (_, __) =>
            {
                foreach (GridColumn column in gridView.Columns)
                {
                    string name = this.GetCaptionFrom(column.FieldName);
                    // Null means the field name has no entry, so the existing caption stays.
                    if (name != null)
                    {
                        column.Caption = name;
                    }
                }
            };
        }

        private string GetCaptionFrom(string caption)
        {
            // Upper-casing the field name makes the match independent of case. The returned
            // caption decides the final spelling.
            switch (caption.ToUpper())
            {
                case "ADRESSE#NAME":
                    return "Name";
                case "STRAßE":
                    return "Straße";
                case "WEB":
                    return "Web";
                case "ANLEGEDATUM":
                    return "Anlegedatum";
                case "ÄNDERUNGSDATUM":
                    return "Änderungsdatum";
                case "RECHNUNG":
                    return "Rechnung";
                case "ART":
                    return "Art";
                case "MAHNSTUFE":
                    return "Mahnstufe";
                case "SUMME":
                    return "Summe";
                case "GEZAHLT":
                    return "gezahlt";
                case "REST":
                    return "Rest";
                case "STORNIERT":
                    return "storniert";
                case "TAGEBUCH#DATUM":
                    return "Datum";
                case "AUFTRAG":
                    return "Auftrag";
                case "GEMARKUNG":
                    return "Gemarkung";
                default:
                    return null;
            }
        }
    }
}
