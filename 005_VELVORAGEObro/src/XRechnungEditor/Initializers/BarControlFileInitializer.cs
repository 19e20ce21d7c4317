/*
 * Builds and maintains a standalone DevExpress bar that shows an invoice's accompanying documents.
 * It always starts with an "add" drop-down, followed by one drop-down button per file in the view
 * model's BegleitendeDokumente. Each menu entry is tied to a view-model command, and per-file
 * entries pass the file as the command parameter. Whenever the list changes, the bar's items are
 * cleared and rebuilt from the list, so the view model is the only source of truth.
 */
using DevExpress.Images;
using DevExpress.XtraBars;
using VELVORA.Core.Contracts.Commands;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.Win32API;
using VELVORA.GEObüro.Contracts.Data.ERechnung;
using System.Drawing;
using Icon = System.Drawing.Icon;

namespace VELVORA.GEObüro.XRechnungEditor.Initializers
{
    internal class BarControlFileInitializer
    {
        private readonly BarManager barManager;
        private readonly StandaloneBarDockControl barControl;
        private readonly XRechnungEditorViewModel viewModel;
        private Bar barAttachments;

        /// <summary>
        /// The fields must be assigned before the bar is created, because CreateFilesBar and every
        /// rebuild read barManager and barControl.
        /// </summary>
        public BarControlFileInitializer(XRechnungEditorViewModel viewModel, BarManager barManager, StandaloneBarDockControl barControl)
        {
            this.viewModel = viewModel;
            this.barControl = barControl;
            this.barManager = barManager;

            InitAttachmentsBar();
            InitBarControlBinding(viewModel);
            // Runs the first build, because ListChanged only fires on later changes.
            SetBarControl();
        }

        private void InitAttachmentsBar()
        {
            barAttachments = CreateFilesBar();
        }

        private void InitBarControlBinding(XRechnungEditorViewModel viewModel)
        {
            viewModel.BegleitendeDokumente.ListChanged += (_, __) => SetBarControl();
        }

        private void SetBarControl()
        {
            ClearBarItems();
            AddAddingBarItems();
            AddAnhängeBarItems();
        }

        /// <summary>
        /// Clears every item registered with the manager, including the popup menu entries from the
        /// previous build, so a rebuild leaves no stale buttons or commands behind.
        /// </summary>
        private void ClearBarItems()
        {
            barManager.Items.Clear();
        }

        private void AddAnhängeBarItems()
        {
            foreach (var file in viewModel.BegleitendeDokumente)
            {
                AddAttachmentBarItem(file);
            }
        }

        /// <summary>
        /// Each attachment becomes a drop-down button captioned with its Name, with the shell icon
        /// for its Pfad and a menu of Öffnen, Umbenennen and Entfernen.
        /// </summary>
        private void AddAttachmentBarItem(IXRechnungFile file)
        {
            var attachmentButton = CreateAnhangItem(file);
            AddAttachmentBarItem(attachmentButton);
        }

        private void AddAttachmentBarItem(BarItem barItem)
        {
            barAttachments.AddItem(barItem);
        }

        private BarButtonItem CreateAnhangItem(IXRechnungFile file)
        {
            var icon = GetIconFrom(file);
            var popupMenu = CreateAnhangPopupMenu(file);
            return CreateDropDownButton(file.Name, icon.ToBitmap(), popupMenu);
        }

        /// <summary>
        /// The icon is looked up from the file's path via IconReader, so it reflects the file type
        /// on disk.
        /// </summary>
        private Icon GetIconFrom(IXRechnungFile file)
        {
            return IconReader.GetFileIcon(file.Pfad, IconReader.IconSize.Large, false);
        }

        private PopupMenu CreateAnhangPopupMenu(IXRechnungFile file)
            {
            var popupMenu = new PopupMenu(barManager);

            var openButton = CreateOpenButton(file);
            var renameButton = CreateRenameButton(file);
            var removeButton = CreateRemoveButton(file);

            // The menu order is open, rename, remove, independent of the order in which the
            // buttons were created.
            popupMenu.AddItems(openButton, renameButton, removeButton);

            return popupMenu;
        }

        /// <summary>
        /// Runs before AddAnhängeBarItems in SetBarControl, which keeps the add button first on the
        /// bar.
        /// </summary>
        private void AddAddingBarItems()
        {
            var addAnhangButton = CreateAddAnhangItem();
            AddAttachmentBarItem(addAnhangButton);
        }

        private BarButtonItem CreateAddAnhangItem()
        {
            var popupMenuAdd = CreateAddAnhangPopupMenu();
            var image = GetAddImage();
            return CreateAddAnhangItem(popupMenuAdd, image);
        }

        private PopupMenu CreateAddAnhangPopupMenu()
        {
            var addDokumentButton = CreateAddDokumentButton();
            var addFileButton = CreateAddFileButton();
            var popupMenuAdd = new PopupMenu(barManager);
            // The disk option is listed before the document option even though it is created
            // second.
            popupMenuAdd.AddItems(addFileButton, addDokumentButton);
            return popupMenuAdd;
        }

        private Bitmap GetAddImage()
        {
            return ImageResourceCache.Default.GetImage("images/actions/add_16x16.png") as Bitmap;
        }

        private BarButtonItem CreateAddAnhangItem(PopupMenu popupMenuAdd, Bitmap image)
        {
            return CreateDropDownButton(@"Datei hinzufügen", image, popupMenuAdd);
        }

        private BarButtonItem CreateAddFileButton()
        {
            return CreateCommandBarButtonItem("Datei auswählen ...", Ressource.Icons16.Open_16x16, viewModel.AddFileFromDiskCommand);
        }

        private BarButtonItem CreateAddDokumentButton()
        {
            return CreateCommandBarButtonItem("Dokumente von Vorgang auswählen ...", Ressource.Icons16.Document_Add_16x16, viewModel.AddFileDokumentCommand);
        }

        private BarButtonItem CreateRemoveButton(IXRechnungFile file)
        {
            return CreateCommandBarButtonItem("Entfernen", Ressource.Icons16.Delete_Red_16x16, viewModel.RemoveFileCommand, file);
        }

        private BarButtonItem CreateRenameButton(IXRechnungFile file)
        {
            return CreateCommandBarButtonItem("Umbenennen", Ressource.Icons16.Rename_16x16, viewModel.RenameFileCommand, file);
        }

        private BarButtonItem CreateOpenButton(IXRechnungFile file)
        {
            return CreateCommandBarButtonItem("Öffnen", Ressource.Icons16.Preview_16x16, viewModel.OpenFileCommand, file);
        }

        /// <summary>
        /// MultiLine lets the buttons wrap onto further rows when many files are attached, and the
        /// customization flags stop users from rearranging or editing a bar that is regenerated
        /// anyway.
        /// </summary>
        private Bar CreateFilesBar()
        {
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

        /// <summary>
        /// ActAsDropDown makes a click anywhere on the button open the popup, because these buttons
        /// have no action of their own.
        /// </summary>
        private BarButtonItem CreateDropDownButton(string caption, Image image, PopupMenu popupMenuAdd)
        {
            return new BarButtonItem
            {
                Caption = caption,
                ImageOptions = { Image = image },
                PaintStyle = BarItemPaintStyle.CaptionGlyph,
                ActAsDropDown = true,
                ButtonStyle = BarButtonStyle.DropDown,
                DropDownControl = popupMenuAdd
            };
        }

        /// <summary>
        /// The BarItemCommandInitializer receives the button, the command and an optional parameter
        /// (the file for per-attachment entries, null for the add entries); only the button is
        /// returned to the caller.
        /// </summary>
        private BarButtonItem CreateCommandBarButtonItem(string caption, System.Drawing.Image image, IDefaultCommand command, object commandParameter = null)
        {
            var barButtonItem = new BarButtonItem(barManager, caption)
            {
                ImageOptions = { Image = image }
            };

            var initializer = new BarItemCommandInitializer(barButtonItem, command, commandParameter);

            return barButtonItem;
        }
    }
}
