/*
 * Builds the popup's grid and buttons in code, with no designer file. Init must hand over the
 * template repository before RefreshData can load and bind anything; until then the grid stays
 * empty and adding does nothing. The add button gathers the ticked templates and raises
 * AddingAnsatzvorlagen, and the cancel button only raises Cancelling, so the host decides what
 * closes the popup. Through ISettingsItem, SaveSettings serializes the grid layout to bytes, and
 * RestoreSettings applies such bytes; both keep the last bytes in layoutCache, which
 * RestoreSettingsFromCache applies again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Contracts.Settings;
using VELVORA.GEObüro.Abrechnungsmodule.Models;

namespace VELVORA.GEObüro.Abrechnungsmodule.Forms
{
    /// <summary>
    /// Popup content for adding estimate templates: the templates with a tick each, and buttons to
    /// add the ticked ones or to cancel. The grid layout is kept as a setting; between popups it is
    /// held in a cache and put back each time the popup opens.
    /// </summary>
    public class AddAnsatzvorlageControl : XtraUserControl, ISettingsItem
    {
        private readonly GridControl gridControlAnsatzvorlagen;
        private readonly GridView gridViewAnsatzvorlagen;
        /// <summary>
        /// Null until Init; RefreshData and the add button then act as if there were no templates.
        /// </summary>
        private IGenericItemDataTableRepository<Ansatzvorlage> repository;
        /// <summary>
        /// Null until the first SaveSettings or a successful RestoreSettings, so
        /// RestoreSettingsFromCache changes nothing before then.
        /// </summary>
        private byte[] layoutCache;

        public event EventHandler Cancelling;
        public event EventHandler<EventArgs<IEnumerable<Ansatzvorlage>>> AddingAnsatzvorlagen;

        public AddAnsatzvorlageControl()
        {
            gridControlAnsatzvorlagen = new GridControl { Name = "gridControlAnsatzvorlagen", Dock = DockStyle.Fill };
            gridViewAnsatzvorlagen = new GridView { Name = "gridViewAnsatzvorlagen", GridControl = gridControlAnsatzvorlagen };
            gridControlAnsatzvorlagen.MainView = gridViewAnsatzvorlagen;
            // The check editor is registered with the grid so that the Auswahl column can use it
            // as its editor.
            var repositoryItemCheckEditAuswahl = new RepositoryItemCheckEdit { Name = "repositoryItemCheckEditAuswahl" };
            gridControlAnsatzvorlagen.RepositoryItems.Add(repositoryItemCheckEditAuswahl);
            // With AutoPopulateColumns off, only the four columns below are shown, not every
            // public property of Ansatzvorlage.
            gridViewAnsatzvorlagen.OptionsBehavior.AutoPopulateColumns = false;
            gridViewAnsatzvorlagen.Columns.AddRange(new GridColumn[]
            {
                new GridColumn { Caption = "Auswahl", FieldName = nameof(Ansatzvorlage.Auswahl), ColumnEdit = repositoryItemCheckEditAuswahl, Visible = true, VisibleIndex = 0, Width = 50 },
                CreateReadOnlyColumn("Ansatz", nameof(Ansatzvorlage.AnsatzNr), 1),
                CreateReadOnlyColumn("Name", nameof(Ansatzvorlage.AnsatzName), 2),
                CreateReadOnlyColumn("Geändert am", nameof(Ansatzvorlage.GeändertAm), 3),
            });

            var simpleButtonHinzufügen = new SimpleButton { Name = "simpleButtonHinzufügen", Text = "Hinzufügen", Width = 90 };
            var simpleButtonAbbrechen = new SimpleButton { Name = "simpleButtonAbbrechen", Text = "Abbrechen", Width = 90 };
            // With right-to-left flow, the first control added (Abbrechen) sits at the right edge
            // and Hinzufügen sits to its left.
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.AddRange(new Control[] { simpleButtonAbbrechen, simpleButtonHinzufügen });
            // The filling grid is added before the bottom panel, so the panel is docked first and
            // the grid takes the space that remains.
            Controls.Add(gridControlAnsatzvorlagen);
            Controls.Add(buttons);

            simpleButtonHinzufügen.Click += (_, __) => OnAddingAnsatzvorlagen();
            simpleButtonAbbrechen.Click += (_, __) => Cancelling?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Only the Auswahl column stays editable; columns built here set both AllowEdit off and
        /// ReadOnly on.
        /// </summary>
        private static GridColumn CreateReadOnlyColumn(string caption, string fieldName, int visibleIndex)
        {
            var column = new GridColumn { Caption = caption, FieldName = fieldName, Visible = true, VisibleIndex = visibleIndex, Width = 120 };
            column.OptionsColumn.AllowEdit = false;
            column.OptionsColumn.ReadOnly = true;
            return column;
        }

        /// <summary>
        /// Only stores the repository; nothing is loaded until RefreshData.
        /// </summary>
        public void Init(IGenericItemDataTableRepository<Ansatzvorlage> repository)
        {
            this.repository = repository;
        }

        /// <summary>
        /// Reads the templates again; every tick starts cleared.
        /// </summary>
        public void RefreshData()
        {
            if (repository == null)
                return;
            repository.Load();
            // Binds the repository's Items, which are also the objects whose Auswahl the add
            // button reads.
            gridControlAnsatzvorlagen.DataSource = repository.Items;
        }

        private void OnAddingAnsatzvorlagen()
        {
            // Commits a tick still held in the open cell editor; without this, the last click
            // would not yet be in Auswahl.
            gridViewAnsatzvorlagen.CloseEditor();
            // ToList takes a snapshot: with three templates of which two are ticked, handlers get
            // a fixed list of those two.
            var ausgewählt = (repository?.Items ?? Enumerable.Empty<Ansatzvorlage>()).Where(v => v.Auswahl).ToList();
            // With nothing ticked, no event is raised and the popup stays as it is.
            if (ausgewählt.Count == 0)
                return;
            AddingAnsatzvorlagen?.Invoke(this, new EventArgs<IEnumerable<Ansatzvorlage>>(ausgewählt));
        }

        public void RestoreSettingsFromCache()
        {
            RestoreSettings(layoutCache);
        }

        #region ISettingsItem

        string ISettingsItem.Name => Name;

        string ISettingsItem.Control => gridControlAnsatzvorlagen.Name;

        /// <summary>
        /// Only stored for the settings infrastructure; this control never reads it.
        /// </summary>
        object ISettingsItem.Tag { get; set; }

        public void RestoreSettings(object data)
        {
            // Anything but a non-empty byte array, null included, is ignored and leaves both the
            // layout and the cache unchanged.
            if (!(data is byte[] layout) || layout.Length == 0)
                return;
            layoutCache = layout;
            using (var stream = new MemoryStream(layout))
            {
                gridViewAnsatzvorlagen.RestoreLayoutFromStream(stream);
            }
        }

        public bool CanSaveSettings() => true;

        /// <summary>
        /// Saves the current layout, caches the bytes and returns that same array.
        /// </summary>
        public object SaveSettings()
        {
            using (var stream = new MemoryStream())
            {
                gridViewAnsatzvorlagen.SaveLayoutToStream(stream);
                layoutCache = stream.ToArray();
            }
            return layoutCache;
        }

        #endregion
    }
}
