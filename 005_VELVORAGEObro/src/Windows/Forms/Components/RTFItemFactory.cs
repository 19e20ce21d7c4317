/*
 * Builds DevExpress bar items for RTF letter templates. An existing file whose path contains
 * ".rtf" becomes a button, and any path that does not exist becomes a submenu. Any other existing
 * file gives null. Each item stores its folder in an RTFItemData tag and its base name as the
 * caption. Clicking a button runs the matching .rtf file through a GBSchriftverkehrAssistent, fed
 * with the tag's symbols.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DevExpress.XtraBars;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Data.RTF.Symbols;

namespace VELVORA.GEObüro.Windows.Forms.Components {
    public class RTFItemFactory {
        public class RTFItemData {
            public string RTFPath;
            public List<Objekt> Symbols = new List<Objekt>();
        }

        public BarItem CreateItem(string datei) {
            BarItem newItem = null;
            string handle = "";
            RTFItemData iData = null;
            if (File.Exists(datei)) {
                // IndexOf > 0 accepts ".rtf" anywhere after the first character, in any letter
                // case, not only as the final extension.
                if (datei.ToLower().IndexOf(".rtf") > 0) {
                    iData = new RTFItemData();
                    handle = datei.Substring(datei.LastIndexOf("\\") + 1);
                    handle = handle.Substring(0, handle.ToLower().IndexOf(".rtf"));
                    // For "C:\Vorlagen\Brief.rtf", handle is "Brief" and RTFPath is "C:\Vorlagen\"
                    // with its trailing backslash, so RTFPath + handle + ".rtf" rebuilds the full
                    // path.
                    iData.RTFPath = datei.Substring(0, datei.Length - handle.Length - 4);
                    newItem = new BarButtonItem();
                }
            } else {
                iData = new RTFItemData();
                handle = datei.Substring(datei.LastIndexOf("\\") + 1);
                // Here RTFPath is the text before the last backslash, without the backslash
                // itself.
                iData.RTFPath = datei.Substring(0, datei.LastIndexOf("\\"));
                newItem = new BarSubItem();
            }
            if (newItem != null && iData != null) {
                // A bitmap with the same base name beside the template is loaded into the shared
                // image list and used as the item's icon.
                string iconfile = iData.RTFPath + handle + ".bmp";
                if (File.Exists(iconfile)) {
                    ImageListManager.AddStripFromFile(iconfile);
                    newItem.ImageIndex = ImageListManager.GetImageIndex(iconfile, 0);
                }
                newItem.Caption = handle;
                newItem.Tag = iData;
                newItem.Visibility = BarItemVisibility.OnlyInRuntime;
                newItem.ItemClick += item_ItemClick;
            }
            return newItem;
        }

        private void item_ItemClick(object sender, ItemClickEventArgs e) {
            if (e.Item.Tag is RTFItemData iData) {
                BarItem item = (BarItem)e.Item;
                string handle = item.Caption;
                string iData_RTFPath = iData.RTFPath + handle + ".rtf";
                // Only buttons with a caption whose .rtf file still exists are run; submenu items
                // receive the same handler but are ignored here. The assistant is shown, processes
                // the file, then is closed and disposed, in that order.
                if (item is BarButtonItem && handle != "" && File.Exists(iData_RTFPath)) {
                    GBSchriftverkehrAssistent ass = new GBSchriftverkehrAssistent();
                    foreach (Objekt obj in iData.Symbols) {
                        ass.AddObjekt(obj);
                    }
                    ass.Show();
                    ass.DoRtfFile(iData.RTFPath, iData_RTFPath, true);
                    ass.Close();
                    ass.Dispose();
                }
            }
        }
    }
}
