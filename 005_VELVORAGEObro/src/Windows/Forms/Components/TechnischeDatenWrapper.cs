/*
 * Fills the technical-data submenu with one DateitypMenuItem per TechnischesProgramm from the
 * settings, plus fixed Explorer, compress and decompress entries. The compress and decompress
 * entries share the zip file name "_gbtb.zip".
 */
using DevExpress.XtraBars;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.GEObüro.Data;

namespace VELVORA.GEObüro.Windows.Forms.Components {
    public class TechnischeDatenWrapper : BarSubItemWrapper {
        const string zipDateiName = "_gbtb.zip";
        public static VariablenErsetzer ersetzer = new VariablenErsetzer();

        public TechnischeDatenWrapper(BarSubItem item) : base(item, GEObüroMain.GBEinstellungen.Programm, 1) { }

        public override void RebuildItems() {
            // The program list is read from the settings again on each rebuild, so changed
            // settings appear without recreating the wrapper.
            tagCollection = GEObüroMain.GBEinstellungen.Programm;
            base.RebuildItems();
        }

        public override void CreateStandardItems() {
            base.CreateStandardItems();
            // Each fixed entry is kept in defaultItems, initialised with its own caption and
            // linked into the submenu, in the order Explorer, compress, decompress.
            BarButtonItem newItem = new ExplorerMenuItem(GEObüro.ML.ml.ml_string(5607, "Explorer"));
            defaultItems.Add(newItem);
            InitBarItem(newItem, newItem.Caption);
            BarSubItem.LinksPersistInfo.Add(new LinkPersistInfo(newItem));


            newItem = new CompressMenuItem(zipDateiName);
            defaultItems.Add(newItem);
            InitBarItem(newItem, newItem.Caption);
            BarSubItem.LinksPersistInfo.Add(new LinkPersistInfo(newItem));

            newItem = new DecompressMenuItem(zipDateiName);
            defaultItems.Add(newItem);
            InitBarItem(newItem, newItem.Caption);
            BarSubItem.LinksPersistInfo.Add(new LinkPersistInfo(newItem));
        }

        protected override BarItem CreateBarItem(object o) {
            // Every tag in the collection must be a TechnischesProgramm, or the cast throws.
            return new DateitypMenuItem((TechnischesProgramm)o, zipDateiName);
        }

        protected override object GetTagValue(object o) {
            if (o is TechnischesProgramm programm) {
                // A program's tag value is built from five of its properties rather than from the
                // object reference, so changing any of them changes the value passed to the base.
                o = programm.Bezeichnung + programm.Dateityp + programm.DefaultDateiname + programm.Neu + programm.TechPfade;
            }
            return base.GetTagValue(o);
        }
    }
}
