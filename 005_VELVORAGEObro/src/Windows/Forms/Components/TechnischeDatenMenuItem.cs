/*
 * Links a technical-data submenu to an Auftrag for a single click. SetAuftrag rebuilds the
 * wrapper's items and stores the id, and BeforeClick copies it into a clicked AuftragsMenuItem.
 * AfterClick resets both the item and this object to -1, so a later click without a new SetAuftrag
 * carries no Auftrag.
 */
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Forms.Components;
using DevExpress.XtraBars;
using System;

namespace VELVORA.GEObüro.Windows.Forms.Components {
    public class TechnischeDatenMenuItem : BarSubItemWrapperMenuItem, IAuftragsSelector {
        private TechnischeDatenWrapper wrapper;
        private int auftragID = -1;

        public TechnischeDatenMenuItem(TechnischeDatenWrapper wrapper) : base(wrapper.BarSubItem) {
            this.wrapper = wrapper;
        }

        public void SetAuftrag(int auftragID) {
            // Items are rebuilt before the id is stored, so the menu reflects the current settings
            // whenever a new Auftrag is chosen.
            wrapper.RebuildItems();
            this.auftragID = auftragID;
        }

        protected override void BeforeClick(BarButtonItem barItem) {
            base.BeforeClick(barItem);
            if (barItem is AuftragsMenuItem menuItem) {
                menuItem.AuftragId = auftragID;
            }
        }

        protected override void AfterClick(BarButtonItem barItem) {
            base.AfterClick(barItem);
            if (barItem is AuftragsMenuItem menuItem) {
                menuItem.AuftragId = -1;
            }
            auftragID = -1;
        }

        protected override void BarSubItemWrapperMenuItem_Select(object sender, EventArgs e) {
            // A submenu with no links is filled when it is selected, before the base selection
            // handling runs.
            if (item.ItemLinks.Count == 0) {
                wrapper.RebuildItems();
            }
            base.BarSubItemWrapperMenuItem_Select(sender, e);
        }
    }
}
