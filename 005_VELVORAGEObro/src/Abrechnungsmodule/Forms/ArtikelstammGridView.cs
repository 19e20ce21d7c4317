/*
 * Adds the rows selected in a grid to a billing list, either through the executor interface or by
 * pressing Ctrl+Enter on the grid. The delegates passed in turn each selected row into an ID and a
 * module ID. The calculation object then adds a position for each one, and the first position
 * added gets focus in the list. The calculation's adding flag stays true for the whole loop and is
 * reset even if an add throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Abrechnungsmodule.Base;

namespace VELVORA.GEObüro.Abrechnungsmodule.Forms
{
    public class ArtikelstammGridView : IExecutor
    {
        private Func<object, string> getGuid;
        private Func<object, int> getRechnungsmodulId;
        private IAddBerechnung berechnung;
        private AbrechnungsartenListe abrechnungsartenListe;
        private GridView gridView;

        public bool ExecuteOnDoubleClick => true;

        public ArtikelstammGridView(GridView gridView, IAddBerechnung berechnung, AbrechnungsartenListe abrechnungsartenList, Func<object, string> getGuid, Func<object, int> getRechnungsmodulId)
        {
            this.getRechnungsmodulId = getRechnungsmodulId;
            this.getGuid = getGuid;
            this.gridView = gridView;
            this.berechnung = berechnung;
            this.abrechnungsartenListe = abrechnungsartenList;
            this.gridView.KeyDown += GridView_KeyDown;
        }

        private void GridView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.Return)
            {
                // Ctrl+Enter passes a null table name, which never equals "GBArtikelLabel", so
                // this always reaches AddAuswahlToList.
                Execute(null, null);
            }
        }

        private void AddAuswahlToList()
        {
            // Commits the list's pending edit before new positions are added to it.
            abrechnungsartenListe.CommitCurrentEdit();
            var rowHandles = gridView.GetSelectedRows();
            // With three rows selected, isAddingMany is true and one Rebuild runs after the loop.
            // With a single row, no rebuild happens.
            var isAddingMany = rowHandles.Length > 1;
            var positions = new List<AbrechnungsartBerechnung>();
            berechnung.IsAddingAuswahlToList = true;
            try
            {
                foreach (var rowHandle in rowHandles)
                {
                    var row = gridView.GetRow(rowHandle);
                    var uniqueId = getGuid(row);
                    var rechnungsmodulId = getRechnungsmodulId(row);
                    var position = berechnung.AddBerechnungToList(uniqueId, rechnungsmodulId, isAddingMany);
                    positions.Add(position);
                }
                if (isAddingMany)
                {
                    abrechnungsartenListe.AbrechnungsHelper.Rebuild();
                }
            }
            finally
            {
                berechnung.IsAddingAuswahlToList = false;
            }
            // If no rows are selected, the loop adds nothing and the list's focus stays unchanged.
            if (positions.Count > 0)
            {
                var position = positions.First();
                abrechnungsartenListe.FocusRow(position);
                abrechnungsartenListe.FocusFirstWritableColumn();
            }
        }

        #region IExecutor Members

        public bool CanExecute(string fieldName)
        {
            return fieldName == "#Artikelstamm";
        }

        public void Execute(string tableName, object id)
        {
            // The selection is added for any table other than "GBArtikelLabel", including null.
            // The id argument is not used.
            if (tableName != "GBArtikelLabel")
            {
                AddAuswahlToList();
            }
        }

        #endregion
    }
}
