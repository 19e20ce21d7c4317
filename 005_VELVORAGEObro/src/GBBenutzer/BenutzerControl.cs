/*
 * Hosts the user grid and the directory sync button built by the designer part and exposes them
 * through read-only properties. The constructor also registers four foreign-key column mappings on
 * the column initializer's manager.
 */
using System.Windows.Forms;

namespace VELVORA.GEObüro.GBBenutzer
{
    public partial class BenutzerControl : DevExpress.XtraEditors.XtraUserControl
    {
        public BenutzerControl()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because autoGridColumnInitializer1 is only
            // created there and its manager's dictionary is read here.
            InitForeignKeyColumnNames();
        }

        public XtraGrid.AutoGridColumnInitializer AutoGridColumnInitializer => autoGridColumnInitializer1;
        public DevExpress.XtraGrid.GridControl GridControl => gridControl1;
        public DevExpress.XtraGrid.Views.Grid.GridView GridViewMain => gridView1;
        public DevExpress.XtraEditors.SimpleButton SimpleButtonAbgleich => simpleButtonAbgleich;

        private void InitForeignKeyColumnNames()
        {
            // Keys are grid column names and values are the '#'-prefixed strings they map to.
            var fkDict = this.autoGridColumnInitializer1.AutoGridColumnManager.ForeignKeyColumnNames;

            fkDict.Add("RechtegruppeId", "#Rechtegruppe");
            fkDict.Add("DokumentbermerkungenLesenId", "#DokumentBemerkung#Dokumentbemerkung_lesen");
            fkDict.Add("DokumentbermerkungenSchreibenId", "#DokumentBemerkung#Dokumentbemerkung_schreiben");
            fkDict.Add("TapiAdress", "#TapiAddress");
        }
    }
}
