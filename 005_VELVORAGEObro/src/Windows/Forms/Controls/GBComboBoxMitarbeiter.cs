/*
 * An employee combo box that joins GBMitarbeiter to GBAdresse. It shows a short name or a
 * personnel number, followed by the person's name, and switches to personnel numbers while the
 * search text is all digits. The filter combines an optional active-only condition with the firm
 * chosen in the main window. The box follows changes of that firm through an event subscribed in
 * the constructor and released in Dispose. A static default-employee ID can be set from a context
 * menu, and an <alle> entry (-1) can stand in for an empty selection.
 */
using Autofac;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Data.RTF.Symbols;
using VELVORA.GEObüro.Data.Tooltip;
using VELVORA.GEObüro.ML;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

using static VELVORA.GEObüro.ML.ml;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// GBComboBox, die auf die Mitarbeiter des Programms verweist.
    /// </summary>
    public class GBComboBoxMitarbeiter : AdressToolTipComboBox
    {
        /// <summary>
        /// Ist der Firmenfilter aktiv?
        /// </summary>
        private bool firmaFilterActive;

        /// <summary>
        /// Standardwert-Item
        /// </summary>
        public static int? DefaultVerantwortlicherMitarbeiterID;

        /// <summary>
        /// Sind die Anzeigewerte Personalnr+Name?
        /// </summary>
        private bool numeric;

        /// <summary>
        /// Legt fest, ob die Mitarbeiter nach der im Hauptfenster gewählten Firma gefiltert werden.
        /// </summary>
        [DefaultValue(true)]
        public bool FirmaFilterActive
        {
            get => firmaFilterActive;
            set
            {
                // The flag is stored even in design mode. Only the filter rebuild is skipped
                // there.
                firmaFilterActive = value;
                if (DesignMode)
                {
                    return;
                }
                setwhere();
            }
        }

        /// <summary>
        /// SQL for the person: "Nachname, Vorname", or just Nachname when Vorname is NULL, or the
        /// firm expression when Nachname is NULL.
        /// </summary>
        private readonly string displayPerson;
        private bool itemAlleEnabled;
        /// <summary>
        /// A prefix ending in a tab. The constructor empties it when short names are not wanted for
        /// GBMitarbeiter.
        /// </summary>
        private readonly string displayKurzname = "GBMitarbeiter.name + Char(9) + ";
        private readonly string displayPersonalnr = "convert (varchar, GBMitarbeiter.Personalnr) + Char(9) + ";
        /// <summary>
        /// {0} receives the display expression. archiviert is 1 when gesperrt is at or before the
        /// current Central European time.
        /// </summary>
        private string whatName = "GBMitarbeiter.id, {0} AS name, GBMitarbeiter.farbe, cast (case when gesperrt<=CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') then 1 else 0 end as bit) as archiviert, null as übergeordneteID";
        private string firmaFilter = string.Empty;
        /// <summary>
        /// The value of the &lt;alle&gt; entry.
        /// </summary>
        private const int itemAlleID = -1;

        /// <summary>
        /// Defaultkonstruktor
        /// </summary>
        public GBComboBoxMitarbeiter()
        {
            if (DesignMode)
            {
                return;
            }
            // Must be set before setNumeric below, which reads it.
            displayPerson = string.Format("isnull (Nachname + isnull(', ' + Vorname, ''), {0})", new AdressDataManager().FirmaOhneLF);
            if (!GEObüroMain.GBEinstellungen.ShouldShowKurznameFor("GBMitarbeiter"))
            {
                displayKurzname = string.Empty;
            }
            menuItemAuchArchivierteText = "auch gesperrte Einträge anzeigen";
            idname = "GBMitarbeiter.ID";
            _order = "Name," + idname;
            // Doubling the first tab stop leaves room for the short-name or personnel-number
            // column.
            TabulatorStops = new float[] { 2 * TabulatorStops[0] };
            setNumeric(false);
            // Setting the property runs setwhere for the first time.
            FirmaFilterActive = true;
            LizenzCheck = false;

            if (GEObüroMain.gbform != null && GEObüroMain.gbform.FirmaFilterCombobox != null)
            {
                GEObüroMain.gbform.FirmaFilterCombobox.BarEditItem.EditValueChanged += FirmaFilterCombobox_SelectedIndexChanged;
                // A null sender marks this initial call. It sets the filter and clears the items
                // instead of requerying.
                FirmaFilterCombobox_SelectedIndexChanged(null, null);
            }
            // Literal \n sequences in the tooltip format setting become real line breaks.
            Func<DataRow, string> adressformatter = row => Data.RTF.Symbols.Adresse.AdresseFormat(row, GEObüroMain.GBEinstellungen.Adressentipformat.Replace("\\n", Environment.NewLine));
            // The rights check is passed as a lambda, so it is evaluated when a tooltip is built.
            toolTipText = new MitarbeiterToolTipText(GBDB.Instance, () => GEObüroMain.meineRechte.Mitarbeiteradressen_sperren, adressformatter);
        }

        /// <summary>
        /// Setzt ein Kontextmenü zum Setzen und Löschen des Standardwerts
        /// </summary>
        /// <param name="gbComboBoxMitarbeiter">Die hier gerade laufende instanz der mitarbeiterclass</param>
        public static void SetContextMenuForDefaultVerantwortlicher(GBComboBoxMitarbeiter gbComboBoxMitarbeiter)
        {
            // Both items carry the combo box in Tag, because the static handlers have no instance
            // of their own.
            var als_standard = new MenuItem(ml_string(2014, "Als Standardwert"), AlsStandard_clicked)
            {
                Tag = gbComboBoxMitarbeiter
            };
            var standard_leeren = new MenuItem(ml_string(2015, "Standardwert löschen"), StandardLöschen_clicked)
            {
                Tag = gbComboBoxMitarbeiter
            };

            // Replaces any context menu already set on the box.
            gbComboBoxMitarbeiter.ContextMenu = new ContextMenu(new MenuItem[] { als_standard, standard_leeren});
        }

        /// <summary>
        /// Ensures that Monitor_Auftragsfilter starts only once per instance, even if
        /// OnCreateControl runs again.
        /// </summary>
        private bool isCreateControl = false;
        /// <summary>
        /// Beim Erzeugen wird eine Überwachung des Auftragsanzeigefilters gestartet
        /// </summary>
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
        }

        private static void AlsStandard_clicked(object sender, EventArgs e)
        {
                // Writes the current selection to the static field shared by all instances. An
                // empty selection stores null.
                DefaultVerantwortlicherMitarbeiterID = (int?)((sender as MenuItem).Tag as GBComboBoxMitarbeiter).SelectedValue;
        }

        private static void StandardLöschen_clicked(object sender, EventArgs e)
        {
            DefaultVerantwortlicherMitarbeiterID = null;
        }

        public override string buildSelect(string idauswahl)
        {
            // Reassigned before every build so that the address columns used in displayPerson
            // resolve.
            join = "inner join GBAdresse ON GBMitarbeiter.#Adresse=GBAdresse.ID ";
            return base.buildSelect(idauswahl);
        }

        /// <summary>
        /// Umschalten zwischen Anzeige Alle/nur laufende Mitarbeiter
        /// </summary>
        protected override void setwhere()
        {
            // In active-only mode, keeps employees who are not blocked (gesperrt in the future or
            // NULL) and are already past Firmeneintritt. Otherwise there is no base condition.
            if (HasNurLaufendeEinträge())
            {
                where = "(gesperrt > CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') or gesperrt is null) and CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') > Firmeneintritt";
            }
            else
            {
                where = string.Empty;
            }

            // Only a positive firm ID filters. For example, firm 3 in active-only mode gives
            // "(...) and #Firma=3".
            if (FirmaFilterActive && GEObüroMain.gbform != null && GEObüroMain.gbform.FirmaFilterCombobox != null && (int)GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue > 0)
            {
                if (where.Length > 0)
                {
                    where += " and ";
                }
                where += "#Firma=" + GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue;
            }
        }

        /// <summary>
        /// Setzt die Defaulteinträge auf "Alle"
        /// </summary>
        [DefaultValue(false)]
        public bool EnableAlleItem
        {
            get => itemAlleEnabled;
            set
            {
                // Ignored in design mode and when the value is unchanged, so the start items are
                // not rebuilt.
                if (!DesignMode && itemAlleEnabled != value)
                {
                    itemAlleEnabled = value;
                    // null removes the <alle> start item again.
                    SetStartItems(value ? new ComboItem[] { new ComboItem(ml_string(4033,"*\t<alle>"), itemAlleID) } : null);
                }
            }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && !DesignMode && GEObüroMain.gbform != null && GEObüroMain.gbform.FirmaFilterCombobox != null)
            {
                // Unsubscribes from the main window so that a disposed box is no longer called.
                GEObüroMain.gbform.FirmaFilterCombobox.BarEditItem.EditValueChanged -= FirmaFilterCombobox_SelectedIndexChanged;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Filter ändern wenn der Firmenfilter im Hauptfenster umgestellt wird.
        /// </summary>
        private void FirmaFilterCombobox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (FirmaFilterActive)
            {
                // Unsubscribed while the filter is rebuilt and the value restored, so nested
                // change events do not re-enter. It is resubscribed at the end.
                GEObüroMain.gbform.FirmaFilterCombobox.BarEditItem.EditValueChanged -= FirmaFilterCombobox_SelectedIndexChanged;
                // Captured before the filter changes so that it can be set again after the
                // requery.
                var selectedValue = SelectedValue;
                setwhere();

                if (sender == null)
                {
                    ClearItems(false);
                }
                else
                {
                    Requery();
                    Text = string.Empty;
                    SelectedValue = selectedValue;

                }
                GEObüroMain.gbform.FirmaFilterCombobox.BarEditItem.EditValueChanged += FirmaFilterCombobox_SelectedIndexChanged;
            }
        }

        protected override string ProcessSearch(string search)
        {
            // An empty search keeps the previous mode. "1234" switches to personnel numbers, and
            // "12a" switches back to short names.
            if (search.Length > 0)
            {
                numeric = true;
                foreach (char ch in search)
                {
                    if (!Char.IsNumber(ch))
                    {
                        numeric = false;
                    }
                }
            }

            // what is rebuilt before the base search runs with it.
            setNumeric(numeric);
            return base.ProcessSearch(search);
        }

        /// <summary>
        /// The parameter shadows the field of the same name.
        /// </summary>
        private void setNumeric(bool numeric)
        {
            if (!numeric)
            {
                displayName = displayKurzname + displayPerson;
            }
            else
            {
                displayName = displayPersonalnr + displayPerson;
            }

            // The display expression becomes the name column of the select list.
            what = string.Format(whatName, displayName);
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            // An empty selection falls back to <alle> when that entry is enabled.
            if (EnableAlleItem && SelectedValue == null)
            {
                SelectedValue = itemAlleID;
            }
        }

        private bool nurArchivierteContextMenuEnabled = false;

        [DefaultValue(false)]
        public bool NurArchivierteContextMenuEnabled
        {
            get => nurArchivierteContextMenuEnabled;
            set
            {
                if (!DesignMode)
                {
                    if (value)
                    {
                        AddToContextMenu_ShowArchiviert();
                    }
                    else
                    {
                        // Turning this off removes the whole context menu, including one set by
                        // SetContextMenuForDefaultVerantwortlicher.
                        ContextMenu = null;
                    }
                }
                nurArchivierteContextMenuEnabled = value;
            }
        }
    }
}
