/*
 * Builds and maintains a DevExpress toolbar of bookmark buttons backed by the bookmark
 * repository's DataTable. Each rebuild clears the bar and reloads the rows. It then adds the text
 * toggle, refresh and (unless only owned bookmarks are shown) user-switch buttons, prunes rows,
 * and adds one drop-down button per remaining row, keeping the row in the button's Tag. Repository
 * load and save events, the refresh button and a user switch all post a rebuild onto main's UI
 * thread. A shared popup edits the name and priority of the row whose button opened it, and it
 * saves or deletes that row on close or when the delete button is clicked.
 */
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms.Initializer;
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.Data.Models;
using VELVORA.Ressource;
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Forms.Initializer;

public class BookmarkToolBarInitializer
{
    /// <summary>
    /// Table-name marker for bookmarks that reopen a bar item by its numeric id instead of opening
    /// a table row; BookmarkInitializer stores individual statistics under it.
    /// </summary>
    public const string OpenByBarItem = "BarItem";
    private readonly Bar barBookmarks;
    private readonly BookmarkRepository bookmarkRepository;
    private readonly BookmarkQuery bookmarkQuery;
    private readonly MemoEdit bookmarkTextMemoEdit;
    private Bitmap defaultImage;
    private readonly IExecutor executor;
    private readonly Func<string, BarItem> findItemByTableName;
    private readonly Func<int, BarItem> findItemByBarItemId;
    private readonly Control main;
    private readonly PopupControlContainer popupControlContainer;
    private readonly Action<string, string> setId;
    private readonly SimpleButton simpleButtonBookmarkDelete;
    /// <summary>
    /// Read by GetPaintStyle: true shows caption and glyph on the bar, false shows only the glyph
    /// with the caption in menus.
    /// </summary>
    private bool showText;
    private BarButtonItem showTextButton;
    private readonly SpinEdit spinEditPriorität;
    private readonly bool ownedBookmarksOnly;
    private readonly BenutzerRepository benutzerRepository;
    private BarButtonItem erweiternButton;
    private readonly Lazy<IUserCommunicator> userCommunicator;
    private readonly ImageCollection imageCollection;
    private readonly ImageCollection largeImageCollection;
    private readonly AdressenRepository adressenRepository;

    /// <summary>
    /// Setting this also syncs the toggle button's pressed state and restyles every link on the
    /// bar.
    /// </summary>
    public bool ShowText
    {
        get => showText;
        set
        {
            showText = value;
            if (showTextButton != null)
                showTextButton.Down = value;
            RefreshItemLinksAppearance();
        }
    }

    public BookmarkToolBarInitializer(Control main,
                                      MemoEdit bookmarkTextMemoEdit,
                                      SpinEdit spinEditPriorität,
                                      BookmarkRepository bookmarkRepository,
                                      BookmarkQuery bookmarkQuery,
                                      PopupControlContainer popupControlContainer,
                                      SimpleButton simpleButtonBookmarkDelete,
                                      Bar barBookmarks,
                                      Func<string, BarItem> findItemByTableName,
                                      Func<int, BarItem> findItemByBarItemId,
                                      Action<string, string> setId,
                                      IExecutor executor,
                                      bool ownedBookmarksOnly,
                                      BenutzerRepository benutzerRepository,
                                      Lazy<IUserCommunicator> userCommunicator,
                                      ImageCollection imageCollection,
                                      ImageCollection largeImageCollection,
                                      AdressenRepository adressenRepository)
    {
        this.adressenRepository = adressenRepository;
        this.userCommunicator = userCommunicator;
        this.executor = executor;
        this.main = main;
        this.spinEditPriorität = spinEditPriorität;
        this.setId = setId;
        this.findItemByTableName = findItemByTableName;
        this.findItemByBarItemId = findItemByBarItemId;
        this.barBookmarks = barBookmarks;
        this.simpleButtonBookmarkDelete = simpleButtonBookmarkDelete;
        this.bookmarkRepository = bookmarkRepository;
        this.bookmarkQuery = bookmarkQuery;
        this.bookmarkTextMemoEdit = bookmarkTextMemoEdit;
        this.popupControlContainer = popupControlContainer;
        this.ownedBookmarksOnly = ownedBookmarksOnly;
        this.benutzerRepository = benutzerRepository;
        this.imageCollection = imageCollection;
        this.largeImageCollection = largeImageCollection;
        // Load and save events each queue a rebuild, so the bar follows the repository's current
        // rows.
        this.bookmarkRepository.QueryLoad += (_, _) => InvokeRebuild();
        this.popupControlContainer.Popup += PopupControlContainer1_Popup;
        this.bookmarkRepository.Saved += (_, _) => InvokeRebuild();
        this.simpleButtonBookmarkDelete.Click += SimpleButtonBookmarkDelete_Click;
        this.popupControlContainer.CloseUp += PopupControlContainer1_CloseUp;

        // Builds the bar once right away; later rebuilds come from the events wired above.
        Init();

        // Limits the memo to the Name column's maximum length, so an edited name fits the column.
        var maxLength = this.bookmarkRepository.DataTable.Columns["Name"].MaxLength;
        new MemoEditMaxLengthInitializer(bookmarkTextMemoEdit, maxLength);
    }

    private void PopupControlContainer1_CloseUp(object sender, EventArgs e)
    {
        // The Popup handler stored the edited row in the memo's Tag.
        var row = (DataRow)bookmarkTextMemoEdit.Tag;
        // A row deleted through the delete button is already in Deleted state when the popup
        // closes, so it is skipped here; detached rows are skipped too.
        if (row.RowState is DataRowState.Unchanged or DataRowState.Modified)
        {
            // An empty name leaves both name and priority unchanged, so the whole edit is dropped
            // after the error message.
            if (!string.IsNullOrEmpty(bookmarkTextMemoEdit.EditValue as string))
            {
                row["Name"] = bookmarkTextMemoEdit.EditValue;
                row["Priorität"] = spinEditPriorität.EditValue;
            }
            else
            {
                userCommunicator.Value.Error("Schnellzugriff anpassen", "Der Name des Schnellzugriffs darf nicht leer sein. Die Änderungen wurden verworfen.");
            }

            // A save is followed by a rebuild through the Saved subscription, which recreates the
            // buttons with the popup attached. Without a save, the drop-downs removed on popup
            // must be restored here by hand.
            if (bookmarkRepository.HasChanges())
            {
                bookmarkRepository.Save();
            }
            else
            {
                SetContainerControlToAllItems();
            }
        }
    }
    private void SetContainerControlToAllItems()
    {
        // Visits every link; links that are not a BarButtonItemLink, such as the user sub-menu,
        // are skipped.
        for (int i = barBookmarks.ItemLinks.Count; i > 0; i--)
        {
            if (barBookmarks.ItemLinks[i - 1] is BarButtonItemLink link)
            {
                link.Item.DropDownControl = popupControlContainer;
            }
        }
    }

    private void SimpleButtonBookmarkDelete_Click(object sender, EventArgs e)
    {
        ((DataRow)bookmarkTextMemoEdit.Tag).Delete();
        popupControlContainer.HidePopup();
        bookmarkRepository.Save();
    }

    private void PopupControlContainer1_Popup(object sender, EventArgs e)
    {
        // The popup is opened from a bookmark button whose Tag holds its DataRow. The row's values
        // go into the editors, and the row itself is kept in the memo's Tag for CloseUp and
        // delete.
        var link = (BarButtonItemLink)popupControlContainer.Activator;
        var row = (DataRow)link.Item.Tag;
        bookmarkTextMemoEdit.EditValue = row["Name"];
        bookmarkTextMemoEdit.Tag = row;
        spinEditPriorität.EditValue = row["Priorität"];

        // While the popup is open, only the opening button keeps it as its drop-down; CloseUp or
        // the rebuild after a save restores it for the others.
        RemoveDropDownControlFromAllItemBut(link);
    }
    private void RemoveDropDownControlFromAllItemBut(BarButtonItemLink link)
    {
        for (int i = barBookmarks.ItemLinks.Count; i > 0; i--)
        {
            if (barBookmarks.ItemLinks[i - 1] is BarButtonItemLink currentLink && currentLink != link)
            {
                currentLink.Item.DropDownControl = null;
            }
        }
    }

    /// <summary>
    /// Applies the bar options and builds the bar; the constructor already calls it once.
    /// </summary>
    public void Init()
    {
        PrepareBookmarkBar();
        RebuildBookmarkBar();
    }

    private void PrepareBookmarkBar()
    {
        barBookmarks.OptionsBar.AllowCollapse = false;
        barBookmarks.OptionsBar.AllowDelete = false;
        barBookmarks.OptionsBar.AllowRename = false;
        barBookmarks.OptionsBar.AllowQuickCustomization = false;
        barBookmarks.OptionsBar.DisableCustomization = true;
        barBookmarks.OptionsBar.RotateWhenVertical = false;
    }

    private BarItemContentAlignment GetAlign() => BarItemContentAlignment.Near;

    private void RebuildBookmarkBar()
    {
        // All links are cleared and recreated from the reloaded rows, so no button survives from
        // an earlier build.
        barBookmarks.ClearLinks();
        barBookmarks.BeginUpdate();

        bookmarkRepository.Load();

        // With ownedBookmarksOnly set, the bar is hidden when there are no rows; otherwise it is
        // always visible. The count is taken before the pruning below.
        barBookmarks.Visible = (!ownedBookmarksOnly) || (bookmarkRepository.DataTable.Rows.Count > 0);

        showTextButton = AddTextToggleButtonToBar();
        AddRefreshButtonToBar();
        if (!ownedBookmarksOnly)
            AddChangeUserButtonToBar();

        RemoveUnneededRows();
        AddBookmarkItemsToBar();

        barBookmarks.EndUpdate();
    }

    private void RemoveUnneededRows()
    {
        // -1 is put first so the IN list is never empty. With no ids from
        // GetAnonymisierteAdressIds it reads "in (-1)"; with ids 5 and 7 it reads "in (-1,5,7)".
        var anonIds = string.Join(",", new[] { -1 }.Concat(adressenRepository.GetAnonymisierteAdressIds()));
        // Selects GBAdresse bookmarks whose TableId is in that list; they are deleted and saved.
        var deleteRows = bookmarkRepository.DataTable.Select("[TableName]='GBAdresse' and TableId in (" + anonIds + ")");
        foreach (var row in deleteRows)
        {
            row.Delete();
        }
        if (bookmarkRepository.HasChanges())
        {
            bookmarkRepository.Save();
        }
    }

    private void AddBookmarkItemsToBar()
    {
        var isFirst = true;
        foreach (var itemRow in bookmarkRepository.DataTable.Rows.Cast<DataRow>())
        {
            var caption = GetItemCaption(itemRow);
            // Drops the first two characters of the stored table name; for example, "GBAdresse"
            // gives "Adresse".
            var tableName = itemRow["TableName"].ToString().Substring(2);
            var isOpenByBarItemOrIndividuelleStatistik = tableName == OpenByBarItem || BookmarkInitializer.IsIndividuelleStatistik(tableName);
            // BarItem-marker and individual-statistic bookmarks find their menu item by the
            // numeric TableId; all others find it by table name.
            var barItem = isOpenByBarItemOrIndividuelleStatistik
                ? findItemByBarItemId(Convert.ToInt32(itemRow["TableId"]))
                : findItemByTableName(tableName);
            if (barItem != null)
            {
                var item = CreateBookmarkButton(itemRow, barItem, caption);
                if (isOpenByBarItemOrIndividuelleStatistik)
                    item.ItemClick += (_, _) => OpenBookmarkByItem(barItem);
                else
                    item.ItemClick += BookmarkItem_ItemClick;
                var link = barBookmarks.AddItem(item);
                // Only the first bookmark link begins a group, which separates the bookmarks from
                // the toggle, refresh and user buttons added before them.
                if (isFirst)
                {
                    link.BeginGroup = true;
                    isFirst = false;
                }
            }
            else
            {
                // A bookmark whose bar item can't be found is deleted, and the deletion is saved
                // once after the loop.
                itemRow.Delete();
            }
        }
        if (bookmarkRepository.HasChanges())
        {
            bookmarkRepository.Save();
        }
    }

    /// <summary>
    /// True for buttons made by CreateBookmarkButton, whose Tag holds the row; the toggle and user
    /// buttons built here carry a bool and an int instead.
    /// </summary>
    public static bool IsBookmarkItem(BarItem item) => item.Tag is DataRow;

    /// <summary>
    /// Copies the target item's image. An ImageIndex of 0 or more picks from imageCollection;
    /// otherwise the item's own Glyph is used, or, if that is null, the form-icon default. The
    /// large glyph follows the same index rule with no default.
    /// </summary>
    private BarButtonItem CreateBookmarkButton(DataRow row, BarItem barItem, string caption)
    {
        var result = new BarButtonItem
        {
            Caption = caption,
            Visibility = BarItemVisibility.OnlyInRuntime,
            PaintStyle = GetPaintStyle(),
            Glyph = barItem.ImageIndex >= 0 ? imageCollection.Images[barItem.ImageIndex] : barItem.Glyph ?? GetDefaultGlyph(),
            LargeGlyph = barItem.LargeImageIndex >= 0 ? largeImageCollection.Images[barItem.LargeImageIndex] : barItem.LargeGlyph,
            Tag = row,
            DropDownControl = popupControlContainer,
            ButtonStyle = BarButtonStyle.DropDown,
            ContentHorizontalAlignment = GetAlign()
        };

        return result;
    }

    private string GetItemCaption(DataRow row)
    {
        // The caption is at most the first two non-empty lines of Name; for example, lines "A",
        // "", "B", "C" give "A" and "B" joined by a new line.
        var words = row["Name"].ToString().Split([Environment.NewLine], StringSplitOptions.RemoveEmptyEntries).Take(2);
        return string.Join(Environment.NewLine, words);
    }

    private BarButtonItem AddTextToggleButtonToBar()
    {
        // The toggle's Tag holds the current showText value as a bool, which OnTogglePaintStyle
        // flips on each press.
        erweiternButton = new BarButtonItem
        {
            Caption = "SCHNELLZUGRIFF",
            Visibility = BarItemVisibility.OnlyInRuntime,
            PaintStyle = GetPaintStyle(),
            Glyph = Icons16.Hamburger,
            LargeGlyph = Icons32.Hamburger,
            DropDownControl = popupControlContainer,
            ContentHorizontalAlignment = GetAlign(),
            Tag = showText,
            SuperTip = new SuperToolTip()
        };
        erweiternButton.ItemAppearance.SetFont(new Font(erweiternButton.Font, FontStyle.Bold));
        erweiternButton.ItemPress += OnTogglePaintStyle;
        barBookmarks.AddItem(erweiternButton);
        RefreshErweiternToolTip();
        return erweiternButton;
    }

    private void RefreshErweiternToolTip()
    {
        erweiternButton.SuperTip.Items.Clear();
        // The title describes what the next press will do.
        erweiternButton.SuperTip.Items.AddTitle(showText ? "Details ausblenden" : "Details einblenden");
    }

    private BarButtonItem AddRefreshButtonToBar()
    {
        var result = new BarButtonItem
        {
            Caption = "Aktualisieren",
            Visibility = BarItemVisibility.OnlyInRuntime,
            PaintStyle = GetPaintStyle(),
            Glyph = Icons16.Aktualisieren_16x16,
            LargeGlyph = Icons32.Aktualisieren_32x32,
            ContentHorizontalAlignment = GetAlign()

        };
        result.ItemPress += (sender, e) => InvokeRebuild();
        barBookmarks.AddItem(result);
        return result;
    }

    /// <summary>
    /// BeginInvoke posts the rebuild to main's message loop and returns at once. Load and save
    /// handlers therefore never rebuild the bar in the middle of the current call, and calls from
    /// other threads run on the UI thread.
    /// </summary>
    private IAsyncResult InvokeRebuild() => main.BeginInvoke((MethodInvoker)delegate
    {
        RebuildBookmarkBar();
    });

    private void AddChangeUserButtonToBar()
    {
        var subItem = CreateChangeUsersButton();
        barBookmarks.AddItem(subItem);

        // The selected user is looked up by bookmarkQuery.BenutzerId, and that user's name goes
        // into the sub-menu caption.
        benutzerRepository.Load();
        var benutzers = benutzerRepository.GetAktiveBenutzer();
        var selectedBenutzer = benutzerRepository.GetBenutzerFromId(bookmarkQuery.BenutzerId);
        subItem.Caption = "Schnellzugriff von '" + selectedBenutzer.Name + "'";

        // Adds one check button per active user, pressed only for the currently selected one;
        // pressing another one switches the query user and rebuilds the bar.
        foreach (var benutzer in benutzers)
        {
            var isSelectedBenutzer = bookmarkQuery.BenutzerId == benutzer.BenutzerId;
            var item = CreateUserButton(benutzer, isSelectedBenutzer);
            item.ItemPress += (_, _) => SetBookmarkUserId(benutzer.BenutzerId);
            subItem.AddItem(item);
        }
    }

    private BarButtonItem CreateUserButton(IBenutzer benutzer, bool isSelectedBenutzer)
    {
        var result = new BarButtonItem
        {
            Caption = benutzer.Kurzname,
            Tag = benutzer.BenutzerId,
            Hint = benutzer.Name,
            Description = benutzer.Name,
            Visibility = BarItemVisibility.OnlyInRuntime,
            PaintStyle = BarItemPaintStyle.Caption,
            ButtonStyle = BarButtonStyle.Check,
            Down = isSelectedBenutzer,
            ContentHorizontalAlignment = GetAlign()

        };

        return result;
    }

    private BarSubItem CreateChangeUsersButton()
    {
        var result = new BarSubItem
        {
            Glyph = Icons16.change_user_16x16,
            LargeGlyph = Icons32.change_user_32x32,
            Visibility = BarItemVisibility.OnlyInRuntime,
            PaintStyle = GetPaintStyle(),
            MenuDrawMode = MenuDrawMode.SmallImagesText,
            ContentHorizontalAlignment = GetAlign()
        };
        return result;
    }

    private void SetBookmarkUserId(int benutzerId)
    {
        bookmarkQuery.BenutzerId = benutzerId;
        InvokeRebuild();
    }

    /// <summary>
    /// CaptionGlyph shows text next to icons; CaptionInMenu shows the icon on the bar and the text
    /// only in menus.
    /// </summary>
    private BarItemPaintStyle GetPaintStyle()
    {
        if (showText)
            return BarItemPaintStyle.CaptionGlyph;
        else
            return BarItemPaintStyle.CaptionInMenu;
    }

    private void OnTogglePaintStyle(object sender, ItemClickEventArgs e)
    {
        // Flips the value kept in the toggle's Tag; a Tag that is not exactly true (false or null)
        // becomes true.
        showText = !true.Equals(e.Item.Tag);
        e.Item.Tag = showText;
        RefreshErweiternToolTip();
        // Restyles all existing links, so the change shows without a rebuild.
        RefreshItemLinksAppearance();
    }

    private void RefreshItemLinksAppearance()
    {
        foreach (BarItemLink link in barBookmarks.ItemLinks)
        {
            link.Item.PaintStyle = GetPaintStyle();
            link.Item.ContentHorizontalAlignment = GetAlign();
        }
    }

    /// <summary>
    /// Builds a 16x16 bitmap from the containing form's icon on first use and reuses it afterwards.
    /// </summary>
    private Image GetDefaultGlyph()
    {
        if (defaultImage == null)
        {
            var icon = new Icon(main.FindForm().Icon, new Size(16, 16));
            defaultImage = icon.ToBitmap();
        }

        return defaultImage;
    }

    private void OpenBookmarkByItem(BarItem item)
    {
        popupControlContainer.HidePopup();
        // Reopens the bookmark by clicking the bar item that was found at rebuild time.
        item.PerformClick();
    }

    private void BookmarkItem_ItemClick(object sender, ItemClickEventArgs e)
    {
        popupControlContainer.HidePopup();
        var row = (DataRow)e.Item.Tag;
        // A row that was removed from its table is ignored, so a stale button does nothing.
        if (row.RowState == DataRowState.Detached)
            return;
        var tableName = row["TableName"].ToString();
        var tableId = row["TableId"].ToString();

        // The executor receives the stored table name, prefix included, and the id, both as
        // strings.
        executor.Execute(tableName, tableId);
    }
}
