/*
 * Provides the entry form for a bank transfer or a direct debit and writes it as one or more rows
 * into GBÜberweisung. Picking an address or an open incoming invoice fills in payee, IBAN, bank,
 * amount, discount and purpose from the database. The address and invoice handlers trigger each
 * other, and the eingangsrechnungselected flag keeps an invoice pick from being undone.
 * EnableControls keeps the enabled fields in step with the transfer or debit choice and the number
 * of instalments. CheckAll validates the input. SaveChanges then runs Saving in one transaction,
 * which splits the net amount into dated instalments and marks a chosen invoice as transferred.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Initializer;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.GeldTransfer.Data;
using VELVORA.GEObüro.GeldTransfer.Forms;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms.Components;
using Subsembly.Sepa;
using System;
using System.ComponentModel;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// Implements IProvideMoney by exposing the gross amount in Betrag, not the net amount after
    /// discount.
    /// </summary>
    public class GBÜberweisungen : GBControl, IProvideMoney
    {
        /// <summary>
        /// The member order matches the entries that fillDropDownListIntervall adds and the cases 0
        /// to 3 of the switch in Saving.
        /// </summary>
        public enum Intervalle
        {
            wöchentlich,
            monatlich,
            quartalsweise,
            jährlich
        }

        private GBButton btnÜbersicht;
        private GBComboBoxBlz Bankleitzahl;
        private TextEdit Konto;
        private GBComboBoxAdresse Adresse;
        /// <summary>
        /// Gross amount, either typed in or taken as the negated open amount of a picked invoice.
        /// </summary>
        private GBCurrencyTextBox Betrag;
        private GBMultiLineTextBox Verwendungszweck;
        private GBCheckBox checkBoxSkonto;
        private BaseComboBox Intervall;
        private GBDateTimePicker Datum;
        private GBIntegerTextBox Raten;
        private GBTextBox Empfänger;
        private GBRadioButton radioÜberweisung;
        private GBRadioButton radioLastschrift;
        /// <summary>
        /// Read-only net amount: Betrag minus the discount value, recomputed by
        /// RefreshÜberweisungsbetrag. Saving splits this value, not Betrag.
        /// </summary>
        private GBCurrencyTextBox Überweisungsbetrag;
        private GBTextBox Skonto;
        private MenuItem überweisungsdatenItem;
        private MenuItem kundennummerItem;
        private MenuItem skontoItem;
        private GBComboBoxEingangsrechnung Eingangsrechnung;
        /// <summary>
        /// Reads the Skonto text and supplies the discount value that is subtracted from Betrag.
        /// Its settings form the second element of Settings.
        /// </summary>
        private PercentalTextboxManager percentalTextboxManager;
        private LayoutControl layoutControl1;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlGroup layoutControlGroup2;
        private LayoutControlItem layoutControlItem1;
        private LayoutControlItem layoutControlItem2;
        private LayoutControlItem layoutControlItemEingangsrechnung;
        private LayoutControlGroup layoutControlGroup3;
        private LayoutControlItem layoutControlItem4;
        private LayoutControlItem layoutControlItemEmpfängerPflichtiger;
        private LayoutControlItem layoutControlItem6;
        private LayoutControlItem layoutControlItem7;
        private LayoutControlItem layoutControlItem8;
        private LayoutControlItem layoutControlItem9;
        private LayoutControlItem layoutControlItem10;
        private LayoutControlItem layoutControlItem11;
        private LayoutControlItem layoutControlItem12;
        private LayoutControlItem layoutControlItem13;
        private LayoutControlItem layoutControlItem14;
        private LayoutControlItem layoutControlItem15;
        private LayoutControlItem layoutControlItem16;
        private EmptySpaceItem emptySpaceItem2;
        private EmptySpaceItem emptySpaceItem4;
        private LayoutControlGroup layoutControlGroup6;
        private LayoutControlGroup layoutControlGroup7;
        /// <summary>
        /// Holds the four SepaSequenceTypeItem instances. GetSequenceType reads it for direct
        /// debits only.
        /// </summary>
        private BaseComboBox SequenceType;
        private GBCheckBox B2B;
        private LayoutControlGroup layoutControlGroup4;
        private LayoutControlItem layoutControlItem3;
        private LayoutControlItem layoutControlItem5;
        private EmptySpaceItem emptySpaceItem1;
        private System.Windows.Forms.ToolTip toolTip1;
        private LayoutControlGroup layoutControlGroup8;
        private GBDateTimePicker SEPASignature;
        private LayoutControlItem layoutControlItem17;
        private EmptySpaceItem emptySpaceItem3;
        private EmptySpaceItem emptySpaceItem5;
        /// <summary>
        /// Filled in the constructor. textChanged removes every character of Empfänger and
        /// Verwendungszweck that is missing from this string.
        /// </summary>
        private string allowedChars;
        private IContainer components;
        /// <summary>
        /// True only while Eingangsrechnung_SelectedIndexChanged runs. Adresse_SelectedIndexChanged
        /// reads it so that it does not clear the invoice being applied.
        /// </summary>
        private bool eingangsrechnungselected;

        /// <summary>
        /// Settings travel as a two-element array: the base settings first, then the discount box
        /// settings. Shorter arrays restore only what is present.
        /// </summary>
        public override object Settings
        {
            get
            {
                return new object[] { base.Settings, percentalTextboxManager.Settings };
            }
            set
            {
                // A value that is not an object array is ignored, and both settings keep their
                // current values.
                object[] parameter = value as object[];
                if (parameter != null)
                {
                    if (parameter.Length > 0)
                        base.Settings = parameter[0];
                    if (parameter.Length > 1)
                        percentalTextboxManager.Settings = parameter[1];
                }
            }
        }

        private readonly KontonummerConverter kontonummerConverter = new KontonummerConverter();

        /// <summary>
        /// One shared instance per sequence type, so the code selects and swaps items by reference.
        /// The combo reads DisplayName for display and KurzName as the value.
        /// </summary>
        private SepaSequenceTypeItem frstItem = new SepaSequenceTypeItem(SepaSequenceType.FRST);
        private SepaSequenceTypeItem rcurItem = new SepaSequenceTypeItem(SepaSequenceType.RCUR);
        private SepaSequenceTypeItem ooffItem = new SepaSequenceTypeItem(SepaSequenceType.OOFF);
        private SepaSequenceTypeItem fnalItem = new SepaSequenceTypeItem(SepaSequenceType.FNAL);

        /// <summary>
        /// Supplies the company id that GetFirma writes to the #Firma column.
        /// </summary>
        private readonly Firma firma = new Firma(null);

        public GBÜberweisungen()
        {
            // Must run first, because every control used below is created there.
            this.InitializeComponent();

            // The rest of the constructor is skipped in the designer.
            if (System.Windows.Forms.Designer.DesignMode)
                return;

            new TextEditIbanInitializer(Konto);

            // The submenu is built here but joins the purpose box's context menu only in
            // InitializeForFirstUsage.
            überweisungsdatenItem = CreateÜberweisungsdatenItem();
            // Line breaks are allowed while typing; SetParameter later turns them into spaces
            // before storing.
            allowedChars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZÄÜÖß .,&-+*%/$\r\n";

            fillDropDownListIntervall();
            InitSequenceTypeItems();

            // Created before resetControls, which calls RefreshPercentalTextbox on it.
            percentalTextboxManager = new PercentalTextboxManager(Skonto, this);

            resetControls();

            this.Adresse.DoubleClick += Combo_Click;
            // Called once so the recipient label and enabled states match the initial radio
            // choice.
            radio_CheckedChanged(null, EventArgs.Empty);

            this.Eingangsrechnung.DoubleClick += Combo_Click;
            // Offers only invoices that are still open (offen < 0), not yet transferred, and not
            // settled by direct debit.
            this.Eingangsrechnung.Filter = "offen<0 and angewiesen_am is null and (lastschrift is null or lastschrift = 0)";

            Bankleitzahl.ShowBic = true;

            // The enabled states are checked again on every edit of the IBAN.
            Konto.TextChanged += (sender, e) => EnableControls();
        }

        /// <summary>
        /// Adds the items in the order FRST, RCUR, FNAL, OOFF and starts on OOFF. Because the index
        /// is then no longer -1, resetControls keeps OOFF instead of choosing FRST.
        /// </summary>
        private void InitSequenceTypeItems()
        {
            SequenceType.Items.AddRange(new[] { frstItem, rcurItem, fnalItem, ooffItem });
            SequenceType.DisplayMember = nameof(SepaSequenceTypeItem.DisplayName);
            SequenceType.ValueMember = nameof(SepaSequenceTypeItem.KurzName);
            SequenceType.SelectedItem = ooffItem;
        }

        /// <summary>
        /// Returns true when a check fails, after showing the message. More than one instalment
        /// requires an interval.
        /// </summary>
        public override bool CheckAll()
        {
            // A true result from CheckNotEmpty marks a failure, so the first empty field ends the
            // check.
            if (CheckNotEmpty(Empfänger) || CheckNotEmpty(Konto) || CheckNotEmpty(Bankleitzahl) || CheckNotEmpty(Betrag) || CheckNotEmpty(Datum))
                return true;
            // For example, Raten 3 with no interval fails. Raten 1 needs none, because
            // textBoxRaten_TextChanged clears the interval in that case.
            if (Raten.Value != 1 && (Intervall.SelectedItem == null))
            {
                ErrorMessage(Intervall, ml.ml_string(2034, "Bitte wählen sie ein Intervall"));
                return true;
            }
            // Zero passes this check; only a negative amount is rejected here.
            if (Betrag.Value < 0)
            {
                ErrorMessage(Betrag, ml.ml_string(2048, "Betrag darf nicht negativ sein"));
                return true;
            }
            try
            {
                // An invalid IBAN is thrown so that the same catch also handles an exception from
                // EditValue.ToString().
                if (!SepaIBAN.IsValid(Konto.EditValue.ToString()))
                    throw new Exception(ml.ml_string(4846, "Die IBAN ist nicht gültig.\n"));
            }
            catch (Exception ex)
            {
                ErrorMessage(Konto, ex.Message);
                return true;
            }

            // The base checks run only after all the local checks have passed.
            return base.CheckAll();
        }

        #region Überweisungsdaten MenuItem
        /// <summary>
        /// The purpose box's context menu gets the Überweisungsdaten submenu. Each popup then
        /// refreshes the enabled states, so the Kundennummer and Skonto items follow the current
        /// address and discount checkbox.
        /// </summary>
        public override void InitializeForFirstUsage()
        {
            Verwendungszweck.ContextMenu.MenuItems.Add(überweisungsdatenItem);
            Verwendungszweck.ContextMenu.Popup += VerwendungszweckContextMenu_Popup;

            base.InitializeForFirstUsage();
        }

        /// <summary>
        /// Returns the gross amount as entered, before any discount.
        /// </summary>
        decimal IProvideMoney.Betrag()
        {
            return Betrag.Value;
        }

        /// <summary>
        /// Both sub-items share ÜberweisungsDatenMenuClick. They are kept in fields so
        /// EnableControls can switch them on and off.
        /// </summary>
        private MenuItem CreateÜberweisungsdatenItem()
        {
            var menu = new MenuItem(ml.ml_string(4847, "Überweisungsdaten"));
            kundennummerItem = new MenuItem(ml.ml_string(1475, "Kundennummer"), ÜberweisungsDatenMenuClick);
            skontoItem = new MenuItem(ml.ml_string(4848, "Skonto"), ÜberweisungsDatenMenuClick);
            menu.MenuItems.AddRange(new[] { kundennummerItem, skontoItem });

            return menu;
        }

        #endregion

        /// <summary>
        /// The position of each entry is what Saving switches on, so the order must stay 0 weekly,
        /// 1 monthly, 2 quarterly, 3 yearly.
        /// </summary>
        private void fillDropDownListIntervall()
        {
            Intervall.Items.AddRange(new String[] { ml.ml_string(2030, "wöchentlich"), ml.ml_string(2031, "monatlich"), ml.ml_string(2032, "quartalsweise"), ml.ml_string(2033, "jährlich") });
        }

        /// <summary>
        /// Inserts one row in the caller's transaction. Any affected-row count other than 1 throws,
        /// which lets SaveChanges roll back every row written before it.
        /// </summary>
        private void saveÜberweisung(DateTime fällig, decimal Betrag, int Rate, OleDbTransaction transaction)
        {
            using (var cmd = new OleDbCommand(@"
insert into GBÜberweisung (#Adresse, Empfänger, Überweisung, Betrag, Rate, Konto, BLZ, Verwendungszweck, fällig,SequenceType,B2B,#Firma,SEPASignature) 
values(?,?,?,?,?,?,?,?,?,?,?,?,?)", transaction.Connection, transaction))
            {
                // SetParameter fills all thirteen placeholders from the form fields and from the
                // date, amount and rate passed in here.
                SetParameter(cmd, fällig, Betrag, Rate);

                if (cmd.ExecuteNonQuery() != 1)
                    throw new Exception(string.Format(ml.ml_string(2035, "Überweisung: Fehler bei: {0}"), cmd.CommandText));
            }
        }

        /// <summary>
        /// Parameters are positional for OleDb. They must be added in exactly the column order of
        /// the insert in saveÜberweisung.
        /// </summary>
        private void SetParameter(OleDbCommand cmd, DateTime fällig, decimal betrag, int rate)
        {
            // The selected address value is passed through as it is, including when no address is
            // chosen.
            cmd.Parameters.Add(GBDB.Instance.CreateParameter(Adresse.SelectedValue));

            string name = Empfänger.Text as string;
            // The recipient name is cut to 54 characters before it is stored.
            if (name.Length > 54)
                name = name.Substring(0, 54);

            cmd.Parameters.Add(GBDB.Instance.CreateParameter(name));
            // True stores a transfer; false, with radioLastschrift selected, stores a direct
            // debit.
            cmd.Parameters.Add(GBDB.Instance.CreateParameter(radioÜberweisung.Checked));
            cmd.Parameters.Add(GBDB.Instance.CreateParameter(betrag));

            // Rate -1 marks the summary row written by Saving and is stored as NULL. Rate 0 marks
            // a single payment.
            OleDbParameter parameter = cmd.Parameters.Add(GBDB.Instance.CreateParameter(rate));
            if (rate == -1)
                parameter.Value = DBNull.Value;

            cmd.Parameters.Add(GBDB.Instance.CreateParameter(Konto.EditValue));
            // The BLZ column receives the BIC while ShowBic is set, and the constructor always
            // sets it.
            cmd.Parameters.Add(GBDB.Instance.CreateParameter(Bankleitzahl.ShowBic ? Bankleitzahl.SelectedBic : Bankleitzahl.SelectedValue));

            string verwendungszweck = Verwendungszweck.Text as string;
            // The purpose is stored on one line: each CR or LF becomes a space.
            verwendungszweck = verwendungszweck == null ? "" : verwendungszweck.Replace("\n", " ").Replace("\r", " ");
            // Only instalment rows (rate 1 and up) get the suffix. For example, purpose "MIETE" on
            // rate 2 becomes "MIETE Rate 2", while the summary row and a single payment keep the
            // text unchanged.
            if (rate > 0)
                verwendungszweck += (string.Format(" Rate {0}", rate));

            parameter = cmd.Parameters.Add(GBDB.Instance.CreateParameter(verwendungszweck));
            // An empty purpose is stored as NULL, not as an empty string.
            if (verwendungszweck.Length == 0)
                parameter.Value = DBNull.Value;

            // Only the date part is stored, whatever time of day Datum carries.
            cmd.Parameters.Add(GBDB.Instance.CreateParameter(fällig.Date));

            cmd.Parameters.Add(GBDB.Instance.CreateParameter(GetSequenceType()));
            cmd.Parameters.Add(GBDB.Instance.CreateParameter(GetB2B()));
            cmd.Parameters.Add(GBDB.Instance.CreateParameter(GetFirma()));
            // SEPASignature may be empty. The type argument fixes the parameter type as DateTime.
            cmd.Parameters.Add(GBDB.Instance.CreateParameter(SEPASignature.EditValue, typeof(DateTime)));
        }

        /// <summary>
        /// Passes false to GetCurrentFirmaId and hands its nullable result on as the #Firma value.
        /// </summary>
        private int? GetFirma()
        {
            return firma.GetCurrentFirmaId(false);
        }

        private bool IsLastschriftAusgewählt()
        {
            return radioLastschrift.Checked;
        }

        /// <summary>
        /// True only when Adresse holds an int. EnableControls uses it for the Kundennummer menu
        /// item, whose query casts SelectedValue to int.
        /// </summary>
        private bool IsAdresseAusgewählt()
        {
            return Adresse.SelectedValue is int;
        }

        /// <summary>
        /// Returns null for transfers, so B2B is stored only for direct debits.
        /// </summary>
        private object GetB2B()
        {
            if (radioLastschrift.Checked)
                return B2B.Checked;

            return null;
        }

        /// <summary>
        /// A sequence type is stored only for direct debits. For transfers the column gets null.
        /// </summary>
        private string GetSequenceType()
        {
            string result = null;
            if (radioLastschrift.Checked)
                result = (SequenceType.SelectedItem as SepaSequenceTypeItem).KurzName;
            return result;
        }

        /// <summary>
        /// Clears amount, discount, purpose, instalments and date after a save and at construction.
        /// Address, account, bank, payee name and the transfer or debit choice stay as they are, so
        /// the next entry for the same party keeps them.
        /// </summary>
        private void resetControls()
        {
            Betrag.Text = "";
            Skonto.Text = "";
            percentalTextboxManager.RefreshPercentalTextbox();
            Überweisungsbetrag.Text = "";

            ResetCheckBoxSkonto();

            Verwendungszweck.Text = "";
            Raten.Value = 1;
            Datum.Value = DateTime.Today;

            // Chooses FRST only when no sequence type is selected, so a choice made earlier
            // survives a reset.
            if (SequenceType.SelectedIndex == -1)
                SequenceType.SelectedItem = frstItem;
            // B2B returns to its default only when no address is selected. With an address, the
            // value loaded for it stays.
            if (Adresse.SelectedValue == null)
            {
                B2B.Checked = B2B.DefaultValue;
            }
        }

        /// <summary>
        /// Used by resetControls and SetSelect, so the discount checkbox returns to its own
        /// Settings value rather than to a fixed state.
        /// </summary>
        private void ResetCheckBoxSkonto()
        {
            // Restores the stored checkbox setting and falls back to unchecked when none is
            // stored.
            CheckState state = (CheckState?)checkBoxSkonto.Settings ?? CheckState.Unchecked;
            checkBoxSkonto.CheckState = state;
        }

        /// <summary>
        /// Writes all rows for one save inside the caller's transaction. It also marks the chosen
        /// incoming invoice as transferred. Any exception escapes, so SaveChanges can roll back the
        /// whole batch.
        /// </summary>
        private void Saving(OleDbConnection connection, OleDbTransaction transaction)
        {
            // raten is the number of instalment rows written, apart from the summary row.
            int raten = Raten.Value;
            // The index is -1 when Intervall is disabled (only one instalment). No switch case
            // matches -1, so the due date stays unchanged.
            int intervall = Intervall.Enabled ? Intervall.SelectedIndex : -1;

            // The net amount after discount is split, not the gross Betrag.
            decimal betrag = Überweisungsbetrag.Value;
            // The split works in whole cents. The amount is truncated to cents. Each instalment
            // gets b / raten cents, and the first restbetrag instalments get one cent more, so the
            // parts always add up to b. For example, 100.00 in 3 instalments gives b = 10000 and
            // restbetrag = 1, so the rows are 33.34, 33.33 and 33.33.
            int b = (int)(betrag * 100);
            int restbetrag = b % raten;

            // fällig advances only after each row is saved, so the summary row and the first
            // instalment share the date from Datum.
            DateTime fällig = Datum.DateTime;
            // With several instalments, a summary row comes first. It holds the full amount, and
            // its Rate is stored as NULL (-1 in SetParameter).
            if (raten > 1)
                saveÜberweisung(fällig, betrag, -1, transaction);

            for (int i = 0; i < raten; i++)
            {
                // restbetrag is decremented on every pass. Only the first restbetrag passes see a
                // positive value and add the extra cent.
                decimal ratensatz = b / raten / 100m + (((restbetrag--) > 0) ? 0.01m : 0);
                // A single payment is stored with Rate 0. Instalments are numbered from 1, and
                // SetParameter appends " Rate n" to their purpose text.
                saveÜberweisung(fällig, ratensatz, raten == 1 ? 0 : i + 1, transaction);
                // GetSequenceType reads this combo. From the second row on, every direct-debit row
                // is stored as RCUR, whatever the user chose for the first row.
                SequenceType.SelectedItem = rcurItem;

                switch (intervall)
                {
                    case 0: //wöchentlich
                        fällig = fällig.AddDays(7);
                        break;

                    case 1: //monatlich
                        // Each step adds to the previous result. A monthly series that starts on
                        // the 31st therefore drops to the last day of a shorter month and keeps
                        // that smaller day for the rows after it.
                        fällig = fällig.AddMonths(1);
                        break;

                    case 2: //quartalsweise
                        fällig = fällig.AddMonths(3);
                        break;

                    case 3: //jährlich
                        fällig = fällig.AddYears(1);
                        break;
                }
            }

            // The update shares the transaction with the inserts, so a rollback also leaves the
            // invoice unmarked.
            var eingangsrechnung = Eingangsrechnung.SelectedItem as GBComboBoxEingangsrechnung.ComboItemEingangsrechnung;
            if (eingangsrechnung != null)
            {
                // Stamps the invoice with the current time in the Central European time zone, so
                // the Eingangsrechnung filter no longer offers it.
                using (OleDbCommand cmd = new OleDbCommand("UPDATE GBEingangsrechnung SET angewiesen_am = CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') where ID = ?", connection, transaction))
                {
                    cmd.Parameters.Add(GBDB.Instance.CreateParameter(eingangsrechnung.Wert));
                    cmd.ExecuteNonQuery();
                }

                // Clears the list, so the paid invoice cannot be picked again after the save.
                Eingangsrechnung.Items.Clear();
            }
        }

        public override void SaveChanges()
        {
            // The connection is disposed when the block ends, after either the commit or the
            // rollback.
            using (var conn = GBDB.CreateNewConnection())
            {
                // All rows of one save are committed together, or all are rolled back. The form is
                // reset only after a successful commit, so a failed save keeps the user's input.
                OleDbTransaction t = conn.BeginTransaction();
                try
                {
                    Saving(conn, t);
                    t.Commit();
                }
                catch (Exception)
                {
                    t.Rollback();
                    // The exception goes on to the caller, and the reset below is skipped.
                    throw;
                }
            }

            resetControls();

            // Focus returns to the address combo with its text selected for the next entry.
            Adresse.Focus();
            Adresse.SelectAll();
        }

        #region ISelect Members
        /// <summary>
        /// Clears invoice, address, account, bank, payee and amounts for a new entry. Setting a
        /// combo index to -1 can raise its SelectedIndexChanged handler, which runs SetSelect(null)
        /// and clears further fields.
        /// </summary>
        protected override void Addnew()
        {
            Eingangsrechnung.SelectedIndex = -1;

            Adresse.SelectedIndex = -1;

            Konto.EditValue = "";

            Bankleitzahl.Text = "";

            Empfänger.Text = "";
            Betrag.Text = "";
            Raten.Value = 1;

            Überweisungsbetrag.Text = "";
            Skonto.Text = "";

            skontoItem.Checked = false;
        }

        /// <summary>
        /// A non-empty ElementId is an address id. The invoice list is loaded for it, and selecting
        /// index 0 raises Eingangsrechnung_SelectedIndexChanged, which fills the form.
        /// </summary>
        public override void SetSelect(SelectEventArgs e)
        {
            if (e != null && !string.IsNullOrEmpty(e.ElementId))
            {
                // int.Parse throws on an ElementId that is not a whole number.
                var id = int.Parse(e.ElementId);
                Eingangsrechnung.LoadComboList(id);
                Eingangsrechnung.SelectedIndex = 0;
            }
            else
            {
                // With no id, the payee fields are cleared first and then refilled from the
                // selected address, if there is one.
                Bankleitzahl.SelectedValue = null;
                Konto.EditValue = "";
                Empfänger.Text = "";
                Betrag.Text = "";
                Skonto.Text = "";
                ResetCheckBoxSkonto();
                Verwendungszweck.Text = "";

                // The name comes from the formatted address, amount and purpose from the latest
                // stored payment, and IBAN and bank from the address record.
                if (Adresse.SelectedValue != null)
                {
                    Empfänger.Text = getAdresse((int)Adresse.SelectedValue);
                    FelderMitÜberweisungsdatenVorbelegen();
                    KontoDatenForAdresseSetzen();
                }
                else
                {
                    // With no address, the direct-debit fields fall back to B2B's default and a
                    // one-off debit (OOFF).
                    B2B.Checked = B2B.DefaultValue;
                    SequenceType.SelectedItem = ooffItem;
                }
            }
            // Runs on both paths, because the address and invoice selection decide which fields
            // are enabled.
            EnableControls();
        }

        /// <summary>
        /// Pre-fills amount and purpose from this address's latest transfer, by due date. The
        /// second query sets B2B and the signature date. It picks RCUR when the address's account
        /// already has a FRST with no later FNAL; otherwise it picks FRST.
        /// </summary>
        private void FelderMitÜberweisungsdatenVorbelegen()
        {
            // The join matches the stored BLZ value either as a bank id or as a BIC, since
            // SetParameter writes the BIC while ShowBic is set and the combo value otherwise.
            var cmdText = $@"
	SELECT GBÜberweisung.Konto, GBBLZ.ID, Betrag,Verwendungszweck	
	FROM GBÜberweisung
	LEFT JOIN GBBlz ON CAST(GBBlz.ID as varchar(20))=GBÜberweisung.BLZ OR GBBlz.BIC=GBÜberweisung.BLZ
	where #Adresse = {(int)Adresse.SelectedValue}
	ORDER BY Fällig DESC";
            var r = GBDB.Instance.CreateCommand(cmdText).ExecuteReader();
            // Only the first row is used, which is the payment with the latest due date.
            if (r.Read())
            {
                SetÜberweisungsdatenFelder(r);
            }

            cmdText = $@"
	SELECT GBAdresse.B2B
			, GBAdresse.SepaSignature
			, CAST(CASE WHEN ExistierendeÜberweisung.Konto IS NULL THEN 0 ELSE 1 END AS BIT) Folgend

	FROM GBAdresse 

	LEFT JOIN (

		SELECT frst.Konto
		FROM GBÜberweisung frst	
		left join GBÜberweisung fnal on frst.konto=fnal.konto AND fnal.SequenceType='FNAL' AND fnal.ID>frst.ID
		WHERE frst.SequenceType='FRST' 
		AND fnal.ID IS NULL
		GROUP BY frst.Konto

	) ExistierendeÜberweisung ON GBAdresse.Kontonr=ExistierendeÜberweisung.Konto

	where GBAdresse.ID = {(int)Adresse.SelectedValue}";
            r = GBDB.Instance.CreateCommand(cmdText).ExecuteReader();
            if (r.Read())
            {
                // A NULL B2B counts as unchecked, and a NULL signature date leaves SEPASignature
                // empty.
                B2B.Checked = r[0] as bool? ?? false;
                // GetBoolean can read Folgend directly, because the CAST always yields a non-null
                // bit.
                var folgend = r.GetBoolean(2);
                SequenceType.SelectedItem = folgend ? rcurItem : frstItem;
                SEPASignature.Value = r[1] as DateTime?;
            }
        }

        /// <summary>
        /// Columns 2 and 3 are Betrag and Verwendungszweck from the first query. NULL values leave
        /// these fields as they are.
        /// </summary>
        private void SetÜberweisungsdatenFelder(OleDbDataReader r)
        {
            if (!r.IsDBNull(2))
                Betrag.Value = r.GetDecimal(2);

            if (!r.IsDBNull(3))
                Verwendungszweck.SelectedText = r.GetString(3);
        }

        /// <summary>
        /// Loads the address's account number into Konto and its bank id into Bankleitzahl. NULL
        /// columns leave the fields as SetSelect cleared them.
        /// </summary>
        private void KontoDatenForAdresseSetzen()
        {
            var cmdText = $@"
	SELECT Kontonr, #BLZ
	from GBAdresse
	WHERE ID = {(int)Adresse.SelectedValue}";
            var r = GBDB.Instance.CreateCommand(cmdText).ExecuteReader();
            if (r.Read())
            {
                if (!r.IsDBNull(0))
                {
                    Konto.EditValue = r.GetString(0);
                }

                if (!r.IsDBNull(1))
                {
                    Bankleitzahl.SelectedValue = r.GetInt32(1);
                }
            }
        }

        private string getAdresse(int id)
        {
            string result = "";
            // An id of 0 or less gives an empty name. Line breaks in the formatted address become
            // ", ".
            if (id > 0)
                result = new VELVORA.GEObüro.Data.RTF.Symbols.Adresse() { ID = id }.Format("%1N");

            return result.Replace("\n", ", ");
        }
        #endregion

        /// <summary>
        /// Discount can be typed only while the checkbox is ticked. Otherwise Skonto is read-only,
        /// as it starts in InitializeComponent.
        /// </summary>
        private void checkSkonto_CheckedChanged(object sender, EventArgs e)
        {
            Skonto.ReadOnly = !(bool)checkBoxSkonto.Checked;
        }

        private void textBoxRaten_TextChanged(object sender, EventArgs e)
        {
            // A single payment has no interval, so any earlier choice is dropped.
            if (Raten.Value == 1)
                Intervall.SelectedItem = null;
            EnableControls();
        }

        /// <summary>
        /// Opens a detail form chosen by the key "Überweisungsliste", with -1 passed along as it
        /// stands.
        /// </summary>
        private void btnÜbersicht_Click(object sender, EventArgs e)
        {
            FormDetail.CreateFormDetail(new SelectEventArgs("Überweisungsliste", -1));
        }

        /// <summary>
        /// Shared TextChanged handler for Empfänger and Verwendungszweck. It spells out €, Ä, Ö, Ü
        /// and ß, then drops every character not in allowedChars. Setting box.Text raises this
        /// handler again; the second pass finds nothing left to change.
        /// </summary>
        private void textChanged(object sender, EventArgs e)
        {
            var box = (GBTextBox)sender;
            int cursor = box.SelectionStart;
            string txt = "";
            if (box.Text != null)
                txt = box.Text.ToString();
            int len = txt.Length;
            // For example, "GRÜßE €" (7 characters) becomes "GRUESSE EURO" (12 characters), so the
            // caret moves 5 places right.
            txt = txt.Replace("€", "EURO").Replace("Ä", "AE").Replace("Ö", "OE").Replace("Ü", "UE").Replace("ß", "SS");
            // The caret moves by the growth from the replacements. For example, typing "Ä" becomes
            // "AE", so the caret moves one place right.
            cursor += (txt.Length - len);
            // An empty box is left untouched, which also ends the re-entrant call.
            if (txt.Length > 0)
            {
                // The loop runs backwards, so Remove does not shift the indices still to be
                // checked.
                for (int i = txt.Length - 1; i >= 0; i--)
                {
                    // For example, "A@B" becomes "AB", because '@' is not in allowedChars.
                    if (allowedChars.IndexOf(txt[i]) < 0)
                        txt = txt.Remove(i, 1);
                }
                box.Text = txt;
                box.SelectionStart = cursor;
            }
        }

        /// <summary>
        /// Shared TextChanged handler for Betrag and Skonto, so the net amount follows both.
        /// </summary>
        private void BetragOderSkonto_TextChanged(object sender, EventArgs e)
        {
            RefreshÜberweisungsbetrag();
        }

        /// <summary>
        /// A FormatException is swallowed, and Überweisungsbetrag keeps its previous value.
        /// </summary>
        private void RefreshÜberweisungsbetrag()
        {
            try
            {
                Überweisungsbetrag.Text = Betrag.Value - percentalTextboxManager.ProzentualerWert;
            }
            catch (FormatException)
            {
            }
        }

        /// <summary>
        /// Both radios raise this handler when they switch, and the constructor calls it once with
        /// a null sender.
        /// </summary>
        private void radio_CheckedChanged(object sender, EventArgs e)
        {
            bool lastschrift = radioLastschrift.Checked;

            layoutControlItemEmpfängerPflichtiger.Text = lastschrift ? ml.ml_string(4849, "Zahlungspflichtiger:") : ml.ml_string(1070, "Zahlungsempfänger:");
            // If an invoice was picked, clearing it raises Eingangsrechnung_SelectedIndexChanged,
            // which also clears the address.
            Eingangsrechnung.SelectedValue = null;

            EnableControls();
        }

        private void VerwendungszweckContextMenu_Popup(object sender, EventArgs e)
        {
            EnableControls();
        }

        /// <summary>
        /// Called after every change that affects which fields apply: a radio switch, the
        /// instalment count, an IBAN edit, a context-menu popup and SetSelect.
        /// </summary>
        private void EnableControls()
        {
            var lastschrift = IsLastschriftAusgewählt();

            kundennummerItem.Enabled = IsAdresseAusgewählt();
            // Discount text can be appended to the purpose only while the discount checkbox is
            // ticked.
            skontoItem.Enabled = (bool)checkBoxSkonto.Checked;

            // Invoices can be picked only for transfers. Direct-debit fields are enabled only for
            // direct debits.
            Eingangsrechnung.Enabled = !lastschrift;

            B2B.Enabled = lastschrift;
            // Signature date and sequence type follow B2B's enabled state, so all three switch
            // together.
            SEPASignature.Enabled = B2B.Enabled;
            SequenceType.Enabled = B2B.Enabled;

            // The interval can be chosen only when there is more than one instalment.
            Intervall.Enabled = !(Raten.Value == 1);
        }

        /// <summary>
        /// The invoice handler is detached while the selection is cleared, so clearing it does not
        /// run Eingangsrechnung_SelectedIndexChanged again.
        /// </summary>
        private void Adresse_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Refills the payee fields from the newly chosen address.
            SetSelect(null);
            // When the change comes from an invoice pick, that invoice must stay selected.
            if (!eingangsrechnungselected)
            {
                Eingangsrechnung.SelectedIndexChanged -= Eingangsrechnung_SelectedIndexChanged;
                Eingangsrechnung.SelectedValue = null;
                Eingangsrechnung.SelectedIndexChanged += Eingangsrechnung_SelectedIndexChanged;
            }
        }

        private void ÜberweisungsDatenMenuClick(object sender, EventArgs e)
        {
            // The clicked item's own text decides what is appended.
            var menuItem = (MenuItem)sender;
            AppendToVerwendungszweck(menuItem.Text);
        }

        private void AppendToVerwendungszweck(string p)
        {
            // A null postfix leaves the current text as it is, because SetVerwendungszweck appends
            // only non-empty text.
            string postfix = GetVerwendungszweckInfo(p);
            SetVerwendungszweck(Verwendungszweck.Text as string, postfix);
        }

        /// <summary>
        /// Replaces the whole purpose with the invoice-number text, followed by a space and the
        /// customer-number text. Either part may be null.
        /// </summary>
        private void SetRechnungsNummerAndKundenNummerToVerwendungszweck()
        {
            string preString = GetRechnungsnummerText();
            string postfix = GetKundennummerText();

            SetVerwendungszweck(preString, postfix);
        }

        /// <summary>
        /// When the existing text is empty, the postfix alone is used, without a leading space.
        /// </summary>
        private void SetVerwendungszweck(string text, string postfix)
        {
            // For example, ("", "X") gives "X", ("A", "X") gives "A X", and ("A", null) keeps "A".
            if (string.IsNullOrEmpty(text) == true)
            {
                text = postfix;
                postfix = null;
            }

            if (!string.IsNullOrEmpty(postfix))
                text = $"{text} {postfix}";

            Verwendungszweck.Text = text;
        }

        /// <summary>
        /// Matches the menu text against these literals. A menu text that matches neither literal
        /// yields null, and nothing is appended.
        /// </summary>
        private string GetVerwendungszweckInfo(string name)
        {
            string result = null;

            switch (name)
            {
                case "Kundennummer":
                    result = GetKundennummerText();
                    break;
                case "Skonto":
                    result = GetSkontoText();
                    break;
            }
            return result;
        }

        private string GetKundennummerText()
        {
            // The cast needs an int SelectedValue. The Kundennummer menu item is enabled only
            // while IsAdresseAusgewählt is true.
            int id = (int)Adresse.SelectedValue;

            string returnValue = null;

            var cmdText = $"select Kundennummer from GBAdresse where ID = {id}";
            // A NULL or non-string customer number becomes null through the as cast, and nothing
            // is appended.
            string kundennummer = GBDB.Instance.CreateCommand(cmdText).ExecuteScalar() as string;
            if (!string.IsNullOrEmpty(kundennummer))
                returnValue = string.Format(ml.ml_string(4850, "KD.NR. {0}"), kundennummer);
            return returnValue;
        }

        private string GetSkontoText()
        {
            string returnValue = null;
            // true.Equals also accepts a Checked value that is not a bool; anything other than
            // true yields null.
            if (true.Equals(checkBoxSkonto.Checked))
                returnValue = string.Format(ml.ml_string(4851, "Skonto {0}"), Skonto.Text.ToString().Replace("=", "/"));
            return returnValue;
        }

        private string GetRechnungsnummerText()
        {
            var selectedItem = Eingangsrechnung.SelectedItem as GBComboBoxEingangsrechnung.ComboItemEingangsrechnung;
            // No invoice, or an empty invoice number, gives null.
            if (selectedItem == null || string.IsNullOrEmpty(selectedItem.Rechnungsnummer))
                return null;

            string returnValue = string.Format(ml.ml_string(4852, "RE.NR. {0}"), selectedItem.Rechnungsnummer);

            return returnValue;
        }

        #region Eingangsrechnung
        /// <summary>
        /// The flag tells Adresse_SelectedIndexChanged that the address change comes from here.
        /// Without it, that handler would clear the invoice that was just picked.
        /// </summary>
        private void Eingangsrechnung_SelectedIndexChanged(object sender, EventArgs e)
        {
            eingangsrechnungselected = true;
            var item = Eingangsrechnung.SelectedItem as GBComboBoxEingangsrechnung.ComboItemEingangsrechnung;
            if (item != null)
            {
                Adresse.SelectedValue = item.Adresse; //triggers a SetSelect() via Adresse_SelectedIndexChanged
                // SetSelect runs here again, so the payee fields are filled even when the address
                // value did not change and raised no event.
                SetSelect(null);

                // Open amounts are negative in the invoice table. The sign is flipped to get a
                // positive transfer amount.
                Betrag.Value = -item.Offen;

                // When no discount applies, the full open amount stays, and Skonto keeps what
                // SetSelect left.
                if (IsKontoFällig(item))
                {
                    ApplySkontoFrom(item);
                }

                // Runs last, so the invoice and customer numbers overwrite the purpose that
                // SetSelect pre-filled.
                SetRechnungsNummerAndKundenNummerToVerwendungszweck();
            }
            else
            {
                // With no invoice, the address is cleared too, and SetSelect(null) then sets the
                // fields for no address.
                Adresse.SelectedValue = null;
                SetSelect(null);
            }

            eingangsrechnungselected = false;
        }

        /// <summary>
        /// Discount applies only if the invoice has one. A due date of DateTime.MinValue counts as
        /// no deadline. Otherwise the discount applies up to and including the due date.
        /// </summary>
        private bool IsKontoFällig(GBComboBoxEingangsrechnung.ComboItemEingangsrechnung item)
        {
            if (item.Skonto != 0)
            {
                // For example, an invoice with Skonto 0.03 still qualifies on its due date and no
                // longer on the day after.
                if (item.Fällig == DateTime.MinValue)
                    return true;
                return DateTime.Now.Date <= item.Fällig;
            }
            return false;
        }

        private void ApplySkontoFrom(GBComboBoxEingangsrechnung.ComboItemEingangsrechnung item)
        {
            // Ticks the discount checkbox, overriding the reset that SetSelect made just before.
            checkBoxSkonto.EditValue = true;
            // item.Skonto is a fraction. For example, 0.02 is shown as "2%".
            Skonto.Text = $"{item.Skonto * 100}%";
            // The manager is refreshed before the net amount is recomputed, so
            // RefreshÜberweisungsbetrag reads the new discount value.
            percentalTextboxManager.RefreshPercentalTextbox();
            RefreshÜberweisungsbetrag();
        }

        /// <summary>
        /// An account that already appears in any stored transfer is treated as a follow-up debit
        /// (RCUR). A new account gets FRST.
        /// </summary>
        private void Konto_Leave(object sender, EventArgs e)
        {
            SequenceType.SelectedItem = ExistKonto() ? rcurItem : frstItem;
        }

        /// <summary>
        /// Counts stored rows with this exact account value; any count above zero means the account
        /// already exists.
        /// </summary>
        private bool ExistKonto()
        {
            var cmdText = @"
select Count(Konto) Anzahl
from GBÜberweisung
WHERe Konto=?";

            var cmd = GBDB.Instance.CreateCommand(cmdText);
            // The Konto value fills the single positional placeholder.
            cmd.Parameters.Add(GBDB.Instance.CreateParameter(Konto.EditValue));
            int anzahl = Convert.ToInt32(cmd.ExecuteScalar());
            return anzahl > 0;
        }
        #endregion

        /// <summary>
        /// Creates all editors and layout items and wires the handlers this class relies on:
        /// textChanged for Empfänger and Verwendungszweck, BetragOderSkonto_TextChanged for Betrag
        /// and Skonto, textBoxRaten_TextChanged for Raten, radio_CheckedChanged for both radios,
        /// and the Adresse, Eingangsrechnung, checkBoxSkonto, Konto.Leave and btnÜbersicht
        /// handlers. Skonto and Überweisungsbetrag start read-only. Both radios share
        /// RadioGroupIndex 1, so they act as one choice.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GBÜberweisungen));
            this.btnÜbersicht = new GBButton();
            this.layoutControl1 = new LayoutControl();
            this.SequenceType = new BaseComboBox();
            this.B2B = new GBCheckBox();
            this.Intervall = new BaseComboBox();
            this.Überweisungsbetrag = new GBCurrencyTextBox();
            this.Verwendungszweck = new GBMultiLineTextBox();
            this.SEPASignature = new GBDateTimePicker();
            this.Datum = new GBDateTimePicker();
            this.Skonto = new GBTextBox();
            this.Raten = new GBIntegerTextBox();
            this.radioLastschrift = new GBRadioButton();
            this.Empfänger = new GBTextBox();
            this.Betrag = new GBCurrencyTextBox();
            this.Eingangsrechnung = new GBComboBoxEingangsrechnung();
            this.Bankleitzahl = new GBComboBoxBlz();
            this.radioÜberweisung = new GBRadioButton();
            this.Adresse = new GBComboBoxAdresse();
            this.checkBoxSkonto = new GBCheckBox();
            this.Konto = new TextEdit();
            this.layoutControlGroup1 = new LayoutControlGroup();
            this.layoutControlGroup2 = new LayoutControlGroup();
            this.layoutControlItem1 = new LayoutControlItem();
            this.layoutControlItemEingangsrechnung = new LayoutControlItem();
            this.layoutControlItem2 = new LayoutControlItem();
            this.layoutControlItem16 = new LayoutControlItem();
            this.layoutControlGroup3 = new LayoutControlGroup();
            this.layoutControlItem4 = new LayoutControlItem();
            this.layoutControlItemEmpfängerPflichtiger = new LayoutControlItem();
            this.layoutControlItem6 = new LayoutControlItem();
            this.emptySpaceItem1 = new EmptySpaceItem();
            this.layoutControlItem7 = new LayoutControlItem();
            this.emptySpaceItem2 = new EmptySpaceItem();
            this.layoutControlGroup6 = new LayoutControlGroup();
            this.layoutControlItem8 = new LayoutControlItem();
            this.layoutControlItem9 = new LayoutControlItem();
            this.layoutControlItem10 = new LayoutControlItem();
            this.layoutControlItem11 = new LayoutControlItem();
            this.layoutControlGroup7 = new LayoutControlGroup();
            this.layoutControlItem12 = new LayoutControlItem();
            this.emptySpaceItem4 = new EmptySpaceItem();
            this.layoutControlGroup4 = new LayoutControlGroup();
            this.layoutControlItem3 = new LayoutControlItem();
            this.layoutControlItem5 = new LayoutControlItem();
            this.layoutControlItem17 = new LayoutControlItem();
            this.emptySpaceItem3 = new EmptySpaceItem();
            this.emptySpaceItem5 = new EmptySpaceItem();
            this.layoutControlGroup8 = new LayoutControlGroup();
            this.layoutControlItem13 = new LayoutControlItem();
            this.layoutControlItem14 = new LayoutControlItem();
            this.layoutControlItem15 = new LayoutControlItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((ISupportInitialize)(this.B2B.Properties)).BeginInit();
            ((ISupportInitialize)(this.radioLastschrift.Properties)).BeginInit();
            ((ISupportInitialize)(this.radioÜberweisung.Properties)).BeginInit();
            ((ISupportInitialize)(this.checkBoxSkonto.Properties)).BeginInit();
            ((ISupportInitialize)(this.Konto.Properties)).BeginInit();
            ((ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItemEingangsrechnung)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem16)).BeginInit();
            ((ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItemEmpfängerPflichtiger)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((ISupportInitialize)(this.layoutControlGroup6)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((ISupportInitialize)(this.layoutControlGroup7)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            ((ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem17)).BeginInit();
            ((ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
            ((ISupportInitialize)(this.layoutControlGroup8)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem13)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem14)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem15)).BeginInit();
            this.SuspendLayout();
            // 
            // btnÜbersicht
            // 
            resources.ApplyResources(this.btnÜbersicht, "btnÜbersicht");
            this.btnÜbersicht.Appearance.Options.UseTextOptions = true;
            this.btnÜbersicht.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            this.btnÜbersicht.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.btnÜbersicht.Name = "btnÜbersicht";
            this.btnÜbersicht.StyleController = this.layoutControl1;
            this.btnÜbersicht.UseVisualStyleBackColor = false;
            this.btnÜbersicht.Click += new EventHandler(this.btnÜbersicht_Click);
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.SequenceType);
            this.layoutControl1.Controls.Add(this.B2B);
            this.layoutControl1.Controls.Add(this.btnÜbersicht);
            this.layoutControl1.Controls.Add(this.Intervall);
            this.layoutControl1.Controls.Add(this.Überweisungsbetrag);
            this.layoutControl1.Controls.Add(this.Verwendungszweck);
            this.layoutControl1.Controls.Add(this.SEPASignature);
            this.layoutControl1.Controls.Add(this.Datum);
            this.layoutControl1.Controls.Add(this.Skonto);
            this.layoutControl1.Controls.Add(this.Raten);
            this.layoutControl1.Controls.Add(this.radioLastschrift);
            this.layoutControl1.Controls.Add(this.Empfänger);
            this.layoutControl1.Controls.Add(this.Betrag);
            this.layoutControl1.Controls.Add(this.Eingangsrechnung);
            this.layoutControl1.Controls.Add(this.Bankleitzahl);
            this.layoutControl1.Controls.Add(this.radioÜberweisung);
            this.layoutControl1.Controls.Add(this.Adresse);
            this.layoutControl1.Controls.Add(this.checkBoxSkonto);
            this.layoutControl1.Controls.Add(this.Konto);
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(633, 498, 250, 350);
            this.layoutControl1.OptionsFocus.AllowFocusGroups = false;
            this.layoutControl1.OptionsFocus.AllowFocusReadonlyEditors = false;
            this.layoutControl1.OptionsFocus.EnableAutoTabOrder = false;
            this.layoutControl1.OptionsSerialization.DiscardOldItems = true;
            this.layoutControl1.Root = this.layoutControlGroup1;
            // 
            // SequenceType
            // 
            this.SequenceType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.SequenceType.FormattingEnabled = true;
            resources.ApplyResources(this.SequenceType, "SequenceType");
            this.SequenceType.Name = "SequenceType";
            // 
            // B2B
            // 
            this.B2B.AutoSizeInLayoutControl = true;
            this.B2B.Checked = false;
            resources.ApplyResources(this.B2B, "B2B");
            this.B2B.Name = "B2B";
            this.B2B.Properties.Appearance.Options.UseTextOptions = true;
            this.B2B.Properties.Caption = resources.GetString("B2B.Properties.Caption");
            this.B2B.Properties.ValueGrayed = false;
            this.B2B.StyleController = this.layoutControl1;
            this.B2B.ThreeState = false;
            this.B2B.UseVisualStyleBackColor = true;
            // 
            // Intervall
            // 
            this.Intervall.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.Intervall, "Intervall");
            this.Intervall.Name = "Intervall";
            // 
            // Überweisungsbetrag
            // 
            this.Überweisungsbetrag.Format = "C";
            resources.ApplyResources(this.Überweisungsbetrag, "Überweisungsbetrag");
            this.Überweisungsbetrag.Name = "Überweisungsbetrag";
            this.Überweisungsbetrag.PromptForeColor = SystemColors.ControlDark;
            this.Überweisungsbetrag.ReadOnly = true;
            this.Überweisungsbetrag.TabStop = false;
            // 
            // Verwendungszweck
            // 
            resources.ApplyResources(this.Verwendungszweck, "Verwendungszweck");
            this.Verwendungszweck.CharacterCasing = CharacterCasing.Upper;
            this.Verwendungszweck.Name = "Verwendungszweck";
            this.Verwendungszweck.PromptForeColor = SystemColors.ControlDark;
            this.Verwendungszweck.TextChanged += new EventHandler(this.textChanged);
            // 
            // SEPASignature
            // 
            resources.ApplyResources(this.SEPASignature, "SEPASignature");
            this.SEPASignature.Name = "SEPASignature";
            this.SEPASignature.StyleController = this.layoutControl1;
            // 
            // Datum
            // 
            resources.ApplyResources(this.Datum, "Datum");
            this.Datum.Name = "Datum";
            this.Datum.StyleController = this.layoutControl1;
            // 
            // Skonto
            // 
            resources.ApplyResources(this.Skonto, "Skonto");
            this.Skonto.Name = "Skonto";
            this.Skonto.PromptForeColor = SystemColors.ControlDark;
            this.Skonto.ReadOnly = true;
            this.Skonto.TextChanged += new EventHandler(this.BetragOderSkonto_TextChanged);
            // 
            // Raten
            // 
            resources.ApplyResources(this.Raten, "Raten");
            this.Raten.Name = "Raten";
            this.Raten.PromptForeColor = SystemColors.ControlDark;
            this.Raten.TextChanged += new EventHandler(this.textBoxRaten_TextChanged);
            // 
            // radioLastschrift
            // 
            resources.ApplyResources(this.radioLastschrift, "radioLastschrift");
            this.radioLastschrift.Name = "radioLastschrift";
            this.radioLastschrift.Properties.Caption = resources.GetString("radioLastschrift.Properties.Caption");
            this.radioLastschrift.Properties.CheckStyle = CheckStyles.Radio;
            this.radioLastschrift.Properties.RadioGroupIndex = 1;
            this.radioLastschrift.StyleController = this.layoutControl1;
            this.radioLastschrift.TabStop = false;
            this.radioLastschrift.CheckedChanged += new EventHandler(this.radio_CheckedChanged);
            // 
            // Empfänger
            // 
            this.Empfänger.CharacterCasing = CharacterCasing.Upper;
            resources.ApplyResources(this.Empfänger, "Empfänger");
            this.Empfänger.Name = "Empfänger";
            this.Empfänger.PromptForeColor = SystemColors.ControlDark;
            this.Empfänger.TextChanged += new EventHandler(this.textChanged);
            // 
            // Betrag
            // 
            this.Betrag.Format = "C";
            resources.ApplyResources(this.Betrag, "Betrag");
            this.Betrag.Name = "Betrag";
            this.Betrag.PromptForeColor = SystemColors.ControlDark;
            this.Betrag.TextChanged += new EventHandler(this.BetragOderSkonto_TextChanged);
            // 
            // Eingangsrechnung
            // 
            this.Eingangsrechnung.FormattingEnabled = true;
            resources.ApplyResources(this.Eingangsrechnung, "Eingangsrechnung");
            this.Eingangsrechnung.Name = "Eingangsrechnung";
            this.Eingangsrechnung.SelectedIndexChanged += new EventHandler(this.Eingangsrechnung_SelectedIndexChanged);
            // 
            // Bankleitzahl
            // 
            resources.ApplyResources(this.Bankleitzahl, "Bankleitzahl");
            this.Bankleitzahl.Name = "Bankleitzahl";
            this.Bankleitzahl.Numeric = true;
            // 
            // radioÜberweisung
            // 
            resources.ApplyResources(this.radioÜberweisung, "radioÜberweisung");
            this.radioÜberweisung.Name = "radioÜberweisung";
            this.radioÜberweisung.Properties.Caption = resources.GetString("radioÜberweisung.Properties.Caption");
            this.radioÜberweisung.Properties.CheckStyle = CheckStyles.Radio;
            this.radioÜberweisung.Properties.RadioGroupIndex = 1;
            this.radioÜberweisung.StyleController = this.layoutControl1;
            this.radioÜberweisung.CheckedChanged += new EventHandler(this.radio_CheckedChanged);
            // 
            // Adresse
            // 
            resources.ApplyResources(this.Adresse, "Adresse");
            this.Adresse.Name = "Adresse";
            this.Adresse.SelectedIndexChanged += new EventHandler(this.Adresse_SelectedIndexChanged);
            // 
            // checkBoxSkonto
            // 
            this.checkBoxSkonto.AutoSizeInLayoutControl = true;
            this.checkBoxSkonto.Checked = false;
            resources.ApplyResources(this.checkBoxSkonto, "checkBoxSkonto");
            this.checkBoxSkonto.Name = "checkBoxSkonto";
            this.checkBoxSkonto.Properties.Appearance.Options.UseTextOptions = true;
            this.checkBoxSkonto.Properties.Caption = resources.GetString("checkBoxSkonto.Properties.Caption");
            this.checkBoxSkonto.Properties.ValueGrayed = false;
            this.checkBoxSkonto.StyleController = this.layoutControl1;
            this.checkBoxSkonto.ThreeState = false;
            this.checkBoxSkonto.UseVisualStyleBackColor = false;
            this.checkBoxSkonto.CheckedChanged += new EventHandler(this.checkSkonto_CheckedChanged);
            // 
            // Konto
            // 
            resources.ApplyResources(this.Konto, "Konto");
            this.Konto.Name = "Konto";
            this.Konto.StyleController = this.layoutControl1;
            this.Konto.Leave += new EventHandler(this.Konto_Leave);
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
            this.layoutControlGroup2,
            this.layoutControlGroup3,
            this.emptySpaceItem2,
            this.layoutControlGroup6,
            this.layoutControlGroup7,
            this.emptySpaceItem4,
            this.layoutControlGroup4,
            this.layoutControlGroup8});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new Size(967, 816);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            resources.ApplyResources(this.layoutControlGroup2, "layoutControlGroup2");
            this.layoutControlGroup2.GroupBordersVisible = false;
            this.layoutControlGroup2.Items.AddRange(new BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItemEingangsrechnung,
            this.layoutControlItem2,
            this.layoutControlItem16});
            this.layoutControlGroup2.Location = new Point(0, 0);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Size = new Size(621, 49);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.radioÜberweisung;
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.Location = new Point(0, 24);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new Size(108, 25);
            this.layoutControlItem1.TextSize = new Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItemEingangsrechnung
            // 
            this.layoutControlItemEingangsrechnung.Control = this.Eingangsrechnung;
            resources.ApplyResources(this.layoutControlItemEingangsrechnung, "layoutControlItemEingangsrechnung");
            this.layoutControlItemEingangsrechnung.Location = new Point(108, 24);
            this.layoutControlItemEingangsrechnung.Name = "layoutControlItemEingangsrechnung";
            this.layoutControlItemEingangsrechnung.Size = new Size(392, 25);
            this.layoutControlItemEingangsrechnung.TextSize = new Size(103, 13);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.radioLastschrift;
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.Location = new Point(0, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new Size(500, 24);
            this.layoutControlItem2.TextSize = new Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem16
            // 
            this.layoutControlItem16.Control = this.btnÜbersicht;
            resources.ApplyResources(this.layoutControlItem16, "layoutControlItem16");
            this.layoutControlItem16.Location = new Point(500, 0);
            this.layoutControlItem16.Name = "layoutControlItem16";
            this.layoutControlItem16.Size = new Size(121, 49);
            this.layoutControlItem16.TextSize = new Size(0, 0);
            this.layoutControlItem16.TextVisible = false;
            // 
            // layoutControlGroup3
            // 
            resources.ApplyResources(this.layoutControlGroup3, "layoutControlGroup3");
            this.layoutControlGroup3.Items.AddRange(new BaseLayoutItem[] {
            this.layoutControlItem4,
            this.layoutControlItemEmpfängerPflichtiger,
            this.layoutControlItem6,
            this.emptySpaceItem1,
            this.layoutControlItem7});
            this.layoutControlGroup3.Location = new Point(0, 49);
            this.layoutControlGroup3.Name = "layoutControlGroup3";
            this.layoutControlGroup3.Size = new Size(621, 143);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.Adresse;
            resources.ApplyResources(this.layoutControlItem4, "layoutControlItem4");
            this.layoutControlItem4.Location = new Point(0, 0);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new Size(597, 25);
            this.layoutControlItem4.TextSize = new Size(103, 13);
            // 
            // layoutControlItemEmpfängerPflichtiger
            // 
            this.layoutControlItemEmpfängerPflichtiger.Control = this.Empfänger;
            resources.ApplyResources(this.layoutControlItemEmpfängerPflichtiger, "layoutControlItemEmpfängerPflichtiger");
            this.layoutControlItemEmpfängerPflichtiger.Location = new Point(0, 25);
            this.layoutControlItemEmpfängerPflichtiger.Name = "layoutControlItemEmpfängerPflichtiger";
            this.layoutControlItemEmpfängerPflichtiger.Size = new Size(597, 24);
            this.layoutControlItemEmpfängerPflichtiger.TextSize = new Size(103, 13);
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.Konto;
            resources.ApplyResources(this.layoutControlItem6, "layoutControlItem6");
            this.layoutControlItem6.Location = new Point(0, 49);
            this.layoutControlItem6.MaxSize = new Size(407, 24);
            this.layoutControlItem6.MinSize = new Size(407, 24);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new Size(407, 24);
            this.layoutControlItem6.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem6.TextSize = new Size(103, 13);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem1, "emptySpaceItem1");
            this.emptySpaceItem1.Location = new Point(407, 49);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new Size(190, 49);
            this.emptySpaceItem1.TextSize = new Size(0, 0);
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.Bankleitzahl;
            resources.ApplyResources(this.layoutControlItem7, "layoutControlItem7");
            this.layoutControlItem7.Location = new Point(0, 73);
            this.layoutControlItem7.MaxSize = new Size(407, 25);
            this.layoutControlItem7.MinSize = new Size(407, 25);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new Size(407, 25);
            this.layoutControlItem7.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem7.TextSize = new Size(103, 13);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem2, "emptySpaceItem2");
            this.emptySpaceItem2.Location = new Point(0, 748);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new Size(621, 48);
            this.emptySpaceItem2.TextSize = new Size(0, 0);
            // 
            // layoutControlGroup6
            // 
            resources.ApplyResources(this.layoutControlGroup6, "layoutControlGroup6");
            this.layoutControlGroup6.Items.AddRange(new BaseLayoutItem[] {
            this.layoutControlItem8,
            this.layoutControlItem9,
            this.layoutControlItem10,
            this.layoutControlItem11});
            this.layoutControlGroup6.Location = new Point(0, 310);
            this.layoutControlGroup6.Name = "layoutControlGroup6";
            this.layoutControlGroup6.Size = new Size(320, 118);
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.Betrag;
            resources.ApplyResources(this.layoutControlItem8, "layoutControlItem8");
            this.layoutControlItem8.Location = new Point(0, 0);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Size = new Size(296, 24);
            this.layoutControlItem8.TextSize = new Size(103, 13);
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.checkBoxSkonto;
            resources.ApplyResources(this.layoutControlItem9, "layoutControlItem9");
            this.layoutControlItem9.Location = new Point(0, 24);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Size = new Size(139, 24);
            this.layoutControlItem9.TextSize = new Size(103, 13);
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.Skonto;
            resources.ApplyResources(this.layoutControlItem10, "layoutControlItem10");
            this.layoutControlItem10.Location = new Point(139, 24);
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.Size = new Size(157, 24);
            this.layoutControlItem10.TextSize = new Size(0, 0);
            this.layoutControlItem10.TextVisible = false;
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.Control = this.Überweisungsbetrag;
            resources.ApplyResources(this.layoutControlItem11, "layoutControlItem11");
            this.layoutControlItem11.Location = new Point(0, 48);
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.Size = new Size(296, 25);
            this.layoutControlItem11.TextSize = new Size(103, 13);
            // 
            // layoutControlGroup7
            // 
            resources.ApplyResources(this.layoutControlGroup7, "layoutControlGroup7");
            this.layoutControlGroup7.Items.AddRange(new BaseLayoutItem[] {
            this.layoutControlItem12});
            this.layoutControlGroup7.Location = new Point(0, 428);
            this.layoutControlGroup7.Name = "layoutControlGroup7";
            this.layoutControlGroup7.Size = new Size(621, 320);
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.Control = this.Verwendungszweck;
            resources.ApplyResources(this.layoutControlItem12, "layoutControlItem12");
            this.layoutControlItem12.Location = new Point(0, 0);
            this.layoutControlItem12.MaxSize = new Size(597, 0);
            this.layoutControlItem12.MinSize = new Size(597, 24);
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.layoutControlItem12.Size = new Size(597, 275);
            this.layoutControlItem12.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem12.TextLocation = Locations.Top;
            this.layoutControlItem12.TextSize = new Size(0, 0);
            this.layoutControlItem12.TextVisible = false;
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem4, "emptySpaceItem4");
            this.emptySpaceItem4.Location = new Point(621, 0);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new Size(326, 796);
            this.emptySpaceItem4.TextSize = new Size(0, 0);
            // 
            // layoutControlGroup4
            // 
            resources.ApplyResources(this.layoutControlGroup4, "layoutControlGroup4");
            this.layoutControlGroup4.Items.AddRange(new BaseLayoutItem[] {
            this.layoutControlItem3,
            this.layoutControlItem5,
            this.layoutControlItem17,
            this.emptySpaceItem3,
            this.emptySpaceItem5});
            this.layoutControlGroup4.Location = new Point(0, 192);
            this.layoutControlGroup4.Name = "layoutControlGroup4";
            this.layoutControlGroup4.Size = new Size(621, 118);
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.B2B;
            resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
            this.layoutControlItem3.Location = new Point(0, 0);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new Size(210, 24);
            this.layoutControlItem3.TextSize = new Size(103, 13);
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.SequenceType;
            resources.ApplyResources(this.layoutControlItem5, "layoutControlItem5");
            this.layoutControlItem5.Location = new Point(0, 48);
            this.layoutControlItem5.MaxSize = new Size(326, 25);
            this.layoutControlItem5.MinSize = new Size(326, 25);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new Size(326, 25);
            this.layoutControlItem5.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem5.TextSize = new Size(103, 13);
            // 
            // layoutControlItem17
            // 
            this.layoutControlItem17.Control = this.SEPASignature;
            resources.ApplyResources(this.layoutControlItem17, "layoutControlItem17");
            this.layoutControlItem17.Location = new Point(0, 24);
            this.layoutControlItem17.MaxSize = new Size(210, 24);
            this.layoutControlItem17.MinSize = new Size(210, 24);
            this.layoutControlItem17.Name = "layoutControlItem17";
            this.layoutControlItem17.Size = new Size(210, 24);
            this.layoutControlItem17.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem17.TextSize = new Size(103, 13);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem3, "emptySpaceItem3");
            this.emptySpaceItem3.Location = new Point(326, 0);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new Size(271, 73);
            this.emptySpaceItem3.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem5
            // 
            this.emptySpaceItem5.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem5, "emptySpaceItem5");
            this.emptySpaceItem5.Location = new Point(210, 0);
            this.emptySpaceItem5.Name = "emptySpaceItem5";
            this.emptySpaceItem5.Size = new Size(116, 48);
            this.emptySpaceItem5.TextSize = new Size(0, 0);
            // 
            // layoutControlGroup8
            // 
            resources.ApplyResources(this.layoutControlGroup8, "layoutControlGroup8");
            this.layoutControlGroup8.Items.AddRange(new BaseLayoutItem[] {
            this.layoutControlItem13,
            this.layoutControlItem14,
            this.layoutControlItem15});
            this.layoutControlGroup8.Location = new Point(320, 310);
            this.layoutControlGroup8.Name = "layoutControlGroup8";
            this.layoutControlGroup8.Size = new Size(301, 118);
            // 
            // layoutControlItem13
            // 
            this.layoutControlItem13.Control = this.Raten;
            resources.ApplyResources(this.layoutControlItem13, "layoutControlItem13");
            this.layoutControlItem13.Location = new Point(0, 0);
            this.layoutControlItem13.Name = "layoutControlItem13";
            this.layoutControlItem13.Size = new Size(277, 24);
            this.layoutControlItem13.TextSize = new Size(103, 13);
            // 
            // layoutControlItem14
            // 
            this.layoutControlItem14.Control = this.Datum;
            resources.ApplyResources(this.layoutControlItem14, "layoutControlItem14");
            this.layoutControlItem14.Location = new Point(0, 24);
            this.layoutControlItem14.Name = "layoutControlItem14";
            this.layoutControlItem14.Size = new Size(277, 24);
            this.layoutControlItem14.TextSize = new Size(103, 13);
            // 
            // layoutControlItem15
            // 
            this.layoutControlItem15.Control = this.Intervall;
            resources.ApplyResources(this.layoutControlItem15, "layoutControlItem15");
            this.layoutControlItem15.Location = new Point(0, 48);
            this.layoutControlItem15.Name = "layoutControlItem15";
            this.layoutControlItem15.Size = new Size(277, 25);
            this.layoutControlItem15.TextSize = new Size(103, 13);
            // 
            // GBÜberweisungen
            // 
            this.Controls.Add(this.layoutControl1);
            this.Name = "GBÜberweisungen";
            resources.ApplyResources(this, "$this");
            ((ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((ISupportInitialize)(this.B2B.Properties)).EndInit();
            ((ISupportInitialize)(this.radioLastschrift.Properties)).EndInit();
            ((ISupportInitialize)(this.radioÜberweisung.Properties)).EndInit();
            ((ISupportInitialize)(this.checkBoxSkonto.Properties)).EndInit();
            ((ISupportInitialize)(this.Konto.Properties)).EndInit();
            ((ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((ISupportInitialize)(this.layoutControlItemEingangsrechnung)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem16)).EndInit();
            ((ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((ISupportInitialize)(this.layoutControlItemEmpfängerPflichtiger)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((ISupportInitialize)(this.layoutControlGroup6)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((ISupportInitialize)(this.layoutControlGroup7)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem12)).EndInit();
            ((ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((ISupportInitialize)(this.layoutControlGroup4)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem17)).EndInit();
            ((ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((ISupportInitialize)(this.emptySpaceItem5)).EndInit();
            ((ISupportInitialize)(this.layoutControlGroup8)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem13)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem14)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem15)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
