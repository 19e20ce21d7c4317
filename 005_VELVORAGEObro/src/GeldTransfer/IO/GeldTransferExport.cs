/*
 * Runs one money-transfer export up to a given execution date. It loads the office bank data, then
 * runs the DTAUS export for short account numbers. If an IBAN is on file, it then runs the SEPA
 * export for rows with longer account numbers. Both exports read the same transfer table from the
 * IGeldTransferInfo and mark the rows they write as executed. This keeps the two selections from
 * overlapping on later runs.
 */
using System;
using System.Data;
using System.Linq;
using VELVORA.GEObüro.GeldTransfer.Data;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.GeldTransfer.IO
{
  class GeldTransferExport
  {
    readonly IBüroKontoDaten büroKontoDaten;
    DateTime exportBis;
    readonly GeldTransferHelper helper;
    readonly IGeldTransferInfo info;

    public GeldTransferExport(IGeldTransferInfo info, 
      IBüroKontoDaten büroKontoDaten)
    {
      this.büroKontoDaten = büroKontoDaten;
      this.info = info;
      // The helper is created here, not taken from the container, so it is not the container's
      // shared instance.
      helper = new GeldTransferHelper();
    }

    public void Export(DateTime exportBis)
    {
      this.exportBis = exportBis;
      try
      {
        // Any failure loading the office bank data is reported as missing bank details. The
        // original exception is not kept.
        büroKontoDaten.Load(info.BüroAdresse);
      }

      catch
      {
        throw new Exception("Bei Ihrer Büroadresse ist keine Bankverbindung hinterlegt worden.\n"
                            + "Bitte hinterlegen Sie diese im Dialog \"Adresse\" auf der Registerkarte \"Extras\".");
      }

      string büroAdresse = GetBüroNamen();
      // Account number and BLZ must be convertible to long, or Convert.ToInt64 throws before
      // anything is exported.
      new DtausExport(info, helper).Export(büroAdresse, Convert.ToInt64(büroKontoDaten.KontoNr), Convert.ToInt64(büroKontoDaten.Blz));

      if (büroKontoDaten.Iban != null)
      {
        ExportToSepa(büroAdresse, büroKontoDaten.Iban, büroKontoDaten.Bic);
      }
    }

    void ExportToSepa(string büroAdresse, string iban, string bic)
    {
      try
      {
        var export = new SepaExport(info.ExportPath, büroAdresse, iban, bic);
        DataTable table = info.GetTransferTable();
        var list = GetItems(table);

        if (list.Count > 0)
        {
          if (info.TransferArt == GeldTransferArten.Überweisung)
          {
            export.WriteÜberweisungen(list);
          }
          else
          {
            export.WriteLastschrift(list, info.GläubigerId);
          }

          KennzeichnenAlsAusgeführt(list);
        }
      }

      catch (Exception e)
      {
        // Every SEPA failure is wrapped with a generic message. The cause stays available as the
        // inner exception.
        throw new Exception(ml.ml_string(4861, "Fehler beim Sepa-Export."), e);
      }
    }

    /// <summary>
    /// Runs only after the SEPA file was written, so rows stay unexecuted if writing throws.
    /// </summary>
    void KennzeichnenAlsAusgeführt(System.Collections.Generic.List<SepaItem> list)
    {
      foreach (SepaItem item in list)
      {
        item.Row["Ausgeführt"] = DateTime.Today;
      }
    }

    System.Collections.Generic.List<SepaItem> GetItems(DataTable table)
    {
      string selectString = GetItemSelect();

      return table.Select(selectString)
                  .Select(row => new SepaItem(row))
                  .ToList();
    }

    string GetItemSelect()
    {
      // Selects IBAN rows not yet executed and due up to exportBis. The date is written as a #…#
      // literal in sortable "s" format for the DataTable expression parser.
      string selectString = $"LEN(Konto)>10 AND Ausgeführt IS NULL AND AusführungsTermin<=#{exportBis:s}#";

      if (info.TransferArt != GeldTransferArten.Lastschrift)
      {
        return selectString;
      }

      // Direct debits also exclude execution dates before today.
      return string.Join(string.Empty,
        selectString,
        $" AND AusführungsTermin>=#{DateTime.Today:s}#");
    }

    string GetBüroNamen()
    {
      return info.GetGBAdressDaten("%1N").ToUpper();
    }
  }
}
