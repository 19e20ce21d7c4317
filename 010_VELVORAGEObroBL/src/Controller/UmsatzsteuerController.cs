/*
 * Runs the VAT change wizard. It loads the account table, lets the user shift and verify new
 * account numbers, and on completion moves the current VAT rates to the old ones and the new ones
 * to current, then rotates the account number columns. The konto repository's DataTable is the
 * state all methods read and change. Its row and column errors carry validation results to the
 * view. ViewModel must be set before Init, which copies the rates and loads the table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VELVORA.Core.Contracts;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.BL.ViewModel;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.DAL;

namespace VELVORA.GEObüro.BL.Controller;

public class UmsatzsteuerController : IUmsatzsteuerController
{
    private readonly IGEObüroEinstellungen einstellungen;

    private readonly IKontoRepository kontoRepository;
    private readonly Func<bool> isBSFibuAktiv;
    private readonly Lazy<IUserCommunicator> userCommunicator;

    public UmsatzsteuerController(IGEObüroEinstellungen einstellungen, IKontoRepository kontoRepository,
                                    Func<bool> isBSFibuAktiv,  Lazy<IUserCommunicator> userCommunicator)
    {
        this.userCommunicator = userCommunicator;
        this.isBSFibuAktiv = isBSFibuAktiv;
        this.kontoRepository = kontoRepository;
        this.einstellungen = einstellungen;
        // When isBSFibuAktiv returns true and unposted invoices exist, construction throws, so no
        // controller exists until those invoices are evaluated.
        if (isBSFibuAktiv() && kontoRepository.ExistUngebuchteRechnungen())
        {
            throw new ApplicationException(
                "Es existieren noch ungebuchte Rechnungen mit altem Ust-Satz!\r\n\r\nBitte öffnen Sie das Rechnungsbuch und werten Sie den entsprechenden Zeitraum durch Klick auf 'Speichern' aus.\r\nDanach kann die Umsatzsteueränderung durchgeführt werden.");
        }
    }

    public UmsatzsteuerWizardViewModel ViewModel { get; set; }

    public void Init()
    {
        ViewModel.Umsatzsteuer = einstellungen.Umsatzsteuer;
        ViewModel.UmsatzsteuerAlt = einstellungen.UmsatzsteuerAlt;
        ViewModel.UmsatzsteuerErmäßigt = einstellungen.UmsatzsteuerErmäßigt;
        ViewModel.UmsatzsteuerErmäßigtAlt = einstellungen.UmsatzsteuerErmäßigtAlt;
        ViewModel.ChangeKontonummern = isBSFibuAktiv();
        kontoRepository.Load();
        ViewModel.DataSourceKontonummern = kontoRepository.DataTable;
    }

    public void ChangeKontonummer(int offset, DataRow[] rows)
    {
        // BeginLoadData suspends notifications, index upkeep and constraints until EndLoadData,
        // which checks the constraints again.
        kontoRepository.DataTable.BeginLoadData();
        var changedRows = new List<DataRow>(rows);
        var possibleNumbers = new List<int>();
        // Collects the new numbers of rows outside the selection; clashes are checked only against
        // these.
        foreach (DataRow row in kontoRepository.DataTable.Rows)
        {
            if (!changedRows.Contains(row))
            {
                if (row["KontonummerNeu"] is int kontoNummer)
                {
                    possibleNumbers.Add(kontoNummer);
                }
            }
        }
        foreach (DataRow row in rows)
        {
            var oldNumer = row["Kontonummer"] as int?;
            row.SetColumnError("KontonummerNeu", null);
            if (oldNumer.HasValue)
            {
                // Example: offset 100 moves account 8400 to 8500. If an unselected row already has
                // 8500 as its new number, the row keeps its value and gets a column error instead.
                var newNumber = oldNumer.Value + offset;
                if (!possibleNumbers.Contains(newNumber))
                {
                    row["KontonummerNeu"] = newNumber;
                }
                else
                {
                    row.SetColumnError(
                        "KontonummerNeu", $"Die Nummer '{newNumber}' konnte nicht zugewiesen werden, da sie bereits verwendet wird.");
                }
            }
        }
        kontoRepository.DataTable.EndLoadData();
    }

    public void ChangeUmsatzsteuer()
    {
        // The callback rolls the rates: the new rates become current, the current ones become old,
        // and then invoices are marked for the old rate.
        kontoRepository.SaveItem = () =>
        {
            einstellungen.Umsatzsteuer = ViewModel.UmsatzsteuerNeu;
            einstellungen.UmsatzsteuerErmäßigt = ViewModel.UmsatzsteuerErmäßigtNeu;
            einstellungen.UmsatzsteuerAlt = ViewModel.Umsatzsteuer;
            einstellungen.UmsatzsteuerErmäßigtAlt = ViewModel.UmsatzsteuerErmäßigt;
            kontoRepository.MarkRechnungenWithUstAlt();
        };
        // Switching back happens only when account numbers may be changed and the user chose to
        // switch; otherwise the new numbers are copied into place.
        if (ViewModel.ChangeKontonummern && ViewModel.SwitchKontonummern)
            SwitchKontonummern();
        else
            CopyKontonummern();

        kontoRepository.Save();
    }

    public void HandleExexption(Exception ex)
    {
        // Only a ConstraintException gets a message to the user here; other exceptions produce
        // none.
        if (ex is ConstraintException)
        {
            userCommunicator.Value.Error("Umsatzsteueränderungs-Assistent",
                "In der Spalte 'Kontonummer' im Kontenplan soll eine Nummer mehrfach verwendet werden.\r\n\r\n" +
                "Korrigieren Sie die Kontonummern im Kontoplan.\r\n" +
                "Die Kontonummern der alten Umsatzsteuer werden in die Kontonummernspalte der aktuellen Umsatzsteuer kopiert. Dort müssen die Kontonummern dann eindeutig sein.\r\n" +
                "Suchen Sie nach Zeilen in denen keine Kontonummer für die alte Umsatzsteuer definiert wurde. In diesem Fall wird die Kontonummer der aktuellen Umsatzsteuer beibehalten.\r\n" +
                "Ergänzen Sie bei Bedarf die leeren Kontonummernfelder in der Spalte für die alte Umsatzsteuer.\r\n\r\n" +
                "Die Umsatzsteuerumstellung wird abgebrochen. Es fand keine Datenänderung statt.", ex);
        }
    }

    private void CopyKontonummern()
    {
        foreach (DataRow row in kontoRepository.DataTable.Rows)
        {
            // Example: Kontonummer 8400 and KontonummerNeu 8410 become Kontonummer_alt 8400 and
            // Kontonummer 8410.
            row["Kontonummer_alt"] = row["Kontonummer"];
            row["Kontonummer"] = row["KontonummerNeu"];
        }
    }

    private void SwitchKontonummern()
    {
        kontoRepository.DataTable.BeginLoadData();
        foreach (DataRow row in kontoRepository.DataTable.Rows)
        {
            // Rows without an old number reuse the current one; the cast throws when Kontonummer
            // is empty too.
            if (!(row["Kontonummer_alt"] is int number))
            {
                number = (int)row["Kontonummer"];
            }
            // Example: old 8300 and current 8400 end as KontonummerNeu 8300, Kontonummer_alt 8400
            // and Kontonummer 8300.
            row["KontonummerNeu"] = number;
            row["Kontonummer_alt"] = row["Kontonummer"];
            row["Kontonummer"] = row["KontonummerNeu"];
        }
        kontoRepository.DataTable.EndLoadData();
    }

    public int GetErrorCount()
    {
        //return number of rows with errors
        return kontoRepository.DataTable.GetErrors().Length;
    }

    public void ClearErrors()
    {
        foreach (DataRow row in kontoRepository.DataTable.Rows)
        {
            // Removes both the row error and the column errors set in ChangeKontonummer.
            row.ClearErrors();
        }
    }

    public int VerifyKontonummern()
    {
        var kontonummern = new Dictionary<int, DataRow>();
        var errors = 0;
        foreach (DataRow row in kontoRepository.DataTable.Rows)
        {
            var kontonummer = row["kontonummer"];
            if (kontonummer is int id)
            {
                // Add throws when two rows share a current account number.
                kontonummern.Add(id, row);
            }
        }
        foreach (DataRow row in kontoRepository.DataTable.Rows)
        {
            var kontonummer = (int)row["KontonummerNeu"];
            // A row whose new number equals another row's current number counts as one error;
            // matching its own current number is allowed.
            if (kontonummern.TryGetValue(kontonummer, out var otherRow))
                if (row != otherRow)
                {
                    row.RowError = $"Die Kontonummer '{kontonummer}' wird bereits für die derzeit aktuelle Umsatzsteuer verwendet.";
                    errors++;
                }
        }
        return errors;
    }
}
