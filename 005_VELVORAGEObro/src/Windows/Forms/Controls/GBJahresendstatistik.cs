/*
 * Builds a year-end statistics table of orders for a chosen date range. The user sets the range,
 * the process kinds that mark an order as created and as completed, a cost kind, employee groups,
 * order kinds, a responsible employee and a grouping, then presses start. The start handler checks
 * the inputs and runs a duplicate check, whose hits appear in a second list laid over the result
 * list. If the user goes on, it assembles one nested SQL statement whose positional parameters are
 * collected in a list in the same order as its ? marks. The filled table is bound to the result
 * list and sorted, and WriteReport prints the chosen filters followed by that list.
 */
using DevExpress.XtraTreeList;
using VELVORA.Core;
using VELVORA.Core.Collections;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using MultiLang;
using NLog;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using static VELVORA.GEObüro.Data.Queries.GBTagezeile;
using static VELVORA.GEObüro.Windows.Forms.GEObüroMain;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// Holds the filter controls and two lists in the same place; the start handler and DatenCheck
    /// toggle which of them is visible.
    /// </summary>
    public class GBJahresendstatistik : GBControl
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private GBLabel label1;
        private GBLabel label2;
        private GBLabel label3;
        private TypComboBox comboBoxAuftragAngelegt;
        private TypComboBox comboBoxAuftragErledigt;
        private GBLabel label4;
        private GBLabel label5;
        private GBLabel label6;
        private MitarbeiterGruppeCheckedCombobox comboBoxMitarbeitergruppe;
        private GBLabel label7;
        private AuftragsartSortierungCheckedCombobox comboBoxAuftragsarten;
        private VELVORA.Core.Forms.GBDateTimePicker dateTimePickerVon;
        private VELVORA.Core.Forms.GBDateTimePicker dateTimePickerBis;
        private GBLabel label8;
        private VELVORA.Core.Forms.Controls.RootComboBox comboBoxSortierung;
        private VELVORA.Core.Forms.Controls.GBCheckBox checkBoxDetails;
        private GBGroupBox groupBox1;
        private VELVORA.Core.Forms.Controls.GBButton btnStart;
        private JahresEndStatistikListe jahresEndStatistikListe;
        private TypComboBox comboBoxNebenkostenartStatistik;
        /// <summary>
        /// Created in code by createErrorListe, not by InitializeComponent, so it is null until the
        /// constructor has called that method.
        /// </summary>
        private GBBasisListe errorListe;
        private GBComboBoxMitarbeiter Mitarbeiter_verantwortlich;
        private GBLabel label9;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Set by the first OnCreateControl call outside the designer, so the combo lists are
        /// loaded and preselected only once.
        /// </summary>
        private bool isCreateControl;

        public GBJahresendstatistik()
        {
            InitializeComponent();
            Name = "Jahresendstatistik";
            comboBoxAuftragsarten.Value = "";
            // The default range is the whole previous calendar year: in year Y it runs from 1
            // January to 31 December of Y-1.
            dateTimePickerVon.Value = new DateTime(DateTime.Today.Year - 1, 1, 1);
            dateTimePickerBis.Value = new DateTime(DateTime.Today.Year - 1, 12, 31);
            // Must come after InitializeComponent, because createErrorListe copies the result
            // list's bounds and adds the new list to that list's parent, which is only set once
            // groupBox1 holds it.
            createErrorListe();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(GBJahresendstatistik));
            label1 = new GBLabel();
            dateTimePickerVon = new VELVORA.Core.Forms.GBDateTimePicker();
            label2 = new GBLabel();
            dateTimePickerBis = new VELVORA.Core.Forms.GBDateTimePicker();
            label3 = new GBLabel();
            comboBoxAuftragAngelegt = new TypComboBox();
            comboBoxAuftragErledigt = new TypComboBox();
            label4 = new GBLabel();
            comboBoxNebenkostenartStatistik = new TypComboBox();
            label5 = new GBLabel();
            label6 = new GBLabel();
            comboBoxMitarbeitergruppe = new MitarbeiterGruppeCheckedCombobox();
            label7 = new GBLabel();
            comboBoxAuftragsarten = new AuftragsartSortierungCheckedCombobox();
            label8 = new GBLabel();
            comboBoxSortierung = new VELVORA.Core.Forms.Controls.RootComboBox();
            checkBoxDetails = new VELVORA.Core.Forms.Controls.GBCheckBox();
            groupBox1 = new GBGroupBox();
            jahresEndStatistikListe = new JahresEndStatistikListe();
            btnStart = new VELVORA.Core.Forms.Controls.GBButton();
            Mitarbeiter_verantwortlich = new GBComboBoxMitarbeiter();
            label9 = new GBLabel();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // dateTimePickerVon
            // 
            dateTimePickerVon.EditValue = null;
            resources.ApplyResources(dateTimePickerVon, "dateTimePickerVon");
            dateTimePickerVon.Name = "dateTimePickerVon";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // dateTimePickerBis
            // 
            dateTimePickerBis.EditValue = null;
            resources.ApplyResources(dateTimePickerBis, "dateTimePickerBis");
            dateTimePickerBis.Name = "dateTimePickerBis";
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            // 
            // comboBoxAuftragAngelegt
            // 
            resources.ApplyResources(comboBoxAuftragAngelegt, "comboBoxAuftragAngelegt");
            comboBoxAuftragAngelegt.Name = "comboBoxAuftragAngelegt";
            comboBoxAuftragAngelegt.Typ = "Vorgangsart";
            // 
            // comboBoxAuftragErledigt
            // 
            resources.ApplyResources(comboBoxAuftragErledigt, "comboBoxAuftragErledigt");
            comboBoxAuftragErledigt.Name = "comboBoxAuftragErledigt";
            comboBoxAuftragErledigt.Typ = "Vorgangsart";
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            label4.Name = "label4";
            // 
            // comboBoxNebenkostenartStatistik
            // 
            resources.ApplyResources(comboBoxNebenkostenartStatistik, "comboBoxNebenkostenartStatistik");
            comboBoxNebenkostenartStatistik.Name = "comboBoxNebenkostenartStatistik";
            comboBoxNebenkostenartStatistik.Typ = "Nebenkostenart";
            // 
            // label5
            // 
            resources.ApplyResources(label5, "label5");
            label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(label6, "label6");
            label6.Name = "label6";
            // 
            // comboBoxMitarbeitergruppe
            // 
            comboBoxMitarbeitergruppe.DropDownHeigth = 240;
            comboBoxMitarbeitergruppe.DropDownWidth = -1;
            resources.ApplyResources(comboBoxMitarbeitergruppe, "comboBoxMitarbeitergruppe");
            comboBoxMitarbeitergruppe.Name = "comboBoxMitarbeitergruppe";
            // 
            // label7
            // 
            resources.ApplyResources(label7, "label7");
            label7.Name = "label7";
            // 
            // comboBoxAuftragsarten
            // 
            comboBoxAuftragsarten.DropDownHeigth = 240;
            comboBoxAuftragsarten.DropDownWidth = -1;
            resources.ApplyResources(comboBoxAuftragsarten, "comboBoxAuftragsarten");
            comboBoxAuftragsarten.Name = "comboBoxAuftragsarten";
            comboBoxAuftragsarten.ReadOnly = true;
            // 
            // label8
            // 
            resources.ApplyResources(label8, "label8");
            label8.Name = "label8";
            // 
            // comboBoxSortierung
            // 
            comboBoxSortierung.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxSortierung.Items.AddRange(new object[]
            {
                resources.GetString("comboBoxSortierung.Items"),
                resources.GetString("comboBoxSortierung.Items1")
            });
            resources.ApplyResources(comboBoxSortierung, "comboBoxSortierung");
            comboBoxSortierung.Name = "comboBoxSortierung";
            // 
            // checkBoxDetails
            // 
            resources.ApplyResources(checkBoxDetails, "checkBoxDetails");
            checkBoxDetails.Checked = false;
            checkBoxDetails.Name = "checkBoxDetails";
            // 
            // groupBox1
            // 
            resources.ApplyResources(groupBox1, "groupBox1");
            groupBox1.Controls.Add(jahresEndStatistikListe);
            groupBox1.Name = "groupBox1";
            groupBox1.TabStop = false;
            // 
            // jahresEndStatistikListe
            // 
            resources.ApplyResources(jahresEndStatistikListe, "jahresEndStatistikListe");
            jahresEndStatistikListe.EnableAnsichten = false;
            jahresEndStatistikListe.Name = "jahresEndStatistikListe";
            jahresEndStatistikListe.ReadOnly = true;
            // 
            // btnStart
            // 
            resources.ApplyResources(btnStart, "btnStart");
            btnStart.Name = "btnStart";
            btnStart.Click += btnStart_Click;
            // 
            // Mitarbeiter_verantwortlich
            // 
            resources.ApplyResources(Mitarbeiter_verantwortlich, "Mitarbeiter_verantwortlich");
            Mitarbeiter_verantwortlich.Name = "Mitarbeiter_verantwortlich";
            // 
            // label9
            // 
            resources.ApplyResources(label9, "label9");
            label9.Name = "label9";
            // 
            // GBJahresendstatistik
            // 
            Controls.Add(label9);
            Controls.Add(Mitarbeiter_verantwortlich);
            Controls.Add(btnStart);
            Controls.Add(groupBox1);
            Controls.Add(checkBoxDetails);
            Controls.Add(comboBoxSortierung);
            Controls.Add(label8);
            Controls.Add(comboBoxAuftragsarten);
            Controls.Add(label7);
            Controls.Add(comboBoxMitarbeitergruppe);
            Controls.Add(label6);
            Controls.Add(comboBoxNebenkostenartStatistik);
            Controls.Add(label5);
            Controls.Add(comboBoxAuftragErledigt);
            Controls.Add(label4);
            Controls.Add(comboBoxAuftragAngelegt);
            Controls.Add(label3);
            Controls.Add(dateTimePickerBis);
            Controls.Add(label2);
            Controls.Add(dateTimePickerVon);
            Controls.Add(label1);
            Name = "GBJahresendstatistik";
            resources.ApplyResources(this, "$this");
            groupBox1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        public override object Settings
        {
            get { return base.Settings; }
            set { base.Settings = value; }
        }

        // Ein Code, der ausgeführt wird sobald das Steuerelement erzeugt wurde.  Bei Composite-Controls tritt dieses Ereignis in der Regel
        // bereits nach den innerhalb des Controls deklarierten Ereignissen auf!
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // In the designer no combo data is loaded.
            if (Designer.DesignMode)
                return;

            if (isCreateControl)
            {
                // verhindert, dass OnCreateControl mehr als einmal aufgerufen wird
                return;
            }
            isCreateControl = true;

            // Loads both process-kind lists and preselects the entries with values 1 and 10, so
            // the start checks pass until the user clears them.
            comboBoxAuftragAngelegt.LoadComboList(1);
            comboBoxAuftragAngelegt.SelectedValue = 1;
            comboBoxAuftragErledigt.LoadComboList(10);
            comboBoxAuftragErledigt.SelectedValue = 10;

            // Index 0 groups the SQL result by address; any other index groups it by year of
            // receipt.
            comboBoxSortierung.SelectedIndex = 0;
        }
        private void btnStart_Click(object sender, System.EventArgs e)
        {
            // The checks run in order and stop at the first empty input. That control gets focus,
            // its message is shown at the end of the method, and nothing is queried.
            string error = null;
            if (!(dateTimePickerVon.Value is DateTime))
            {
                dateTimePickerVon.Focus();
                error = ml.ml_string(74, "Geben Sie das Startdatum für den Auswertungsbereich an.");
            }
            else if (!(dateTimePickerBis.Value is DateTime))
            {
                dateTimePickerBis.Focus();
                error = ml.ml_string(75, "Geben Sie das Enddatum für den Auswertungsbereich an.");
            }
            else if (comboBoxAuftragAngelegt.SelectedValue == null)
            {
                comboBoxAuftragAngelegt.Focus();
                error = ml.ml_string(76, "Geben Sie den Vorgang für 'Auftrag angelegt' an.");
            }
            else if (comboBoxAuftragErledigt.SelectedValue == null)
            {
                comboBoxAuftragErledigt.Focus();
                error = ml.ml_string(77, "Geben Sie den Vorgang für 'Auftrag erledigt' an.");
            }
            else
            {
                jahresEndStatistikListe.DataGrid.ReadOnly = true;
                jahresEndStatistikListe.ReadOnly = true;

                // DatenCheck returns false only when duplicates were found and the user declined.
                // The duplicate list then stays visible and no statistics are loaded.
                if (DatenCheck())
                {
                    jahresEndStatistikListe.Visible = true;
                    errorListe.Visible = false;

                    // OleDb binds parameters by position, so getselectStatement must add them in
                    // the order their ? marks appear in the final SQL text.
                    var parameterList = new ArrayList();

                    ds = new DataSet();
                    var select = getselectStatement(parameterList);
                    LogWriter.Trace(Logger, this, () => getDebugselect(select, parameterList));
                    // The previous run's adapter is disposed before a new one replaces it, and the
                    // data set is rebuilt on every run.
                    da?.Dispose();
                    da = GBDB.Instance.CreateDataAdapter(select);
                    var cmd = da.SelectCommand;
                    // A timeout of 0 lets the command run without a time limit.
                    cmd.CommandTimeout = 0;
                    foreach (OleDbParameter parameter in parameterList)
                        cmd.Parameters.Add(parameter);
                    da.Fill(ds);

                    var sortColumn = "katasteramt";
                    SortOrder order = SortOrder.Ascending;
                    // With details on, the sort targets the order kind. Otherwise the grouping
                    // combo picks the column, and years sort newest first.
                    if (checkBoxDetails.CheckState == CheckState.Checked)
                    {
                        sortColumn = "#Auftragsart";
                    }
                    else
                    {
                        if (comboBoxSortierung.SelectedIndex == 0)
                        {
                            sortColumn = "katasteramt";
                            // Only this branch clears the hidden columns, so a year-sorted list
                            // keeps whatever columns were hidden before.
                            jahresEndStatistikListe.HiddenColumns = Array.Empty<string>();
                        }
                        else
                        {
                            sortColumn = "eingangsjahr";
                            order = SortOrder.Descending;
                        }
                    }

                    // Filters are cleared before binding so that a filter from an earlier run
                    // hides no rows of the new table.
                    jahresEndStatistikListe.ResetFilter(); 
                    var table = ds.Tables[0];
                    jahresEndStatistikListe.setDataSource(table);
                    // Guarded because an empty result has no last row, and Rows[-1] would throw.
                    if (table.Rows.Count > 0)
                    {
                        table.Rows[table.Rows.Count-1]["Eingang"] = System.DBNull.Value; // Ziel: Ausschalten der Summe mit letztem Datensatz
                    }
                    jahresEndStatistikListe.DataGrid.ReadOnly = true;
                    jahresEndStatistikListe.ReadOnly = true;
                    // Sorts by the first grid column whose lowercased mapping name equals
                    // sortColumn, then stops. If no column matches, the rows keep the order set by
                    // the SQL.
                    foreach (DataGridColumnStyle column in jahresEndStatistikListe.DataGrid.TableStyles[0].GridColumnStyles)
                    {
                        if (column.MappingName.ToLower() == sortColumn)
                        {
                            jahresEndStatistikListe.DataGrid.Sort(column, order);
                            break;
                        }
                    }
                }
            }
            // Only the validation branches set error; DatenCheck reports through its own
            // confirmation.
            if (error != null)
                ErrorMessage(error);
        }
        private void createErrorListe()
        {
            // The error list copies the result list's bounds, anchor and dock and joins the same
            // parent, so both cover one area and only their Visible flags decide which one is
            // seen.
            var liste = new GBBasisListe();
            liste.ReadOnly = true;
            liste.EnableAnsichten = false;
            liste.Bounds = jahresEndStatistikListe.Bounds;
            liste.Anchor = jahresEndStatistikListe.Anchor;
            liste.Dock = jahresEndStatistikListe.Dock;
            liste.Visible = false;
            jahresEndStatistikListe.Parent.Controls.Add(liste);
            errorListe = liste;
        }
        private bool DatenCheck()
        {
            bool result = true;

            // Finds orders with more than one process of one kind inside the range. Datum>=Von
            // together with Datum minus one day < Bis keeps the whole Bis day: with Bis at
            // midnight of the 31st, 23:00 on the 31st minus a day is 23:00 on the 30th, which is
            // earlier, so it counts. Midnight of the following day does not count.
            string select = "select #Auftrag, cast (count(*) as varchar) + ' Vorgänge ''{0}'' vorhanden' Meldung from gbvorgang where #vorgangsart=? and Datum>=? and DateAdd(DAY,-1,Datum) <? group by #Auftrag having count(*)>1";
            var sb = new StringBuilder();
            // {0} takes the translated label, and the doubled quotes become literal quotes in the
            // SQL text, so a row reads like "2 Vorgänge 'Auftrag angelegt' vorhanden".
            sb.Append(string.Format(select, ml.ml_string(141, "Auftrag angelegt")));
            sb.Append(" union ");
            sb.Append(string.Format(select, ml.ml_string(142, "Auftrag fertig")));

            var table = new DataTable();
            using (var da = GBDB.Instance.CreateDataAdapter(sb.ToString()))
            {
                var cmd = da.SelectCommand;
                // Six parameters, three per union half: process kind, Von and Bis, first for the
                // created kind, then for the completed kind, in the order of the ? marks.
                cmd.Parameters.Add(GBDB.Instance.CreateParameter(comboBoxAuftragAngelegt.SelectedValue));
                cmd.Parameters.Add(GBDB.Instance.CreateParameter(dateTimePickerVon.Value));
                cmd.Parameters.Add(GBDB.Instance.CreateParameter(dateTimePickerBis.Value));
                cmd.Parameters.Add(GBDB.Instance.CreateParameter(comboBoxAuftragErledigt.SelectedValue));
                cmd.Parameters.Add(GBDB.Instance.CreateParameter(dateTimePickerVon.Value));
                cmd.Parameters.Add(GBDB.Instance.CreateParameter(dateTimePickerBis.Value));
                da.Fill(table);
            }
            if (table.Rows.Count > 0)
            {
                jahresEndStatistikListe.Visible = false;
                errorListe.Visible = true;
                errorListe.setDataSource(table);
                // Column 1 is the Meldung text, widened so the messages fit; column 0 holds the
                // order id.
                errorListe.DataGrid.TableStyles[0].GridColumnStyles[1].Width = 250;
                // Returns the user's answer. When no duplicates come back, the method returns true
                // without asking.
                result = this.ConfirmMessage(ml.ml_string(78, "fehlerhafte Aufträge gefunden; dennoch weiter ?"), true);
            }
            return result;
        }
        private static string ToIdList(string value)
        {
            var ids = new List<string>();
            // Keeps only tokens that parse as integers and writes them back in invariant form. For
            // example, "3, 7 x,+12" gives "3,7,12", and empty or non-numeric input gives "".
            // getselectStatement puts the result straight into SQL IN lists.
            foreach (var token in value.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int id;
                if (int.TryParse(token, NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
                    ids.Add(id.ToString(CultureInfo.InvariantCulture));
            }
            return string.Join(",", ids);
        }
        private string getselectStatement(ArrayList parameters)
        {
            // Names the column that every grouping level and the final order by use: the address
            // id for index 0, otherwise the year of receipt.
            var gruppierung = comboBoxSortierung.SelectedIndex == 0 ? "#Adresse" : "Eingangsjahr";
            // Main orders (Abschnitt null) whose earliest process of the created kind falls in the
            // range.
            var eingegangen = $@"select vorgang_angelegt.#Auftrag from (select min (Datum) Datum, #Auftrag from GBVorgang where #Vorgangsart=? group by #Auftrag) as vorgang_angelegt join GBAuftrag as GBAuftrag_1 on GBAuftrag_1.ID=vorgang_angelegt.#Auftrag where GBAuftrag_1.Abschnitt is null and vorgang_angelegt.Datum>=? and DateAdd(DAY,-1,vorgang_angelegt.Datum) <? ";
            parameters.Add(GBDB.Instance.CreateParameter(comboBoxAuftragAngelegt.SelectedValue));
            parameters.Add(GBDB.Instance.CreateParameter(dateTimePickerVon.Value));
            parameters.Add(GBDB.Instance.CreateParameter(dateTimePickerBis.Value));

            // Main orders whose latest process of the completed kind falls in the range.
            var erledigt = $@"select distinct vorgang_erledigt.#Auftrag from (select max (Datum) Datum, #Auftrag from GBVorgang where #Vorgangsart=? group by #Auftrag) as vorgang_erledigt join GBAuftrag as GBAuftrag_2 on GBAuftrag_2.ID = vorgang_erledigt.#Auftrag where GBAuftrag_2.Abschnitt is null and vorgang_erledigt.Datum>=? and DateAdd(DAY,-1,vorgang_erledigt.Datum)<? ";
            parameters.Add(GBDB.Instance.CreateParameter(comboBoxAuftragErledigt.SelectedValue));
            parameters.Add(GBDB.Instance.CreateParameter(dateTimePickerVon.Value));
            parameters.Add(GBDB.Instance.CreateParameter(dateTimePickerBis.Value));

            // Main-order ids of orders that have no completed process up to the Bis day (the left
            // join with "is null" excludes them), at least one process of a kind other than
            // created, and at least one time entry. The case expression maps a section to its main
            // order.
            string inarbeit = $@"select distinct case when GBAuftrag_3.Abschnitt is null then GBAuftrag_3.id else GBAuftrag_3.#Auftrag#Hauptauftrag end as #Auftrag from GBAuftrag as GBAuftrag_3 left join (select #Auftrag from GBVorgang where #Auftrag is not null and #Vorgangsart=? group by #Auftrag having max(Datum)-1<?) as GBVorgang_2 on GBAuftrag_3.id=GBVorgang_2.#Auftrag join (select distinct #Auftrag from gbvorgang where #vorgangsart<>?) gbVorgang_3 on GBAuftrag_3.id=gbVorgang_3.#Auftrag join (select distinct #Auftrag from gbtagezeile) gbtagezeile_1 on GBAuftrag_3.id=gbtagezeile_1.#Auftrag where GBVorgang_2.#Auftrag is null";
            parameters.Add(GBDB.Instance.CreateParameter(comboBoxAuftragErledigt.SelectedValue));
            parameters.Add(GBDB.Instance.CreateParameter(dateTimePickerBis.Value));
            parameters.Add(GBDB.Instance.CreateParameter(comboBoxAuftragAngelegt.SelectedValue));

            // Main-order ids of orders with time entries in the range whose activity kind has
            // aussen = 1 and passes FilterForNoInfo.
            var örtlich = @"
select distinct case when auftragsabschnitte.Abschnitt is null then auftragsabschnitte.id else auftragsabschnitte.#Auftrag#Hauptauftrag end as #Auftrag
from GBAuftrag as auftragsabschnitte
join
(
	select GBTagezeile.#Auftrag
	from GBTagezeile
	join GBTätigkeitsart on GBTagezeile.#Tätigkeitsart = GBTätigkeitsart.ID and GBTätigkeitsart.aussen = 1 AND " + FilterForNoInfo("GBTätigkeitsart") + @"
	where GBTagezeile.Datum>=? and DateAdd(DAY,-1,GBTagezeile.Datum)<?
) as stunden on stunden.#Auftrag=auftragsabschnitte.id";
            parameters.Add(GBDB.Instance.CreateParameter(dateTimePickerVon.Value));
            parameters.Add(GBDB.Instance.CreateParameter(dateTimePickerBis.Value));

            // Per main order, the sum of Anzahl over costs of the chosen kind; costs booked on
            // sections roll up to their main order.
            string statistik = $@"select SUM(Anzahl) as anzahl, #Auftrag from (select GBNebenkosten.Anzahl, case when abschnitt is null then GBAuftrag_4.id else GBAuftrag_4.#Auftrag#Hauptauftrag end as #Auftrag from GBNebenkosten join GBAuftrag as GBAuftrag_4 on GBAuftrag_4.ID = GBNebenkosten.#Auftrag where GBNebenkosten.#Nebenkostenart=?) as derivedtbl_3 group by #Auftrag";
            // -1 is bound when no cost kind is chosen, so this parameter never carries a null.
            if (comboBoxNebenkostenartStatistik.SelectedValue == null)
                parameters.Add(GBDB.Instance.CreateParameter(-1));
            else
                parameters.Add(GBDB.Instance.CreateParameter(comboBoxNebenkostenartStatistik.SelectedValue));

            // The earliest created-kind process date per main order; its year becomes
            // EingangsJahr.
            var vorgangsartDatum = $@"select distinct #Auftrag, min(Datum) as datum from (select case when GBAuftrag_5.Abschnitt is null then GBAuftrag_5.id else GBAuftrag_5.#Auftrag#Hauptauftrag end as #Auftrag, GBVorgang_5.Datum from GBVorgang as GBVorgang_5 join GBAuftrag as GBAuftrag_5 on GBAuftrag_5.ID = GBVorgang_5.#Auftrag where #Auftrag is not null and GBVorgang_5.#Vorgangsart=?) as derivedtbl_4 group by #Auftrag";
            parameters.Add(GBDB.Instance.CreateParameter(comboBoxAuftragAngelegt.SelectedValue));

            // Orders to leave out: those with a created process after the Bis day or a completed
            // process before Von. Datum minus one day >= Bis means Datum is at least one day after
            // Bis.
            string sql = @"select #Auftrag from GBVorgang as GBVorgang_1 where #Auftrag is not null and (#Vorgangsart=? and DateAdd(DAY,-1,Datum)>=? or #Vorgangsart=? and Datum<?)";

            parameters.Add(GBDB.Instance.CreateParameter(comboBoxAuftragAngelegt.SelectedValue));
            parameters.Add(GBDB.Instance.CreateParameter(dateTimePickerBis.Value));
            parameters.Add(GBDB.Instance.CreateParameter(comboBoxAuftragErledigt.SelectedValue));
            parameters.Add(GBDB.Instance.CreateParameter(dateTimePickerVon.Value));

            // One row per main order with 0/1 flags. Each joined subquery yields at most one row
            // per order, so the left joins do not multiply rows. inarbeit joins only when erledigt
            // is null, and örtlich joins only on inarbeit ids. nichtinarbeit is 1 exactly when
            // neither erledigt nor inarbeit is set.
            string derivedtbl_1 = $@"select GBAuftrag.ID, GBAuftrag.#Auftragsart, case when eingegangen.#Auftrag is null then 0 else 1 end as eingegangen
, year(jahr.datum) as EingangsJahr
, case when erledigt.#Auftrag is null then 0 else 1 end as erledigt
, case when inarbeit.#Auftrag is null then 0 else 1 end as inarbeit, case when örtlich.#Auftrag is null then 0 else 1 end as örtlich, case when erledigt.#Auftrag is null and inarbeit.#Auftrag is null then 1 else 0 end as nichtinarbeit, case when statistik.anzahl is null then 0 else statistik.anzahl end as anzahl from GBAuftrag "
 + $"left join ({eingegangen}) as eingegangen on eingegangen.#Auftrag = GBAuftrag.ID "
 + $"left join ({erledigt}) as erledigt on erledigt.#Auftrag = GBAuftrag.ID "
 + $"left join ({inarbeit}) as inarbeit on inarbeit.#Auftrag = GBAuftrag.ID and erledigt.#Auftrag is null " // "inarbeit" ist in Wirklichkeit eine Schnittmenge.  
 + $"left join ({örtlich}) as örtlich on örtlich.#Auftrag = inarbeit.#Auftrag " // Aufträge mit einem Anteil in dieser Schnittmenge werden Anteilig den örtlichen Aufträgen hinzugefügt.
 + $"left join ({statistik}) as statistik on statistik.#Auftrag = GBAuftrag.ID "
 + $"left join ({vorgangsartDatum}) as jahr on jahr.#Auftrag = GBAuftrag.ID "
 + $"where GBAuftrag.ID not in ({sql}) and {GEObüroMain.gbform.AuftragFilterCombobox.GetAuftragFilterExpression("GBAuftrag.ID", true, false)} and GBAuftrag.Abschnitt is null and (GBAuftrag.ID in (select #Auftrag from GBVorgang where #Vorgangsart in (?,?) or #Auftrag is not null and Datum>=? and DateAdd(DAY,-1,Datum) <?) or GBAuftrag.ID in (select #Auftrag from GBTagezeile where Datum>=? and DateAdd(DAY,-1,Datum) <?)  or GBAuftrag.ID in (select #Auftrag from GBNebenkosten where GBNebenkosten.#Nebenkostenart=?))";

            // Appended after the where clause's closing bracket, so it narrows the whole
            // selection. Its parameter is added last among derivedtbl_1's, matching its place in
            // the text.
            if (Mitarbeiter_verantwortlich.SelectedValue != null)
            {
                derivedtbl_1 += " and #Mitarbeiter#verantwortlich = ?";
            }

            // Where-clause parameters in text order: both kinds for the IN list, Von and Bis for
            // processes, Von and Bis for time entries, then the cost kind. Together they keep
            // orders with a process of either kind, a process or time entry in the range, or a
            // cost of the chosen kind.
            parameters.Add(GBDB.Instance.CreateParameter(comboBoxAuftragAngelegt.SelectedValue));
            parameters.Add(GBDB.Instance.CreateParameter(comboBoxAuftragErledigt.SelectedValue));
            parameters.Add(GBDB.Instance.CreateParameter(dateTimePickerVon.Value));
            parameters.Add(GBDB.Instance.CreateParameter(dateTimePickerBis.Value));
            parameters.Add(GBDB.Instance.CreateParameter(dateTimePickerVon.Value));
            parameters.Add(GBDB.Instance.CreateParameter(dateTimePickerBis.Value));
            if (comboBoxNebenkostenartStatistik.SelectedValue == null)
                parameters.Add(GBDB.Instance.CreateParameter(-1));
            else
                parameters.Add(GBDB.Instance.CreateParameter(comboBoxNebenkostenartStatistik.SelectedValue));
            if (Mitarbeiter_verantwortlich.SelectedValue != null)
                parameters.Add(GBDB.Instance.CreateParameter(Mitarbeiter_verantwortlich.SelectedValue));

            // The selected group ids go into derivedtbl_2's IN list; -1 replaces an empty list
            // because "IN ()" is not valid SQL.
            var mitarbeitergruppe = ToIdList(comboBoxMitarbeitergruppe.Value.ToString());
            if (mitarbeitergruppe.Length== 0) { mitarbeitergruppe = "-1"; }

            // Outside hours per main order: _Ist#Dauer is summed over time entries in the range
            // that have an aussen activity kind and an employee in the chosen groups, first per
            // order, then rolled up to the main order.
            string derivedtbl_2 = $@"
select #Auftrag, SUM(Stunden_aussen) as Stunden_aussen
from
(
	select
		case when GBAUFTRAG_7.abschnitt is null then GBAUFTRAG_7.id else GBAUFTRAG_7.#Auftrag#Hauptauftrag end as #Auftrag,
		stunden.Stunden_aussen
	from
	(
		select
			GBTagezeile_1.#Auftrag,
			SUM(GBTagezeile_1._Ist#Dauer) as Stunden_aussen
		from GBTagezeile as GBTagezeile_1
		join GBTätigkeitsart as GBTätigkeitsart_1
		on GBTätigkeitsart_1.ID = GBTagezeile_1.#Tätigkeitsart
		and GBTätigkeitsart_1.aussen = 1
		and GBTagezeile_1.Datum>=? and DateAdd(DAY,-1,GBTagezeile_1.Datum) <?
		AND " + FilterForNoInfo("GBTätigkeitsart_1") + @"

		join GBMitarbeiter on GBMitarbeiter.ID = GBTagezeile_1.#Mitarbeiter and GBMitarbeiter.#Mitarbeitergruppe IN (" + mitarbeitergruppe + @")
		where (GBTagezeile_1.#Auftrag is NOT null)
		GROUP BY GBTagezeile_1.#Auftrag
	) as stunden
	join GBAuftrag as GBAUFTRAG_7 on GBAUFTRAG_7.ID = stunden.#Auftrag
) as derivedtbl_1
GROUP BY #Auftrag";

            // These are the last ? marks in the final text. derivedtbl_2 follows derivedtbl_1
            // inside derivedtbl_0, and derivedtbl_3 and the order-kind filter carry no parameters.
            parameters.Add(GBDB.Instance.CreateParameter(dateTimePickerVon.Value));
            parameters.Add(GBDB.Instance.CreateParameter(dateTimePickerBis.Value));

            // Picks one address per main order: the smallest GBAdresse id linked to any of its
            // Gemarkungen through a link with #Adresstyp 20. It becomes the #Adresse grouping key.
            string derivedtbl_3 = $@"select derivedtbl_2.#adresse as id, derivedtbl_2.#Auftrag from (select MIN(#adresse) as #adresse, #Auftrag from ( select GBAdresse.ID as #adresse, case when GBAUFTRAG_6.abschnitt is null then GBAUFTRAG_6.id else GBAUFTRAG_6.#Auftrag#Hauptauftrag end as #Auftrag from GBAuftragGemarkung join GBAuftrag as GBAUFTRAG_6 on GBAUFTRAG_6.ID = GBAuftragGemarkung.#Auftrag join GBLinkGemarkungAdresse on GBLinkGemarkungAdresse.#Adresstyp = 20 and GBLinkGemarkungAdresse.#Gemarkung = GBAuftragGemarkung.#Gemarkung join GBAdresse on GBAdresse.ID = GBLinkGemarkungAdresse.#Adresse) as derivedtbl_1 GROUP BY #Auftrag) as derivedtbl_2 ";

            string auftragsartFilter = "";
            // Restricts order kinds by the chosen sortierung values. An empty selection adds no
            // where clause, so all kinds count.
            var sortierung = ToIdList(comboBoxAuftragsarten.Value.ToString());
            if (sortierung != "")
            {
                auftragsartFilter = $@"where #Auftragsart in (select ID from GBAuftragsart where sortierung in ({sortierung}))";
            }

            // Adds outside hours (0 when none) and the address to each order, and copies anzahl
            // into one column per set status. For example, an order with eingegangen 1, inarbeit 1
            // and anzahl 5 gets EingangKmHa 5 and InArbeitKmHa 5, and its other KmHa columns are
            // 0.
            string derivedtbl_0 =
            $@"select derivedtbl_1.ID, derivedtbl_1.#Auftragsart, Katasteramt.ID as #Adresse, Eingangsjahr
        , case when stunden.Stunden_aussen is null then 0 else stunden.stunden_aussen end as Stunden_aussen
        , derivedtbl_1.eingegangen, derivedtbl_1.erledigt, derivedtbl_1.örtlich, derivedtbl_1.inarbeit, derivedtbl_1.nichtinarbeit
        , case when eingegangen = 1 then anzahl else 0 end as EingangKmHa
        , case when erledigt = 1 then anzahl else 0 end as ErledigtKmHa
        , case when örtlich = 1 then anzahl else 0 end as ÖrtlichKmHa
        , case when inarbeit = 1 then anzahl else 0 end as InArbeitKmHa
        , case when nichtinarbeit = 1 then anzahl else 0 end as NichtInArbeitKmHa
        from ({derivedtbl_1}) as derivedtbl_1 
        left join ({derivedtbl_2}) as stunden on stunden.#Auftrag = derivedtbl_1.ID 
        left join ({derivedtbl_3}) as Katasteramt on Katasteramt.#Auftrag = derivedtbl_1.ID
        {auftragsartFilter}"
            ;

            string group;
            string group2;
            string aufAuftragsart;
            string orderBy = gruppierung;
            // With details on, every grouping level gains #Auftragsart, and the result joins
            // GBAuftragsart to order by its name before the grouping column.
            if (checkBoxDetails.CheckState == CheckState.Checked)
            {
                orderBy = "GBAuftragsart.name," + gruppierung;

                group = "#Auftragsart,";
                group2 = "#Auftragsart, ";
                aufAuftragsart = "join GBAuftragsart on summen.#Auftragsart=GBAuftragsart.id ";
            }
            else
            {
                group = "";
                group2 = "";
                aufAuftragsart = "";
            }

            // Sums the per-order flags and values for each group, per order kind as well when
            // details are on.
            string derivedtbl_4 = $@"select {group2}{gruppierung} ,sum(Stunden_aussen) as Stunden_aussen, sum(eingegangen) as eingang, sum(erledigt) as erledigt, sum(örtlich) as örtlich, sum(inarbeit) as inarbeit, sum(nichtinarbeit) as nichtInArbeit, sum(EingangKmHa) as EingangKmHa, sum(ErledigtKmHa) as ErledigtKmHa, sum(ÖrtlichKmHa) as ÖrtlichKmHa, sum(InArbeitKmHa) as InArbeitKmHa, sum(NichtInArbeitKmHa) as NichtInArbeitKmHa " +
            $"from ({derivedtbl_0}) as einzeln "+
            $"group by {group}{gruppierung}";

            // Gesamt adds erledigt, inarbeit and nichtInArbeit. Each order has exactly one of
            // these flags, so Gesamt is the group's order count: 4 completed, 2 in progress and 1
            // idle give 7. Gesamt_km/ha sums the matching km/ha columns the same way.
            return $@"select {group2}{gruppierung}, summen.erledigt + summen.inarbeit + summen.nichtInArbeit as Gesamt, summen.Stunden_aussen, summen.eingang as Eingang, summen.erledigt as Erledigt, summen.örtlich as Örtlich, summen.inarbeit as in_Arbeit, summen.nichtInArbeit as nicht_in_Arbeit, summen.ErledigtKmHa + summen.InArbeitKmHa + summen.NichtInArbeitKmHa as 'Gesamt_km/ha' , summen.EingangKmHa as 'Eingang_km/ha', summen.ErledigtKmHa as 'Erledigt_km/ha', summen.ÖrtlichKmHa as 'Örtlich_km/ha', summen.InArbeitKmHa as 'in_Arbeit_km/ha', summen.NichtInArbeitKmHa as 'nicht_in_Arbeit_km/ha'" +
        $"from ({derivedtbl_4}) as summen " +
            aufAuftragsart +
        $"order by {orderBy}";
        }

        private string getDebugselect(string select, ArrayList parameterListe)
        {
            // Builds a readable statement for the trace log by replacing each ? in turn with its
            // parameter's text, dates as quoted short dates. For example, "a=? and b=?" with 5 and
            // 7 gives "a=5 and b=7". Stops when no ? remains.
            foreach (OleDbParameter parameter in parameterListe)
            {
                string value;
                if (parameter.Value is DateTime)
                    value = $"'{((DateTime)parameter.Value).ToShortDateString()}'";
                else
                    value = parameter.Value.ToString();
                var index = select.IndexOf("?");
                if (index == -1)
                    break;
                var endOfString = select.Length - 1 == index;
                var s = select.Substring(0, index) + value;
                if (!endOfString)
                    s += select.Substring(index + 1);
                select = s;
            }
            return select;
        }

        public override bool WriteReport(Reports.ReportWriter rp)
        {
            // Writes the base report, then a table of the period, both process kinds, the main
            // form's order-list filter and today's date, then the result list's contents.
            bool result = base.WriteReport(rp);

            rp.OpenTag("table");
            rp.WritePaar(ml.ml_string(79, "Geschäftsjahr von / bis:"), dateTimePickerVon.Text + " / " + dateTimePickerBis.Text);
            rp.WritePaar(ml.ml_string(80, "Vorgangsart 'Auftrag angelegt':"), comboBoxAuftragAngelegt.Text);
            rp.WritePaar(ml.ml_string(81, "Vorgangsart 'Auftrag abgeschlossen':"), comboBoxAuftragErledigt.Text);
            rp.WritePaar("Auftragsliste:", gbform.AuftragFilterCombobox.Text);
            rp.WritePaar(ml.ml_string(83, "Erstellt am:"), DateTime.Today.ToShortDateString());
            rp.CloseTag();

            jahresEndStatistikListe.WriteReport(rp);
            return result;
        }
    }
}
