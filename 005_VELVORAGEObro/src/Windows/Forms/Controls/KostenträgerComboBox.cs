/*
 * Combo box of Kostenträger entries for one order, filled from GBAdresse via OleDb for AuftragsID
 * or assigned through KostenträgerItems. itemList holds the real entries, while Items can also
 * carry a leading "<alle>" entry. Entries read from the database get running KostenträgerIDs
 * starting at 1. ChangeKostenträger rebuilds Items from itemList after an OK dialog, and
 * RefreshKostenträger merges the current entries with a fresh read. AuftragsID must be set before
 * loading, because the queries embed it.
 */
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using VELVORA.Core.Contracts;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Xml;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBComboBoxKostenträger : GBComboBox, IToolTipData
    {
        /// <summary>
        /// Next KostenträgerID to hand out. addItem uses and increments it, and loading sets it to
        /// the last entry's ID plus one.
        /// </summary>
        private int nächsteKostenträgerID = 1;
        /// <summary>
        /// Created only when the KOMASTER module is licensed; otherwise it stays null.
        /// </summary>
        public MenuItem KTNameÄndernItem;

        /// <summary>
        /// Hidden address combo box used only to build tooltip text for the selected entry. It is
        /// disposed with this control.
        /// </summary>
        private GBComboBoxAdresse comboboxAdresse = new GBComboBoxAdresse();

        public GBComboBoxKostenträger()
        {
            if (!DesignMode)
            {
                sqlActive = false;
                comboItemClass = typeof(KostenträgerItem);

                if (GEObüroMain.LizenzManager.Module.KOMASTER)
                {
                    ContextMenu = new ContextMenu();
                    KTNameÄndernItem = ContextMenu.MenuItems.Add(ml.ml_string(5026, "Betrag als Name setzen"));
                }

                HideContextMenuCopy = true;
                HideContextMenuPaste = true;
                HideContextMenuHistory = true;

                ShowColor = true;
            }
        }

        /// <summary>
        /// List of the real entries, without the "&lt;alle&gt;" entry that may sit at index 0 of
        /// Items.
        /// </summary>
        private List<KostenträgerItem> itemList = new List<KostenträgerItem>();

        [DefaultValue(null)]
        public KostenträgerItem[] KostenträgerItems
        {
            get
            {
                // Returns a new array on each call, but the entries in it are shared with
                // itemList.
                if (DesignMode) return null;
                return itemList.ToArray();
            }
            set
            {
                // Null reloads the entries from the database for AuftragsID. A non-null array is
                // taken as is and its names are refreshed from GBAdresse. The counter continues
                // after the last element, so a last KostenträgerID of 5 gives 6. An empty array
                // leaves the counter unchanged.
                Items.Clear();
                itemList.Clear();
                if (value == null)
                {
                    SetDefaultKostenträger();
                }
                else
                {
                    if (value.Length > 0)
                    {
                        itemList.AddRange(value);
                        KostenträgerItem item = value[value.Length - 1];
                        nächsteKostenträgerID = item.KostenträgerID + 1;
                    }
                    Items.AddRange(value);
                    refreshItems();
                }
                SetItemAlle();
                OnKostenträgerItemsChanged();
            }
        }

        /// <summary>
        /// Reloads Name1 of each entry from GBAdresse by KostenträgerAdressID. The extra array slot
        /// holding -1 means the ID list is never empty; with no entries it is just -1. With
        /// duplicate address IDs, only the first entry per address is updated.
        /// </summary>
        private void refreshItems()
        {
            Dictionary<int,KostenträgerItem> kostenträgerDictionary = new Dictionary<int, KostenträgerItem>();
            int[] ids = new int[itemList.Count + 1];
            for (int i = 0; i < itemList.Count; ++i)
            {
                ids[i] = itemList[i].KostenträgerAdressID;
                if (!kostenträgerDictionary.ContainsKey(ids[i]))
                {
                    kostenträgerDictionary.Add(ids[i], itemList[i]);
                }
            }
            ids[ids.Length - 1] = -1;
            string select = string.Format("SELECT ID, {0} as Name1 FROM GBAdresse WHERE ID IN({1})",new AdressDataManager().FirmaOderPerson, GBDB.GetIdAuflistung(ids));
            using (OleDbDataReader dr = GBDB.Instance.CreateCommand(select).ExecuteReader())
            {
                while (dr.Read())
                {
                    int id = (int)dr["ID"];
                    kostenträgerDictionary[id].Name1 = dr["Name1"].ToString();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the base control first, then the hidden address combo box. The field is
            // nulled so that a repeated call skips it.
            base.Dispose(disposing);
            if (disposing)
            {
                if (comboboxAdresse != null)
                {
                    comboboxAdresse.Dispose();
                    comboboxAdresse = null;
                }
            }
        }

        /// <summary>
        /// Base is not called, so double clicks do nothing on this control.
        /// </summary>
        protected override void OnDoubleClick(System.EventArgs e)
        {
            // KostenträgerComboBox auf Doppelclick deaktivieren
            return;
        }

        protected override bool canShowColor()
        {
            return true;
        }

        /// <summary>
        /// Raised after the entry list is replaced, by the KostenträgerItems setter or by
        /// ChangeKostenträger.
        /// </summary>
        public event System.EventHandler KostenträgerItemsChanged;
        private void OnKostenträgerItemsChanged()
        {
            if (KostenträgerItemsChanged != null)
            {
                KostenträgerItemsChanged(this, System.EventArgs.Empty);
            }
        }

        [DefaultValue(-1)]
        public int AuftragsID { get; set; }

        /// <summary>
        /// Inserts "&lt;alle&gt;" at the top of Items only, and only when there are two or more
        /// real entries. Its address and display value are both -1, so it shows no number prefix.
        /// </summary>
        private void SetItemAlle()
        {
            if (itemList.Count > 1)
            {
                Items.Insert(0, new KostenträgerItem(ml.ml_string(1694, "<alle>"), "", -1, -1, null));
            }
        }

        /// <summary>
        /// Values are compared with #Adresstyp in GBAuftragAdresse. Alle drops that filter.
        /// </summary>
        private enum Adresstyp
        {
            Alle = 0,
            Auftraggeber = 1,
            Kostenträger = 4
        }

        private string GetSelect(Adresstyp typ)
        {
            // {0} is the name expression, {1} the order ID and {2} the optional type filter, such
            // as "#Adresstyp=4 AND ". The subquery matches the order itself and, for an order with
            // an Abschnitt, its main order as well.
            return string.Format(@"
SELECT DISTINCT GBAdresse.ID, {0} as Name1, GBAuftragAdresse.#Auftrag 
FROM GBAdresse 
INNER JOIN GBAuftragAdresse ON GBAuftragAdresse.#adresse=GBadresse.id 
WHERE {2}#auftrag IN (
	SELECT ID 
	FROM GBAuftrag 
	WHERE ID={1} 
	UNION 
	SELECT #Auftrag#Hauptauftrag 
	from GBAuftrag 
	WHERE ID={1} AND Abschnitt IS NOT NULL 
)",new AdressDataManager().FirmaOderPerson, AuftragsID, typ == Adresstyp.Alle ? string.Empty : $"#Adresstyp={(int)typ} AND ");
        }

        /// <summary>
        /// The display value becomes the next KostenträgerID and the address field gets the address
        /// ID. Line breaks turn into commas, so "A\r\nB" becomes "A,B". The entry goes into
        /// itemList but not into Items.
        /// </summary>
        private KostenträgerItem addItem(int id, string name, int? auftragId)
        {
            name = name.Replace("\n", ",").Replace("\r", "");
            KostenträgerItem it = new KostenträgerItem(name, name, nächsteKostenträgerID, id, auftragId);
            nächsteKostenträgerID = nächsteKostenträgerID + 1;
            itemList.Add(it);
            return it;
        }

        /// <summary>
        /// Falls back from cost-bearer addresses (type 4) to client addresses (type 1) to all order
        /// addresses. It stops at the first query that yields rows, then shows those entries.
        /// </summary>
        private void SetDefaultKostenträger()
        {
            nächsteKostenträgerID = 1;
            string select = GetSelect(Adresstyp.Kostenträger);
            AddItems(select);
            if (itemList.Count == 0)
            {
                select = GetSelect(Adresstyp.Auftraggeber);
                AddItems(select);
            }
            if (itemList.Count == 0)
            {
                select = GetSelect(Adresstyp.Alle);
                AddItems(select);
            }
            if (itemList.Count > 0)
            {
                KostenträgerItem item = itemList[itemList.Count - 1];
                nächsteKostenträgerID = item.KostenträgerID + 1;
                Items.AddRange(itemList.ToArray());
            }
        }

        /// <summary>
        /// A DBNull #Auftrag becomes a null AuftragId through the "as int?" cast.
        /// </summary>
        private void AddItems(string select)
        {
            using (OleDbDataReader dr = GBDB.Instance.CreateCommand(select).ExecuteReader())
            {
                while (dr.Read())
                {
                    addItem((int)dr[0], dr["Name1"].ToString(),dr["#Auftrag"] as int?);
                }
            }
        }

        public void ChangeKostenträger()
        {
            // The selection is remembered by reference so it can be restored after Items is
            // rebuilt.
            object item = SelectedItem;
            // The dialog receives the live itemList. After OK, Items is rebuilt from that same
            // list.
            using (KostenträgerForm form = new KostenträgerForm(itemList) { AuftragsID = AuftragsID })
            {
                if (form.ShowDialog(FindForm()) == DialogResult.OK)
                {
                    ClearItems(false);
                    SetItemAlle();
                    Items.AddRange(itemList.ToArray());
                    OnKostenträgerItemsChanged();
                    for (int i = 0; i < Items.Count; ++i)
                    {
                        if (item == Items[i])
                        {
                            SelectedIndex = i;
                            break;
                        }
                    }
                    // When the former selection no longer exists, text and color are reset.
                    if (SelectedIndex == -1)
                    {
                        Text = "";
                        ((ColorComboBox.ColorPainter)Painter).SetStandardColor();
                    }
                    Redraw();
                }
            }
        }

        /// <summary>
        /// Entries with a RechnungsnummerID of 0 or more are kept. Other entries are dropped when
        /// their address has disappeared, new addresses are appended, and all entries are then
        /// renumbered from 1.
        /// </summary>
        public void RefreshKostenträger()
        {
            var item = SelectedItem;
            var itemListe = new List<KostenträgerItem>(KostenträgerItems);
            // Assigning null reloads itemList from the database and restarts the counter at 1.
            // KostenträgerItems below then reads that fresh list.
            KostenträgerItems = null;
            // The loop runs backwards so that RemoveAt doesn't shift entries still to be checked.
            for (int i = itemListe.Count - 1; i >= 0; i--)
            {
                KostenträgerItem it = itemListe[i];
                // Wenn eine bereits abgerechnete Rechnungsnummer existiert, dann Kostenträger behalten
                if (it.RechnungsnummerID is int)
                {                    
                    if (it.RechnungsnummerID >= 0)
                    {
                        continue;
                    }
                }
                // Wenn der Kostenträger entfernt wurde, dann auch aus dem Grid löschen.
                if (!System.Array.Exists(KostenträgerItems, a => a.KostenträgerAdressID == it.KostenträgerAdressID))
                {                    
                    itemListe.RemoveAt(i);
                }
            }
            // addItem also appends each new entry to the freshly loaded itemList, but that list is
            // replaced at the end.
            foreach (KostenträgerItem it in KostenträgerItems)
            {
                // Wenn der Kostenträger neu ist, dann auch im Grid anlegen
                if (!itemListe.Exists(a => a.KostenträgerAdressID == it.KostenträgerAdressID))
                {
                    // Neuen Kostenträger anlegen.
                    KostenträgerItem x = addItem(it.KostenträgerAdressID, it.KostenträgerName, it.AuftragId);
                    //Für die Anzeige der Items aber auch zur Liste hinzufügen
                    itemListe.Add(x);
                }
            }
			
			// Jetzt werden die Ids neu vergeben.
            nächsteKostenträgerID = 1;
            // Renumbering makes the IDs contiguous: kept IDs 2 and 5 plus one new entry become 1,
            // 2 and 3.
            foreach (KostenträgerItem it in itemListe)
            {
                it.KostenträgerID = nächsteKostenträgerID;
                nächsteKostenträgerID = nächsteKostenträgerID + 1;
            }
            // Assigning rebuilds Items, refreshes the names and raises KostenträgerItemsChanged.
            // The old selection is found again only if its object was kept.
            KostenträgerItems = itemListe.ToArray();
            for (int i = 0; i < Items.Count; ++i)
            {
                if (item == Items[i])
                {
                    SelectedIndex = i;
                    Redraw();                    
                    return;
                }
            }
        }

        #region IToolTipData Members

        /// <summary>
        /// The hidden address combo box is pointed at the selected entry's address and supplies its
        /// tooltip. Returns null when nothing is selected.
        /// </summary>
        public string GetToolTipText(Point pt)
        {
            KostenträgerItem item = SelectedItem as KostenträgerItem;
            string text = null;
            if (item != null)
            {
                comboboxAdresse.SelectedValue = item.KostenträgerAdressID;
                text = comboboxAdresse.GetToolTipText(pt);
            }
            return text;
        }

        public Size GetSize(Point pt)
        {
            return new Size(0, 0);
        }

        #endregion

        [ReportElement("Kostenträger")]
        public class KostenträgerItem : ColorComboItem, IKostenträgerItem
        {
            /// <summary>
            /// Gives an entry with no address, display value -1 and no AuftragId.
            /// </summary>
            public KostenträgerItem() : this("", "", -1, -1, null)
            {

            }

            private int kostenträgerID = -1;
            /// <summary>
            /// wert gets the display value that KostenträgerID reads, while the kostenträgerID
            /// field holds what KostenträgerAdressID returns.
            /// </summary>
            public KostenträgerItem(string name, string name1, object wert, int kostenträgerID, int? auftragId) :
                base(name, wert)
            {
                this.kostenträgerID = kostenträgerID;
                this.Name1 = name1;
                this.AuftragId = auftragId;
                RechnungsnummerID = null;
            }

            private KostenträgerItem acceptedItem;
            /// <summary>
            /// Stores a shallow copy as the baseline for HasChanges.
            /// </summary>
            public void AcceptChanges()
            {
                acceptedItem = (KostenträgerItem)MemberwiseClone();
            }

            /// <summary>
            /// Compares address ID, KostenträgerID, name, RechnungsnummerID, Valid and Name1 with
            /// the baseline. Returns false before the first AcceptChanges.
            /// </summary>
            public bool HasChanges()
            {
                if (acceptedItem != null)
                {
                    return !(acceptedItem.KostenträgerAdressID == KostenträgerAdressID 
                             && acceptedItem.KostenträgerID == KostenträgerID && acceptedItem.KostenträgerName==KostenträgerName 
                             && acceptedItem.RechnungsnummerID == RechnungsnummerID && acceptedItem.Valid.Equals(Valid) && acceptedItem.Name1 == Name1);
                }
                return false;
            }
            

            private static int invalidColor = Color.LightGreen.ToArgb();
            private static int rechnungColor = Color.Red.ToArgb();
            /// <summary>
            /// Entries with an address are red when Valid and RechnungsnummerID is neither null nor
            /// 0, otherwise light green. Entries without an address use the base color.
            /// </summary>
            public override int ArgbFarbe
            {
                get
                {
                    if (kostenträgerID != -1)
                    {
                        return Valid && (RechnungsnummerID != null && RechnungsnummerID != 0) ? rechnungColor : invalidColor;
                    }
                    return base.ArgbFarbe;
                }
            }

            public override bool IsDefined
            {
                get
                {
                    if (kostenträgerID != -1)
                    {
                        return true;
                    }
                    return base.IsDefined;
                }
            }

            public int KostenträgerAdressID
            {
                get
                {
                    return kostenträgerID;
                }
                set
                {
                    kostenträgerID = value;
                }
            }

            /// <summary>
            /// The getter returns the base Name, without the number prefix added by the Name
            /// override. The setter writes the base field name.
            /// </summary>
            public string KostenträgerName
            {
                get
                {
                    return base.Name;
                }
                set
                {
                    name = value;
                }
            }

            /// <summary>
            /// Backed by the display value wert; DBNull reads as -1.
            /// </summary>
            public int KostenträgerID
            {
                get
                {
                    if (wert is System.DBNull)
                    {
                        return -1; 
                    }
                    return (int)wert; 
                }
                set
                {
                    wert = value; 
                }
            }

            /// <summary>
            /// Uses Name1 when the base name is empty, turns line breaks into ", " and prefixes the
            /// display value. wert 3 and name "A\nB" give "3 A, B", and wert -1 shows no number.
            /// </summary>
            public override string Name
            {
                get
                {
                    string name = base.Name;
                    if (string.IsNullOrEmpty(name))
                    {
                        name = Name1;
                    }
                    name = name.Replace("\n", ", ").Replace("\r", "");
                    if (wert is int && (int)wert != -1)
                    {
                        return wert + " " + name;
                    }                    
                    return name;
                }              
            }

            public string Name1
            {
                get;
                set;
            }

            public int? RechnungsnummerID
            {
                get;
                set;
            }

            public int? AuftragId
            {
                get;
                set;
            }

            public bool RechnungGesperrt
            {
                get;
                set;
            }

            public bool Valid { get; set; }

            object IKostenträgerItem.Tag { get => Tag; set => Tag = value; }

            object IKostenträgerItem.Wert => Wert;
        }
    }
}
