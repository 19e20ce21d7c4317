/*
 * Strips certain link columns from grid rows that are being copied, so pasting them into another
 * row does not carry those references along. The constructor hooks the PrepareDataObject event on
 * the column initializer's clipboard. Each time that event fires, the handler pulls the copied
 * rows out as a List<object[]> and writes DBNull into the positions of the four listed columns.
 * Dispose unhooks the handler and drops both references; until it is called the handler stays
 * attached.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.GEObüro.Auftrag.Nebenkosten.Dal;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.XtraGrid;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Auftrag.Nebenkosten
{
    public class AuftragNebenkostenClipboardBehavior : IDisposable
    {
        private GridView gridView;
        private AutoGridColumnInitializer autoGridColumnInitializer;
        private bool disposed;

        public AuftragNebenkostenClipboardBehavior(GridView gridView, AutoGridColumnInitializer autoGridColumnInitializer)
        {
            this.gridView = gridView;
            this.autoGridColumnInitializer = autoGridColumnInitializer;

            SubscribeEvents();
        }

        private void SubscribeEvents()
        {
            autoGridColumnInitializer.Clipboard.PrepareDataObject += Clipboard_PrepareDataObject;
        }


        private void UnsubscribeEvents()
        {
            autoGridColumnInitializer.Clipboard.PrepareDataObject -= Clipboard_PrepareDataObject;
        }

        /// <summary>
        /// Data objects without a List&lt;object[]&gt; entry are left unchanged, so copies in other
        /// formats pass through untouched.
        /// </summary>
        private void Clipboard_PrepareDataObject(object dataObject)
        {
            var data = dataObject as DataObject;

            if (data.GetData(typeof(List<object[]>)) is List<object[]> rowObjectsList)
            {
                SetUncopyableColumnsToNull(rowObjectsList);
            }
        }

        private void SetUncopyableColumnsToNull(List<object[]> rowObjectsList)
        {
            // Spaltenindizes ermitteln, Spalten die beim Kopieren (in eine andere Zeile) nicht mitkopiert werden sollen 
            var cloneIndexes = GetUncopyableColumnIndexes(gridView.Columns);

            foreach (var row in rowObjectsList)
            {
                foreach (var cloneIndex in cloneIndexes)
                {
                    // Indexes are the columns' visible positions. A hidden column yields a
                    // negative index, and an index past the end of a short row is skipped as well,
                    // so neither case throws.
                    if (cloneIndex >= 0 && cloneIndex < row.Length)
                    {
                        row[cloneIndex] = DBNull.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Looks up each listed field name in the grid. Names with no matching column are left out,
        /// so the result holds zero to four indexes.
        /// </summary>
        private IEnumerable<Int32> GetUncopyableColumnIndexes(GridColumnCollection columns)
        {
            string[] columnsToGetIndex = new[]
            {
                    "#Vorgang",
                    "_RechnungsdatenArtikelstamm",
                    "#Rechnungsdaten",
                    "#Artikelstamm"
                };

            var cloneIndexes = new List<int>();

            foreach (var columnField in columnsToGetIndex)
            {
                var column = columns.ColumnByFieldName(columnField);

                if (column != null)
                {
                    cloneIndexes.Add(column.VisibleIndex);
                }
            }

            return cloneIndexes;
        }


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the first call with disposing set to true unsubscribes. The finalizer path just
        /// marks the object disposed, and after that a later Dispose() no longer unsubscribes.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed && disposing)
            {
                UnsubscribeEvents();

                autoGridColumnInitializer = null;
                gridView = null;
            }

            disposed = true;
        }

        ~AuftragNebenkostenClipboardBehavior()
        {
            Dispose(false);
        }
    }
}
