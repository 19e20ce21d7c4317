/*
 * Provides a DevExpress drop-down button whose chosen entry is an image index, persisted through
 * ISettings.Settings. At runtime the constructor attaches a BarManager and a popup menu, builds
 * 16- and 32-pixel image lists and selects index 0, and derived classes fill the menu through
 * addCheckItem. Picking an item copies its image index to the button and calls the virtual
 * DropDownButton_Click. Before each popup, the item that matches the current index is checked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Ressource;

namespace VELVORA.Core.Forms
{
    public class SettingsDropDownButton : DropDownButton, ISettings
    {
        private List<Bitmap> smallButtonImages;
        private ImageList smallImages;
        private ImageList largeImages;

        public override int ImageIndex
        {
            get => base.ImageIndex;
            set
            {
                base.ImageIndex = value;
                if (Designer.DesignMode)
                    return;
                // Outside design mode the button face comes from smallButtonImages, so the index
                // must lie within that list, 0 to 5.
                this.Image = this.smallButtonImages[value];
            }
        }

        [DefaultValue(-1)]
        public object Settings
        {
            get => this.ImageIndex;
            set
            {
                // Non-int values are ignored, and -1, the declared default, maps to the first
                // entry, since the ImageIndex setter cannot look up -1.
                if (!(value is int))
                    return;
                if ((int)value == -1)
                    value = 0;
                this.ImageIndex = (int)value;
            }
        }

        public BarAndDockingController Controller
        {
            get => this.manager.Controller;
            set => this.manager.Controller = value;
        }

        protected BarManager manager = new BarManager();

        public SettingsDropDownButton()
        {
            // In design mode no manager link, popup menu or image lists are set up.
            if (Designer.DesignMode)
                return;
            this.manager.Form = this;
            this.Click += new EventHandler(this.DropDownButton_Click);
            PopupMenu popupMenu = new PopupMenu();
            popupMenu.Manager = this.manager;
            popupMenu.BeforePopup += new CancelEventHandler(this.menu_BeforePopup);
            this.DropDownControl = popupMenu;
            this.InitSmallImageLists();
            this.InitLargeImageList();
            // Must follow InitSmallImageLists, because the ImageIndex setter reads
            // smallButtonImages.
            this.ImageIndex = 0;
            this.ImageLocation = ImageLocation.MiddleLeft;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // The popup menu is disposed only on explicit disposal and only if it exists, which it
            // does not after a design-mode construction.
            if (!disposing || this.DropDownControl == null)
                return;
            ((PopupMenu)this.DropDownControl).Dispose();
            this.DropDownControl = null;
        }

        private void InitLargeImageList()
        {
            this.largeImages = new ImageList();
            this.largeImages.ImageSize = new Size(32, 32);
            this.largeImages.Images.AddRange(new Image[5]
            {
        Icons32.Visualisieren_32x32,
        Icons32.Airbrush_32x32,
        Icons32.CD_Search_32x32,
        Icons32.CD_Permission_32x32,
        Icons32.GEOgraf_32
            });
            this.manager.LargeImages = this.largeImages;
            // Relies on InitSmallImageLists having run first, as the constructor orders it.
            this.ImageList = this.smallImages;
        }

        private void InitSmallImageLists()
        {
            this.smallButtonImages = new List<Bitmap>()
      {
        Icons16.VisualisierenWeb_16x16,
        Icons16.Airbrush_16x16,
        Icons16.CD_Search_16x16,
        Icons16.CD_Permission_16x16,
        Icons16.GEOgraf_16, 
        Icons16.GPS_16x16
      };
            this.smallImages = new ImageList();
            this.smallImages.ImageSize = new Size(16, 16);
            this.smallImages.Images.AddRange(this.smallButtonImages.ToArray());
            this.manager.Images = this.smallImages;
        }

        protected BarCheckItem addCheckItem(int imageIndex, string caption)
        {
            BarCheckItem barCheckItem = new BarCheckItem();
            barCheckItem.ItemClick += new ItemClickEventHandler(this.barCheckItemRoute_ItemClick);
            // The same index picks both the small and the large image, and it also identifies the
            // item when the menu syncs its check marks.
            barCheckItem.ImageIndex = imageIndex;
            barCheckItem.LargeImageIndex = imageIndex;
            barCheckItem.Caption = caption;
            ((PopupMenu)this.DropDownControl).AddItem(barCheckItem);
            return barCheckItem;
        }

        protected virtual void DropDownButton_Click(object sender, EventArgs e)
        {
        }

        private void barCheckItemRoute_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The clicked item's image index becomes the button's selection before the derived
            // click logic runs.
            this.ImageIndex = e.Item.ImageIndex;
            this.DropDownButton_Click(this, EventArgs.Empty);
        }

        private void menu_BeforePopup(object sender, CancelEventArgs e)
        {
            foreach (BarItemLink itemLink in ((PopupMenu)this.DropDownControl).ItemLinks)
            {
                // Every menu item must be a BarCheckItem, as addCheckItem creates, or this cast
                // fails.
                BarCheckItem item = (BarCheckItem)itemLink.Item;
                item.Checked = item.ImageIndex == this.ImageIndex;
            }
        }
    }
}
