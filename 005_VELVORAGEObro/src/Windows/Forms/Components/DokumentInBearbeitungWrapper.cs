/*
 * Fills a DevExpress sub-menu with one entry per row of a repository table of documents, rebuilt
 * each time the sub-menu pops up. Each row becomes a DokumentMonitorItem, and each entry is a
 * DokumentInBearbeitungBarItem sharing the same controller. EditDokumentMonitor runs that entry's
 * click action for a given item without going through the menu.
 */
using System.Collections.Generic;
using DevExpress.XtraBars;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Dokumente.Data;
using VELVORA.GEObüro.Dokumente.Controller;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Dokumente.Forms;
using VELVORA.GEObüro.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Components
{
    public class DokumentInBearbeitungWrapper : BarSubItemWrapper
    {
        private readonly IDataTableRepository repository;
        private readonly IDokumentBearbeitungsEndeController controller;

        /// <summary>
        /// Settings-Eigenschaft für die Schnittstelle IBarItemControl
        /// (muss zur Verwendung überschrieben werden)
        /// </summary>
        public override object Settings
        {
            // Settings carries nothing: the getter yields null and assigned values are discarded.
            get { return null; }
            set { }
        }

        public DokumentInBearbeitungWrapper(BarSubItem subItem, IDataTableRepository repository, IDokumentBearbeitungsEndeController controller)
            : base(subItem, new System.Collections.ArrayList(), VELVORA.GEObüro.Windows.Forms.GEObüroMain.Rechte.DokumentLesen)
        {
            this.controller = controller;
            this.repository = repository;

            // Rebuilding on Popup means the list reflects the repository at the moment the menu
            // opens.
            subItem.Popup += (_, __) => RebuildItems();
        }

        public override void Init()
        {}

        public override void RebuildItems()
        {
            List<IDokumentMonitorItem> ls = new List<IDokumentMonitorItem>();

            // Reloads before reading, so rows from the previous popup are not reused.
            repository.Load();

            foreach (System.Data.DataRow row in repository.DataTable.Rows)
            {
                ls.Add(new DokumentMonitorItem(row));
            }

            // Replaces the inherited tag collection wholesale before the base builds the bar items
            // from it.
            this.tagCollection = ls;

            base.RebuildItems();
        }

        protected override object GetTagValue(object o)
        {
            IDokumentMonitorItem lei = o as IDokumentMonitorItem;

            // Tags are keyed by "DOKID" followed by the item's Id, e.g. Id 42 gives "DOKID42".
            return (TagIdent)base.GetTagValue("DOKID" + lei.Id.ToString());
        }

        protected override BarItem CreateBarItem(object o)
        {
            return new DokumentInBearbeitungBarItem((IDokumentMonitorItem)o, controller);
        }

        public void EditDokumentMonitor(IDokumentMonitorItem item)
        {
            // The temporary item lives only for this click and is disposed afterwards.
            using (DokumentInBearbeitungBarItem knopf = new DokumentInBearbeitungBarItem(item, controller))
            {
                knopf.PerformClick();
            }
        }
        public override void CreateStandardItems()
        {
            base.CreateStandardItems();
            // Resets the inherited offset to 0 after the base has created its standard items.
            this.offset = 0;
        }
    }
}
