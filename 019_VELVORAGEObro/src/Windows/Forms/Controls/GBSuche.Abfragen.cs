/*
 * Builds the SQL join and where text for the search form from its search controls, and saves,
 * restores and clears those controls for stored searches. addquery handles one control at a time.
 * It reads the SuchInfo held in the control's Tag and skips controls that carry no usable value.
 * Otherwise it hands the control's join to addjoin and a condition to addwhere, which append to
 * the shared join and where fields. CreateWherePart fills the '$' placeholder of a SuchInfo
 * condition with the value, turning '*' and '?' into SQL wildcards and '=' into like when
 * wildcards appear. getStoreValues and setStoreValues walk the same control tree recursively to
 * turn control values into Suchkriterium entries and back; clearControl resets that tree, and the
 * remaining methods serve the result grid, printing and the map-based radius search.
 */
using DevExpress.XtraEditors;
using VELVORA.Core;
using VELVORA.Core.Contracts;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Controls.Grid;
using VELVORA.Core.IO;
using VELVORA.Core.IO.Dokumente.Contracts;
using VELVORA.GEObüro.Commands;
using VELVORA.GEObüro.Config;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Domain.Konfiguration;
using VELVORA.GEObüro.Extensions;
using VELVORA.GEObüro.GeoMap;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Reports.Grid;
using VELVORA.GEObüro.Services;
using VELVORA.GEObüro.Services.Contracts;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controller;
using VELVORA.GEObüro.Windows.Forms.Dockpanels;
using VELVORA.KommandoParser;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// Stellt alle Komponenten für die Suche nach Aufträgen
    /// </summary>
    public partial class GBSuche : GBControl, IAuftragControl, IExecutor
    {
        #region Methods

        /// <summary>
        /// Sucht vom angegeben Control nach Daten
        /// </summary>
        /// <param name="c">Control welches auf Daten untersucht werden soll</param>
        private void addquery(Control c)
        {

            //Sondersuche Umkreissuche
            if (c == Auftrag_Umkreissuche)
            {
                // The radius search supplies its own complete statement for GBAuftrag, so no Tag
                // lookup or join happens here; the return keeps the generic path from adding a
                // second condition.
                addwhere(((GBUmkreissuche)c).getStatement(nameof(GBAuftrag)), true);
                return;
            }

            //Sondersuche nach Bearbeitungsstand
            //wenn keine zeilen gesetzt worden sind, soll keine suche nach bearbeitunsstand erfolgen
            if (c == gridControlBearbeitungsstand && bearbeitungsstandViewModel.DataSourceBearbeitungsstände.Rows.Count > 0)
            {
                // Only reached when the status grid has at least one row; an empty grid falls
                // through to the generic checks below.
                var sql = bearbeitungsstandViewModel.GetSql();

                // AddJoin is called directly, so this join is appended without the duplicate check
                // that addjoin performs.
                if (!string.IsNullOrEmpty(sql.innerJoinSql))
                {
                    AddJoin(sql.innerJoinSql);
                }
                // The fragment is wrapped in parentheses so its own and/or operators stay grouped
                // when it is and-ed with the other conditions.
                addwhere("(" + sql.whereSql + ")", true);
                return;
            }

            //Sondersuche für öffentliche und private Rechnungen
            if (c == Rechnung_öffentliche_Forderungen || c == Rechnung_private_Forderungen)
            {
                // When both invoice kinds are checked, all invoices are wanted and no condition is
                // added; with only one checked, the control continues to the generic checkbox
                // handling.
                if (Rechnung_öffentliche_Forderungen.CheckState == System.Windows.Forms.CheckState.Checked && Rechnung_private_Forderungen.CheckState == System.Windows.Forms.CheckState.Checked)
                {
                    return; //beide gesetzt ? zeige alle
                }
            }

            //Sondersuche für Laufende und Archivierte Adressen
            if (c == Adresse_laufende_Adressen || c == Adresse_archivierte_Adressen)
            {
                // This is the same rule as for invoices: running plus archived addresses means no
                // restriction at all.
                if (Adresse_laufende_Adressen.CheckState == CheckState.Checked && Adresse_archivierte_Adressen.CheckState == CheckState.Checked)
                {
                    return; //wenn beide aktiviert sind soll einfac keine bedingung aufgestellt werden (beide Radiobuttons)
                }
            }

            //Sondersuche für auftragsbezogene und nicht auftragsbezogene Tagebucheinträge
            if (c == Tagebuch_auftragsbezogen || c == Tagebuch_nichtauftragsbezogen)
            {
                // This is the same rule again: with both diary kinds checked, no condition is
                // added.
                if (Tagebuch_auftragsbezogen.CheckState == CheckState.Checked && Tagebuch_nichtauftragsbezogen.CheckState == CheckState.Checked)
                {
                    return; //wenn beide aktiviert sind soll einfac keine bedingung aufgestellt werden (beide Radiobuttons)
                }
            }

            //Speziellsuche von Adress_Umsatz wenn default wert 0 soll nicht nach einem Umsatz gesucht werden da nicht sicher ist das der
            //Benutzer die Suche nach diesem feld gewünscht hat.

            if (c == Adresse_Umsatz_Bis || c == Adresse_Umsatz_Von)
            {
                // A turnover bound of 0 is the default value, so it is treated as not entered.
                if (((GBCurrencyTextBox)c).Value == 0)
                {
                    return;
                }
            }

            //Speziellsuche für Adress_Umsatz Datum Von + Datum Bis -> Es muss ein DateTime gesetzt sein um die Suche durchzuführen
            if (c == Adresse_UmsatzDatum_Bis || c == Adresse_UmsatzDatum_Von)
            {
                // The turnover date bounds only add their join on this path and never a where
                // condition; a picker without a DateTime adds nothing.
                if (((GBDateTimePicker)c).Value is DateTime)
                {
                    addjoin(c, false);
                }
                return;
            }

            // An address combo with neither a selection nor text is skipped here, because the
            // combo check below exempts Auftrag_Adresse.
            if (c == Auftrag_Adresse && Auftrag_Adresse.SelectedValue == null && Auftrag_Adresse.Text.Length == 0)
                return;

            #region Abfrage ob es im Control einen Inhalt gibt, wenn nein dann nicht suchen.

            // A control whose Tag holds no SuchInfo is not a search field and adds nothing.
            var suchInfo = getSuchInfo(c);
            if (suchInfo == null) return;

            // Userdaten combos are judged by their typed text, not by SelectedValue.
            if (c is GBComboBoxUserdaten)
            {
                if (c.Text.Length == 0) return;
            }
            else if (c is BaseComboBox comboBox && c != Auftrag_Adresse && c != Rechnung_Adresse)
            {
                // Other combos need a real selection (not null, not DBNull). The two address
                // combos are exempt because they can also search by typed text through
                // GetAdressIds.
                if (comboBox.SelectedValue == null || comboBox.SelectedValue is DBNull) return;
            }
            else if (c is CheckBox checkBox)
            {
                // For a three-state box, Indeterminate means "don't care". Unchecked negates the
                // stored condition, so "x=$" becomes "(not x=$)" before the value is filled in.
                if (checkBox.ThreeState)
                {
                    if (checkBox.CheckState == CheckState.Indeterminate) return;
                    //nicht gesetzte Checkbox verneint die Bedingung
                    if (!checkBox.Checked)
                    {
                        suchInfo = new SuchInfo(suchInfo.join, "(not " + suchInfo.where + ")", suchInfo.obligatorisch);
                    }
                }
                else if (checkBox.CheckState == (suchInfo.invers ? CheckState.Checked : CheckState.Unchecked))
                {
                    // For a two-state box, the "not asked" state is Unchecked, or Checked when
                    // suchInfo.invers is set; that state adds nothing.
                    return;
                }
            }
            else if (c is GBCheckBox gbCheckBox)
            {
                // This mirrors the CheckBox branch; the negation applies to every state other than
                // Checked.
                if (gbCheckBox.ThreeState)
                {
                    if (gbCheckBox.CheckState == CheckState.Indeterminate) return;
                    //nicht gesetzte Checkbox verneint die Bedingung
                    if (gbCheckBox.CheckState != CheckState.Checked)
                    {
                        suchInfo = new SuchInfo(suchInfo.join, "(not " + suchInfo.where + ")", suchInfo.obligatorisch);
                    }
                }
                else if (gbCheckBox.CheckState == (suchInfo.invers ? CheckState.Checked : CheckState.Unchecked))
                {
                    return;
                }
            }
            else if (c is ColorButton colorButton)
            {
                // A DBNull Argb means that no colour was chosen.
                if (colorButton.Argb is DBNull) return;
            }
            else if (!(c is GBPanel))
            {
                // Every other control except a GBPanel needs non-empty text; panels pass without a
                // text check.
                if (c.Text == null || c.Text == "") return;
            }

            // From here on the control has a value, so its join is added; addjoin skips it when
            // the same join text is already contained in join.
            addjoin(c, false);

            //Sondersuche nach Adressen von Aufträgen und Rechnungen
            if (c == Auftrag_Adresse || c == Rechnung_Adresse)
            {
                // Address combos are searched by an ID list: the IDs linked to the selection, or
                // all IDs matching the typed text, with "0" when nothing matches.
                addwhere(suchInfo, GetAdressIds((GBComboBox)c));
                return;
            }

            //Sondersuche nach dem Auftrag einer Rechnung
            if (c == Rechnung_Auftrag)
            {
                // For the invoice's order, the related order IDs of the selected value come from
                // GetUnterobjektIDs.
                addwhereauftrag(suchInfo, ((BaseComboBox)c).SelectedValue);
                return;
            }

            //Sondersuche nach dem Suchkriterium der Adresse
            if (c == Adresse_Suchkriterium)
            {
                // A temporary address combo runs the typed criterion as a search, and its item
                // values are joined into a comma list; for example, hits 4 and 9 give "4, 9".
                var adressCombobox = new GBComboBoxAdresse();
                string suchtext = Adresse_Suchkriterium.Text.ToString();
                if (true.Equals(checkBoxEinfacheSuche.Checked))
                {
                    // Simple search prefixes every word with '*': "Meier Bau" splits into Meier
                    // and Bau and becomes "*Meier *Bau".
                    suchtext = "*" + string.Join(" *", suchtext.Split());
                }
                adressCombobox.Text = suchtext;
                // Archived addresses are included in the lookup only when the archived option is
                // checked.
                adressCombobox.ForceNurLaufendeEinträge = false.Equals(Adresse_archivierte_Adressen.Checked);
                adressCombobox.LoadAllSearchedItems();

                string adressIds = "";
                for (int i = 0; i < adressCombobox.Items.Count; i++)
                {
                    var item = (BaseComboBox.ComboItem)adressCombobox.Items[i];

                    adressIds += $@"{item.Wert}";

                    if (i < adressCombobox.Items.Count - 1)
                    {
                        adressIds += ", ";
                    }
                }

                if (adressIds.Length == 0)
                {
                    // With no hits, "0" is used so the condition still receives a value to put in
                    // place of '$'.
                    adressIds = "0";
                }

                addwhere(suchInfo, adressIds);
                return;
            }

            //Sondersuche nach der Adress_Telefonnummer
            if (c == Adresse_Telefon)
            {
                // The phone number is normalised by GetFormatedNumber before comparison, and
                // single quotes are doubled for the SQL literal.
                var am = new AdressDataManager();
                addwhere(suchInfo, am.GetFormatedNumber(c.Text)?.Replace("'", "''"));
                return;
            }

            #region vorhandene Inhalte in TextFeldern

            //überprüfung ob es einen Volltextindex ist
            if (c == Dokument_Volltext)
            {
                // Full-text search splits the input into terms with getDokumentSuchstrings and
                // or-combines one formula per term.
                var volltext = c.Text;
                var args = getDokumentSuchstrings(volltext);
                var formelFull = "";
                for (var u = 0; u < args.Length; u++)
                {
                    var formel = "";
                    if (u > 0) formelFull += " or ";
                    var s = args[u];
                    var suchArgs = s.Split(' ');
                    // Only a term without spaces (quoted phrases keep theirs) can get the CONTAINS
                    // part and the trailing wildcard.
                    if (suchArgs.Length == 1)
                    {
                        var isWort = s.Length > 0;
                        //erst wenn alle elemente nur gültige buchstaben enthalten
                        foreach (var si in s)
                        {
                            // A term with any non-letter character, such as a digit or hyphen, is
                            // not treated as a word and gets no CONTAINS clause.
                            if (!char.IsLetter(si)) { isWort = false; }
                        }
                        //wird eine volltextindexabfrage mit contains bedingungen erstellt
                        if (isWort)
                        {
                            // For example, "Vertrag" with simple search gives the CONTAINS clause
                            // for "Vertrag", or-ed with the Tag condition filled with "Vertrag*".
                            // The CONTAINS text is built before the '*' is appended.
                            formel = " CONTAINS(_FSDATEN,'FORMSOF(INFLECTIONAL," + s + ")') or ";
                        }
                        //bei einfacher suche wird * als wildcard zu ende gesetzt
                        if (true.Equals(checkBoxEinfacheSuche.Checked))
                        {
                            s += "*";
                        }
                    }
                    // The term goes straight into '$' with quotes doubled; CreateWherePart is not
                    // used here, so '*' is not turned into '%'.
                    formel += suchInfo.where.Replace("$", s.Replace("'", "''"));
                    formelFull += formel;
                }
                // The parentheses keep the or-chain of terms from mixing with the surrounding
                // and-conditions.
                addwhere("(" + formelFull + ")", true);
                return;
            }

            //Bei BaseComboboxen (abzüglich Userdatencombobox)
            if (c is BaseComboBox && !(c is GBComboBoxUserdaten))
            {
                // Generic combos compare their SelectedValue; CreateWherePart converts wildcards
                // only when that value is a string.
                addwhere(suchInfo, ((BaseComboBox)c).SelectedValue);
                return;
            }

            //bei Farbfelder
            if (c is ColorButton)
            {
                // The colour is compared by its Argb value as text.
                addwhere(suchInfo, ((ColorButton)c).Argb.ToString());
                return;
            }

            //Prüfung, ob SuchPanel für MultiSearch (z.B. ähnlich/soundex)
            if (c is SuchPanel)
            {
                // A SuchPanel builds its complete condition in ToString; a null result adds
                // nothing.
                string i = c.ToString();
                if (i != null)
                {
                    addwhere(i, true);
                }
                return;
            }

            //bei Datumsfeldern
            if (c is GBDateTimePicker)
            {
                // Dates are compared using the picker's displayed text, with quotes doubled.
                addwhere(suchInfo, c.Text?.Replace("'", "''"));
                return;
            }

            //es wurden alle nichtexistenten felder herausgefiltert

            //default-Wert holen, checkbox usw.
            object wert = null;

            #endregion vorhandene Inhalte in TextFeldern

            // Checkboxes that reach this point give 1 when Checked and 0 in every other state.
            if (c is CheckBox)
                wert = ((CheckBox)c).CheckState == CheckState.Checked ? 1 : 0;
            else if (c is GBCheckBox)
                wert = ((GBCheckBox)c).CheckState == CheckState.Checked ? 1 : 0;
            else if (c is GBTextBox)
            {
                // For example, a string-typed text box holding "Bau" becomes "*Bau*" under simple
                // search. CreateWherePart then makes this "%Bau%" and switches '=' to like.
                wert = Convert.ToString(((GBTextBox)c).Text, CultureInfo.InvariantCulture)?.Replace("'", "''");
                //wenn es ein string ist in gänze umschließen für like abfrage
                if (((GBTextBox)c).Typ == typeof(string).ToString())
                {
                    if (true.Equals(checkBoxEinfacheSuche.Checked))
                    {
                        wert = $"*{wert}*";
                    }
                }
            }
            else
            {
                // Any other control uses its text, which simple search wraps in '*' on both sides.
                wert = c.Text?.Replace("'", "''");
                if (true.Equals(checkBoxEinfacheSuche.Checked))
                {
                    wert = $"*{wert}*";
                }
            }

            // The value is put in place of '$' in the Tag condition and and-ed to where.
            addwhere(suchInfo, wert);

            #endregion Abfrage ob es im Control einen Inhalt gibt, wenn nein dann nicht suchen.
        }

        /// <summary>
        /// Ermittelt die IDs der eventuell verknüpften Adressen und liefert einen String mit diesen IDs oder
        /// alle Adressen, die dem eingegebenen Suchstring entsprechen. Wenn keine Adressen ermittelt werden, wird
        /// als "Suchergebnis" nur die ID 0 zurückgegeben.
        /// </summary>
        /// <param name="combobox">BaseCombobox-Control, in dem Suchkriterien eingegeben wurden</param>
        /// <returns>String mit alle IDs, die dem Komma-Suchkriterium entsprechen</returns>
        private string GetAdressIds(GBComboBox combobox)
        {
            // The result stays empty when there is neither a selection nor typed text.
            string AdressIDs = "";

            // A selected address is expanded to its linked IDs of kind Adressen.
            if (combobox.SelectedValue != null)
            {
                // IDs der selektierten Adresse
                AdressIDs = GetUnterobjektIDs(combobox.SelectedValue, UnterobjektArt.Adressen);
            }
            else
            {
                // Suchstring-abhängige IDs
                if (combobox.Text.Length > 0)
                {
                    // LoadAllSearchedItems fills Items from the typed text, and their values are
                    // joined with ", ".
                    combobox.LoadAllSearchedItems();

                    for (int i = 0; i < combobox.Items.Count; i++)
                    {
                        var item = (BaseComboBox.ComboItem)combobox.Items[i];

                        AdressIDs += $@"{item.Wert}";

                        if (i < combobox.Items.Count - 1)
                        {
                            AdressIDs += ", ";
                        }
                    }

                    if (AdressIDs.Length == 0)
                    {
                        // With no matches, the single ID 0 is returned.
                        AdressIDs = "0";
                    }
                }
            }

            return AdressIDs;
        }

        /// <summary>
        /// Splittet einen Suchstring für Dokumente in where-Bedingungen auf, denn bei Volltextindizierten Feldern sind
        /// Suchstrings mit ODER- und UND-Bedingungen verknüpft.
        /// </summary>
        /// <param name="wert">Suchstring</param>
        /// <returns>Den Suchstring aufgesplittete where-Bedingungen für Volltextindex-Suche</returns>
        private string[] getDokumentSuchstrings(string wert)
        {
            // The string is split at spaces outside double quotes, and the quote characters are
            // dropped. For example, 'Plan "Haus A" Kosten' yields Plan, Haus A and Kosten. Each
            // space outside quotes starts a new entry, so "a  b" also yields an empty middle
            // entry.
            var suchStrings = new List<string>();
            suchStrings.Add("");

            var quote = false;
            var counter = 0;
            foreach (var c in wert)
            {
                if (c == '\"')
                {
                    quote = !quote;
                }
                else if (c == ' ' && !quote)
                {
                    suchStrings.Add("");
                    counter++;
                }
                else
                {
                    suchStrings[counter] += $@"{c}";
                }
            }

            // Leading and trailing spaces are stripped repeatedly until an entry's length stops
            // changing; a single-character entry keeps a leading space.
            for (var i = 0; i < suchStrings.Count; i++)
            {
                string s;
                do
                {
                    s = suchStrings[i];
                    if (s.StartsWith(" ") && s.Length > 1)
                    {
                        suchStrings[i] = s.Substring(1);
                    }

                    if (s.EndsWith(" "))
                    {
                        suchStrings[i] = s.Substring(0, s.Length - 1);
                    }
                } while (s.Length != suchStrings[i].Length);
            }

            return suchStrings.ToArray();
        }

        /// <summary>
        /// A SuchPanel keeps its SuchInfo on its second child control (Controls[1]). Other controls
        /// and BarEditItems use their own Tag, and any other component yields null.
        /// </summary>
        private SuchInfo getSuchInfo(System.ComponentModel.Component component)
        {
            SuchInfo info = null;
            if (component is SuchPanel)
            {
                //wenn es ein suchPanel ist soll nach informationen im combobox gesucht werden 
                info = ((SuchPanel)component).Controls[1].Tag as SuchInfo;
            }
            else if (component is Control control)
            {
                info = control.Tag as SuchInfo;
            }
            else if (component is DevExpress.XtraBars.BarEditItem item)
            {
                info = item.Tag as SuchInfo;
            }

            return info;
        }

        /// <summary>
        /// This looks up the control's SuchInfo and passes it on; a control without one adds no
        /// join.
        /// </summary>
        private void addjoin(Control c, bool obligatorisch)
        {
            addjoin(getSuchInfo(c), obligatorisch);
        }

        /// <summary>
        /// With obligatorisch true, only SuchInfos marked obligatorisch add their join, without a
        /// duplicate check. With false, the join is skipped when its text already occurs anywhere
        /// in join.
        /// </summary>
        private void addjoin(SuchInfo s, bool obligatorisch)
        {
            if (s == null) return;

            if (obligatorisch && !s.obligatorisch) return;

            if ((!obligatorisch) && join.IndexOf(s.join) >= 0) return;

            AddJoin(s.join);
        }

        private void AddJoin(string join)
        {
            // Each join is followed by a space so consecutive joins stay separated.
            this.join += $@"{join} ";
        }

        /// <summary>
        /// begrenzt/erweitert die Auswahl durch eine zusätzliche Bedingung
        /// </summary>
        /// <param name="bedingung">Die Bedingung</param>
        private void addwhere(string bedingung, bool and = true)
        {
            where = addConditionTo(where, bedingung, and);
        }

        /// <summary>
        /// The first condition is prefixed with " where ", and later ones with " and " or " or ".
        /// Null or empty conditions are ignored. For example, "(a=1)" then "(b=2)" give " where
        /// (a=1) and (b=2)".
        /// </summary>
        private string addConditionTo(string where, string bedingung, bool and)
        {
            if (bedingung?.Length > 0)
            {
                string op = and ? " and " : " or ";
                where += where.Length > 0 ? op : " where ";
                where += bedingung;
            }

            return where;
        }

        private void addwhere(SuchInfo i, object wert)
        {
            string whereCond = CreateWherePart(i, wert);
            addwhere(whereCond, true);
        }

        /// <summary>
        /// For example, the condition "F=$" with value "Bau*" becomes "Bau%", switches to "F like
        /// $", and yields "(F like Bau%)". Every '=' in the condition is replaced.
        /// </summary>
        private string CreateWherePart(SuchInfo i, object wert)
        {
            string whereCond = i.where;

            // wenn string dann wildcards ersetzen Delphi: *->% bzw. ?->_
            if (wert is string)
            {
                wert = ((string)wert).Replace('*', '%').Replace('?', '_');

                //wenn Wildcards im Vergleichsstring dann LIKE statt = verwenden
                if (wert.ToString().IndexOfAny("%_".ToCharArray()) >= 0)
                {
                    whereCond = whereCond.Replace("=", " like ");
                }
            }

            // A null value leaves the condition with its '$' unreplaced and without parentheses.
            if (wert != null)
            {
                whereCond = "(" + whereCond.Replace("$", $@"{wert}") + ")";
            }
            return whereCond;
        }

        private void addwhereauftrag(SuchInfo i, object wert)
        {
            // The selected order is expanded to its related order IDs, which are then substituted
            // like any other value.
            string auftragsIDs = GetUnterobjektIDs(wert, UnterobjektArt.Aufträge);

            addwhere(i, auftragsIDs);
        }

        /// <summary>
        /// wird aufgerufen wenn das control abfragen sich verändert
        /// </summary>
        private void Abfragen_SelectedIndexChanged(object sender, EventArgs e)
        {
            // selbst_gesetzt is false while GetAbfragen refills the list, so filling the list does
            // not apply a stored search.
            GBButton suche = null;

            if (selbst_gesetzt)
            {
                if (Abfragen.SelectedItem is SuchAbfrage _suchAbfrage)
                {
                    // All fields are cleared first, so controls without a stored value end up in
                    // their empty or "don't care" state.
                    clearControl(tabSuche);
                    try
                    {
                        setStoreValues(tabSuche, _suchAbfrage);
                        // The order filter is stored under "AuftragsfilterCombobox" and handed to
                        // the main form as name, value and type.
                        GBSuche.SerializableAuftragsfilterItem _auftragsfilterItem = (GBSuche.SerializableAuftragsfilterItem)_suchAbfrage.getControlValue("AuftragsfilterCombobox");
                        if (_auftragsfilterItem != null)
                        {
                            GEObüroMain.gbform.AuftragFilterCombobox.Settings = new object[] { _auftragsfilterItem._name, _auftragsfilterItem._wert, _auftragsfilterItem._typ };
                        }
                        checkBoxEinfacheSuche.Checked = _suchAbfrage.EinfacheSucheActive;
                    }
                    catch
                    {
                        // If restoring throws, only a message is shown; the values already set
                        // stay in place.
                        ErrorMessage(ml.ml_string(2481, "die gespeicherte Suche konnte nicht vollständig eingestellt werden"));
                    }
                    if (tabSuche.SelectedTab is SuchenTabPage)
                        suche = ((SuchenTabPage)tabSuche.SelectedTab).SuchButton;
                }
            }
            // The tab's search button becomes the form's AcceptButton; when no stored search was
            // applied, null removes it.
            FindForm().AcceptButton = suche;
        }
        /// <summary>
        /// clear all Suchfelder
        /// </summary>
        /// <param name="c">Wenn nur ein Bereich gelöscht werden soll, kann der Startcontainer übergeben werden</param>
        public void clearControl(Control c)
        {
            // The status grid's data is cleared only when this container is the grid itself.
            if (c == gridControlBearbeitungsstand)
            {
                controller.BearbeitungsstandController.DataSource.Clear();
            }

            foreach (Control sc in c.Controls)
            {
                // Only controls with a Tag and a Name are reset, but children are searched either
                // way. Three-state boxes go back to Indeterminate and others to Unchecked.
                if ((sc.Tag != null) && (sc.Name != string.Empty))
                {
                    if (sc is CheckBox cb)
                    {
                        cb.CheckState = cb.ThreeState ? CheckState.Indeterminate : CheckState.Unchecked;
                    }
                    else if (sc is GBCheckBox gcb)
                    {
                        gcb.CheckState = gcb.ThreeState ? CheckState.Indeterminate : CheckState.Unchecked;
                    }
                    else if (sc is ComboBox cbb)
                    {
                        cbb.Text = string.Empty;
                        // Both Text and SelectedIndex are reset so that neither typed text nor a
                        // selection remains.
                        cbb.SelectedIndex = -1;
                    }
                    else if (sc is GBUmkreissuche g)
                    {
                        g.Clear();
                    }
                    else
                    {
                        sc.Text = string.Empty;
                    }
                }

                // enthaltene controls untersuchen
                if (sc.Controls.Count > 0)
                    clearControl(sc);
            } // end foreach
        }

        /// <summary>
        /// prüft ob die Suche angelegt werden soll
        /// </summary>
        /// <param name="name">Name der Suche</param>
        /// <returns>ausgeführt?</returns>
        private bool checkAbfragen(string name)
        {
            //wenn der name einer such abfrage leer ist soll nicht gespeichert werden
            if (name == "")
            {
                // Returning true signals that the name is empty and the error has already been
                // shown.
                ErrorMessage(Abfragen, ml.ml_string(2482, "Geben sie zunächst einen Namen für die Abfrage ein!"));
                return true;
            }
            return false;
        }

        /// <summary>
        /// holt provider-bezogene abfragen aus neuem xml file
        /// </summary>
        public void GetAbfragen()
        {
            // The current selection is dropped before refilling, and selbst_gesetzt blocks the
            // change handler during the refill.
            Abfragen.Items.Clear();
            Abfragen.Text = "";
            selbst_gesetzt = false;
            //holt die such abfragen aus der file und übergibt diese an die comboobox
            System.Collections.ArrayList disp = new System.Collections.ArrayList();
            foreach (SuchAbfrage s_abfrage in suchAbfragenContainer.GespeicherteAbfragen)
            {
                // Only stored searches whose type matches the current search object are offered;
                // the "SQL" object shows all of them.
                if (suchObjekt.Name == s_abfrage.AbfrageTyp || suchObjekt.Name == "SQL")
                {
                    disp.Add(s_abfrage);
                }
            }

            Abfragen.Items.AddRange((SuchAbfrage[])disp.ToArray(typeof(SuchAbfrage)));
            Abfragen.DisplayMember = "AbfrageName";
            selbst_gesetzt = true;
        }
        /// <summary>
        /// prüft die Controle auf Werte und schreibt daraufhin das SuchAbfrageContainer Objet
        /// </summary>
        /// <param name="c">Startcontainer</param>
        /// <param name="a">SuchAbfrageContainer Objekt welches gesetzt werden soll</param>
        private void setStoreValues(Control c, SuchAbfrage a)
        {
            // An SQL search restores only its statement text.
            if (suchObjekt.Name == "SQL")
            {
                SQL_Statement.Text = a.SQLStatement;
                return;
            }

            if (c == gridControlBearbeitungsstand)
            {
                // The status grid is restored from the string that getStoreValues saved for it.
                if (a.getControlValue(c.Name) is string bearbeitungsstand)
                {
                    controller.BearbeitungsstandController.LoadFromDataSetString(bearbeitungsstand);
                }
            }

            foreach (Control sc in c.Controls)
            {
                // Stored values are looked up by control Name, so the names serve as keys; a
                // renamed control no longer finds its saved value.
                object o = a.getControlValue(sc.Name);
                if (o != null)
                {
                    // A stored bool gives Checked or Unchecked. Indeterminate is saved as null and
                    // skipped here, leaving the state set by clearControl.
                    if (sc is GBCheckBox cb)
                    {
                        if ((bool)o)
                            cb.CheckState = CheckState.Checked;
                        else if (!(bool)o)
                            cb.CheckState = CheckState.Unchecked;
                        else
                            cb.CheckState = CheckState.Indeterminate;
                    }
                    else if (sc is CheckBox ccb)
                    {
                        if ((bool)o)
                            ccb.CheckState = CheckState.Checked;
                        else if (!(bool)o)
                            ccb.CheckState = CheckState.Unchecked;
                        else
                            ccb.CheckState = CheckState.Indeterminate;
                    }
                    else if (sc is GBCurrencyTextBox gcc)
                    {
                        // Currency values are stored as decimal and converted back with
                        // Convert.ToDecimal.
                        gcc.Value = Convert.ToDecimal(o);
                    }
                    else if (sc is GBUmkreissuche)
                    {
                        ((GBUmkreissuche)sc).Umkreis = (UmkreisObjekt)o;
                    }
                    else if (sc is BaseComboBox gc)
                    {
                        GEObüroComboBox gemCombo = sc as GEObüroComboBox;
                        // A non-int value for a GEObüroComboBox is treated as saved search text,
                        // so the search is rerun via Requery before the text is set.
                        if (gemCombo != null && !(o is int))
                        {
                            gemCombo.SearchText = o.ToString();
                            gemCombo.Requery();
                            gemCombo.Text = o.ToString();
                        }
                        else
                        {
                            gc.SelectedValue = o;
                        }
                    }
                    else
                    {
                        sc.Text = o.ToString();
                    }
                }
                //wenn es noch weitere Controls hat soll eine rekursion stattfinden
                if (sc.Controls.Count > 0)
                    setStoreValues(sc, a);
            }
        }
        /// <summary>
        /// prüft den StartContainer für Werte daraufhin legt er SuchAbfrageContainer an bzw editiert die vorhandene
        /// </summary>
        /// <param name="c">Conteiner für Prüfvorgang</param>
        /// <param name="arr">Array mit den STore Parameter NameTypWert</param>
        private void getStoreValues(Control c, ArrayList arr)
        {
            if (c == gridControlBearbeitungsstand)
            {
                // The status grid is saved as a single string under the grid's name.
                arr.Add(new Suchkriterium(c.Name, controller.BearbeitungsstandController.SaveToDataSetString()));
            }

            foreach (Control sc in c.Controls)
            {
                // Only controls with a Tag and a Name are saved, which matches the controls that
                // clearControl resets.
                if ((sc.Tag != null) && (sc.Name != String.Empty))
                {
                    if (sc is CheckBox ccb)
                    {
                        // Indeterminate is saved as null, so restoring leaves the box in its
                        // cleared state.
                        if (ccb.CheckState == CheckState.Indeterminate)
                        {
                            arr.Add(new Suchkriterium(sc.Name, null));
                        }
                        else
                        {
                            arr.Add(new Suchkriterium(sc.Name, ccb.Checked));
                        }
                    }
                    else if (sc is GBCheckBox cb)
                    {
                        // A GBCheckBox reports DBNull when it is in no definite state, which is
                        // saved as null.
                        if (cb.Checked is DBNull)
                        {
                            arr.Add(new Suchkriterium(sc.Name, null));
                        }
                        else
                        {
                            arr.Add(new Suchkriterium(sc.Name, (bool)cb.Checked));
                        }
                    }
                    else if (sc is GBDateTimePicker)
                    {
                        // An unset date is not saved at all.
                        if (((GBDateTimePicker)sc).Value is DateTime)
                        {
                            arr.Add(new Suchkriterium(sc.Name, ((GBDateTimePicker)sc).Value));
                        }
                    }
                    else if (sc is GBComboBoxAdresse gcbd)
                    {
                        // Address combos keep their selected ID, or else their typed text, which
                        // setStoreValues uses as search text.
                        if (gcbd.SelectedValue != null)
                        {
                            arr.Add(new Suchkriterium(sc.Name, gcbd.SelectedValue));
                        }
                        else if (sc.Text.Length > 0)
                        {
                            arr.Add(new Suchkriterium(sc.Name, ((BaseComboBox)sc).Text));
                        }
                    }
                    else if (sc is BaseComboBox sccb && sccb.SelectedValue != null && !DBNull.Value.Equals(sccb.SelectedValue))
                    {
                        // Other combos are saved only when they have a real selection.
                        arr.Add(new Suchkriterium(sc.Name, sccb.SelectedValue));
                    }
                    else if (sc is GBUmkreissuche scc)
                    {
                        UmkreisObjekt umkreis = scc.Umkreis;

                        // A radius search is saved only when at least one coordinate is positive.
                        if (umkreis.Rechtswert > 0 || umkreis.Hochwert > 0)
                        {
                            arr.Add(new Suchkriterium(sc.Name, umkreis));
                        }
                    }
                    else if (sc is GBCurrencyTextBox && sc.Text != "")
                    {
                        // Currency boxes are saved by their numeric Value, not by their text.
                        arr.Add(new Suchkriterium(sc.Name, ((GBCurrencyTextBox)sc).Value));
                    }
                    else if (sc.Text != String.Empty)
                    {
                        arr.Add(new Suchkriterium(sc.Name, sc.Text));
                    }
                }
                //wenn es noch weitere Controls hat soll eine rekursion stattfinden
                if (sc.Controls.Count > 0)
                    getStoreValues(sc, arr);
            }
        }

        /// <summary>
        /// überprüft ob eine ID zur weiteren Verwendung angefordert worden ist
        /// </summary>
        /// <returns>ID</returns>
        public int GetID()
        {
            // The result is -1 unless exactly one row is selected, or, when no row is selected,
            // the focused row is used.
            int id = -1;
            var view = gridViewErgebnisse;
            var rows = view.SelectedRowsCount > 0 ? view.GetSelectedRows() : new int[] { view.FocusedRowHandle };

            if (rows.Length == 1)
            {
                DataRow dataRow = view.GetDataRow(rows[0]);

                // A null data row leaves the result at -1.
                if (dataRow != null)
                {
                    if (dataRow.Table.Columns.Contains("#Auftrag"))
                    {
                        id = dataRow["#Auftrag"] is DBNull ? -1 : (int)dataRow["#Auftrag"];
                    }

                    // When both columns exist, "_Auftrag" is checked last and therefore wins;
                    // DBNull gives -1.
                    if (dataRow.Table.Columns.Contains("_Auftrag"))
                    {
                        id = dataRow["_Auftrag"] is DBNull ? -1 : (int)dataRow["_Auftrag"];
                    }
                }
            }

            return id;
        }

        // überschriebene Procedur GBControll.DoPrint
        protected override void DoPrint(bool voransicht)
        {
            // Printing and preview are delegated to the report generator of the result view model.
            ergebnisViewModel.ReportGenerator.Generate(voransicht);
        }

        public override string getKategorieName()
        {
            // The category is "Suchspeicher" while that view is shown; otherwise it is the name of
            // the chosen stored search.
            if (ergebnisViewModel.IsSuchspeicherShown)
                return ml.ml_string(1017, "Suchspeicher");
            else
                return Abfragen.Text;
        }

        // Überschriebene Methode damit Suchkriterien *nach* der Liste mit Ergebnissen aufgeführt werden
        private void ReportGenerator_WriteContent(object sender, VELVORA.Core.EventArgs<ReportWriter> e)
        {
            // On the result tab, the criteria table and, for Auftrag searches with status rows,
            // the status grid are written before the result grid; the result grid is always
            // written.
            ReportWriter rp = e.Value;
            if (tabSuche.SelectedTab == tabErgebnis)
            {
                rp.WriteSubTitel(ml.ml_string(486, "Suchkriterien"));
                rp.OpenTag("table");
                WriteSuchkriterien(tabSuche, rp);
                rp.CloseTag();

                // Bearbeitungsstand mitschreiben
                if (suchObjekt.Name == "Auftrag" && gridViewBearbeitungsstand.RowCount > 0)
                {
                    rp.WriteSubTitel(ml.ml_string(1001, "Bearbeitungsstand"));
                    rp.Write(gridControlBearbeitungsstand);
                    rp.Write("\n");
                }
            }
            rp.Write(gridControlErgebnisse);

        }
        private void WriteSuchkriterien(Control c, ReportWriter rp)
        {
            // The result tab is skipped, as are lists and grids; the method recurses only into
            // controls it has written.
            if (c == tabErgebnis)
                return;
            foreach (Control sc in c.Controls)
            {
                if (!(sc is GBBasisListe) && !(sc is DevExpress.XtraGrid.GridControl))
                {
                    rp.WritePaar(sc, true);
                    if (sc.Controls.Count > 0)
                    {
                        WriteSuchkriterien(sc, rp);
                    }
                }
            }
        }

        /// <summary>
        /// Event-Handler für EventButton-Klick Google-Maps-Suche
        /// </summary>
        private void Auftrag_googleButton_Click(object sender, System.EventArgs e)
        {
            // Focus moves to the radius tolerance before the location text is assembled.
            Auftrag_Umkreissuche.Toleranz.Focus();

            // The location text starts from Lage. When a Gemarkung is selected and the text has no
            // comma, the first selected database column is appended and the municipality follows
            // after ", ".
            String ortlich = Auftrag_Lage.Text as String ?? string.Empty;

            // Gemarkung ist gesetzt, aber kein Ort-/Lageschlüssel -> Infos aus DB benutzen
            if (Auftrag_Gemarkung.SelectedValue != null && !ortlich.Contains(","))
            {
                string suchfelder = Auftrag_Lage.Text != null ? "''" : "GBGemarkung.Name";
                string sqlGemInfos = "select " + suchfelder + ",GBGemarkungsGemeinde.Name from GBGemarkung " +
                    "join GBGemarkungsLinks on GBGemarkung.ID=GBGemarkungsLinks.#Gemarkung " +
                    "join GBGemarkungsGemeinde on GBGemarkungsGemeinde.ID=GBGemarkungsLinks.#GemarkungsGemeinde where GBGemarkung.ID="
                    + Auftrag_Gemarkung.SelectedValue?.ToString();

                using (var reader = GBDB.Instance.CreateCommand(sqlGemInfos).ExecuteReader())
                {
                    if (reader.Read())
                    {
                        ortlich += reader[0] as String;
                        String gemeinde = reader[1] as String;
                        if (!String.IsNullOrEmpty(gemeinde)) ortlich += ", " + gemeinde;
                    }
                }
            }

            if (Auftrag_Gemeinde.Text.Length > 0)
            {
                // Gemeinde is added only when the text has no comma yet; an empty location gives
                // ", " followed by the Gemeinde text.
                if (ortlich.Length == 0 || !ortlich.Contains(","))
                {
                    ortlich = $@"{ortlich}, {Auftrag_Gemeinde.Text}";
                }
            }

            GBVisualisieren gbv = GEObüroMain.gbform.GetVisualisierungControl();

            // Without a map control, the marker cannot be placed and nothing more happens.
            if (gbv == null)
                return;
            gbv.VisualisierenController.ResetMap();
            string text = ml.ml_string(4812, "Klicken und ziehen Sie diesen Marker um den\nMittelpunk für die Umkreissuche zu bestimmen.");
            Trafo.Koordinaten koords = null;
            // AddSuchMarker geocodes the location; any coordinates it returns go into the radius
            // search at once.
            gbv.VisualisierenController.AddSuchMarker(ortlich, text, out koords);
            if (koords != null)
                setGeocode(koords);
            // Loading the map moves focus to it, so the whole map form is brought to the front as
            // well.
            gbv.VisualisierenController.Load(true);//hat gemessne geändert->Control ging in Fokus->ganzes form muss auch in Fokus
            gbv.FindForm().BringToFront();
            // Removing the handler before adding it keeps repeated clicks from registering it more
            // than once.
            gbv.VisualisierenController.MarkerPositionChanged -= Controller_MarkerChanged;
            gbv.VisualisierenController.MarkerPositionChanged += Controller_MarkerChanged;
        }

        private void Controller_MarkerChanged(object sender, MarkerEventArgs e)
        {
            // Each marker drag replaces the radius centre with the new coordinates.
            setGeocode(e.Koordinaten);
        }

        private void setGeocode(Trafo.Koordinaten koords)
        {
            // The radius uses the default search radius. Lage and Gemeinde are emptied, so
            // addquery skips them next to the radius condition.
            Auftrag_Umkreissuche.Umkreis = new UmkreisObjekt(koords.x, koords.y, GEObüroMain.GBEinstellungen.DefaultUmkreisSuche);
            Auftrag_Lage.Text = null;
            Auftrag_Gemeinde.Text = null;
        }
        #endregion Methods

        /// <summary>
        /// Setzt die Werte einer Suche für die Umkreissuche
        /// </summary>
        public void SetUmkreissucheKoordinaten(Trafo.Koordinaten koords)
        {
            // Outside an Auftrag search, the fields are cleared without asking. In an Auftrag
            // search, the user is asked, and cancelling (null) changes nothing.
            UserCommunicator communicator = new UserCommunicator();

            bool? clearFelder = controller.CurrentSuchName != "Auftrag"
                ? true
                : communicator.QuestionCancel("Umkreissuche", "Sollen diese Sucheinstellungen verworfen werden?", false);
            if (clearFelder != null)
            {
                if ((bool)clearFelder)
                {
                    clearControl(tabSuche);
                }

                // Answering no keeps the other fields and only sets the new centre.
                setGeocode(koords);
            }
        }

        public bool CanExecute(string fieldName)
        {
            // "Auftrag" fields are always executable here; all other fields defer to the main
            // form.
            return fieldName == "Auftrag"
                   || GEObüroMain.gbform.CanExecute(fieldName);
        }

        public void Execute(string tableName, object id)
        {
            // Execution is passed to the main form for every table, including Auftrag.
            GEObüroMain.gbform.Execute(tableName, id);
        }
    }
}
