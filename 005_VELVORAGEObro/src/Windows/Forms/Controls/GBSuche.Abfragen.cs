/*
 * Turns the criteria entered on the search pages into one SQL select, and saves, restores and
 * clears those criteria as named queries. buildselect empties the shared join and where strings,
 * walks the pages twice (first for the joins of obligatory criteria, then for every criterion
 * through addquery), adds the main form's company and list filters in queryListe, and then puts
 * the statement together. addquery decides per control type whether a value counts as entered,
 * adds the control's join once and fills its SuchInfo where template through CreateWherePart.
 * getStoreValues, setStoreValues and clearControl walk the same control tree by control name.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using VELVORA.Core;
using VELVORA.Core.Collections;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Suche.Controller;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using ComboItem = VELVORA.Core.Forms.Controls.BaseComboBox.ComboItem;
using static VELVORA.GEObüro.Parameter;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// Steuerelement zur Suche von Aufträgen, Rechnungen und Adressen
    /// </summary>
    public partial class GBSuche : GBControl, IAuftragControl, IExecutor
    {
        #region private Methoden

        /// <summary>
        /// Builds the select of the chosen search object from the criteria on its pages: the joins
        /// of obligatory criteria first, then the turnover tables of the address search, the join
        /// and where part of every filled criterion, and last the company and order-list filter.
        /// Without AbfrageUnlimited the result is limited to 10,000 rows. An address select names
        /// its turnover column as ", Umsatz" and always has a where and an order part, because
        /// ReloadForUnteradressen rebuilds the statement from these parts.
        /// </summary>
        private string buildselect()
        {
            // These parts are fields that addjoin, AddJoin and addwhere only ever append to, so
            // clearing them here keeps the previous search out of this one. order is not cleared,
            // because every branch of the switch below assigns it.
            beforeQuery = string.Empty;
            join = string.Empty;
            where = string.Empty;
            afterQuery = string.Empty;

            // When there is no search object, or for the SQL object whose statement is typed in
            // directly, no statement is built and the four parts stay empty.
            if (suchObjekt == null || suchObjekt.Name == "SQL")
            {
                return string.Empty;
            }

            // The result page holds no criteria, so it is left out of both passes. Obligatory
            // joins are collected over all pages first. Then the criteria pass, which skips join
            // text that is already contained in join, does not add the same join a second time.
            var seiten = tabSuche.TabPages.Cast<XtraTabPage>().Where(p => p != tabErgebnis).ToList();
            seiten.ForEach(addObligatorischeJoins);
            // checkUmsatz runs between the two passes. Within this method its result only decides
            // whether the Umsatz column is selected for addresses.
            bool mitUmsatz = checkUmsatz();
            seiten.ForEach(addKriterien);
            // queryListe runs after all page criteria, so its company and list conditions come
            // last in the where part.
            queryListe();

            string spalten, from;
            // Each search object has a fixed column list, from clause and sort order. The
            // collected join and where texts follow the from clause, so they must use the table
            // names and aliases introduced here, such as adr and gbauftraggemarkung for orders.
            switch (suchObjekt.Name)
            {
                case "Auftrag":
                    // Each order repeats once per address, parcel and user data row; the numbers
                    // of these rows let checkBoxFirstRow keep only the first row of each order.
                    spalten = "GBAuftrag.ID, GBAuftrag.ID as [#Auftrag], GBAuftrag.Abschnittname, GBAuftrag.#Auftragsart, GBAuftrag.Betreff, GBAuftrag.Objekt, GBAuftrag.Lage, "
                        + "GBAuftrag.#Mitarbeiter#verantwortlich, adr.#Adresse, adr.#Adresstyp, gbauftraggemarkung.#Gemarkung, gbauftraggemarkung.Flur, gbauftraggemarkung.Flurstück";
                    // Addresses are numbered per order by #Adresstyp and then ID, and parcels by
                    // ID. GBGemarkungsLinks contributes no selected column, but conditions can
                    // still refer to it.
                    from = "GBAuftrag "
                        + "left join (select *, row_number() over (partition by #Auftrag order by #Adresstyp, ID) as [ADR-Zeile] from GBAuftragAdresse) adr on adr.#Auftrag = GBAuftrag.ID "
                        + "left join (select *, row_number() over (partition by #Auftrag order by ID) as [FLSTCK-Zeile] from GBAuftragGemarkung) gbauftraggemarkung on gbauftraggemarkung.#Auftrag = GBAuftrag.ID "
                        + "left join GBGemarkungsLinks on GBGemarkungsLinks.#Gemarkung = gbauftraggemarkung.#Gemarkung "
                        + "left join (select *, row_number() over (partition by _#Auftrag order by _#Auftrag) as [AU-Zeile] from GBAuftragUserdaten) GBAuftragUserdaten on GBAuftragUserdaten._#Auftrag = GBAuftrag.ID";
                    // Sorting by number and section and then by the two row numbers keeps all rows
                    // of one order together, with its first address and first parcel on top.
                    order = "GBAuftrag.Nummer, GBAuftrag.Abschnitt, adr.[ADR-Zeile], gbauftraggemarkung.[FLSTCK-Zeile]";
                    break;
                case "Adresse":
                    spalten = "GBAdresse.ID, GBAdresse.ID as [#Adresse], GBAdresse.ID as _Adresse, GBAdresse.Kurzname, GBAdresse.Name1, GBAdresse.Strasse, GBAdresse.PLZ, GBAdresse.Ort, "
                        + "GBAdresse.#Adresse#übergeordnet, GBAdresse.Bemerkung" + (mitUmsatz ? ", Umsatz" : string.Empty);
                    from = "GBAdresse left join GBAdresseUserdaten on GBAdresseUserdaten._#Adresse = GBAdresse.ID";
                    order = "GBAdresse.Name1, GBAdresse.ID";
                    break;
                case "Rechnung":
                    // Summe adds the bookings of types 0 to 200, gezahlt the payments (type -1),
                    // as the process list counts them.
                    spalten = "GBRechnung.ID, GBRechnung.ID as [#Rechnung], GBRechnung.Nummer, GBVorgang.Datum, GBRechnung.#Auftrag, GBVorgang.#Adresse, GBVorgang.#Vorgangsart, "
                        + "GBRechnung.Buchungszeichen, GBRechnung.#Kostenstelle, GBVorgang.Frist, GBVorgang.Ende"
                        + (GEObüroMain.meineRechte.Keine_Geldbeträge ? string.Empty : ", t.Summe, t.gezahlt, t.Summe - t.gezahlt as Offen");
                    // GBAuftrag is joined inner, so only invoices with an existing order appear,
                    // and conditions on GBAuftrag from criteria and from queryListe can be used.
                    // Worked example: type 100 bookings of 500 and a type -1 booking of -200 give
                    // Summe 500, gezahlt 200 and Offen 300. An invoice without bookings gets null
                    // for all three columns from the left join.
                    from = "GBRechnung join GBVorgang on GBVorgang.ID = GBRechnung.#Vorgang join GBAuftrag on GBAuftrag.ID = GBRechnung.#Auftrag "
                        + "left join (select #Rechnung, convert(money, sum(case when #Buchungsart between 0 and 200 then Betrag else 0 end)) Summe, "
                        + "convert(money, sum(case when #Buchungsart = -1 then -Betrag else 0 end)) gezahlt from GBBuchung group by #Rechnung) t on t.#Rechnung = GBRechnung.ID";
                    order = "GBRechnung.Nummer";
                    break;
                case "Tagebuch":
                    // Rows without an order stay in the result, so GBAuftrag is joined left.
                    spalten = "GBTagezeile.ID, GBTagezeile.Datum, GBTagezeile.#Mitarbeiter, GBTagezeile.#Auftrag, GBTagezeile.#Tätigkeitsart, GBTagezeile.Start_Uhrzeit, "
                        + "GBTagezeile.Soll#Dauer, GBTagezeile.Bemerkung, GBTagezeile.abgerechnet";
                    // queryListe's journal filters test GBAuftrag.ID is null, which is true
                    // exactly for these rows without an order.
                    from = "GBTagezeile left join GBAuftrag on GBAuftrag.ID = GBTagezeile.#Auftrag";
                    order = "GBTagezeile.Datum, GBTagezeile.#Mitarbeiter";
                    break;
                case "Dokument":
                    spalten = "GBDokument.ID, GBDokument.ID as [#Dokument], GBDokument.Name, GBDokument.Dokumenttyp, GBVorgang.Datum, GBVorgang.#Vorgangsart, GBVorgang.#Auftrag, GBVorgang.#Adresse";
                    from = "GBDokument left join GBDokumentInfo on GBDokumentInfo.#Dokument = GBDokument.ID left join GBVorgang on GBVorgang.#Dokument = GBDokument.ID";
                    order = "GBDokument.Name, GBDokument.ID";
                    break;
                case "Termin":
                    spalten = "GBTermin.ID, GBTermin.Betreff, GBTermin.Ort, GBTermin.Datum_von, GBTermin.Datum_bis, GBTermin.#Terminart, GBTermin.#Auftrag, GBTermin.#Adresse";
                    from = "GBTermin";
                    order = "GBTermin.Datum_von, GBTermin.ID";
                    break;
                case "Mitarbeiter":
                    // Employees and districts select only the columns of their main table. The
                    // joined user data and link tables add no columns, but conditions can name
                    // them.
                    spalten = "GBMitarbeiter.*";
                    from = "GBMitarbeiter left join GBMitarbeiterUserdaten on GBMitarbeiterUserdaten._#Mitarbeiter = GBMitarbeiter.ID";
                    order = "GBMitarbeiter.ID";
                    break;
                case "Gemarkung":
                    spalten = "GBGemarkung.*";
                    from = "GBGemarkung left join GBGemarkungsLinks on GBGemarkungsLinks.#Gemarkung = GBGemarkung.ID";
                    order = "GBGemarkung.Name, GBGemarkung.ID";
                    break;
                default:
                    // The general table search ("Auftrag*") selects the whole table it names.
                    spalten = suchObjekt.TabName + ".*";
                    from = suchObjekt.TabName;
                    order = suchObjekt.TabName + ".ID";
                    break;
            }

            // Example: without AbfrageUnlimited, with two joins and one criterion, the result
            // reads "select top 10000 <columns> from <from> j1 j2  where (c) order by <order>".
            // AddJoin ends each join with a space and addConditionTo starts the where part with "
            // where ", so the pieces need no further separators.
            string top = ergebnisViewModel.AbfrageUnlimited ? string.Empty : "top 10000 ";
            // afterQuery is added as a second statement after a semicolon. beforeQuery is placed
            // directly before select, with no separator added.
            string nach = afterQuery.Length > 0 ? "; " + afterQuery : string.Empty;
            return $"{beforeQuery}select {top}{spalten} from {from} {join}{where} order by {order}{nach}";
        }

        /// <summary>
        /// Adds the joins of the criteria marked obligatory, whether they are filled or not.
        /// </summary>
        private void addObligatorischeJoins(Control c)
        {
            // Walks the whole control tree depth first, including the children of SuchPanels.
            // addjoin with true ignores any SuchInfo not marked obligatory and does not check
            // whether the join text is already present.
            foreach (Control child in c.Controls)
            {
                addjoin(child, true);
                addObligatorischeJoins(child);
            }
        }

        /// <summary>
        /// Adds every criterion below c. A search panel is one criterion with its operator and
        /// values, so its parts are not visited on their own.
        /// </summary>
        private void addKriterien(Control c)
        {
            foreach (Control child in c.Controls)
            {
                // The Bearbeitungsstand grid is matched by reference, so it is taken even without
                // a SuchInfo in its Tag. A SuchPanel counts as a criterion when the Tag of its
                // second child holds a SuchInfo.
                if (child == gridControlBearbeitungsstand || getSuchInfo(child) != null)
                {
                    addquery(child);
                }
                // A control that is itself a criterion can still contain further criteria, so the
                // walk goes deeper into every control except a SuchPanel.
                if (!(child is SuchPanel))
                {
                    addKriterien(child);
                }
            }
        }

        /// <summary>
        /// Adds the filters of the main form. The company filter applies to orders, invoices and
        /// journal rows when the selected company ID is 0 or greater. After that, either the chosen
        /// order-filter item is applied, or, when no item is chosen and all orders are not to be
        /// shown, the filter for current orders is applied.
        /// </summary>
        private void queryListe()
        {
            // Es werden immer die Aufträge der gerade ausgewählten Firma angezeigt. Diese Bedingung wird nun hinzugefügt.
            if (GEObüroMain.gbform.FirmaFilterCombobox != null)
            {
                SuchInfo s = null;

                // SelectedValue is unboxed directly, so it has to hold an int here.
                int id = (int)GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue;
                if (id >= 0)
                {
                    if (suchObjekt.Name == "Auftrag")
                    {
                        // These SuchInfos have an empty join and a where template containing "$",
                        // which addquery fills with the ID. For example, company 3 in the order
                        // search gives (gbauftrag.#Firma=3).
                        s = new SuchInfo(string.Empty, "gbauftrag.#Firma=$", false, false, null);
                    }
                    else if (suchObjekt.Name == "Rechnung")
                    {
                        s = new SuchInfo(string.Empty, "gbrechnung.#Firma=$", false, false, null);
                    }
                    else if (suchObjekt.Name == "Tagebuch")
                    {
                        s = new SuchInfo(string.Empty, "GBMitarbeiter.#Firma=$", false, false, null);
                    }
                    if (s != null)
                    {
                        addquery(s, id);
                    }
                }
            }

            // The cast uses as, so a selected entry of any other type counts as no filter and
            // leads to the else branch below.
            AuftragFilterEditWrapper.AuftragsFilterItem filter = GEObüroMain.gbform.AuftragFilterCombobox.SelectedItem as AuftragFilterEditWrapper.AuftragsFilterItem;
            if (filter != null)
            {
                // Ausgewählten Auftragslistenfilter hinzufügen
                SuchInfo s = null;
                // Each filter type sets s only for the search objects it names. For all other
                // objects s stays null and nothing is added.
                switch (filter.Typ)
                {
                    // Bei Auftragslisten muss eine join-Instruktion hinzugefügt werden
                    case AuftragFilterEditWrapper.Filtertyp.Auftragsliste:
                        if (suchObjekt.Name == "Auftrag")
                        {
                            // The join text goes through addjoin, so it is skipped when join
                            // already contains the same text. filter.ID replaces the "$" in the
                            // where template.
                            s = new SuchInfo("join GBAuftragAuftragsliste ON GBAuftrag.ID = GBAuftragAuftragsliste.#Auftrag ", "GBAuftragAuftragsliste.#Auftragsliste = $", false, false, null);
                        }
                        if (suchObjekt.Name == "Rechnung")
                        {
                            s = new SuchInfo("join GBAuftragAuftragsliste ON GBRechnung.#Auftrag = GBAuftragAuftragsliste.#Auftrag ", "GBAuftragAuftragsliste.#Auftragsliste = $", false, false, null);
                        }
                        // This template has an or at its top level. CreateWherePart wraps the
                        // filled template in parentheses whenever the value is not null, so the or
                        // stays inside the and-chain.
                        if (suchObjekt.Name == "Tagebuch")
                        {
                            //JOIN or null wegen Tagebuch ohne Aufträge
                            s = new SuchInfo("LEFT JOIN GBAuftragAuftragsliste ON GBAuftragAuftragsliste.#Auftrag=GBTagezeile.#Auftrag ", "GBAuftrag.ID is null or GBAuftragAuftragsliste.#Auftragsliste=$", false, false, null);
                        }
                        break;
                    // Bei Adresslisten muss eine join-Instruktion hinzugefügt werden
                    case AuftragFilterEditWrapper.Filtertyp.Adressliste:
                        if (suchObjekt.Name == "Auftrag")
                        {
                            s = new SuchInfo("left join GBAuftragAdresse ON GBAuftrag.ID = GBAuftragAdresse.#Auftrag Join GBAdresseAdressliste ON GBAdresseAdressliste.#Adresse = GBAuftragAdresse.#Adresse ", "GBAdresseAdressliste.#Adressliste = $", false, false, null);
                        }
                        if (suchObjekt.Name == "Rechnung")
                        {
                            // Invoices are matched through the address of their process. The
                            // Rechnung from clause already joins GBVorgang.
                            s = new SuchInfo("join GBAdresseAdressliste ON GBVorgang.#Adresse = GBAdresseAdressliste.#Adresse ", "GBAdresseAdressliste.#Adressliste = $", false, false, null);
                        }
                        break;
                    case AuftragFilterEditWrapper.Filtertyp.Projekt:
                        if (suchObjekt.Name == "Auftrag" || suchObjekt.Name == "Rechnung")
                        {
                            // For invoices this condition uses the GBAuftrag that the Rechnung
                            // from clause joins.
                            s = new SuchInfo(string.Empty, "GBAuftrag.#projekt=$", false, false, null);
                        }
                        if (suchObjekt.Name == "Tagebuch")
                        {
                            //GBAuftrag.ID is null wegen Tagebuchzeilen ohne Aufträge
                            s = new SuchInfo(string.Empty, "GBAuftrag.ID is null or GBAuftrag.#Projekt=$", false, false, null);
                        }
                        break;
                    case AuftragFilterEditWrapper.Filtertyp.Auftrag:
                        // filter.Wert holds an Auftragsfilter. Alle adds nothing, Archiviert tests
                        // archiviert=1, and any other value tests archiviert=0.
                        var typed = ((AuftragFilterEditWrapper.Auftragsfilter)filter.Wert);
                        if (typed != AuftragFilterEditWrapper.Auftragsfilter.Alle)
                        {
                            int archiv = (typed == AuftragFilterEditWrapper.Auftragsfilter.Archiviert) ? 1 : 0;
                            s = GetSuchInfoForAuftragsfilter(s, archiv);
                        }
                        break;
                }
                if (s != null)
                {
                    addquery(s, filter.ID);
                }
            }
            else if (!(GEObüroMain.gbform?.ShowAlleAufträge ?? true))
            {
                // Because the value passed is null, CreateWherePart neither fills nor wraps this
                // template. The journal variant brings its own parentheses, and these keep its or
                // inside the and-chain.
                SuchInfo s = GetSuchInfoForAuftragsfilter(null, 0);
                if (s != null)
                {
                    addquery(s, null);
                }
            }
        }

        /// <summary>
        /// Returns the archive condition for orders, invoices and journal rows. For any other
        /// search object the given s is returned unchanged, and both callers pass null.
        /// </summary>
        private SuchInfo GetSuchInfoForAuftragsfilter(SuchInfo s, int archiv)
        {
            switch (suchObjekt.Name)
            {
                case "Auftrag":
                case "Rechnung":
                    s = new SuchInfo(string.Empty, "GBAuftrag.archiviert=" + archiv.ToString(), false, false, null);
                    break;

                case "Tagebuch":
                    //GBAuftrag.ID is null wegen Tagebuchzeilen ohne Aufträge
                    s = new SuchInfo(string.Empty, "(GBAuftrag.ID is null or GBAuftrag.archiviert=" + archiv.ToString() + ")", false, false, null);
                    break;
            }

            return s;
        }

        /// <summary>
        /// Adds a filter that belongs to no control: its join once, then its where template filled
        /// with wert and joined with and. A SuchInfo with an empty join adds no join text, because
        /// IndexOf always finds the empty string.
        /// </summary>
        private void addquery(SuchInfo s, object wert)
        {
            addjoin(s, false);
            addwhere(s, wert);
        }

        /// <summary>
        /// Checked is compared with true.Equals, so null or any value other than the bool true
        /// counts as off.
        /// </summary>
        private bool WildcardSucheActive()
        {
            return true.Equals(checkBoxEinfacheSuche.Checked);
        }

        /// <summary>
        /// Turns one criterion control into join and where parts. Special controls are handled or
        /// skipped first. Then the control's SuchInfo is read and the control is skipped while it
        /// counts as empty. Last, its value is formatted according to the control type and put in
        /// place of "$" in the SuchInfo template.
        /// </summary>
        private void addquery(Control c)
        {
            if (c == Auftrag_Umkreissuche)
            {
                // The radius search builds its own condition against GBAuftrag and does not use a
                // SuchInfo. The true is the and flag of addwhere.
                addwhere(((GBUmkreissuche)c).getStatement("GBAuftrag"), true);
            }
            // Bearbeitungsstand-field
            else if (c == gridControlBearbeitungsstand && bearbeitungsstandViewModel.DataSourceBearbeitungsstände.Rows.Count > 0)
            {
                // The grid counts only when it has rows. The view model returns the condition and
                // an optional join. The join is appended without the duplicate test of addjoin,
                // and the condition is parenthesised so that any or inside it stays grouped.
                bool sucheMitPlatzhalter = WildcardSucheActive();
                var (wherebedingung, join) = bearbeitungsstandViewModel.GetSql(sucheMitPlatzhalter);
                if (!string.IsNullOrEmpty(join))
                {
                    AddJoin(join);
                }
                addwhere($"({wherebedingung})", true);
            }
            else
            {
                // Spezialbedingungen für Checkboxen
                if (c == Rechnung_öffentliche_Forderungen || c == Rechnung_private_Forderungen)
                {
                    // und-Verknüpfung ist eigentlich unsinnig
                    if (Rechnung_öffentliche_Forderungen.CheckState == CheckState.Checked
                      && Rechnung_private_Forderungen.CheckState == CheckState.Checked)
                    {
                        // When both boxes are checked, neither adds a condition, so both kinds of
                        // claims appear in the result. When only one box is checked, it adds its
                        // own SuchInfo condition.
                        return;
                    }
                }
                else if (c == Adresse_laufende_Adressen || c == Adresse_archivierte_Adressen)
                {
                    // und-Verknüpfung ist eigentlich unsinnig
                    if (Adresse_laufende_Adressen.CheckState == CheckState.Checked
                      && Adresse_archivierte_Adressen.CheckState == CheckState.Checked)
                    {
                        return;
                    }
                }
                else if (c == Tagebuch_auftragsbezogen || c == Tagebuch_nichtauftragsbezogen)
                {
                    // und-Verknüpfung ist eigentlich unsinnig
                    if (Tagebuch_auftragsbezogen.CheckState == CheckState.Checked
                      && Tagebuch_nichtauftragsbezogen.CheckState == CheckState.Checked)
                    {
                        return;
                    }
                }
                else if (c == Adresse_Umsatz_Bis || c == Adresse_Umsatz_Von)
                {
                    // A bound of zero is treated as not entered. For example, Von 0 and Bis 1000
                    // filter only by the upper bound.
                    if (((GBCurrencyTextBox)c).Value == decimal.Zero)
                    {
                        return;
                    }
                }
                else if (c == Adresse_UmsatzDatum_Bis || c == Adresse_UmsatzDatum_Von)
                {
                    // The turnover date bounds add at most their join here. They always return
                    // before any where part is built for them.
                    if (((GBDateTimePicker)c).Value is System.DateTime)
                    {
                        addjoin(c, false);
                    }
                    return;
                }
                else if (c == Auftrag_Adresse)
                {
                    // The order address combo counts as filled when it has either a selected entry
                    // or typed text. Typed text is resolved to IDs later, in GetAdressIds.
                    if (Auftrag_Adresse.SelectedValue == null && Auftrag_Adresse.Text.Length == 0)
                    {
                        return;
                    }
                }

                // A control without a SuchInfo in its Tag is no criterion and adds nothing.
                SuchInfo s = getSuchInfo(c);
                if (s == null)
                {
                    return;
                }

                // A user data combo counts as empty only by its text. It skips the combo branches
                // further down and ends in the last branch, where its text becomes the value.
                if (c is GBComboBoxUserdaten)
                {
                    if (c.Text.Length == 0)
                    {
                        return;
                    }
                }
                // Bedingungen für die generischen Controls
                else if (c is VELVORA.Core.Forms.Controls.BaseComboBox && c != Auftrag_Adresse && c != Rechnung_Adresse)
                {
                    if (((VELVORA.Core.Forms.Controls.BaseComboBox)c).SelectedValue == null || ((VELVORA.Core.Forms.Controls.BaseComboBox)c).SelectedValue is DBNull)
                    {
                        return;
                    }
                }
                else if (c is CheckBox)
                {
                    // 3-Stufen-CheckBox kann 3 Zustände haben, auch einen unklaren
                    CheckBox cb = c as CheckBox;

                    // For a three-state box, the middle state adds nothing, checked uses the
                    // template as it is, and unchecked wraps it as (not ...). The new SuchInfo
                    // keeps the join and the obligatory flag and has invers false.
                    if (cb.ThreeState)
                    {
                        if (cb.CheckState == CheckState.Indeterminate)
                        {
                            return;
                        }

                        if (!cb.Checked)
                        {
                            s = new SuchInfo(s.join, $"(not {s.where})", s.obligatorisch, false, null);
                        }
                    }
                    else
                    {
                        // alles in Ordnung, alle Werte sind möglich
                        // (festgestellt wird der Übergabewert)
                        if ((int)cb.CheckState == (s.invers ? 1 : 0))
                        {
                            // A two-state box adds nothing in its neutral state. That state is
                            // unchecked (0) for a normal SuchInfo and checked (1) for an inverse
                            // one, so an inverse box adds its condition while it is unchecked.
                            return;
                        }
                    }
                }
                else if (c is GBCheckBox)
                {
                    // Follows the same rules as CheckBox above. The unchecked test here compares
                    // CheckState with Checked.
                    GBCheckBox cb = c as GBCheckBox;

                    // 3-Stufen-GBCheckBox kann 3 Zustände haben, auch einen unklaren
                    if (cb.ThreeState)
                    {
                        if (cb.CheckState == CheckState.Indeterminate)
                        {
                            return;
                        }

                        if (cb.CheckState != CheckState.Checked)
                        {
                            s = new SuchInfo(s.join, $"(not {s.where})", s.obligatorisch, false, null);
                        }
                    }
                    else
                    {
                        // alles in Ordnung, alle Werte sind möglich
                        // (festgestellt wird der Übergabewert)
                        if ((int)cb.CheckState == (s.invers ? 1 : 0))
                        {
                            return;
                        }
                    }
                }
                else if (c is VELVORA.Core.Forms.Controls.ColorButton)
                {
                    // A color button with no color holds DBNull in Argb and adds nothing.
                    if (((ColorButton)c).Argb is System.DBNull)
                    {
                        return;
                    }
                }
                else if (!(c is VELVORA.Core.Forms.GBPanel))
                {
                    // Any remaining control counts as empty when it has no text, except a GBPanel,
                    // which goes on even without text.
                    if (c.Text == null || c.Text == "")
                    {
                        return;
                    }
                }

                // The join is added before the where part. obligatorisch is false, so the join is
                // skipped when its text is already contained in join.
                addjoin(c, false);

                if (c == Auftrag_Adresse || c == Rechnung_Adresse)
                {
                    GBComboBox combobox = c as GBComboBox;
                    // The IDs arrive as one string, separated by ", ", which replaces "$" in the
                    // template. See GetAdressIds for the empty and no-match cases.
                    string werte = GetAdressIds(combobox);
                    addwhere(s, werte);
                }
                else if (c == Rechnung_Auftrag)
                {
                    // The selected order is expanded through GetUnterobjektIDs into the ID list
                    // that fills the template.
                    addwhereauftrag(s, ((VELVORA.Core.Forms.Controls.BaseComboBox)c).SelectedValue);
                }
                else if (c == Adresse_Suchkriterium)
                {
                    // A separate GBComboBoxAdresse that is never placed on the form is used only
                    // to search: its Text is set to the typed words, it loads all matching
                    // addresses, and their IDs become the value.
                    GBComboBoxAdresse adressen = new GBComboBoxAdresse();
                    string wert = Adresse_Suchkriterium.Text.ToString();
                    if (true.Equals(checkBoxEinfacheSuche.Checked))
                    {
                        // In the simple search every word gets a leading wildcard. For example,
                        // "meier bau" becomes "*meier *bau".
                        string[] worte = wert.Split();
                        wert = "*" + string.Join(" *", worte);
                    }
                    adressen.Text = wert;
                    // ForceNurLaufendeEinträge is set only when the archived-address box's Checked
                    // is exactly false.
                    adressen.ForceNurLaufendeEinträge = false.Equals(Adresse_archivierte_Adressen.Checked);
                    adressen.LoadAllSearchedItems();
                    string werte = "";
                    for (int i = 0; i < adressen.Items.Count; i++)
                    {
                        werte += ((VELVORA.Core.Forms.Controls.BaseComboBox.ComboItem)adressen.Items[i]).Wert.ToString();
                        if (i < adressen.Items.Count - 1)
                            werte += ", ";
                    }
                    // Three hits give, for example, "12, 15, 40". With no hit "0" is used, so the
                    // template still receives a value.
                    if (werte.Length == 0)
                        werte = "0";

                    addwhere(s, werte);
                }
                else if (c == Adresse_Telefon)
                {
                    // The typed number is passed through GetFormatedNumber before it fills the
                    // template.
                    var adressenmgr = new AdressDataManager();
                    var telefonnummer = adressenmgr.GetFormatedNumber(c.Text);
                    addwhere(s, telefonnummer);
                }
                else if (c == Dokument_Volltext)
                {
                    // mehrere Suchbegriffe verknüpfen
                    string wert = c.Text;
                    // Each term from getDokumentSuchstrings becomes one alternative. The
                    // alternatives are joined with or and the whole is parenthesised before it is
                    // added with and.
                    string[] strings = getDokumentSuchstrings(wert);
                    string wherebedingung = "";
                    for (int i = 0; i < strings.Length; i++)
                    {
                        string bedingung = "";
                        if (i > 0)
                            wherebedingung += " or ";

                        string suchbegriff = strings[i];
                        // A single word made only of letters also gets the full-text test CONTAINS
                        // on _FSDATEN, placed before the template with or. For example, Haus
                        // yields CONTAINS(_FSDATEN,'FORMSOF(INFLECTIONAL,Haus)') or followed by
                        // the filled template.
                        if (suchbegriff.Split(' ').Length == 1)
                        {
                            // An empty term does not count as letters only, so it gets no CONTAINS
                            // test.
                            bool onlyCharacters = (suchbegriff.Length > 0);
                            foreach (char ch in suchbegriff)
                            {
                                if (!char.IsLetter(ch))
                                { onlyCharacters = false; }
                            }

                            if (onlyCharacters)
                                bedingung = $" CONTAINS(_FSDATEN,'FORMSOF(INFLECTIONAL,{suchbegriff})') or ";

                            if (true.Equals(checkBoxEinfacheSuche.Checked))
                                suchbegriff += "*";
                        }

                        // The term goes into the template here, not through CreateWherePart. So
                        // only the quotes are doubled, a trailing "*" stays as it is, and "=" is
                        // not turned into like.
                        bedingung += s.where.Replace("$", suchbegriff.Replace("'", "''"));
                        wherebedingung += bedingung;
                    }
                    addwhere($"({wherebedingung})", true);
                }
                else if (c is VELVORA.Core.Forms.Controls.BaseComboBox && !(c is GBComboBoxUserdaten))
                {
                    // A combo box's selected value replaces "$" directly. Only a string value gets
                    // the wildcard and quote handling of CreateWherePart.
                    addwhere(s, ((VELVORA.Core.Forms.Controls.BaseComboBox)c).SelectedValue);
                }
                else if (c is ColorButton)
                {
                    addwhere(s, ((ColorButton)c).Argb.ToString());
                }
                else if (c is SuchPanel)
                {
                    // A search panel supplies its finished condition through ToString, and null or
                    // empty adds nothing. The SuchInfo from its second child has already supplied
                    // the join above.
                    string wherebedingung = (c as SuchPanel)?.ToString();
                    if (wherebedingung != null)
                    {
                        addwhere(wherebedingung);
                    }
                }
                else if (c is GBDateTimePicker)
                {
                    // The picker's displayed text fills the template as a string.
                    addwhere(s, c.Text);
                }
                else
                {
                    // Check boxes give 1 or 0. Text from string text boxes and from other controls
                    // is wrapped as "*text*" in the simple search. CreateWherePart then turns this
                    // into a like: with a template such as Name='$', Meier gives (Name like
                    // '%Meier%').
                    object wert = null;

                    if (c is CheckBox)
                    {
                        wert = (((CheckBox)c).CheckState == CheckState.Checked ? 1 : 0);
                    }
                    else if (c is GBCheckBox)
                    {
                        wert = (((GBCheckBox)c).CheckState == CheckState.Checked ? 1 : 0);
                    }
                    else if (c is GBTextBox)
                    {
                        wert = Convert.ToString((c as GBTextBox).Text, CultureInfo.InvariantCulture);
                        if ((c as GBTextBox).Typ == "System.String")
                        {
                            if (true.Equals(checkBoxEinfacheSuche.Checked))
                                wert = "*" + wert + "*";
                        }
                    }
                    else
                    {
                        wert = c.Text;
                        if (true.Equals(checkBoxEinfacheSuche.Checked))
                            wert = "*" + wert + "*";
                    }

                    addwhere(s, wert);
                }
            }
        }

        /// <summary>
        /// Returns the address IDs of an address combo. With a selection they come from
        /// GetUnterobjektIDs for that value. With only typed text they are the IDs of all matching
        /// entries joined by ", ", or "0" when nothing matches. With neither, the result is an
        /// empty string.
        /// </summary>
        private string GetAdressIds(GBComboBox combobox)
        {
            string werte = "";
            if (combobox.SelectedValue != null)
            {
                werte = GetUnterobjektIDs(combobox.SelectedValue, UnterobjektArt.Adressen);
            }
            else if (combobox.Text.Length > 0)
            {
                combobox.LoadAllSearchedItems();
                for (int i = 0; i < combobox.Items.Count; i++)
                {
                    string lineitem = (combobox.Items[i] as ComboItem).Wert.ToString();
                    werte += lineitem;
                    if (i < combobox.Items.Count - 1)
                        werte += ", ";
                }

                if (werte.Length == 0)
                    werte = "0";
            }

            return werte;
        }

        // mehrere Suchbegriffe in einem Volltextfeld ermöglichen
        private string[] getDokumentSuchstrings(string wert)
        {
            // Splits the input at spaces, except inside double quotes. Quotes group words into one
            // term and are themselves dropped. For example, haus "alte mühle" gives the terms haus
            // and alte mühle, and two spaces in a row give an empty term between them.
            var saetze = new List<string>();
            saetze.Add("");
            bool maskiert = false;
            int satz = 0;
            foreach (Char ch in wert)
            {
                if (ch == '"')
                {
                    maskiert = !maskiert;
                }
                else if (ch == ' ' && !maskiert)
                {
                    saetze.Add("");
                    satz++;
                }
                else
                    saetze[satz] += ch.ToString();
            }//foreach

            // Each pass removes a leading or trailing space from the term at index t. t moves on
            // only when a pass changes nothing, so spaces at both ends, as in a quoted term " alte
            // ", are removed over several passes.
            int t = 0;
            while (t < saetze.Count)
            {
                var sz = saetze[t];
                if (sz.StartsWith(" ") && sz.Length > 1)
                    saetze[t] = sz.Substring(1);

                if (sz.EndsWith(" "))
                    saetze[t] = sz.Substring(0, sz.Length - 1);

                if (sz.Length != saetze[t].Length)
                    continue;

                t++;
            }

            return saetze.ToArray();
        }

        private SuchInfo getSuchInfo(Component component)
        {
            // Reads the SuchInfo from a Tag: for a SuchPanel the Tag of its second child, which
            // needs at least two child controls, and for other controls and DevExpress bar items
            // their own Tag. Any other component, or a Tag of another type, gives null.
            SuchInfo inf = null;
            if (component is SuchPanel)
            {
                inf = (component as SuchPanel).Controls[1].Tag as SuchInfo;
            }
            else if (component is Control)
            {
                inf = (component as Control).Tag as SuchInfo;
            }
            else if (component is DevExpress.XtraBars.BarEditItem)
            {
                inf = (component as DevExpress.XtraBars.BarEditItem).Tag as SuchInfo;
            }
            return inf;
        }

        /// <summary>
        /// Fügt einen join zu einer Suche hinzu. Wenn die Suche (das Suchinfo-Objekt des Steuerelements)
        /// als obligatorisch gekennzeichnet ist, werden die Joins immer noch addiert, auch wenn das
        /// Steuerelement einen Dummy-Vorgabewert hat.
        /// </summary>
        private void addjoin(Control c, bool obligatorisch)
        {
            addjoin(getSuchInfo(c), obligatorisch);
        }

        private void addjoin(SuchInfo s, bool obligatorisch)
        {
            // There are three exits: no SuchInfo; the obligatory pass with a SuchInfo not marked
            // obligatory; and the criteria pass with join text already contained in join. An empty
            // join text is always found by IndexOf at position 0, so in the criteria pass it adds
            // nothing.
            if (s == null)
            {
                return;
            }

            if (obligatorisch && !s.obligatorisch)
            {
                return;
            }

            if (!obligatorisch && join.IndexOf(s.join) >= 0)
            {
                return;
            }

            AddJoin(s.join);
        }

        private void AddJoin(string join)
        {
            // Each join is followed by a space, which keeps it apart from the next join and from
            // the where part.
            this.join = this.join + join + " ";
        }

        private void addwhere(string bedingung, bool and = true)
        {
            where = addConditionTo(where, bedingung, and);
        }

        /// <summary>
        /// Starts with " where " for the first condition and uses " and " or " or " after that.
        /// Null or empty conditions change nothing. Example: an empty where plus a=1 gives " where
        /// a=1", and then b=2 gives " where a=1 and b=2". Every call in this file passes and as
        /// true.
        /// </summary>
        private string addConditionTo(string @where, string bedingung, bool @and)
        {
            if (bedingung is not null && bedingung.Length > 0)
            {
                string verknpf = @and ? " and " : " or ";
                @where += @where.Length > 0 ? verknpf : " where ";
                @where += bedingung;
            }
            return @where;
        }

        private void addwhere(SuchInfo i, object wert)
        {
            string bedingung = CreateWherePart(i, wert);
            addwhere(bedingung, true);
        }

        /// <summary>
        /// Strings have * and ? turned into % and _, and single quotes doubled. If the string then
        /// contains % or _, every "=" in the template becomes " like ". A non-null value replaces
        /// every "$" and the result is parenthesised. With null the template is returned unchanged.
        /// Example: Name='$' with Mei* gives (Name like 'Mei%').
        /// </summary>
        private string CreateWherePart(SuchInfo i, object wert)
        {
            string bedingung = i.where;

            if (wert is string)
            {
                wert = (wert as string).Replace('*', '%').Replace('?', '_').Replace("'", "''");
                if ((wert as string).IndexOfAny("%_".ToCharArray()) >= 0)
                    bedingung = bedingung.Replace("=", " like ");
            }

            if (wert is not null)
            {
                bedingung = $"({bedingung.Replace("$", wert.ToString())})";
            }

            return bedingung;
        }

        /// <summary>
        /// The IDs that GetUnterobjektIDs returns for the chosen order fill the template as one
        /// string.
        /// </summary>
        private void addwhereauftrag(SuchInfo i, object wert)
        {
            addwhere(i, GetUnterobjektIDs(wert, UnterobjektArt.Aufträge));
        }

        /// <summary>
        /// Loads a saved query when it is picked. The pages are cleared first; then the control
        /// values, the order-filter item and the simple-search flag are restored. selbst_gesetzt is
        /// false while GetAbfragen refills the list, so the changes this causes load nothing. An
        /// exception while restoring shows a message and keeps the values set up to that point.
        /// </summary>
        private void Abfragen_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (selbst_gesetzt)
            {
                SuchAbfrage s = Abfragen.SelectedItem as SuchAbfrage;
                if (s != null)
                {
                    clearControl(tabSuche);
                    try
                    {
                        //Setzen
                        this.setStoreValues(tabSuche, s);
                        var store = s.getControlValue("AuftragsfilterCombobox");
                        if (store != null)
                        {
                            // The stored filter item reaches the combo box's Settings as an object
                            // array of name, value and type.
                            GEObüroMain.gbform.AuftragFilterCombobox.Settings
                              = new object[] { ((SerializableAuftragsfilterItem)store)._name
                            , ((SerializableAuftragsfilterItem)store)._wert
                            , ((SerializableAuftragsfilterItem)store)._typ};
                        }
                        checkBoxEinfacheSuche.Checked = s.EinfacheSucheActive;
                    }
                    catch
                    {
                        ErrorMessage(ml.ml_string(2481, "die gespeicherte Suche konnte nicht vollständig eingestellt werden"));
                    }
                }

            }
        }

        /// <summary>
        /// Ruft rekursiv "clearControl" für alle enthaltenen Controls auf und setzt deren Inhalt zurück
        /// </summary>
        /// <param name="c">Das Control, dessen Kinder zurückgesetzt werden sollen.</param>
        public void clearControl(Control c)
        {
            // The Bearbeitungsstand grid keeps its criteria in the controller's data source rather
            // than in child controls, so it is cleared there.
            if (c == gridControlBearbeitungsstand)
            {
                controller.BearbeitungsstandController.DataSource.Clear();
            }

            foreach (Control i in c.Controls)
            {
                // Only controls with a Tag and a name are reset. Their children are visited either
                // way.
                if (i.Tag != null && i.Name != string.Empty)
                {
                    if (i is CheckBox)
                    {
                        CheckBox cb = i as CheckBox;
                        // Three-state boxes return to the middle state, and two-state boxes to
                        // unchecked. addquery reads both as no condition for a normal SuchInfo.
                        cb.CheckState = cb.ThreeState ? CheckState.Indeterminate : CheckState.Unchecked;
                    }

                    else if (i is GBCheckBox)
                    {
                        GBCheckBox cb = i as GBCheckBox;
                        cb.CheckState = cb.ThreeState ? CheckState.Indeterminate : CheckState.Unchecked;
                    }

                    else if (i is ComboBox)
                    {
                        ComboBox cb = i as ComboBox;
                        // auch den Text zurücksetzen, wenn eine ComboBox auf "setEditable" gesetzt wurde
                        cb.Text = "";
                        cb.SelectedIndex = -1;
                    }

                    else if (i is GBUmkreissuche)
                    {
                        GBUmkreissuche u = i as GBUmkreissuche;
                        u.Clear();
                    }

                    else
                    {
                        i.Text = string.Empty;
                    }
                }

                if (i.Controls.Count > 0)
                    clearControl(i);
            }
        }

        /// <summary>
        /// Prüft, ob ein Name für eine neue Abfrage angegeben wurde.
        /// </summary>
        private bool checkAbfragen(string name)
        {
            // Returns true and shows an error at the Abfragen box when the name is the empty
            // string. false means a name was given.
            if (name == "")
            {
                ErrorMessage(this.Abfragen, ml.ml_string(2482, "Geben sie zunächst einen Namen für die Abfrage ein!"));
                return true;
            }
            return false;
        }

        #endregion private Methoden

        #region Public Methods

        /// <summary>
        /// Refills the saved-query list with the queries whose type matches the current search
        /// object. In the SQL search every saved query is listed. selbst_gesetzt is false during
        /// the refill, so Abfragen_SelectedIndexChanged ignores the selection changes this causes.
        /// </summary>
        public void GetAbfragen()
        {

            Abfragen.Items.Clear();
            Abfragen.Text = "";
            selbst_gesetzt = false;
            ArrayList abfragen = new ArrayList();

            // gespeicherte Abfragen auslesen

            foreach (SuchAbfrage sa in suchAbfragenContainer.GespeicherteAbfragen)
            {
                // SQL-Abfragen sollen immer angezeigt werden
                if ((suchObjekt.Name == sa.AbfrageTyp) || suchObjekt.Name == "SQL")
                {
                    abfragen.Add(sa);
                }
            }
            // The list is copied into a SuchAbfrage array, and the display shows each query's
            // AbfrageName.
            Abfragen.Items.AddRange((object[])abfragen.ToArray(typeof(SuchAbfrage)));
            Abfragen.DisplayMember = "AbfrageName";
            selbst_gesetzt = true;
        }

        /// <summary>
        /// Writes a saved query back into the controls below c, matched by control name, and
        /// recurses into every child. In the SQL search only the statement text is restored. The
        /// stored values come from getStoreValues, so their types follow its choices: bool for
        /// check boxes, selected value or typed text for combos, an UmkreisObjekt for the radius
        /// search.
        /// </summary>
        private void setStoreValues(Control c, SuchAbfrage abfrage)
        {
            if (suchObjekt.Name == "SQL")
                SQL_Statement.Text = abfrage.SQLStatement;
            else
            {
                if (c == gridControlBearbeitungsstand)
                {
                    if (abfrage.getControlValue(c.Name) is string dataSetString)
                    {
                        controller.BearbeitungsstandController.LoadFromDataSetString(dataSetString);
                    }
                }

                foreach (Control child in c.Controls)
                {
                    object wert = abfrage.getControlValue(child.Name);
                    if (wert != null)
                    {
                        if (child is VELVORA.Core.Forms.Controls.GBCheckBox)
                        {
                            if ((bool)wert == true)
                            {
                                (child as VELVORA.Core.Forms.Controls.GBCheckBox).CheckState = CheckState.Checked;
                            }
                            else if ((bool)wert == false)
                            {
                                (child as VELVORA.Core.Forms.Controls.GBCheckBox).CheckState = CheckState.Unchecked;
                            }
                            else
                            {
                                (child as VELVORA.Core.Forms.Controls.GBCheckBox).CheckState = CheckState.Indeterminate;
                            }
                        }
                        else if (child is CheckBox)
                        {
                            if ((bool)wert == true)
                            {
                                (child as CheckBox).CheckState = CheckState.Checked;
                            }
                            else if ((bool)wert == false)
                            {
                                (child as CheckBox).CheckState = CheckState.Unchecked;
                            }
                            else
                            {
                                (child as CheckBox).CheckState = CheckState.Indeterminate;
                            }
                        }
                        else if (child is VELVORA.Core.Forms.Controls.BaseComboBox)
                        {
                            VELVORA.Core.Forms.Controls.GEObüroComboBox combobox = child as VELVORA.Core.Forms.Controls.GEObüroComboBox;
                            // A GEObüroComboBox with a value that is not an int holds typed search
                            // text. It is requeried with that text, and the text is shown. An int
                            // value, and any other combo box, is set through SelectedValue.
                            if (combobox != null && !(wert is int))
                            {
                                combobox.SearchText = wert.ToString();
                                combobox.Requery();
                                combobox.Text = wert.ToString();
                            }
                            else
                            {
                                (child as VELVORA.Core.Forms.Controls.BaseComboBox).SelectedValue = wert;
                            }
                        }
                        else if (child is GBUmkreissuche)
                        {
                            (child as GBUmkreissuche).Umkreis = (UmkreisObjekt)wert;
                        }
                        else if (child is VELVORA.Core.Forms.Controls.GBCurrencyTextBox)
                        {
                            (child as VELVORA.Core.Forms.Controls.GBCurrencyTextBox).Value = Convert.ToDecimal(wert);
                        }

                        else child.Text = wert.ToString();
                    }

                    if (child.Controls.Count > 0)
                        setStoreValues(child, abfrage);
                }
            }
        }

        /// <summary>
        /// Collects every named control with a Tag below c as a Suchkriterium, recursively, in the
        /// form that setStoreValues reads back. Empty controls are left out, except check boxes,
        /// which store null for the middle state. The Bearbeitungsstand grid is stored as one data
        /// set string.
        /// </summary>
        private void getStoreValues(Control c, ArrayList kriterien)
        {
            if (c == gridControlBearbeitungsstand)
            {
                kriterien.Add(new Suchkriterium(c.Name, controller.BearbeitungsstandController.SaveToDataSetString()));
            }

            foreach (Control child in c.Controls)
            {
                if (child.Tag != null)
                {
                    if (child.Name != string.Empty)
                    {
                        if (child is CheckBox)
                        {
                            // Checked is read only after the middle state has been excluded, so a
                            // two-state value is stored as a bool.
                            if ((child as CheckBox).CheckState == CheckState.Indeterminate)
                                kriterien.Add(new Suchkriterium(child.Name, null));
                            else
                                kriterien.Add(new Suchkriterium(child.Name, (child as CheckBox).Checked));
                        }
                        else if (child is VELVORA.Core.Forms.Controls.GBCheckBox)
                        {
                            if ((child as VELVORA.Core.Forms.Controls.GBCheckBox).Checked is DBNull)
                                kriterien.Add(new Suchkriterium(child.Name, null));
                            else
                                kriterien.Add(new Suchkriterium(child.Name, (bool)(child as VELVORA.Core.Forms.Controls.GBCheckBox).Checked));
                        }
                        else if (child is GBDateTimePicker)
                        {
                            if ((child as GBDateTimePicker).Value is System.DateTime)
                                kriterien.Add(new Suchkriterium(child.Name, (child as GBDateTimePicker).Value));
                        }
                        else if (child is GBComboBoxAdresse)
                        {
                            // An address combo stores its selected value, or else its typed text.
                            // setStoreValues later restores that text as search text.
                            if ((child as GBComboBoxAdresse).SelectedValue != null)
                            {
                                kriterien.Add(new Suchkriterium(child.Name, (child as VELVORA.Core.Forms.Controls.BaseComboBox).SelectedValue));
                            }
                            else if (child.Text.Length > 0)
                            {
                                kriterien.Add(new Suchkriterium(child.Name, (child as ComboBox).Text));
                            }
                        }

                        else if (child is VELVORA.Core.Forms.Controls.BaseComboBox && (child as VELVORA.Core.Forms.Controls.BaseComboBox).SelectedValue != null && !DBNull.Value.Equals((child as VELVORA.Core.Forms.Controls.BaseComboBox).SelectedValue))
                        {
                            kriterien.Add(new Suchkriterium(child.Name, (child as VELVORA.Core.Forms.Controls.BaseComboBox).SelectedValue));
                        }
                        else if (child is GBUmkreissuche)
                        {
                            UmkreisObjekt umkreis = (child as GBUmkreissuche).Umkreis;
                            // A radius search counts as set when either coordinate is above zero.
                            if (umkreis.Rechtswert > 0.0d || umkreis.Hochwert > 0.0d)
                                kriterien.Add(new Suchkriterium(child.Name, umkreis));
                        }
                        else if (child is VELVORA.Core.Forms.Controls.GBCurrencyTextBox && child.Text != "")
                        {
                            kriterien.Add(new Suchkriterium(child.Name, (child as VELVORA.Core.Forms.Controls.GBCurrencyTextBox).Value));
                        }
                        else if (child.Text != string.Empty)
                        {
                            kriterien.Add(new Suchkriterium(child.Name, child.Text));
                        }
                    }
                }
                if (child.Controls.Count > 0)
                    getStoreValues(child, kriterien);
            }
        }

        /// <summary>
        /// Returns the order ID of the selected row when exactly one row is selected, or of the
        /// focused row when none is selected. It returns -1 for several selected rows, a row
        /// without a data row, a row with no order column, or an empty value.
        /// </summary>
        public int GetID()
        {
            var id = -1;
            var gridView = gridViewErgebnisse;
            var ids = gridView.SelectedRowsCount > 0 ? gridView.GetSelectedRows() : [gridView.FocusedRowHandle];
            if (ids.Length == 1)
            {
                DataRow row = gridView.GetDataRow(ids[0]);
                if (row != null)
                {
                    if (row.Table.Columns.Contains("#Auftrag"))
                    {
                        id = row["#Auftrag"] is DBNull ? -1 : (int)row["#Auftrag"];
                    }
                    // If both columns exist, "_Auftrag" wins because it is read last. Either cast
                    // yields -1 on DBNull; -1 means no single order.
                    if (row.Table.Columns.Contains("_Auftrag"))
                    {
                        id = row["_Auftrag"] is DBNull ? -1 : (int)row["_Auftrag"];
                    }
                }
            }

            return id;
        }

        /// <summary>
        /// Printing and preview both go to the result view model's report generator, which receives
        /// the preview flag.
        /// </summary>
        protected override void DoPrint(bool voransicht) =>
            ergebnisViewModel.ReportGenerator.Generate(voransicht);
        #endregion

        /// <summary>
        /// While the search memory is shown, the category is the Suchspeicher text from ml;
        /// otherwise it is the text of the saved-query box.
        /// </summary>
        public override string getKategorieName()
        {
            return ergebnisViewModel.IsSuchspeicherShown ? ml.ml_string(1017, "Suchspeicher") : Abfragen.Text;
        }
    }
}
