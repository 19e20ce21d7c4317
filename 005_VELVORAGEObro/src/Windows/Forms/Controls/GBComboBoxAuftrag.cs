/*
 * Order picker that queries gbauftrag rows, optionally joined with the responsible employee, that
 * employee's address and the order's lowest-ID Gemarkung. Each row is shown as its number, a
 * "+section" suffix for sections, and a tab-separated description built from the configured
 * display format. The where clause stacks the base archive filter, the main form's order filter, a
 * top-level-only restriction and a Tätigkeitsart exclusion, and is rebuilt whenever NurAufträge or
 * TätigkeitsartFilterId change. ProcessSearch turns typed text into a number filter plus a section
 * condition. The descending-sort setting drives both the ORDER BY and the direction passed to
 * PrevNextItem.
 */
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.DAL.Auftrag;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Data.RTF.Symbols;
using VELVORA.GEObüro.Data.Tooltip;
using VELVORA.GEObüro.ML;
using static VELVORA.GEObüro.Parameter;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.Core.Contracts;
using VELVORA.Core.Data;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBComboBoxAuftrag : ArchivItemsComboBox, IToolTipData
    {
        protected bool nurAufträge = false;
        private int? tätigkeitsartFilterId;
        private AuftragDisplayParser auftragDisplay;
        private bool isCreateControl = false;

        private AuftragToolTipText toolTipText = new AuftragToolTipText(GBDB.Instance, (id) => Data.RTF.Symbols.Adresse.GetFormat(id));
        /// <summary>
        /// Null in the designer; otherwise the field, created again if it has been cleared.
        /// </summary>
        private AuftragToolTipText ToolTipText 
        {
            get 
            {
                if (DesignMode)
                {
                    return null;
                }
                if (toolTipText == null)
                {
                    toolTipText = new AuftragToolTipText(GBDB.Instance, (id) => Data.RTF.Symbols.Adresse.GetFormat(id));
                }
                return toolTipText;
            }
        }

        [DefaultValue(false)]
        public bool NurAufträge 
        { 
            get { return nurAufträge; } 
            // Rebuilds where at once outside design time, so the next query already applies the
            // restriction to top-level orders.
            set
            {
                nurAufträge = value;
                if (!GEObüroMain.DesignTime)
                {
                    setwhere();
                }
            }
        }

        [DefaultValue(true)]
        public bool FirmaFilterActive { get; set; } = true;


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Order
        {
            get
            {
                return _order;
            }
            set
            {
                _order = value;
            }
        }   // Sortierung

        public string AuftragsNummer
        {
            get
            {
                // The part before the first tab, e.g. "1234+2\tHaus" gives "1234+2"; for a section
                // this includes the "+section" suffix.
                return Text.Split("\t".ToCharArray())[0];
            }
        }

        [DefaultValue(null)]
        public int? TätigkeitsartFilterId 
        { 
            get { return tätigkeitsartFilterId; } 
            // Like NurAufträge, rebuilds where immediately; null removes the Tätigkeitsart
            // exclusion.
            set 
            { 
                tätigkeitsartFilterId = value;
                if (!GEObüroMain.DesignTime)
                {
                    setwhere();
                }
            } 
        }

        public GBComboBoxAuftrag()
        {
            if (DesignMode)
            {
                return;
            }

            auftragDisplay = new AuftragDisplayParser(() => GEObüroMain.GBEinstellungen.AuftragAnzeigeformat);

            // Column order matters: GenerateDisplayName reads Abschnittname by position 2 and the
            // other columns by name.
            what = "gbauftrag.ID, gbauftrag.Nummer, gbauftrag.Abschnittname, gbauftrag.#Auftrag#Hauptauftrag as übergeordneteID, gbauftrag.archiviert, gbauftrag.Abschnitt, gbauftrag.Objekt, gbauftrag.Lage, gbauftrag.Betreff";
            from = "gbauftrag";
            
            _order = "gbauftrag.Nummer, gbauftrag.Abschnitt";
            // Only the order number is reversed for descending sorting; sections within an order
            // stay ascending.
            if(!DesignMode && GEObüroMain.GBEinstellungen != null && GEObüroMain.GBEinstellungen.AuftragsComboboxSortierung== GEObüroEinstellungen.AuftragsSortierung.Absteigend)
            {
                _order = "gbauftrag.Nummer desc, gbauftrag.Abschnitt";
            }

            comboItemClass = typeof(ComboItemAuftrag);
            displayName = "Nummer";
            Width = 65;
            Name = "GBComboBoxAuftrag";
            idname = "GBAuftrag.ID";
            // Must follow the assignments of what and auftragDisplay, since it appends to what and
            // reads the display flags.
            AddVerantwortlicherMitarbeiter();
            AddToContextMenu_ShowArchiviert();
        }
        private void CopyAuftragsnummer(object sender, EventArgs e)
        {
            var item = SelectedItem as ComboItemAuftrag;
            if (item != null)
            {
                Clipboard.SetText(item.Kurzname);
            }
        }
        public override void SetEditText(string text)
        {
            base.SetEditText(text);
            if (Focused)
            {
                // Selects the autocompleted tail after the typed search. Typed "12" completed to
                // "1234" selects from index 2 for 2 characters, so further typing replaces the
                // suggestion.
                int start = base.SearchText.Length;
                Select(start, text.Length - start);
                Invalidate();
            }
        }

        /// <summary>
        /// Adds joins and columns only for the parts the display format uses. join is reset first,
        /// so the joins are rebuilt from scratch on each call.
        /// </summary>
        private void AddVerantwortlicherMitarbeiter()
        {
            join = string.Empty;
            if (auftragDisplay.ShowMitarbeiter)
            {
                join = " left outer join gbmitarbeiter on gbmitarbeiter.ID=gbauftrag.#Mitarbeiter#verantwortlich";
                what += ", GBMitarbeiter.Name as Verantwortlicherk";
            }
            if (auftragDisplay.ShowMitarbeiterName)
            {
                join += " left outer join gbadresse on gbadresse.ID=gbmitarbeiter.#adresse";
                what += ", ISNULL(GBAdresse.Nachname,'') + ISNULL(', ' + GBAdresse.Vorname,'') as Verantwortlicher";
            }
            if (auftragDisplay.ShowGemarkung)
            {
                // The derived table picks the lowest GBAuftragGemarkung ID per order, so each
                // order contributes at most one Gemarkung row and is not listed twice.
                join += @" left outer join (select #Auftrag as 'AuftragId',min(ID) AuftragGemarkungId from GBAuftragGemarkung group by #Auftrag) ag on ag.AuftragId=GBAuftrag.ID
										left outer join GBAuftragGemarkung on GBAuftragGemarkung.ID=ag.AuftragGemarkungId
										left outer join GBGemarkung on GBGemarkung.ID=GBAuftragGemarkung.#Gemarkung";
                what += ", ISNULL(GBGemarkung.Name,'') as Gemarkung";
            }
        }

        /// <summary>
        /// Order matters: the base class sets the archive condition, the main form's order filter
        /// is appended, then the further conditions are ANDed onto the result.
        /// </summary>
        protected override void setwhere()
        {
            base.setwhere();
            SetWhereWithAuftragsFilter();
            var condition = new ConditionBuilder(this.where);
            if (nurAufträge)
            {
                condition.AddBedingung("gbauftrag.Abschnitt is null");
            }
            if (tätigkeitsartFilterId != null)
            {
                condition.AddBedingung(GetTätigkeitsartFilterSql());
            }
            this.where = condition.ToConditionWithAND();
        }

        private string GetTätigkeitsartFilterSql()
        {
            // Excludes orders whose Auftragsart is linked to the given Tätigkeitsart in
            // GBAuftragsartTätigkeitsart.
            return $@"gbauftrag.ID not in (select ID from gbauftrag
															inner join GBAuftragsartTätigkeitsart
																on gbauftrag.#Auftragsart = GBAuftragsartTätigkeitsart.#Auftragsart
															where GBAuftragsartTätigkeitsart.#Tätigkeitsart = {tätigkeitsartFilterId.Value})";
        }

        public Size GetSize(Point pt)
        {
            return new System.Drawing.Size( 0, 0);
        }

        /// <summary>
        /// No tooltip while the context menu is open or when no int id is selected.
        /// </summary>
        public string GetToolTipText(Point pt)
        {
            if (contextMenuVisible)
            {
                return null;
            }
            var id = SelectedValue;
            if (id is int)
            {
                return ToolTipText.GetText(id);
            }
            return null;
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (DesignMode)
            {
                return;
            }
            if (isCreateControl)
            {
                return;
            }

            isCreateControl = true;
            Monitor_Auftragsfilter();
            // The copy entry goes into the classic ContextMenu, which the constructor already
            // created for the archive toggle, and is added only when no ContextMenuStrip is
            // assigned.
            if (this.ContextMenuStrip == null)
            {
                if (ContextMenu == null)
                {
                    ContextMenu = new ContextMenu();
                }
                ContextMenu.MenuItems.Add("Auftragsnummer kopieren", new EventHandler(CopyAuftragsnummer));
            }
        }

        private void SetWhereWithAuftragsFilter()
        {
            if (where == null)
            {
                where = string.Empty;
            }

            if (GEObüroMain.gbform != null)
            {
                // The last argument is true when archived entries are included, that is when
                // current-only filtering is not active.
                string auftragsWhere = GEObüroMain.gbform.AuftragFilterCombobox.GetAuftragFilterExpression("GBAuftrag.ID", FirmaFilterActive, !IsNurLaufendeEinträgeAktiv());
                // The connector is added only when a condition already exists, so an empty archive
                // filter leaves just the order filter.
                if (where?.Length > 0)
                {
                    where += " and ";
                }
                where += auftragsWhere;
            }
            empty = true;
        }

        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            // Without autocomplete, typed text with no selection is searched when the box is left.
            // The first match is selected; no match beeps and cancels validation so focus stays.
            if (!autocompleteEnabled && SelectedValue == null)
            {
                search = Text;
                if (search.Length > 0)
                {
                    ClearItems(false);
                    GetNextItems();
                    if (Items.Count > 0)
                    {
                        SelectedIndex = 0;
                    }
                    else
                    {
                        Win32.Beep();
                        e.Cancel = true;
                    }
                }
            }
            base.OnValidating(e);
        }

        public override void PrevNextItem(bool previous)
        {
            // XOR inverts the direction only when the list is sorted descending; for ascending
            // lists the flag passes through unchanged.
            base.PrevNextItem(previous ^ (GEObüroMain.GBEinstellungen.AuftragsComboboxSortierung == GEObüroEinstellungen.AuftragsSortierung.Absteigend));
        }
        
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (!autocompleteEnabled)
            {
                // Any keystroke without autocomplete drops the selection, which makes OnValidating
                // search the typed text.
                SelectedIndex = -1;
            }
            base.OnKeyPress(e);
        }

        /// <summary>
        /// "1234 " gives the number filter for 1234 plus abschnitt is null, and "1234+" gives
        /// abschnitt is not null. "1234+12x" keeps only the digits after '+' and gives abschnitt
        /// like '12%'. A '+' at index 0 is not treated as a separator.
        /// </summary>
        protected override string ProcessSearch(string search)
        {
            string dataFilter = string.Empty;
            if (search.Length > 0)
            {
                string aufWhere = string.Empty;
                if (search[search.Length - 1] == ' ')
                {
                    aufWhere = " and gbauftrag.abschnitt is null";
                    search = search.Trim();
                }

                string sSearch;
                int i = search.LastIndexOf("+");
                if (i > 0)
                {
                    sSearch = search.Substring(0, i);

                    if (i == search.Length - 1)
                    {
                        aufWhere = " and gbauftrag.abschnitt is not null";
                    }
                    else
                    {
                        ++i;
                        int j = i;
                        for (; j < search.Length && char.IsDigit(search[j]); j++) ;
                        aufWhere = " and cast(gbauftrag.abschnitt as varchar) like '" + search.Substring(i, j - i) + "%'";
                    }
                }
                else
                {
                    sSearch = search;
                }

                if (!autocompleteEnabled)
                {
                    // Without autocomplete the number must match exactly; single quotes are
                    // doubled for the SQL literal.
                    dataFilter = string.Format("{0}='{1}'", displayName, sSearch.Replace("'", "''"));

                }
                else
                {
                    dataFilter = base.ProcessSearch(sSearch);
                }

                // The section condition is dropped when the number part is empty, e.g. for a lone
                // space, which trims to nothing.
                if (sSearch.Length > 0)
                {
                    dataFilter += aufWhere;
                }
            }

            return dataFilter;
        }

        /// <summary>
        /// Every section item is reported as skippable, whatever the current item; the cast relies
        /// on comboItemClass being ComboItemAuftrag.
        /// </summary>
        protected override bool skipItem(BaseComboBox.ComboItem nextItem, BaseComboBox.ComboItem currentItem)
        {
            return (nextItem as ComboItemAuftrag).Abschnitt;
        }

        protected override void OnDropDown(EventArgs e)
        {
            // Without autocomplete, the drop-down is loaded as an autocomplete search for the
            // current text, and the flag is restored afterwards.
            bool search = !autocompleteEnabled;
            if (search)
            {
                this.search = Text;
                autocompleteEnabled = true;
                ClearItems(false);
            }
            base.OnDropDown(e);
            autocompleteEnabled = !search;
        }

        #region ComboItemClass
        /// <summary>
        /// List item for one gbauftrag row. Nummer keeps the plain number and Abschnitt tells
        /// whether the row is a section. The shown name becomes e.g. "1234+2\tHaus Nord".
        /// </summary>
        private class ComboItemAuftrag : TextColorComboItem
        {
            public readonly string Nummer;
            public readonly bool Abschnitt;

            public ComboItemAuftrag(System.Data.OleDb.OleDbDataReader dr)
                : base(dr)
            {
                Nummer = name;
                Abschnitt = !(dr["Abschnitt"] is System.DBNull);
                if (Abschnitt)
                {
                    name += "+" + dr["Abschnitt"].ToString();
                }
                System.Text.StringBuilder bName = GenerateDisplayName(dr);
                if (bName.Length > 0)
                {
                    name += "\t" + bName.ToString();
                }
            }

            /// <summary>
            /// Walks the display format: each %-code appends its column when it is not DBNull,
            /// other characters are copied, and unknown codes add nothing. For example, "%O, %L"
            /// with Objekt "Haus" and Lage "Nord" gives "Haus, Nord".
            /// </summary>
            private System.Text.StringBuilder GenerateDisplayName(System.Data.OleDb.OleDbDataReader dr)
            {

                string format = GEObüroMain.GBEinstellungen.AuftragAnzeigeformat;
                System.Text.StringBuilder result = new System.Text.StringBuilder();
                for (int i = 0; i < format.Length; i++)
                {
                    char ch = format[i];
                    if (ch == '%')
                    {
                        ++i;
                        ch = format[i];
                        switch (ch)
                        {
                            case 'N':
                            case 'n':
                                // Only sections get their Abschnittname.
                                if (Abschnitt && dr.IsDBNull(2) == false)
                                {
                                    result.Append(dr.GetValue(2));
                                }
                                break;
                            case 'O':
                            case 'o':
                                if (dr["Objekt"] is System.DBNull == false)
                                {
                                    result.Append(dr["Objekt"]);
                                }
                                break;
                            case 'L':
                            case 'l':
                                if (dr["Lage"] is System.DBNull == false)
                                {
                                    result.Append(dr["Lage"]);
                                }
                                break;
                            case 'B':
                            case 'b':
                                if (dr["Betreff"] is System.DBNull == false)
                                {
                                    // Betreff is cut at its first carriage return (unless that is
                                    // at index 0), then to 40 characters.
                                    string br = dr["Betreff"].ToString();
                                    int n = br.IndexOf('\r');
                                    if (n > 0)
                                    {
                                        br = br.Substring(0, n);
                                    }
                                    n = br.Length;
                                    if (n > 40)
                                    {
                                        n = 40;
                                    }
                                    br = br.Substring(0, n);
                                    result.Append(br);
                                }
                                break;
                            // Lower-case v and upper-case V read different columns, the employee's
                            // Name and the address-based full name, so these two codes are
                            // case-sensitive unlike the others.
                            case 'v':
                                if (dr["Verantwortlicherk"] is System.DBNull == false)
                                {
                                    result.Append(dr["Verantwortlicherk"]);
                                }
                                break;
                            case 'V':
                                if (dr["Verantwortlicher"] is System.DBNull == false)
                                {
                                    result.Append(dr["Verantwortlicher"]);
                                }
                                break;
                            case 'G':
                            case 'g':
                                if (dr["Gemarkung"] is System.DBNull == false)
                                {
                                    result.Append(dr["Gemarkung"]);
                                }
                                break;
                        }
                    }
                    else
                    {
                        result.Append(ch);
                    }
                }

                return result;
            }
        }
        #endregion
    }

}
