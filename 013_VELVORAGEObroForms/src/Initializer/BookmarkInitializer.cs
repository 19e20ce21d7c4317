/*
 * Keeps a favourite check box in step with the bookmark repository for one form. RegisterBookmark
 * reads whether a bookmark exists for the current table name and id, and sets the box without
 * triggering the change handler. After that, ticking the box adds a bookmark with the current
 * text, and unticking it deletes that bookmark. The table name, id and text are read through the
 * name field and the getID/getText delegates each time they are needed, so they reflect the form's
 * current record. A second CheckedChanged handler keeps the tooltip matched to the box state.
 */
using DevExpress.XtraEditors;
using VELVORA.GEObüro.Data.Models;
using System;

namespace VELVORA.GEObüro.Forms.Initializer;

public class BookmarkInitializer
{
    /// <summary>
    /// Names starting with this prefix, compared ignoring case, count as an individual statistic
    /// (see IsIndividuelleStatistik).
    /// </summary>
    public const string IndividuelleStatistikTextPrefix = "indiv.Stat.: ";
    private readonly BookmarkRepository bookmarkRepository;
    private readonly CheckEdit checkEditFavorit;
    private readonly Func<string> getID;
    private readonly Func<string> getText;
    private readonly string name;

    private BookmarkRepository BookmarkRepository => bookmarkRepository;

    public BookmarkInitializer(CheckEdit checkEditFavorit, BookmarkRepository repository, string name,
                               Func<string> getID, Func<string> getText)
    {
        this.getID = getID;
        this.getText = getText;
        this.name = name;
        this.checkEditFavorit = checkEditFavorit;
        // Sets the first tooltip from the box's current state; the handler attached at the end of
        // the constructor keeps it updated.
        SetToolTip();
        bookmarkRepository = repository;
        // The bookmark handler is attached from the start, so a tick before RegisterBookmark
        // already writes to the repository.
        SubscribeBookmarkEvents();

        this.checkEditFavorit.CheckedChanged += CheckEditFavorit_ToolTip;
    }

    private void CheckEditFavorit_ToolTip(object sender, EventArgs e) => SetToolTip();

    private void SetToolTip() => checkEditFavorit.ToolTip = GetToolTipText(checkEditFavorit.Checked);

    private string GetToolTipText(bool @checked) => @checked ? "von \"Schnellzugriff\" entfernen" : "zu \"Schnellzugriff\" hinzufügen";

    public void RegisterBookmark()
    {
        var tableName = GetTableName();

        // nur zulässige Tabellen anzeigen
        if (!IsBookmarkable(tableName))
            return;

        // Detaching first keeps the Checked assignment below from firing
        // CheckEditFavorit_CheckedChanged, which would add or delete a bookmark just because the
        // stored state was loaded.
        UnSubscribeBookmarkEvents();
        checkEditFavorit.Visible = true;
        checkEditFavorit.Enabled = true;
        checkEditFavorit.Checked = BookmarkRepository.Exist(tableName, GetId());
        SubscribeBookmarkEvents();
    }

    /// <summary>
    /// For the Suche and Visualisieren tables, RegisterBookmark returns before making the box
    /// visible.
    /// </summary>
    private bool IsBookmarkable(string tableName) => (tableName != "Suche") && (tableName != "Visualisieren");

    private void SubscribeBookmarkEvents()
    {
        // Removing the handler before adding it keeps it attached at most once, even when this is
        // called repeatedly.
        UnSubscribeBookmarkEvents();
        checkEditFavorit.CheckedChanged += CheckEditFavorit_CheckedChanged;
    }

    private void UnSubscribeBookmarkEvents() =>
        checkEditFavorit.CheckedChanged -= CheckEditFavorit_CheckedChanged;

    private void CheckEditFavorit_CheckedChanged(object sender, EventArgs e)
    {
        if (checkEditFavorit.Checked)
        {
            BookmarkRepository.Add(getText(), GetTableName(), GetId());
        }
        else
        {
            BookmarkRepository.Delete(GetTableName(), GetId());
        }
    }

    /// <summary>
    /// Turns the delegate's id into an int and uses -1 when there is no single number: "42" gives
    /// 42, while "3,4", "", null or "abc" all give -1.
    /// </summary>
    private int GetId()
    {
        var id = getID();
        if (id?.Contains(",") == true)
            id = null;
        if (id == "")
            id = null;
        try
        {
            return Convert.ToInt32(id ?? "-1");
        }
        catch (Exception)
        {
            return -1;
        }
    }

    private string GetTableName()
    {
        if (!IsIndividuelleStatistik(name))
        {
            // For example, "ObjektAdresse" becomes "GBAdresse".
            return name.Replace("Objekt", "GB");
        }
        else
        {
            // Individual statistics are stored under the shared BarItem marker instead of a table
            // name.
            return BookmarkToolBarInitializer.OpenByBarItem;
        }
    }

    public static bool IsIndividuelleStatistik(string name) => name.StartsWith(IndividuelleStatistikTextPrefix, StringComparison.OrdinalIgnoreCase) || name.Equals("GBIndividuelle_Statistik", StringComparison.OrdinalIgnoreCase);
}
