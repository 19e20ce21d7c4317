/*
 * Fills a billing submenu with one button per available Kostenordnung file and, when BSBR is
 * licensed, a fixed "Liste für Katasteramt" button. The tags are collected once in the
 * constructor, except at design time. Items are built only on the first RebuildItems call, so
 * later changes to the available list are not shown. CreateStandardItems adds nothing, and every
 * button routes its clicks to handlers on the main form.
 */
using System;
using System.Collections;
using System.Drawing;
using DevExpress.XtraBars;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Lizenzen;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Windows.Forms.Components {
    public class RechnungWrapper : BarSubItemWrapper {
        private bool firstRebuild = true;

        public RechnungWrapper(BarSubItem item) : base(item, new ArrayList(), 4) {
            if(!GEObüroMain.DesignTime) {
                // The ArrayList given to the base constructor is the tag collection that is filled
                // here.
                ArrayList tags = (ArrayList)tagCollection;
                tags.AddRange(GEObüroMain.gbform.KostenordnungsManager.AvailableKOs);
                if(GEObüroMain.LizenzManager.Module.BSBR) {
                    // This literal string works as a marker that CreateBarItem compares against,
                    // so the two texts must stay identical.
                    tags.Add("Liste für Katasteramt");
                }
            }
        }

        public override void CreateStandardItems() { }

        /// <summary>
        /// Later calls do nothing, so the items built first stay in place for the object's
        /// lifetime.
        /// </summary>
        public override void RebuildItems() {
            if(firstRebuild) {
                base.RebuildItems();
                firstRebuild = false;
            }
        }

        protected override BarItem CreateBarItem(object o) {
            string datei = (string)o;
            if(datei == "Liste für Katasteramt") {
                // Only the caption is translated; the access right "Amtshandlungen" controls the
                // button's availability through modulExtender.
                BarButtonItem item = new BarButtonItem(GEObüroMain.gbform.barManager1, GEObüro.ML.ml.ml_string(1995, "Liste für Katasteramt"));
                item.ItemClick += GEObüroMain.gbform.barButtonItem_ItemClick;
                item.Glyph = new Bitmap(Icons16.Company_Details_16x16);
                item.LargeGlyph = new Bitmap(Icons32.Company_Details_32x32);
                GEObüroMain.gbform.modulExtender.SetZugriffsrechtName(item, "Amtshandlungen");
                return item;
            }
            // Any other tag is taken as a Kostenordnung file path, and its display name comes from
            // KostenordnungsFile.
            KostenordnungsFile ko = new KostenordnungsFile(datei, GEObüroMain.gbform.KostenordnungsManager.AvailableKOs, GEObüroMain.gbform.KostenordnungsManager.KONamen);
            string handle = ko.GetKoName();
            var newItem = new BarButtonItem(GEObüroMain.gbform.barManager1, handle);
            newItem.ItemClick += GEObüroMain.gbform.koItem_ItemClick;
            var isAktuell = ko.IsAktuell();

            // HOAI files get purple book icons and the others green ones; the lighter shade is
            // used when IsAktuell is false.
            if (ko.IsHoai())
            {
                newItem.Glyph = isAktuell ? new Bitmap(Icons16.Book_currency_purple_16x16) : new Bitmap(Icons16.Book_currency_lightpurple_16x16);
                newItem.LargeGlyph = isAktuell ? new Bitmap(Icons32.Book_currency_purple_32x32) : new Bitmap(Icons32.Book_currency_lightpurple_32x32);
            }
            else
            {
                newItem.Glyph = isAktuell ? new Bitmap(Icons16.Book_currency_green_16x16) : new Bitmap(Icons16.Book_currency_lightgreen_16x16);
                newItem.LargeGlyph = isAktuell ? new Bitmap(Icons32.Book_currency_green_32x32) : new Bitmap(Icons32.Book_currency_lightgreen_32x32);
            }

            // Every Kostenordnung button gets the same fixed category Guid, unlike the Katasteramt
            // button.
            newItem.CategoryGuid = new Guid("55b64893-d873-4e97-8555-d18e83cbaea6");
            GEObüroMain.gbform.modulExtender.SetLizenzOnce(newItem, LizenzControllerExtender.Modul.BSGRUND);
            return newItem;
        }
    }
}
