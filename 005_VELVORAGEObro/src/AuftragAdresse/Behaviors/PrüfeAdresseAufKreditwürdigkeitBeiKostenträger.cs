/*
 * Watches the order-address table and checks an address's credit whenever a cost-bearer address
 * type (Kostenträger) would be newly tied to an address. The check runs on a change to #Adresse
 * while the row's types already include the cost bearer, or on a change to Adresstypen that adds
 * it. Two checks run in turn: the credit limit against the open amount, then overdue invoices.
 * Each shows a Yes/No warning. If the user answers No, the proposed value is replaced by the
 * current one, so the edit has no effect. Checking can be switched off through ValidateActive or
 * the KostenträgerPrüfen setting.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Windows.Forms;
using VELVORA.Core.Data;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.AuftragAdresse.Behaviors;

internal class PrüfeAdresseAufKreditwürdigkeitBeiKostenträger
{
    /// <summary>
    /// One row per address with its Kreditrahmen and the sum of booking amounts over all its
    /// invoices, reached through GBVorgang. The left join keeps addresses with no bookings, and
    /// ISNULL then gives 0. The address id is bound to the ? parameter.
    /// </summary>
    private const string select =
            "\r\nSelect Kreditrahmen, ISNULL(offen,0) offen\r\n" +
            "from GBAdresse\r\n" +
            "left join\r\n" +
            "(\r\n" +
            "\tselect GBVorgang.#Adresse, sum(GBBuchung.betrag) offen\r\n" +
            "\tfrom GBBuchung\r\n" +
            "\tjoin GBRechnung on GBBuchung.#Rechnung=GBRechnung.ID\r\n" +
            "\tjoin GBVorgang on GBRechnung.#Vorgang=GBVorgang.ID\r\n" +
            "\tgroup by GBVorgang.#Adresse\r\n" +
            ") t on #Adresse=ID\r\n" +
            "where ID=?\r\n";

    private readonly string kostenträgerKurzname;
    private DataTable table;
    /// <summary>
    /// The address type with ID 4. Its Kurzname is read once in the constructor, and IsKostenträger
    /// accepts both the id text and that name.
    /// </summary>
    private readonly int kostenträgerId = 4; // Kostenträger

    public PrüfeAdresseAufKreditwürdigkeitBeiKostenträger()
    {
        this.kostenträgerKurzname = GetKostenträgerKurzname();
    }

    public void Subscribe(DataTable table)
    {
        this.table = table;
        Unsubscribe();
        SubscribeToTable(table);
    }

    public bool ValidateActive = true;

    private void SubscribeToTable(DataTable table)
    {
        if (this.table == null)
        {
            return;
        }
        table.ColumnChanging += GBAuftragAdresseListe_ColumnChanging;
    }

    public void Unsubscribe()
    {
        if (table == null)
        {
            return;
        }
        table.ColumnChanging -= GBAuftragAdresseListe_ColumnChanging;
    }

    private void GBAuftragAdresseListe_ColumnChanging(object sender, DataColumnChangeEventArgs e)
    {
        if (!ValidateActive) return;   // Ist die Prüfung aktiv ?
        if (!GEObüroMain.GBEinstellungen.KostenträgerPrüfen) return;
        if (e.Row.RowState == DataRowState.Deleted) return;

        if (e.Column.ColumnName != "#Adresse" && e.Column.ColumnName != "Adresstypen")
            return;

        // Adresstypen is a whitespace-separated list. A null cell becomes an empty string and
        // yields no cost-bearer match.
        string adresstypen = e.Row["Adresstypen"].ToString();
        bool adresstypenKostenträger = adresstypen.Split().Any(s => IsKostenträger(s));

        string changedAdresstypen = adresstypen;
        object changedAdresse = e.Row["#Adresse"];
        switch (e.Column.ColumnName)
        {
            case "#Adresse":
                // Changing the address only matters while the row is already a cost bearer. The
                // new address is then the one to check.
                if (!adresstypenKostenträger)
                    return;
                changedAdresse = e.ProposedValue; // Adresse wird geändert
                break;
            case "Adresstypen":
                // If the row was a cost bearer already, editing its types adds nothing new to
                // check. Otherwise the proposed type list is what gets tested.
                if (adresstypenKostenträger)
                    return;
                changedAdresstypen = e.ProposedValue?.ToString(); // Adresstypen wird geändert
                break;
        }

        // Only an integer address id is checked, so a DBNull address skips all checks.
        if (changedAdresse is int id)
        {
            if (!string.IsNullOrEmpty(changedAdresstypen))
            {
                foreach (string kurzname in changedAdresstypen.Split())
                {
                    if (IsKostenträger(kurzname)) // Kostenträger Adresstyp
                    {
                        // With a zero amount, the credit test compares the limit against the open
                        // sum alone. The overdue-invoice query runs only if the first check lets
                        // the edit through.
                        if (KreditÜberschritten(id, 0) || RechnungsvorgängeÜberschritten(id))
                        {
                            RejectValues(e);
                            return;
                        }
                        // One cost-bearer entry is enough, so the loop stops after the first
                        // match.
                        break;
                    }
                }
            }
        }
    }

    private bool IsKostenträger(string s)
    {
        return s == "4" || s == kostenträgerKurzname;
    }

    /// <summary>
    /// Writing the row's current value into ProposedValue makes the column change store the old
    /// value again.
    /// </summary>
    private void RejectValues(DataColumnChangeEventArgs e)
    {
        switch (e.Column.ColumnName)
        {
            case "#Adresse":
                e.ProposedValue = e.Row["#Adresse"];
                break;
            case "Adresstypen":
                e.ProposedValue = e.Row["Adresstypen"];
                break;
        }
    }

    private string GetKostenträgerKurzname()
    {
        return GBDB.Instance.ExecuteScalar<string>($"SELECT Kurzname FROM GBAdresstyp WHERE ID={kostenträgerId}");
    }

    /// <summary>
    /// Returns true only when the limit is exceeded and the user answers No, which means the edit
    /// should stop. For example, a limit of 1000 with 900 open and betrag 0 gives 1000 &lt; 900,
    /// which is false, so there is no dialog and the method returns false. With 1200 open the
    /// dialog appears.
    /// </summary>
    public static bool KreditÜberschritten(int id, decimal betrag)
    {
        OleDbCommand command = GBDB.Instance.CreateCommand(select);
        command.Parameters.Add(GBDB.Instance.CreateParameter(id));
        using (OleDbDataReader reader = command.ExecuteReader())
        {
            if (reader.Read())
            {
                // A null Kreditrahmen means no limit, and the method returns false.
                if (!reader.IsDBNull(0))
                {
                    decimal kredit = (decimal)reader[0];
                    decimal offen = (decimal)reader[1];
                    reader.Close();
                    if (kredit < offen + betrag)
                    {
                        string msg = ml.ml_string(2185, "Der Kunde hat seinen Kreditrahmen überschritten.");
                        // Users with the Keine_Geldbeträge right see the warning without amounts.
                        if (!GEObüroMain.meineRechte.Keine_Geldbeträge)
                        {
                            msg += string.Format(ml.ml_string(4118, "\nbisher offen {0}"), offen.ToString("c"));
                            if (betrag > 0)
                            {
                                msg += string.Format(ml.ml_string(2187, " + neu {0}"), betrag.ToString("c"));
                                msg += string.Format(ml.ml_string(2188, " = gesamt {0}"), (offen + betrag).ToString("c"));
                            }
                            msg += string.Format(ml.ml_string(4115, "\nKreditrahmen {0}"), kredit.ToString("c"));
                            msg += string.Format(ml.ml_string(4114, "\nÜberziehung = {0}"), (offen + betrag - kredit).ToString("c"));
                        }
                        msg += ml.ml_string(4113, "\n\nSoll die Bearbeitung dennoch fortgesetzt werden ?");
                        return DialogResult.No == MessageBox.Show(msg, ml.ml_string(2192, "Kreditrahmen überschritten"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    }
                }
            }
        }
        return false;
    }

    public bool RechnungsvorgängeÜberschritten(int id)
    {
        // Sums the booking amounts of the address's open Vorgänge of kinds 2, 3 and 4 whose Frist
        // lies before the current time in Central European time. This local string hides the class
        // constant of the same name.
        string select = string.Format(
@"select SUM(betrag) from GBVorgang
join gbrechnung on gbrechnung.#vorgang = gbvorgang.id
join GBBuchung on gbbuchung.#rechnung = GBRechnung.ID
where #Vorgangsart in (2,3,4) and Ende is null and Frist<CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') and #adresse = {0}", id);
        // A null sum or a sum of zero is not an overdue amount. In that case there is no dialog
        // and the method returns false.
        if (GBDB.Instance.CreateCommand(select).ExecuteScalar() is decimal betrag && betrag > 0)
        {
            string msg = ml.ml_string(4685, "Zu dem Kunden existieren überschrittene Rechnungen.") +
                  (GEObüroMain.meineRechte.Keine_Geldbeträge ? "" : string.Format(ml.ml_string(4686, "\n\nGesamtbetrag: {0}"), betrag.ToString("c"))) +
                  ml.ml_string(4687, "\n\nSoll die Bearbeitung dennoch fortgesetzt werden?");
            return DialogResult.No == MessageBox.Show(msg, ml.ml_string(4688, "Rechnungen überschritten"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
        }
        return false;
    }
}
