/*
 * Builds and runs record searches on a tabbed search form. For the current search object, each
 * search control's Tag gets a SuchInfo holding a join clause and a condition template, where '$'
 * marks where the entered value goes. A few object types get hand-written SQL, and all remaining
 * controls get conditions generated from their control type and name. doSuche clears the result
 * grid, has the controller load the rows for a given SQL string, optionally reloads for
 * sub-addresses, and then shows either the result tab or a not-found message. A data-source change
 * from the controller rebinds the grid inside BeginUpdate/EndUpdate and then rebuilds its context
 * menu.
 */
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraNavBar;
using DevExpress.XtraTab;
using VELVORA.Core;
using VELVORA.Core.Collections;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Behaviors;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Forms.Behaviors;
using VELVORA.GEObüro.Factories;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Services;
using VELVORA.GEObüro.Vorgangs;
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlTypes;
using System.Linq;
using System.Windows.Forms;
using ColumnView = DevExpress.XtraGrid.Views.Base.ColumnView;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// Zusammenfassung für GBSuche.
    /// </summary>
    public partial class GBSuche : GBControl, IAuftragControl, IExecutor
    {
        /// <summary>
        /// Chooses the Tag set by suchObjekt.Name, and any name not listed falls to the generated
        /// defaults. The page argument is used only by the Mitarbeiter and default branches; the
        /// others set Tags on known controls directly.
        /// </summary>
        private void addSuchInfos(XtraTabPage page)
        {
            switch (suchObjekt.Name)
            {
                case "Auftrag":
                    addAuftragSuchInfo();
                    break;
                case "Adresse":
                    addAdresseSuchInfo();
                    break;
                case "Rechnung":
                    addRechnungSuchInfo();
                    break;
                case "Tagebuch":
                    addTagebuchSuchInfo();
                    break;
                case "Mitarbeiter":
                    // Mitarbeiter needs two passes: controls on the page are qualified with
                    // suchObjekt.TabName, while the user-data panel is qualified with
                    // GBMitarbeiterUserdaten.
                    addDefaultSuchInfo(page, suchObjekt.TabName);
                    addDefaultSuchInfo(Mitarbeiter_MitarbeiterUserdaten, "GBMitarbeiterUserdaten");
                    break;
                case "Dokument":
                    addDokumentSuchInfo();
                    break;
                case "Termin":
                    addTerminSuchInfo();
                    break;
                case "Gemarkung":
                    AddGemarkungSuchInfo();
                    break;

                default:
                    addDefaultSuchInfo(page, suchObjekt.TabName);
                    break;
            }
        }

        /// <summary>
        /// Renames the ColumnName of four SuchPanels to their GBGemarkungslinks-qualified form,
        /// then runs the default pass over the selected page with the table name GBGemarkung.
        /// </summary>
        private void AddGemarkungSuchInfo()
        {
            SetSuchColumnName("#GemarkungsLand", "GBGemarkungslinks.#GemarkungsLand");
            SetSuchColumnName("#GemarkungsBezirk", "GBGemarkungslinks.#GemarkungsBezirk");
            SetSuchColumnName("#GemarkungsKreis", "GBGemarkungslinks.#GemarkungsKreis");
            SetSuchColumnName("#GemarkungsGemeinde", "GBGemarkungslinks.#GemarkungsGemeinde");

            addDefaultSuchInfo(tabSuche.SelectedTabPage, "GBGemarkung");
        }

        private void SetSuchColumnName(string columnName, string newColumnName)
        {
            // Searches only the currently selected tab page, so panels on other pages keep their
            // old ColumnName.
            SetSuchColumnNameInControl(tabSuche.SelectedTabPage, columnName, newColumnName);
        }

        /// <summary>
        /// Walks the control tree depth-first and renames every SuchPanel whose ColumnName matches
        /// exactly. A matching panel returns without visiting its own children, while a
        /// non-matching one is descended into. For example, two matching panels in separate group
        /// boxes are both renamed.
        /// </summary>
        private void SetSuchColumnNameInControl(System.Windows.Forms.Control searchInControl, string columnName, string newColumnName)
        {
            if (searchInControl is SuchPanel pn && pn.ColumnName == columnName)
            {
                pn.ColumnName = newColumnName;
                return;
            }

            foreach (System.Windows.Forms.Control ctl in searchInControl.Controls)
            {
                SetSuchColumnNameInControl(ctl, columnName, newColumnName);
            }
        }

        /// <summary>
        /// Conditions with an empty join refer to aliases such as adr, gbgemarkungsLinks and
        /// gbauftraggemarkung, so they rely on the base query to provide those tables.
        /// </summary>
        private void addAuftragSuchInfo()
        {
            Auftrag_Auftragsnummer.Tag = new SuchInfo(string.Empty, "gbauftrag.nummer like '$'");
            Auftrag_Auftragsart.Tag = new SuchInfo("join gbauftragsart on gbauftragsart.id = gbauftrag.#auftragsart", "gbauftrag.#auftragsart in ($)");
            Auftrag_Objekt.Tag = new SuchInfo(string.Empty, "gbauftrag.objekt='$'");
            Auftrag_Abschnittsnr.Tag = new SuchInfo(string.Empty, "gbauftrag.Abschnitt=$");
            Auftrag_Abschnittsbez.Tag = new SuchInfo(string.Empty, "gbauftrag.Abschnittname='$'");
            Auftrag_Projekt.Tag = new SuchInfo("join gbprojekt on gbprojekt.id = gbauftrag.#projekt", "gbprojekt.ID = $");
            Auftrag_Betreff.Tag = new SuchInfo(string.Empty, "gbauftrag.betreff like '$'");
            Auftrag_Bearbeiter.Tag = new SuchInfo(string.Empty, "gbauftrag.#Mitarbeiter#verantwortlich in ($)");
            Auftrag_Adresse.Tag = new SuchInfo(string.Empty, "adr.#Adresse in ($)");
            Auftrag_Adresstyp.Tag = new SuchInfo(string.Empty, "adr.#adresstyp in($)");
            // These three conditions carry the same gbrechnung join text.
            Auftrag_Rechnung.Tag = new SuchInfo("join gbrechnung on gbauftrag.id = gbrechnung.#auftrag", "gbrechnung.nummer=$");
            Auftrag_Buchungszeichen.Tag = new SuchInfo("join gbrechnung on gbauftrag.id = gbrechnung.#auftrag", "gbrechnung.buchungszeichen='$'");
            Auftrag_Kostenstelle.Tag = new SuchInfo("join gbrechnung on gbauftrag.id = gbrechnung.#auftrag", "gbrechnung.#kostenstelle='$'");
            Auftrag_Bemerkung.Tag = new SuchInfo("join gbbemerkung on gbauftrag.id = gbbemerkung.#auftrag", "gbbemerkung.bemerkung like '$'");
            Auftrag_Lage.Tag = new SuchInfo(string.Empty, "gbauftrag.lage='$'");
            Auftrag_Land.Tag = new SuchInfo(string.Empty, "gbgemarkungsLinks.#GemarkungsLand in ($)");
            Auftrag_Bezirk.Tag = new SuchInfo(string.Empty, "gbgemarkungsLinks.#GemarkungsBezirk in ($)");
            Auftrag_Kreis.Tag = new SuchInfo(string.Empty, "gbgemarkungsLinks.#GemarkungsKreis in ($)");
            Auftrag_Gemeinde.Tag = new SuchInfo(string.Empty, "gbgemarkungsLinks.#GemarkungsGemeinde in ($)");
            Auftrag_Gemarkung.Tag = new SuchInfo(string.Empty, "gbgemarkungsLinks.#Gemarkung in ($)");
            Auftrag_Flur.Tag = new SuchInfo(string.Empty, "gbauftraggemarkung.flur='$'");
            Auftrag_Flurstück.Tag = new SuchInfo(string.Empty, "gbauftraggemarkung.flurstück='$'");
            Auftrag_Flurstücksinfo.Tag = new SuchInfo(string.Empty, "gbauftraggemarkung.#flurstücksinfo = '$'");
            // Carries neither a join nor a condition.
            Auftrag_Umkreissuche.Tag = new SuchInfo(string.Empty, string.Empty);
            // These checkbox infos pass two extra flags (false, true), while the generated
            // defaults pass (false, false) plus a table name.
            checkBoxHauptaufträge.Tag = new SuchInfo(string.Empty, "gbauftrag.#auftrag#hauptauftrag is not null", false, true);
            checkBoxAbschnitte.Tag = new SuchInfo(string.Empty, "gbauftrag.abschnitt is null", false, true);
            checkBoxUnteraufträge.Tag = new SuchInfo(string.Empty, "gbauftrag.#auftrag#hauptauftrag is null or gbauftrag.abschnitt is not null", false, true);
            // Refers to bracketed result-column names, not table-qualified columns like the other
            // conditions.
            checkBoxFirstRow.Tag = new SuchInfo(string.Empty, "(([AU-Zeile] = 1 OR [AU-Zeile] IS NULL) AND ([ADR-Zeile]=1 OR [ADR-Zeile] Is NULL) AND ([FLSTCK-Zeile] = 1 OR [FLSTCK-Zeile] IS NULL))", false, true);

            // Runs after the explicit Tags are set, and the default pass fills only controls whose
            // Tag is still null.
            addDefaultSuchInfo(Auftrag_AuftragUserdaten, "GBAuftragUserdaten");
        }

        private void addAdresseSuchInfo()
        {
            Adresse_Adressliste.Tag = new SuchInfo("join GBAdresseAdressliste al on GBAdresse.ID=al.#Adresse ", "al.#Adressliste in ($)");
            Adresse_Suchkriterium.Tag = new SuchInfo(string.Empty, "GBAdresse.ID in ($)");
            // '$' appears twice and is wrapped in '%', so a partial match in either Wert or _Wert
            // selects the address.
            Adresse_Telefon.Tag = new SuchInfo(string.Empty, "GBAdresse.ID in (select #adresse from GBAdresseKommunikation where Wert like '%$%' or _Wert like '%$%' )");

            // The derived table merges direct order addresses with addresses linked through a
            // Gemarkung, taking #Auftrag from the left-joined order Gemarkung. UNION drops exact
            // duplicate rows. The Adresstyp and Auftrag filters share this join text.
            var adrtype = "join (select #Adresse, #Adresstyp, #Auftrag from GBAuftragAdresse "
                        + "union select GBLinkGemarkungAdresse.#Adresse, #Adresstyp, #Auftrag from GBLinkGemarkungAdresse "
                        + "left join GBAuftraggemarkung on GBLinkGemarkungAdresse.#Gemarkung=GBAuftraggemarkung.#Gemarkung ) as adrtyp "
                        + "on adrtyp.#Adresse=GBAdresse.ID";

            Adresse_Adresstyp.Tag = new SuchInfo(adrtype, "adrtyp.#Adresstyp in ($)");
            Adresse_Auftrag.Tag = new SuchInfo(adrtype, "adrtyp.#Auftrag in (select ID from GBAuftrag where Nummer like '$')");
            Adresse_Bemerkung.Tag = new SuchInfo(string.Empty, "GBAdresse.Bemerkung like '$'");
            // The flag conditions below contain no '$' and so take no entered value.
            Adresse_Hauptadressen.Tag = new SuchInfo(string.Empty, "GBAdresse.#Adresse#übergeordnet is null");
            Adresse_Unteradressen.Tag = new SuchInfo(string.Empty, "GBAdresse.#Adresse#übergeordnet is not null");
            Adresse_laufende_Adressen.Tag = new SuchInfo(string.Empty, "GBAdresse.Archiviert=0");
            Adresse_archivierte_Adressen.Tag = new SuchInfo(string.Empty, "GBAdresse.Archiviert=1");
            Adresse_nicht_automatisch.Tag = new SuchInfo(string.Empty, "GBAdresse.Dauernd=1");
            Adresse_AngelegtVon.Tag = new SuchInfo(string.Empty, "GBAdresse.Datum_angelegt>='$'");
            // Adding one day and using '<' takes in the whole entered day: entering day D matches
            // everything before midnight at the start of day D+1.
            Adresse_AngelegtBis.Tag = new SuchInfo(string.Empty, "GBAdresse.Datum_angelegt<dateadd(day, 1, '$')");
            // The left join keeps addresses without a #tempBeträge row. With isnull(Umsatz,0),
            // such an address counts as 0, so Umsatz_Bis = 100 matches it and Umsatz_Von = 1 does
            // not.
            var join_beträge = "left join #tempBeträge on GBAdresse.ID=#tempBeträge.Adresse";
            Adresse_Umsatz_Von.Tag = new SuchInfo(join_beträge, "isnull(Umsatz,0)>=$");
            Adresse_Umsatz_Bis.Tag = new SuchInfo(join_beträge, "isnull(Umsatz,0)<=$");
            // The turnover-date controls carry only the join and have an empty condition.
            Adresse_UmsatzDatum_Von.Tag = new SuchInfo(join_beträge, string.Empty);
            Adresse_UmsatzDatum_Bis.Tag = new SuchInfo(join_beträge, string.Empty);

            addDefaultSuchInfo(Adresse_AdressUserdaten, "GBAdresseUserdaten");
        }

        private void addRechnungSuchInfo()
        {
            Rechnung_von.Tag = new SuchInfo(string.Empty, "gbrechnung.nummer>=$");
            Rechnung_bis.Tag = new SuchInfo(string.Empty, "gbrechnung.nummer<=$");
            Rechnung_Datum_Von.Tag = new SuchInfo(string.Empty, "gbvorgang.datum>='$'");
            // dateadd(d,-1,datum) < '$' is the same as datum < entered day + 1, so the end day is
            // inclusive. A record at 10:00 on the entered day matches, while one at midnight the
            // next day does not.
            Rechnung_Datum_Bis.Tag = new SuchInfo(string.Empty, "dateadd(d,-1,gbvorgang.datum)<'$'");
            // The open amount is Summe minus gezahlt from the alias t, which the base query
            // provides.
            Rechnung_Betrag_Von.Tag = new SuchInfo(string.Empty, "(t.Summe-t.gezahlt)>=$");
            Rechnung_Betrag_Bis.Tag = new SuchInfo(string.Empty, "(t.Summe-t.gezahlt)<=$");

            Rechnung_Buchungszeichen.Tag = new SuchInfo(string.Empty, "GBRechnung.Buchungszeichen='$'");
            Rechnung_Kostenstelle.Tag = new SuchInfo(string.Empty, "GBRechnung.#Kostenstelle='$'");
            Rechnung_Adresse.Tag = new SuchInfo(string.Empty, "GBVorgang.#Adresse in ($)");
            Rechnung_Auftrag.Tag = new SuchInfo(string.Empty, "GBVorgang.#Auftrag IN ($) ");
            Rechnung_nur_Offene.Tag = new SuchInfo(string.Empty, "gbvorgang.frist is not null and gbvorgang.ende is null");
            Rechnung_öffentliche_Forderungen.Tag = new SuchInfo(string.Empty, "gbrechnung.öffentlich_rechtlich=1");
            Rechnung_private_Forderungen.Tag = new SuchInfo(string.Empty, "gbrechnung.öffentlich_rechtlich=0");
        }

        private void addTagebuchSuchInfo()
        {
            // Only Tagebuch_Mitarbeiter carries this join (with an extra true flag), yet the group
            // and department conditions also read gbmitarbeiter columns with an empty join.
            var joinMitarbeiter = "join gbmitarbeiter on gbmitarbeiter.id=gbtagezeile.#mitarbeiter";

            Tagebuch_Mitarbeiter.Tag = new SuchInfo(joinMitarbeiter, "gbtagezeile.#mitarbeiter in ($)", true);
            Tagebuch_Mitarbeitergruppe.Tag = new SuchInfo(string.Empty, "gbmitarbeiter.#mitarbeitergruppe in ($)");
            Tagebuch_Abteilung.Tag = new SuchInfo(string.Empty, "gbmitarbeiter.#abteilung in ($)");
            Tagebuch_Datum_Von.Tag = new SuchInfo(string.Empty, "gbtagezeile.datum>='$'");
            // The end date is compared with '<=' directly, not through the dateadd pattern used
            // elsewhere.
            Tagebuch_Datum_Bis.Tag = new SuchInfo(string.Empty, "gbtagezeile.datum<='$'");
            Tagebuch_Bemerkung.Tag = new SuchInfo(string.Empty, "gbtagezeile.bemerkung like '$'");
            Tagebuch_Tätigkeitsart.Tag = new SuchInfo(string.Empty, "gbtagezeile.#tätigkeitsart in ($)");
            Tagebuch_auftragsbezogen.Tag = new SuchInfo(string.Empty, "gbtagezeile.#auftrag is not null");
            Tagebuch_nichtauftragsbezogen.Tag = new SuchInfo(string.Empty, "gbtagezeile.#auftrag is null");
            Tagebuch_nichtabgerechneteStunden.Tag = new SuchInfo(string.Empty, "gbtagezeile.abgerechnet=0 AND gbtagezeile.#Auftrag is not null");
        }

        private void addDokumentSuchInfo()
        {
            Dokument_Name.Tag = new SuchInfo(string.Empty, "GBDokument.Name like '%$%'");
            // Matches the type with or without a leading dot, so "pdf" finds both "pdf" and
            // ".pdf".
            Dokument_Typ.Tag = new SuchInfo(string.Empty, "GBDokument.Dokumenttyp = '$' OR GBDokument.Dokumenttyp = '.$'");
            // The value goes inside double quotes in CONTAINS, so the full-text search looks for
            // it as a phrase.
            Dokument_Volltext.Tag = new SuchInfo(string.Empty, "contains (GBDokumentInfo._FSDaten,'\"$\"')");
            Dokument_Auftrag.Tag = new SuchInfo(string.Empty, "GBVorgang.#Auftrag = '$'");
            Dokument_Adresse.Tag = new SuchInfo(string.Empty, "GBVorgang.#Adresse = '$'");
            Dokument_Vorgangsart.Tag = new SuchInfo(string.Empty, "GBVorgang.#Vorgangsart = '$'");
            Dokument_VorgangBis.Tag = new SuchInfo(string.Empty, "dateadd(d,-1,gbvorgang.datum)<'$'");
            Dokument_VorgangVon.Tag = new SuchInfo(string.Empty, "GBVorgang.Datum >= '$'");
        }

        private void addTerminSuchInfo()
        {
            Termin_Betreff.Tag = new SuchInfo(string.Empty, "GBTermin.Betreff like '%$%'");
            Termin_Ort.Tag = new SuchInfo(string.Empty, "GBTermin.Ort like '%$%'");
            Termin_Beschreibung.Tag = new SuchInfo(string.Empty, "GBTermin.Beschreibung like '%$%'");
            // Von is compared with datum_bis and Bis with datum_von, so an appointment matches
            // when it overlaps the range. An appointment from day 3 to 5 searched with 4..4 gives
            // 5 >= 4 and 3-1 < 4, so it matches.
            Termin_DatumVon.Tag = new SuchInfo(string.Empty, "GBTermin.datum_bis>='$'");
            Termin_DatumBis.Tag = new SuchInfo(string.Empty, "dateadd(d,-1,GBTermin.datum_von)<'$'");
            Termin_Terminart.Tag = new SuchInfo(string.Empty, "GBTermin.#Terminart = '$'");
            Termin_Auftrag.Tag = new SuchInfo(string.Empty, "GBTermin.#Auftrag = '$'");
            // Resource is checked through a subquery on gbterminressource rather than a join, so
            // each appointment appears at most once.
            Termin_Ressource.Tag = new SuchInfo(string.Empty, " gbtermin.id in (select #termin from gbterminressource where #ressource = $)");
            Termin_Ganztags.Tag = new SuchInfo(string.Empty, "GBTermin.AllDay = 1");
            Termin_ErledigtVon.Tag = new SuchInfo(string.Empty, "GBtermin.progress >= '$'");
            Termin_ErledigtBis.Tag = new SuchInfo(string.Empty, "GBTermin.progress <= '$'");
            Termin_MitarbeiterErstellt.Tag = new SuchInfo(string.Empty, "GBTermin.#Mitarbeiter#Erzeugt_Von = '$'");
            Termin_ErstelltAb.Tag = new SuchInfo(string.Empty, "GBTermin.erzeugt>='$'");
            Termin_ErstelltBis.Tag = new SuchInfo(string.Empty, "dateadd(d,-1,GBTermin.erzeugt)<'$'");
            Termin_MitarbeiterGeändert.Tag = new SuchInfo(string.Empty, "GBTermin.#Mitarbeiter#Geändert_Von = '$'");
            Termin_GeändertAb.Tag = new SuchInfo(string.Empty, "GBTermin.geändert>='$'");
            Termin_GeändertBis.Tag = new SuchInfo(string.Empty, "dateadd(d,-1,GBTermin.geändert)<'$'");
        }

        /// <summary>
        /// Only children whose Tag is null are handled or descended into, so a control with an
        /// explicit Tag is skipped together with its whole subtree. The type checks run in order,
        /// and the first match decides the template.
        /// </summary>
        private void addDefaultSuchInfo(System.Windows.Forms.Control c, string tabName)
        {
            foreach (System.Windows.Forms.Control child in c.Controls)
            {
                if (child.Tag == null)
                {
                    if (child is GBCheckBox)
                    {
                        // Checkboxes become "column = 1", with the control name used as the column
                        // name.
                        child.Tag = new SuchInfo(string.Empty, $"{tabName}.{NormalizeColumnName(child)} = 1", false, false, tabName);
                    }
                    else if (child is GBTextBox tb)
                    {
                        var type = tb.Typ;
                        // Compares type FullName strings such as "System.Int32". Only these four
                        // numeric types get an exact match, and any other type, long included,
                        // gets the like branch.
                        if (type == typeof(int).FullName
                                || type == typeof(decimal).FullName
                                || type == typeof(double).FullName
                                || type == typeof(float).FullName)
                        {
                            // das gewählte Feld ist numerisch - suche nach dem exakten Wert
                            child.Tag = new SuchInfo(string.Empty, $"{tabName}.{NormalizeColumnName(child)} = $", false, false, tabName);
                        }
                        else
                        {
                            // das gewählte Feld ist ein Text - suche nach dem Text, der im Feld enthalten ist
                            child.Tag = new SuchInfo(string.Empty, $"{tabName}.{NormalizeColumnName(child)} like '$'", false, false, tabName);
                        }
                    }
                    else if (child is GBDateTimePicker)
                    {
                        // Date pickers compare for equality with the quoted value.
                        child.Tag = new SuchInfo(string.Empty, $"{tabName}.{NormalizeColumnName(child)} = '$'", false, false, tabName);
                    }
                    else if (child is GBComboBoxUserdaten)
                    {
                        child.Tag = new SuchInfo(string.Empty, $"{tabName}.{NormalizeColumnName(child)} like '$'", false, false, tabName);
                    }
                    else if (child is GBComboBox gcb)
                    {
                        // If the name does not start with the combo's Typ, the column becomes
                        // #Typ#Name. Typ "Kostenstelle" with name "Haupt Stelle" gives
                        // tabName.#Kostenstelle#Haupt_Stelle, while name "Kostenstelle" gives
                        // tabName.#Kostenstelle.
                        if (!child.Name.StartsWith(gcb.Typ))
                            child.Tag = new SuchInfo(string.Empty, $"{tabName}.#{gcb.Typ}#{child.Name.Replace(" ", "_")} = $", false, false, tabName);
                        else
                            child.Tag = new SuchInfo(string.Empty, $"{tabName}.#{NormalizeColumnName(child)} = $", false, false, tabName);
                    }
                    else if (child is ColorButton)
                    {
                        // The raw Name is used here, without replacing spaces.
                        child.Tag = new SuchInfo(string.Empty, $"{tabName}.{child.Name} = $", false, false, tabName);
                    }

                    // The recursion sits inside the null-Tag check, which ran before the Tag was
                    // set. So a container that has just received a Tag still has its children
                    // processed, and an unrecognised container with a null Tag is also descended
                    // into.
                    if (child.Controls.Count > 0)
                    {
                        addDefaultSuchInfo(child, tabName);
                    }
                }
            }
        }

        /// <summary>
        /// Column names are the control names with spaces turned into underscores, e.g. "Datum
        /// angelegt" becomes "Datum_angelegt".
        /// </summary>
        private string NormalizeColumnName(System.Windows.Forms.Control control)
        {
            return control.Name.Replace(" ", "_");
        }

        private void ControllerOnDataSourceChanged(object sender, EventArgs e)
        {
            // EndUpdate in finally keeps the grid from staying locked if rebinding throws. The
            // context menu is registered after the try, so an escaping exception skips it.
            try
            {
                gridControlErgebnisse.BeginUpdate();

                SetErgebnisDataSource();
                RefreshDistinct();
                RebuildColumnCaptions();
            }
            finally
            {
                gridControlErgebnisse.EndUpdate();
            }

            RegisterContextMenu();
        }

        private void RegisterContextMenu()
        {
            // The repository is Lazy, so it is created only when first asked for, such as when the
            // VorOrtTermin check runs or the manager needs it. The manager gets the same lazy
            // instance.
            var formDetail = GetFormDetail();
            var vorgangsartRepository = new Lazy<VorgangsartRepository>(
                () => new VorgangsartRepository(GBDB.Instance));

            var vorgangsartManager = new Lazy<VorgangsartManager>(
                () => new VorgangsartManager(vorgangsartRepository));

            var vorgangsManager = new VorgangsManager(vorgangsartRepository, vorgangsartManager) { StatusSpaltenName = null };
            gridControlErgebnisse.CreateOrGetContextMenu();

            // Rows and data source are supplied through delegates, so menu actions read the
            // current grid state when used rather than when registered.
            var parameter = new AddSelectedRowsParameter(
                f => new GridViewSelectableRows(gridViewErgebnisse),
                () => ergebnisViewModel.DataSource,
                gridViewErgebnisse);
            // These named checks read the current selection through the parameter itself.
            parameter.Add("IsFibuVorgang", _ => GBVorgangsliste.IsFibuVorgangAusgewählt(parameter));
            parameter.Add("IsRechnungsVorgang", _ => GBVorgangsliste.IsRechnungsVorgangAusgewählt(parameter));
            parameter.Add("VorOrtTermin", _ => GBVorgangsliste.IsVorOrtTerminAusgewählt(parameter, vorgangsartRepository.Value));

            parameter.To(gridControlErgebnisse.ContextMenu);

            var teilenService = new TeilenService(GEObüroMain.gbform, GBDB.Instance, GBForm.GEObüroParameter, GEObüroMain.gbform.ProcessMessageManager);
            // Each call in the chain adds to the menu object returned by the previous one.
            gridControlErgebnisse.ContextMenu
                .AddRowHeaderMonitor()
                .AddStandard(gridControlErgebnisse, autoGridColumnInitializerErgebnisse.AutoGridColumnManager)
                .AddDokumente(gridViewErgebnisse, () => ergebnisViewModel.DataSource)
                .AddAdresse(gridViewErgebnisse, formDetail, () => ergebnisViewModel.DataSource, OnAktualisieren)
                .AddAufträge(gridViewErgebnisse, formDetail, () => ergebnisViewModel.DataSource, OnAktualisieren)
                .AddVorgänge(gridViewErgebnisse, GEObüroMain.gbform, parameter, vorgangsManager, GBVorgangsliste.EditXRechnung, teilenService)
                .AddVisualisieren(gridViewErgebnisse, () => ergebnisViewModel.DataSource, GetVisualisierungsArt);
        }

        /// <summary>
        /// Only visible columns are touched. Clearing Caption first makes SetColumnCaption set it
        /// afresh instead of keeping the old text.
        /// </summary>
        private void RebuildColumnCaptions()
        {
            var columnManager = autoGridColumnInitializerErgebnisse.AutoGridColumnManager;

            foreach (GridColumn column in gridViewErgebnisse.VisibleColumns)
            {
                column.Caption = null;
                columnManager.SetColumnCaption(column);
            }
        }

        private void RefreshDistinct()
        {
            // Re-reads the bound source into the grid.
            gridControlErgebnisse.RefreshDataSource();
        }

        private void SetErgebnisDataSource()
        {
            // Detaches the old source before wrapping the new result table in a fresh DataView.
            gridControlErgebnisse.DataSource = null;
            var dataView = new DataView(ergebnisViewModel.DataSource);
            // The loader filter is switched on only for small results: 49 rows gives true and 50
            // gives false. It is set before LoadData(true).
            autoGridColumnInitializerErgebnisse.ActiveLoaderFilter = dataView.Count < 50;
            gridControlErgebnisse.DataSource = dataView;
            autoGridColumnInitializerErgebnisse.LoadData(true);
        }

        /// <summary>
        /// Suche ausführen
        /// </summary>
        /// <param name="sql">sql-String der gesuchet werden soll</param>
        private void doSuche(string sql)
        {
            // Unregistered first, even when sql is empty and the method returns early. It is
            // registered again only if loading gets past ReloadForUnteradressen and
            // RestoreBarSettings.
            distinctInitializer.Unregister();

            if (sql == null || sql.Length == 0)
                return;

            gridViewErgebnisse.HideFindPanel();
            // The result tab is added on demand, and it is added only once.
            if (!tabSuche.TabPages.Contains(tabErgebnis))
            {
                tabSuche.TabPages.Add(tabErgebnis);
            }


            try
            {
                gridControlErgebnisse.BeginUpdate();

                // Dropping the source and all columns keeps no column set from an earlier search.
                gridControlErgebnisse.DataSource = null;
                gridViewErgebnisse.Columns.Clear();

                var formDetail = GetFormDetail();
                // The search name comes from the detail form's selection and is set before the
                // controller loads.
                controller.CurrentSuchName = formDetail.AuswahlCombo.Text;
                controller.LoadErgebnisse(sql);

                ergebnisViewModel.ShowErgebnisse();

                // Addresses with "including sub-addresses" checked are reloaded from the loaded
                // table using the same SQL.
                if (suchObjekt.Name == "Adresse")
                {
                    if (AdresseInklUnteradressen.Checked.Equals(true))
                    {
                        //  Adressen mit Unteradressen
                        ReloadForUnteradressen(controller.DataTableErgebnisse, sql);
                    }
                }

                RestoreBarSettings();
                distinctInitializer.Register();

                // With no rows, an info message appears and the current tab stays. Otherwise the
                // result tab is selected with no rows selected.
                if (GetRowCount() == 0)
                {
                    this.InfoMessage(ml.ml_string(2479, "nichts gefunden"));
                }
                else
                {
                    tabSuche.SelectedTabPage = tabErgebnis;
                    gridViewErgebnisse.ClearSelection();
                    SetStatus();
                }
            }
            catch (OleDbException oex)
            {
                userCommunicator.Error("Suche", "Fehler in der Datenbankabfrage: " + oex.Message + "\n\n" + sql);
            }
            catch (Exception exp)
            {
                userCommunicator.Error("Suche", "Bei der Ausführung der Suche trat ein Fehler auf:\n" + exp.Message, exp);
            }
            finally
            {
                // Runs after every attempt, successful or not, and forces a full collection that
                // waits for pending finalizers.
                gridControlErgebnisse.EndUpdate();
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            // Also raised after a handled error, but not after the early return for empty SQL.
            FormDetail.RaiseLoadedData();
        }
    }
}
