using System;
using System.Collections.Generic;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Forms;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    /// <summary>
    /// Diese Klasse erstellt ein Repository für Spalten auf Basis des Typs
    /// einer anderen Spaltes. Spezifisch für DXGrid.
    /// </summary>
    public class DynamicColumnRepositories
    {
        private readonly GridView gridView;
        private readonly string spaltenName;
        private readonly string typSpaltenName;
        private readonly AutoGridColumnManager autoGridColumnManager;
        private readonly string[] tabellenNamen;
        private Dictionary<string, RepositoryItem> repoItems;

        /// <summary>
        /// Erstellt eine Klasse für die Vorbereitung dynamischer Spalten, basierend auf einer Typ-Spalte
        /// </summary>
        /// <param name="gridView">Die gewünschte GridView</param>
        /// <param name="spaltenName">Der Name der Spalte, für die dynamisch Repositories ausgewählt werden sollen</param>
        /// <param name="typSpaltenName">Der Name der Spalte, auf deren Basis die Repos gewählt werden sollen</param>
        /// <param name="autoGridColumnManager">Der AutoGridColumnManager der GridView</param>
        /// <param name="tabellenNamen">Die Tabellen-Tags, die aus dieser Spalte abgeleitet werden können sollten</param>
        public DynamicColumnRepositories(GridView gridView, string spaltenName, string typSpaltenName,
                                         AutoGridColumnManager autoGridColumnManager, string[] tabellenNamen)
        {
            // The handler is attached before the fields are set; the event fires only later, so it
            // does not see uninitialized values.
            gridView.CustomRowCellEdit += CustomRowCellEdit;
            this.gridView = gridView;
            this.spaltenName = spaltenName;
            this.typSpaltenName = typSpaltenName;
            this.autoGridColumnManager = autoGridColumnManager;
            this.tabellenNamen = tabellenNamen;
            this.repoItems = CreateRepositoryItems();
        }

        private Dictionary<string, RepositoryItem> CreateRepositoryItems()
        {
            var dict = new Dictionary<string, RepositoryItem>();
            foreach (var tabellenName in tabellenNamen)
            {
                // The repository tag comes from the table name with "GB" replaced by "#", for
                // example "GBAdresse" becomes "#Adresse"; every occurrence is replaced.
                string tag = tabellenName.ToString().Replace("GB", "#");
                var repoItem = autoGridColumnManager.GetRepositoryItem(tag);
                // Duplicate table names make Add throw ArgumentException.
                dict.Add(tabellenName, repoItem);
            }

            return dict;
        }

        private void CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            // The editor is only replaced for the dynamic column; every other column keeps its
            // default editor.
            if (e.Column.FieldName == spaltenName)
            {
                var tableType = ((GridView)sender).GetRowCellValue(e.RowHandle, typSpaltenName);
                if (tableType != null)
                {
                    var tableName = tableType.ToString();
                    // Rows whose type value has no entry keep the column's default editor.
                    if (repoItems.TryGetValue(tableName, out var repoItem))
                    {
                        e.RepositoryItem = repoItem;
                    }
                }
            }
        }
    }
}
