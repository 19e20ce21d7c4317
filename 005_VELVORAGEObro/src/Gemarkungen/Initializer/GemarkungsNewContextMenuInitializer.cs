/*
 * Adds one shared context menu with a single "Eingabe löschen" entry to a set of lookup editors,
 * each tagged with its location level. When the entry is clicked, the handler finds the editor the
 * menu was opened on. It then walks down the level order from that editor's level to find the
 * nearest lower-level editor that has a row selected. That row is assigned to the shared location
 * object's SelectedDataRow. The menu does not open on an editor whose EditValue is null.
 */
using DevExpress.XtraEditors;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using VELVORA.GEObüro.Gemarkungen.Data;
using VELVORA.GEObüro.Gemarkungen.Data.Models;
using VELVORA.Ressource;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Gemarkungen.Initializer
{
    public class GemarkungsNewContextMenuInitializer
    {
        private readonly GemarkungLocation gemarkungLocation;
        private readonly LookUpEdit[] lookUpEdits;

        /// <summary>
        /// Every editor's Tag must hold a BaseGemarkungsRepository.Typen value, because the casts
        /// here treat it as the editor's level.
        /// </summary>
        public GemarkungsNewContextMenuInitializer(GemarkungLocation gemarkungLocation, params LookUpEdit[] lookUpEdits)
        {
            this.lookUpEdits = lookUpEdits;
            this.gemarkungLocation = gemarkungLocation;
            // A single menu instance serves all editors, so the handlers read the clicked editor
            // from SourceControl instead of keeping a reference to it.
            var cms = CreateContextMenuStrip();
            foreach (var lookUpEdit in lookUpEdits)
            {
                lookUpEdit.Properties.ContextMenuStrip = cms;
            }
        }

        private ContextMenuStrip CreateContextMenuStrip()
        {
            var contextMenuStrip = new ContextMenuStrip();
            var eingabeLöschenToolStrip = CreateEingabeLöschenToolStrip();
            contextMenuStrip.Items.Add(eingabeLöschenToolStrip);
            contextMenuStrip.AutoSize = true;
            contextMenuStrip.Opening += contextMenuStrip_Opening;
            return contextMenuStrip;
        }

        private ToolStripButton CreateEingabeLöschenToolStrip()
        {
            var eingabeLöschenToolStripMenuItem = new ToolStripButton()
            {
                AutoSize = true,
                Width = 188,
                Text = ml.ml_string(4876, "Eingabe löschen (<Strg> + <Entf>)"),
                Image = Icons16.Delete_Red_16x16,
            };
            eingabeLöschenToolStripMenuItem.Click += eingabeLöschenCtrlEntfToolStripMenuItem_Click;
            return eingabeLöschenToolStripMenuItem;
        }

        /// <summary>
        /// Matches on the Tag level, and the editor for every level that is asked for must exist,
        /// since First throws when nothing matches.
        /// </summary>
        private LookUpEdit? GetLookUpEdit(BaseGemarkungsRepository.Typen locationType)
        {
            return lookUpEdits.First(lookUpEdit => locationType == (BaseGemarkungsRepository.Typen)lookUpEdit.Tag!);
        }

        /// <summary>
        /// Each step reads the editor for the level one below the current one and stops at the
        /// first selected row or once the level reaches Land. Example: for an editor two levels
        /// above Land, it reads the editor one level down, then the Land editor if that was empty.
        /// For a Land editor the loop never runs and the result is null.
        /// </summary>
        private DataRow? GetMajorDataRow(LookUpEdit lookupEdit)
        {
            DataRow? row = null;
            for(var locationType = GetGemarkungTyp(lookupEdit); locationType != BaseGemarkungsRepository.Typen.Land && row == null; locationType--)
            {
                var minorLocationType = GetMinorLocationType(locationType);
                var majorLookupEdit = GetLookUpEdit(minorLocationType);
                row = GetDataRow(majorLookupEdit);
            }
            return row;
        }

        /// <summary>
        /// Returns null for an empty or DBNull value, or when no row of the source has that ID. The
        /// data source must be a DataView. The value is put into the filter text as written, so it
        /// must form a valid ID literal.
        /// </summary>
        private static DataRow? GetDataRow(LookUpEdit lookUpEdit)
        {
            DataRow? dataRow = null;
            if (lookUpEdit.EditValue != null && lookUpEdit.EditValue != DBNull.Value)
            {
                var rows = ((DataView)lookUpEdit.Properties.DataSource).ToTable().Select($"[ID]={lookUpEdit.EditValue}");
                if (rows.Length > 0)
                {
                    dataRow = rows[0];
                }
            }

            return dataRow;
        }

        private BaseGemarkungsRepository.Typen GetGemarkungTyp(LookUpEdit edit)
        {
            return (BaseGemarkungsRepository.Typen)edit.Tag;
        }

        /// <summary>
        /// Land has no level below it, so it maps to itself. Every other level maps to its enum
        /// value minus one, which relies on the levels being consecutive numbers.
        /// </summary>
        private BaseGemarkungsRepository.Typen GetMinorLocationType(BaseGemarkungsRepository.Typen locationType)
        {
            var minorLocationType = BaseGemarkungsRepository.Typen.Land;
            if (locationType !=  BaseGemarkungsRepository.Typen.Land)
            {
                minorLocationType = locationType - 1;
            }
            return minorLocationType;
        }

        /// <summary>
        /// The editor's own EditValue is not changed here. Only the location's SelectedDataRow is
        /// set, to the nearest row selected below this editor's level, which can be null.
        /// </summary>
        private void eingabeLöschenCtrlEntfToolStripMenuItem_Click(object? sender, EventArgs e)
        {
            var lookupEdit = (LookUpEdit)((ContextMenuStrip)((ToolStripItem)sender!).Owner!).SourceControl!;
            gemarkungLocation.SelectedDataRow = GetMajorDataRow(lookupEdit);
        }

        /// <summary>
        /// Cancelling when EditValue is null keeps the entry from being offered for an editor with
        /// nothing in it.
        /// </summary>
        private void contextMenuStrip_Opening(object? sender, CancelEventArgs e)
        {
            if (((ContextMenuStrip)sender!).SourceControl is LookUpEdit lookUpEdit)
            {
                e.Cancel = lookUpEdit.EditValue == null;
            }
        }
    }
}
