/*
 * Hosts a grid with a read-only "Details" detail level, plus buttons, a checkbox and a context
 * menu, and hands each of them out through read-only properties so the owning code wires up all
 * behaviour. The constructor builds the designer parts, locks the layout, then sets button icons
 * and hooks the column initializer's event so that empty "#Benutzer" cells get a display text.
 */
using DevExpress.XtraGrid.Columns;
using VELVORA.Core.Forms.Editors;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public partial class GBBenutzereinstellungenControl : DevExpress.XtraEditors.XtraUserControl
    {
        #region Properties

        public DevExpress.XtraGrid.GridControl GridControl
        {
            get { return gridControl1; }
        }

        public DevExpress.XtraGrid.Views.Grid.GridView BenutzereinstellungenGridView
        {
            get { return gridView1; }
        }

        public DevExpress.XtraEditors.CheckEdit AlleBenutzerAnzeigen
        {
            get { return chkAlle; }
        }

        public DevExpress.XtraEditors.SimpleButton ButtonZurück
        {
            get { return btnZurück; }
        }

        public DevExpress.XtraEditors.SimpleButton ButtonBüroStandard
        {
            get { return btnStandard; }
        }

        public DevExpress.XtraEditors.SimpleButton ButtonExport
        {
            get { return gbButtonExport; }
        }

        public DevExpress.XtraEditors.SimpleButton ButtonImport
        {
            get { return gbButtonImport; }
        }

        public ContextMenuStrip GridContextMenu
        {
            get { return contextMenu; }
        }

        public ToolStripMenuItem MenuItem_RevertSettings
        {
            get { return contextMenuItem_RevertSettings; }
        }

        public ToolStripMenuItem MenuItem_SaveOfficeDefault
        {
            get { return contextMenuItem_SaveOfficeDefault; }
        }

        #endregion

        #region Construction

        public GBBenutzereinstellungenControl()
        {
            InitializeComponent();
            // Runs after InitializeComponent because layoutControl1 only exists from then on; it
            // keeps users from rearranging the layout at runtime.
            this.layoutControl1.AllowCustomization = false;
            // Must follow InitializeComponent, since InitControls uses autoGridColumnInitializer1
            // and the buttons, which are null before it.
            InitControls();
        }

        #endregion

        #region Methods

        private void InitControls()
        {
            this.autoGridColumnInitializer1.AutoGridColumnManager.AddedRepositoryItem += AutoGridColumnManager_AddedRepositoryItem;
            this.btnStandard.Image = VELVORA.Ressource.Icons16.Home_save_16x16;
            this.btnZurück.Image = VELVORA.Ressource.Icons16.Home_delete_16x16;
            this.gbButtonExport.Image = VELVORA.Ressource.Icons16.Datenbank_Export_16x16;
            this.gbButtonImport.Image = VELVORA.Ressource.Icons16.Datenbank_Import_16x16;
        }

        /// <summary>
        /// Only the "#Benutzer" foreign-key column gets this text, so a row with no user shows
        /// "[Bürostandard]" instead of a blank cell; other foreign keys keep their default
        /// NullText.
        /// </summary>
        private void AutoGridColumnManager_AddedRepositoryItem(object sender, RepositoryInfoArgs e)
        {
            if (e.ForeignKey == "#Benutzer")
            {
                e.Item.NullText = "[Bürostandard]";
            }
        }

        /// <summary>
        /// Hides or shows only the Standard and Zurück buttons and the checkbox; Export and Import
        /// stay visible either way.
        /// </summary>
        public void ShowButtons(bool visible)
        {
            VELVORA.Core.Forms.LayoutItemHelper.SetVisible(this.layoutControlItemSpeichern, visible);
            VELVORA.Core.Forms.LayoutItemHelper.SetVisible(this.layoutControlItemLöschen, visible);
            VELVORA.Core.Forms.LayoutItemHelper.SetVisible(this.layoutControlItemAlleBenutzerAnzeigen, visible);
        }

        #endregion
    }
}
