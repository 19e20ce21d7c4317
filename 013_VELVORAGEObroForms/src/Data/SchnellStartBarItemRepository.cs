/*
 * Supplies the rows for a quick-start search. Rows from a database query built from a
 * SchnellStartCondition are merged with rows built from the enabled, visible button items of a
 * BarManager. For each bar item it stores the icon, the cleaned caption, the item itself, a
 * '#'-joined search text and a sort priority. OnInitialized fills the item table and adds the
 * extra columns to the loaded DataTable. OnLoaded merges the item rows when no search text is set,
 * then attaches a SchnellStartItem to every row and recomputes the sort order for rows with a
 * table name.
 */
using DevExpress.XtraBars;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Forms.Initializer;
using NLog;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Forms.Data
{
    public class SchnellStartBarItemRepository : DataTableRepository
    {
        private readonly BarManager barManager;
        private readonly SchnellStartCondition condition;
        private readonly Func<string, Image> getImage;
        private readonly Func<BarItem, Image> getImageByItem;
        /// <summary>
        /// Filled by GetImage, so getImage runs once per distinct table name for the lifetime of
        /// the repository.
        /// </summary>
        private readonly Dictionary<string, Image> images = [];

        /// <summary>
        /// Base priorities looked up by caption or table name. Names not listed get 0, because
        /// TryGetValue yields the default on a miss.
        /// </summary>
        private readonly Dictionary<string, int> sortDict = new()
        {
            ["Auftrag"] = 100,
            ["GBAuftrag"] = 100,

            ["Adresse"] = 90,
            ["GBAdresse"] = 90,

            ["Rechnung"] = 80,
            ["GBRechnung"] = 80,

            ["Abrechnungsmodule"] = 70,
            ["GBAbrechnungsmodule"] = 70
        };

        /// <summary>
        /// Extra search words keyed by the cleaned caption without the bookmark suffix. They are
        /// added right after the item's own caption in GetHashTags.
        /// </summary>
        private Dictionary<string, string[]> hashTagsDict = new()
        {
            ["Fälligkeitsliste"] = ["Eingangsrechnung"],
            ["Vor-Ort-Termine"] = ["Grenztermine"],
            ["Auftrag"] = ["Gemarkung", "Flur", "Flurstück", "TechnischeDaten", "Vorgang", "Controlling", "Vorgänge", "GEOgraf", "Bemerkungen", "Notizen", "Aktenwanderung", "Termine", "Grafik", "Visualisierung", "Nebenkosten", "Stunden", "Tagebuch", "Schätzung", "Adressen", "Management", "Cockpit"],
            ["Adresse"] = ["Geburtsdatum", "Geburtsname", "Geburtsort", "Briefanrede", "Kontaktdaten", "Anschrift", "Notizen", "Aufträge", "Flurstücke", "Umsätze", "Bankverbindung", "IBAN", "BIC", "Bemerkung", "Kreditrahmen", "Debitorenkonto", "Buchhaltung", "Kundennummer", "Kreditorenkonto"],
            ["Tagebuch"] = ["Stunden", "Tätigkeit", "Außendienst", "Innendienst"],
            ["Gemarkung"] = ["Land", "Gemeinde", "Bezirk", "Kreis", "Schlüssel", "Gemarkungsschlüssel"],
            ["Abrechnungsmodule"] = ["Ansatz", "Berlin", "Hessen", "Sachsen", "Nordrhein", "Baden", "Niedersachsen", "Thüringen", "Rechnung", "Abschlag", "Nebenrechnung", "Angebot", "Kostenordnung", "Hoai", "Leistungsverzeichnis"],
            ["Artikelstamm"] = ["Berlin", "Sachsen", "Hessen", "Nordrhein", "Baden", "Niedersachsen", "Thüringen", "Rechnung", "Abschlag", "Nebenrechnung", "Angebot", "Kostenordnung", "Hoai", "Leistungsverzeichnis", "Artikelgruppen", "Rechnungsmodule", "Format", "Konto", "Buchungsart", "Einkaufspreis", "Umsatzsteuer"],
            ["Rechnungsbuch"] = ["Stadtkasse", "Schnittstelle", "Garmeza", "AKDF", "BENDA", "CIP", "H&H", "HIZ2", "HUEL", "Infoma", "Kirp", "NKDF", "SAP", "XFinanz"],
            ["Aktenfinder"] = ["Lagerort"],
            ["Management-Cockpit"] = ["MMC"],
        };

        /// <summary>
        /// Created once in the constructor and refilled by FillItemTable. Its rows are merged into
        /// the query's DataTable in OnLoaded.
        /// </summary>
        private readonly DataTable itemTable;
        public readonly string IconColumnName = "Icon";
        public readonly string CaptionColumnName = "Caption";
        public readonly string FirmaColumnName = "#Firma";
        public readonly string ItemColumnName = "Item";
        public readonly string SchnellStartColumnName = "SchnellStart";
        public readonly string SearchTextColumnName = "SearchText";
        public readonly string SortOrderColumnName = "SortOrder";
        public readonly string TableNameColumnName = "TableName";
        public readonly string TableIdColumnName = "TableId";

        public SchnellStartBarItemRepository(BarManager barManager, IDbConnector connector, SchnellStartCondition condition, Func<string, Image> getImage, Func<BarItem, Image> getImageByItem) : base(connector,
            new SchnellStartQuery(condition))
        {
            this.getImage = getImage;
            this.getImageByItem = getImageByItem;
            this.condition = condition;
            this.barManager = barManager;
            this.itemTable = CreateDataTable();
        }

        protected override void OnInitialized()
        {
            // Einträge aus BarManager in eine Tabelle schreiben
            FillItemTable();

            base.OnInitialized();

            // A MaxLength of -1 removes the length limit, so long hash-tag strings and captions
            // fit.
            DataTable.Columns[SearchTextColumnName].MaxLength = -1;
            DataTable.Columns[CaptionColumnName].MaxLength = -1;

            // Gives the loaded DataTable the Icon, Item, SchnellStart and SortOrder columns, with
            // the same types as in the item table, before rows are merged into it and written in
            // OnLoaded.
            AddDefaultColumns(DataTable);
        }

        private DataTable CreateDataTable()
        {
            DataTable table = new DataTable();

            table.Columns.Add(CaptionColumnName, typeof(string));
            table.Columns.Add(SearchTextColumnName, typeof(string));
            table.Columns.Add(FirmaColumnName, typeof(int));

            AddDefaultColumns(table);

            return table;
        }

        private void AddDefaultColumns(DataTable table)
        {
            table.Columns.Add(IconColumnName, typeof(Image));
            table.Columns.Add(ItemColumnName, typeof(DevExpress.XtraBars.BarButtonItem));
            table.Columns.Add(SchnellStartColumnName, typeof(SchnellStartItem));
            // SortOrder is 0 for rows that do not set it.
            table.Columns.Add(SortOrderColumnName, typeof(int)).DefaultValue = 0;
        }

        private void FillItemTable()
        {
            // Clearing first means each call reflects the BarManager's current items.
            this.itemTable.Rows.Clear();

            LogWriter.Trace(Logger, this, $"Menüeinträge für Schnellstart einlesen", null);

            foreach (BarItem item in barManager.Items)
            {
                var dataRow = item.Tag as DataRow;

                if (item is BarButtonItem && item.Enabled)
                {
                    if (item.Visibility == BarItemVisibility.Always || item.Visibility == BarItemVisibility.OnlyInRuntime)
                    {
                        // Items tagged with a detached DataRow are skipped. Untagged items, and
                        // items whose row is in any other state, are added.
                        if (dataRow == null || dataRow.RowState != DataRowState.Detached)
                        {
                            this.AddToItemTable(item);
                        }
                    }
                }
            }

            // Marks the built rows as unchanged before they are merged.
            itemTable.AcceptChanges();
        }

        private void AddToItemTable(BarItem item)
        {
            var row = itemTable.NewRow();

            // Icon
            row[IconColumnName] = getImageByItem(item);

            // Bezeichnung
            var caption = GetCaption(item);
            row[CaptionColumnName] = caption;

            // Item
            row[ItemColumnName] = item;

            // HashTags
            var hashTags = GetHashTags(item);
            row[SearchTextColumnName] = hashTags;

            // Sortierung
            row[SortOrderColumnName] = GetSort(item, caption, hashTags);

            itemTable.Rows.Add(row);
        }

        /// <summary>
        /// Bookmark items take the Priorität column of their DataRow; all others take the sortDict
        /// value. For example, caption "Auftrag" with non-empty search text gives 100 - 1 = 99, and
        /// an unlisted name gives 0 - 1 = -1. A null item (from OnLoaded) is never treated as a
        /// bookmark.
        /// </summary>
        private int GetSort(BarItem item, string name, string searchText)
        {
            int priority = 0;

            if (IsBookmarkItem(item))
            {
                priority = (int)((DataRow)item.Tag)["Priorität"];
            }
            else
            {
                sortDict.TryGetValue(name, out priority);
            }

            if (!string.IsNullOrEmpty(searchText))
            {
                // GetHashTags always returns a string starting with "#", so every row built from a
                // bar item is lowered by one.
                priority--;
            }

            return priority;
        }

        private bool IsBookmarkItem(BarItem item)
        {
            // The same detached-row check FillItemTable uses, but tolerant of a null item or tag.
            return (item?.Tag as DataRow) is { RowState: not DataRowState.Detached };
        }

        protected virtual bool ShouldAddItemsToTable()
        {
            // Bar items are mixed in only when the condition has no search text.
            return condition.SearchText == null;
        }

        protected override void OnLoaded()
        {
            if (ShouldAddItemsToTable())
            {
                FillItemTable();
                // Adds the rebuilt bar-item rows to the rows returned by the query.
                DataTable.Merge(itemTable);
                DataTable.AcceptChanges();
            }

            // Per-row writes happen between BeginLoadData and EndLoadData. The finally block
            // ensures EndLoadData runs even if building a SchnellStartItem throws.
            DataTable.BeginLoadData();

            try
            {

                foreach (DataRow row in DataTable.Rows)
                {
                    // Rows without a bar item get their icon from the table name, through the
                    // cache.
                    if (row[ItemColumnName] is DBNull)
                    {
                        row[IconColumnName] = GetImage(row[TableNameColumnName].ToString());
                    }

                    var schnellStartItem = new SchnellStartItem(row);
                    row[SchnellStartColumnName] = schnellStartItem;

                    var tableName = schnellStartItem.TableName;
                    if (!string.IsNullOrEmpty(tableName))
                    {
                        var searchText = row[SearchTextColumnName] as string;
                        // Overwrites the sort order using the table name. For example, "GBAdresse"
                        // with a non-empty search text gives 90 - 1 = 89.
                        row[SortOrderColumnName] = GetSort(null, tableName, searchText);
                    }
                }
            }
            finally
            {
                DataTable.EndLoadData();
            }

            base.OnLoaded();
        }

        private Image GetImage(string tableName)
        {
            // On the first request for a name the image is fetched and stored, and later requests
            // return the cached image.
            if (!images.TryGetValue(tableName, out Image image))
            {
                image = getImage(tableName);
                images.Add(tableName, image);
            }

            return image;
        }

        private string GetHashTags(BarItem item)
        {
            var list = new List<string>();

            // Eigene Bezeichnung
            var caption = GetCaption(item.Caption);
            // Bookmark items get a ">" prefix and every caption ends with "!". For example,
            // "Adresse" yields "Adresse!" followed by its dictionary tags.
            list.Add(((BookmarkToolBarInitializer.IsBookmarkItem(item)) ? ">" : string.Empty) + caption + "!");

            // Hashtags aus dict
            if (hashTagsDict.TryGetValue(caption, out var tags))
            {
                list.AddRange(tags);
            }

            // Hashtags Über übergeordnetes Item
            GetHashTagsForOwnerItems(item, list);

            // Hashtags zurückgeben
            return "#" + string.Join("#", list.Distinct());
        }

        /// <summary>
        /// Adds the item's category name, then walks every link up through its owner items
        /// recursively. An item reachable through several links therefore adds each owner chain.
        /// </summary>
        private void GetHashTagsForOwnerItems(BarItem item, List<string> captionList)
        {
            // Kategory
            captionList.Add(item.Category.Name!);

            foreach (BarItemLink itemLink in item.Links)
            {
                if (itemLink.OwnerItem != null)
                {
                    // Übergeordnetes Item
                    var caption = GetCaption(itemLink.OwnerItem.Caption);
                    captionList.Add(caption);

                    // tiefer gehend
                    GetHashTagsForOwnerItems(itemLink.OwnerItem, captionList);
                }
            }
        }

        private string GetCaption(BarItem item)
        {
            var text = GetCaption(item.Caption);

            if (BookmarkToolBarInitializer.IsBookmarkItem(item))
            {
                text += " (Schnellzugriff)";
            }

            return text;
        }

        private string GetCaption(string text)
        {
            // Strips mnemonic ampersands and turns line breaks into spaces, for example
            // "&Adressen" becomes "Adressen".
            return text.Replace("&", "").Replace(Environment.NewLine, " ");
        }

        #region Logger

        static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        #endregion
    }
}
