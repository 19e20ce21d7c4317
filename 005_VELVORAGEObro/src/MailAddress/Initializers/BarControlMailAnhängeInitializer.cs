/*
 * Builds and maintains a standalone DevExpress bar showing a mail's attachments. The constructor
 * creates the bar, subscribes to the controller's attachment list, and adds the "Anhang
 * hinzufügen" drop-down. Whenever that list changes, every item is cleared and rebuilt: first the
 * add drop-down, then one drop-down per attachment. Each attachment button shows the file's shell
 * icon and opens a menu whose entries run the controller's open, rename and remove commands, with
 * that attachment as the parameter.
 */
using System.Drawing;
using DevExpress.Images;
using DevExpress.Utils;
using DevExpress.XtraBars;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts.Commands;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.Win32API;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.MailAddress.Initializers
{
    class BarControlMailAnhängeInitializer
    {
        private readonly BarManager barManager;
        private readonly StandaloneBarDockControl barControl;
        private readonly IMailAddressController controller;
        /// <summary>
        /// Created once in the constructor; every rebuild adds its items to this same bar.
        /// </summary>
        private Bar barAttachments;

        public BarControlMailAnhängeInitializer(IMailAddressController controller, BarManager barManager, StandaloneBarDockControl barControl)
        {
            this.controller = controller;
            this.barControl = barControl;
            this.barManager = barManager;

            // The bar must exist before AddAddingBarItems runs, since that call adds to
            // barAttachments.
            InitAttachmentsBar();
            InitBarControlBinding(controller);
            AddAddingBarItems();
        }

        private void InitAttachmentsBar()
        {
            barAttachments = CreateAttachmentBar();
        }
        private void InitBarControlBinding(IMailAddressController controller)
        {
            // Rebuilds on any list change, whether a single add or a rename, so the whole bar is
            // recreated each time rather than patched.
            controller.Anhänge.ListChanged += (_, __) => SetBarControl();
        }
        private void SetBarControl()
        {
            // Clears every item the manager holds, including the menu entries created through it,
            // before the buttons are added again.
            ClearBarItems();
            // The add button is recreated first, so it stays at the front ahead of the
            // attachments, in list order.
            AddAddingBarItems();
            AddAnhängeBarItems();   
        }

        private void ClearBarItems()
        {
            barManager.Items.Clear();
        }

        private void AddAnhängeBarItems()
        {
            foreach (IAnhang anhang in controller.Anhänge)
            {
                AddAttachmentBarItem(anhang);
            }
        }

        private void AddAttachmentBarItem(IAnhang anhang)
        {
            var item = CreateAnhangItem(anhang);
            AddAttachmentBarItem(item);
        }

        private void AddAttachmentBarItem(BarItem barItem)
        {
            barAttachments.AddItem(barItem);
        }

        private BarButtonItem CreateAnhangItem(IAnhang anhang)
        {
            var icon = GetIconFrom(anhang);
            var popupMenuAdd = CreateAnhangPopupMenu(anhang);
            // The shell icon is converted to a bitmap because the button's image takes an Image.
            return CreateDropDownButton(anhang.Name, icon.ToBitmap(), popupMenuAdd);
        }

        private Icon GetIconFrom(IAnhang anhang)
        {
            // The icon is looked up from the attachment's Pfad at small size.
            return IconReader.GetFileIcon(anhang.Pfad, IconReader.IconSize.Small, false);
        }

        private PopupMenu CreateAnhangPopupMenu(IAnhang anhang)
        {
            var popupMenuAttachment = new PopupMenu(barManager);

            // Menu order is Open, Rename, Remove. Each entry passes this anhang as its command
            // parameter.
            popupMenuAttachment.AddItems(new BarItem[]
            {
                CreateOpenButton(anhang),
                CreateRenameButton(anhang),
                CreateRemoveButton(anhang)
            });

            return popupMenuAttachment;
        }

        private void AddAddingBarItems()
        {
            var barItemAdd = CreateAddAnhangItem();
            AddAttachmentBarItem(barItemAdd);
        }

        private BarButtonItem CreateAddAnhangItem()
        {
            var popupMenuAdd = CreateAddAnhangPopupMenu();
            var image = GetAddImage();
            return CreateAddAnhangItem(popupMenuAdd, image);
        }

        private PopupMenu CreateAddAnhangPopupMenu()
        {
            // barButtonExplorerFileAdd holds the process-documents entry and
            // barButtonExplorerFolderAdd the file picker, so the menu lists the file picker first.
            var barButtonExplorerFileAdd = CreateAddDokumentButton();
            var barButtonExplorerFolderAdd = CreateAddFileButton();
            var popupMenuAdd = new PopupMenu(barManager);
            popupMenuAdd.AddItems(new BarItem[]
            {
                barButtonExplorerFolderAdd,
                barButtonExplorerFileAdd
            });

            return popupMenuAdd;
        }

        private Bitmap GetAddImage()
        {
            // The as cast yields null if the cached image is not a Bitmap.
            return ImageResourceCache.Default.GetImage("images/actions/add_16x16.png") as Bitmap;
        }

        private BarButtonItem CreateAddAnhangItem(PopupMenu popupMenuAdd, Bitmap image)
        {
            return CreateDropDownButton("Anhang hinzufügen", image, popupMenuAdd);
        }

        private BarButtonItem CreateAddFileButton()
        {
            return CreateCommandBarButtonItem("Datei auswählen ...", Icons16.Open_16x16, controller.AddAnhangFileCommand);
        }

        private BarButtonItem CreateAddDokumentButton()
        {
            return CreateCommandBarButtonItem("Dokumente von Vorgang auswählen ...", Icons16.Document_Add_16x16, controller.AddAnhangDokumentCommand);
        }

        private BarButtonItem CreateRemoveButton(IAnhang anhang)
        {
            return CreateCommandBarButtonItem("Anlage entfernen", Icons16.Delete_Red_16x16, controller.RemoveAnhangCommand, anhang);
        }

        private BarButtonItem CreateRenameButton(IAnhang anhang)
        {
            return CreateCommandBarButtonItem("Umbenennen", Icons16.Rename_16x16, controller.RenameAnhangCommand, anhang);
        }

        private BarButtonItem CreateOpenButton(IAnhang anhang)
        {
            return CreateCommandBarButtonItem("Öffnen", Icons16.Preview_16x16, controller.OpenAnhangCommand, anhang);
        }

        private Bar CreateAttachmentBar()
        {
            // Docked into the given standalone control. MultiLine lets buttons wrap onto further
            // rows, and user customization and drag borders are turned off.
            return new Bar(barManager)
            {
                StandaloneBarDockControl = barControl,
                DockStyle = BarDockStyle.Standalone,
                OptionsBar = 
                {
                    MultiLine = true,
                    AllowQuickCustomization = false,
                    DisableCustomization = true,
                    DrawDragBorder = false
                }
            };
        }

        private BarButtonItem CreateDropDownButton(string caption, Image image, PopupMenu popupMenuAdd)
        {
            // ActAsDropDown makes a click anywhere on the button open the popup menu rather than
            // raise a click.
            return new BarButtonItem()
            {
                Caption = caption,
                ImageOptions = { Image = image },
                PaintStyle = BarItemPaintStyle.CaptionGlyph,
                ActAsDropDown = true,
                ButtonStyle = BarButtonStyle.DropDown,
                DropDownControl = popupMenuAdd
            };
        }

        private BarButtonItem CreateCommandBarButtonItem(string caption, Image image, DefaultCommand command, object commandParameter = null)
        {
            // Created through barManager, so the item is registered with the manager and is
            // removed by ClearBarItems.
            var barButtonAddFolder = new BarButtonItem(barManager, caption);
            barButtonAddFolder.ImageOptions.Image = image;
            // The initializer is built only for its effect of binding the command and parameter to
            // the item; the instance is not kept.
            new BarItemCommandInitializer(barButtonAddFolder, command, commandParameter);
            return barButtonAddFolder;
        }
    }
}
