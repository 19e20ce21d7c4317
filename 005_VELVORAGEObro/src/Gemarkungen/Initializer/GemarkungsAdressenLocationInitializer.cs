/*
 * Drives five cascading lookup editors, for Land, Bezirk, Kreis, Gemeinde and Gemarkung, from the
 * controller's DataTableGemarkung. Each editor's value is two-way bound to the matching id on a
 * shared GemarkungLocation, and each editor lists the rows of its own GemarkungLocationFilter.
 * Every generator except Land's is built on that same GemarkungLocation. Leaving any editor, or
 * the controller showing addresses, resets all five filters. Changes of the location's selected
 * row are raised again as GemarkungLocationChanged, and a shared context menu clears an entry by
 * moving the controller's CurrentLocation to a row from a lower level.
 */
using DevExpress.XtraEditors;
using VELVORA.GEObüro.Gemarkungen.Data;
using VELVORA.GEObüro.Gemarkungen.Data.Models;
using VELVORA.GEObüro.ML;
using VELVORA.Ressource;
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Gemarkungen.Initializer
{
    public class GemarkungsAdressenLocationInitializer
    {
        readonly IGemarkungController gemarkungController;

        readonly LookUpEdit lookUpEditLand;
        readonly LookUpEdit lookUpEditBezirk;
        readonly LookUpEdit lookUpEditKreis;
        readonly LookUpEdit lookUpEditGemeinde;
        readonly LookUpEdit lookUpEditGemarkung;

        /// <summary>
        /// One menu instance serves all five editors, and its SourceControl tells which editor it
        /// was opened on.
        /// </summary>
        ContextMenuStrip contextMenuStrip;

        private GemarkungLocationFilter dataFilterGemarkung;
        private GemarkungLocationFilter dataFilterGemeinde;
        private GemarkungLocationFilter dataFilterKreis;
        private GemarkungLocationFilter dataFilterBezirk;
        private GemarkungLocationFilter dataFilterLand;

        public event EventHandler GemarkungLocationChanged;

        /// <summary>
        /// Holds the ids bound to the five editors and is passed to four of the filter generators,
        /// so their lists can depend on the current choice.
        /// </summary>
        public GemarkungLocation GemarkungLocation { get; private set; }

        public GemarkungsAdressenLocationInitializer(
            IGemarkungController gController,
            LookUpEdit lueLand,
            LookUpEdit lueBezirk,
            LookUpEdit lueKreis,
            LookUpEdit lueGemeinde,
            LookUpEdit lueGemarkung)
        {
            gemarkungController = gController;
            lookUpEditLand = lueLand;
            lookUpEditBezirk = lueBezirk;
            lookUpEditKreis = lueKreis;
            lookUpEditGemeinde = lueGemeinde;
            lookUpEditGemarkung = lueGemarkung;

            // Every editor uses the same handler, and so does the controller's ShowingAdresses
            // event.
            lookUpEditLand.Leave += lookUpEdit_FilterRefresh;
            lookUpEditBezirk.Leave += lookUpEdit_FilterRefresh;
            lookUpEditKreis.Leave += lookUpEdit_FilterRefresh;
            lookUpEditGemeinde.Leave += lookUpEdit_FilterRefresh;
            lookUpEditGemarkung.Leave += lookUpEdit_FilterRefresh;

            gemarkungController.ShowingAdresses += lookUpEdit_FilterRefresh;

            GemarkungLocation = new GemarkungLocation(gController.DataTableGemarkung);
            // Both lambda parameters are ignored, and the event is raised again with this
            // initializer as sender and empty arguments.
            GemarkungLocation.SelectedDataRowChanged += (e, sender) => OnGemarkungLocationChanged(this, EventArgs.Empty);

            // GemarkungLocation has to exist before this point, because four of the generators
            // take it. The Land generator takes no arguments.
            dataFilterGemarkung = new GemarkungLocationFilter(gController.DataTableGemarkung, new GemarkungFilterGenerator(GemarkungLocation, gController.ColumnNames));
            dataFilterGemeinde = new GemarkungLocationFilter(gController.DataTableGemarkung, new GemeindeFilterGenerator(GemarkungLocation, gController.ColumnNames));
            dataFilterKreis = new GemarkungLocationFilter(gController.DataTableGemarkung, new KreisFilterGenerator(GemarkungLocation, gController.ColumnNames));
            dataFilterBezirk = new GemarkungLocationFilter(gController.DataTableGemarkung, new BezirkFilterGenerator(GemarkungLocation, gController.ColumnNames));
            dataFilterLand = new GemarkungLocationFilter(gController.DataTableGemarkung, new LandFilterGenerator());

            // The data sources come from the filters built above, so this call runs after them.
            SetDataSources();
            AddDataBindings();
            CreateContextMenuStrip();
        }

        private void lookUpEdit_FilterRefresh(object sender, EventArgs e)
        {
            // All five filters are reset, no matter which editor raised the event.
            dataFilterLand.Reset();
            dataFilterBezirk.Reset();
            dataFilterKreis.Reset();
            dataFilterGemeinde.Reset();
            dataFilterGemarkung.Reset();
        }

        protected virtual void OnGemarkungLocationChanged(object sender, EventArgs e)
        {
            // The handler is copied to a local before the null check, so a handler removed in
            // between cannot lead to a call on null.
            EventHandler handler = GemarkungLocationChanged;
            handler?.Invoke(sender, e);
        }

        private void SetDataSources()
        {
            lookUpEditLand.Properties.DataSource = dataFilterLand.DataSource;
            lookUpEditBezirk.Properties.DataSource = dataFilterBezirk.DataSource;
            lookUpEditKreis.Properties.DataSource = dataFilterKreis.DataSource;
            lookUpEditGemeinde.Properties.DataSource = dataFilterGemeinde.DataSource;
            lookUpEditGemarkung.Properties.DataSource = dataFilterGemarkung.DataSource;
        }

        private void AddDataBindings()
        {
            // OnPropertyChanged writes a new EditValue into GemarkungLocation as soon as it
            // changes, not only when the editor is validated. The fourth argument turns on
            // formatting.
            lookUpEditLand.DataBindings.Add("EditValue", GemarkungLocation, "LandId", true, DataSourceUpdateMode.OnPropertyChanged);
            lookUpEditBezirk.DataBindings.Add("EditValue", GemarkungLocation, "BezirkId", true, DataSourceUpdateMode.OnPropertyChanged);
            lookUpEditKreis.DataBindings.Add("EditValue", GemarkungLocation, "KreisId", true, DataSourceUpdateMode.OnPropertyChanged);
            lookUpEditGemeinde.DataBindings.Add("EditValue", GemarkungLocation, "GemeindeId", true, DataSourceUpdateMode.OnPropertyChanged);
            lookUpEditGemarkung.DataBindings.Add("EditValue", GemarkungLocation, "GemarkungId", true, DataSourceUpdateMode.OnPropertyChanged);
        }

        private void CreateContextMenuStrip()
        {
            // ml_string is given an id and a German default text for the label. Clicking the item
            // clears the editor the menu was opened on.
            var toolStripMenuItem = new ToolStripButton
            {
                AutoSize = true,
                Width = 188,
                Text = ml.ml_string(4876, "Eingabe löschen (<Strg> + <Entf>)"),
                Image = Icons16.Delete_Red_16x16
            };
            toolStripMenuItem.Click += eingabeLöschenCtrlEntfToolStripMenuItem_Click;

            contextMenuStrip = new ContextMenuStrip();
            contextMenuStrip.Items.Add(toolStripMenuItem);
            contextMenuStrip.AutoSize = true;
            // The Opening handler cancels the menu for an editor that has no value, so the clear
            // item appears only where there is something to clear.
            contextMenuStrip.Opening += contextMenuStrip_Opening;

            lookUpEditLand.Properties.ContextMenuStrip = contextMenuStrip;
            lookUpEditBezirk.Properties.ContextMenuStrip = contextMenuStrip;
            lookUpEditKreis.Properties.ContextMenuStrip = contextMenuStrip;
            lookUpEditGemeinde.Properties.ContextMenuStrip = contextMenuStrip;
            lookUpEditGemarkung.Properties.ContextMenuStrip = contextMenuStrip;
        }

        /// <summary>
        /// Maps an editor to its level. An editor that is none of the five counts as Gemarkung.
        /// </summary>
        private BaseGemarkungsRepository.Typen GetGemarkungTyp(LookUpEdit edit)
        {
            var type = BaseGemarkungsRepository.Typen.Gemarkung;
            if (edit == lookUpEditLand) type = BaseGemarkungsRepository.Typen.Land;
            else if (edit == lookUpEditBezirk) type = BaseGemarkungsRepository.Typen.Bezirk;
            else if (edit == lookUpEditKreis) type = BaseGemarkungsRepository.Typen.Kreis;
            else if (edit == lookUpEditGemeinde) type = BaseGemarkungsRepository.Typen.Gemeinde;
            else if (edit == lookUpEditGemarkung) type = BaseGemarkungsRepository.Typen.Gemarkung;
            return type;
        }

        private void eingabeLöschenCtrlEntfToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Follows the sender chain from ToolStripButton to ContextMenuStrip to SourceControl
            // to find the editor the menu was opened on. CurrentLocation then becomes the row
            // found from that editor's lower levels, or null if none of them has a value.
            var lookUpEdit = (LookUpEdit)((ContextMenuStrip)((ToolStripButton)sender).Owner).SourceControl;
            var dataRow = GetMajorDataRow(lookUpEdit);
            gemarkungController.CurrentLocation = dataRow;
        }

        /// <summary>
        /// Walks down one Typen value per step and returns the row of the first editor that has a
        /// value. It stops once a row is found or the type reaches 0, so it relies on the five
        /// levels having consecutive Typen values. Example: if those values rise from Land to
        /// Gemarkung, starting at the Gemarkung editor checks Gemeinde, then Kreis, Bezirk and
        /// Land. For the Land editor, GetMinorLocationType returns Land itself, so its own row is
        /// looked up.
        /// </summary>
        private DataRow GetMajorDataRow(LookUpEdit lookupEdit)
        {
            DataRow dataRow = null;
            var locationType = GetGemarkungTyp(lookupEdit);
            while (locationType > 0 && dataRow == null)
            {
                var minorLocationType = GetMinorLocationType(locationType);
                var minorLookupEdit = GetLookUpEdit(minorLocationType);
                dataRow = GetDataRow(minorLookupEdit);
                locationType--;
            }
            return dataRow;
        }

        private DataRow GetDataRow(LookUpEdit lookUpEdit)
        {
            DataRow dataRow = null;
            // Both null and DBNull mean no choice and give null. Otherwise the DataSource is cast
            // to DataView and copied with ToTable, so only rows the filter lets through are
            // searched. For EditValue 12 the expression is [ID]=12, and the row returned belongs
            // to that copy, not to DataTableGemarkung.
            if (lookUpEdit.EditValue != null && lookUpEdit.EditValue != DBNull.Value)
            {
                var dataRows = ((DataView)lookUpEdit.Properties.DataSource).ToTable()
                    .Select($"[ID]={lookUpEdit.EditValue}");
                if (dataRows.Length > 0)
                {
                    dataRow = dataRows[0];
                }
            }
            return dataRow;
        }

        private LookUpEdit GetLookUpEdit(BaseGemarkungsRepository.Typen locationType)
        {
            LookUpEdit result = null;
            switch (locationType)
            {
                case BaseGemarkungsRepository.Typen.Land:
                    result = lookUpEditLand;
                    break;
                case BaseGemarkungsRepository.Typen.Bezirk:
                    result = lookUpEditBezirk;
                    break;
                case BaseGemarkungsRepository.Typen.Kreis:
                    result = lookUpEditKreis;
                    break;
                case BaseGemarkungsRepository.Typen.Gemeinde:
                    result = lookUpEditGemeinde;
                    break;
                case BaseGemarkungsRepository.Typen.Gemarkung:
                    result = lookUpEditGemarkung;
                    break;
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// Land is the lowest level and maps to itself. Any other value maps to the enum value one
        /// below it.
        /// </summary>
        private BaseGemarkungsRepository.Typen GetMinorLocationType(BaseGemarkungsRepository.Typen locationType)
        {
            var result = BaseGemarkungsRepository.Typen.Land;
            if (locationType != BaseGemarkungsRepository.Typen.Land)
            {
                result = locationType - 1;
            }
            return result;
        }

        private void contextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            LookUpEdit edit = contextMenuStrip.SourceControl as LookUpEdit;
            if (edit != null)
            {
                // Only a null EditValue cancels the menu. If the source control is not a
                // LookUpEdit, the menu opens normally.
                e.Cancel = edit.EditValue == null;
            }
        }
    }
}
