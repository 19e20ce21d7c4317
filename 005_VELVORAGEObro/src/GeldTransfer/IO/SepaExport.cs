/*
 * Splits SEPA items into XML files named with the export folder, a type prefix and a timestamp to
 * the second. Each file gets a matching .log.xml. Credit transfers go into one file. Direct debits
 * are split by scheme (core, then b2b) and by each SepaSequenceType value, one file per
 * combination. Empty combinations produce neither XML nor log, because both writers skip empty
 * input.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using VELVORA.GEObüro.GeldTransfer.Data;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.GeldTransfer.IO
{
  class SepaExport
  {
    readonly string bic;
    readonly string iban;
    readonly string kontoInhaber;
    readonly string path;

    public SepaExport(string path, string kontoInhaber, string iban, string bic)
    {
      this.bic = bic;
      this.iban = iban;
      this.kontoInhaber = kontoInhaber;
      this.path = path;
    }

    public void WriteÜberweisungen(IEnumerable<ISepaItem> items)
    {
      string filePath = GetPathWith("sepa-transfer");
      var sepaÜberweisungsFile = new SepaÜberweisungsFile(filePath, kontoInhaber, iban, bic);
      CreateFileByItems(sepaÜberweisungsFile, items, CreateSepaLog(filePath));
    }

    public void WriteLastschrift(IEnumerable<ISepaItem> items, string gläubigerId)
    {
      // The creditor ID is checked once here, before any direct-debit file is attempted.
      if (string.IsNullOrEmpty(gläubigerId))
        throw new System.ArgumentException(ml.ml_string(5586, "Es wurde keine GläubigerID definiert."));

      WriteLastschrift(items, gläubigerId, false);
      WriteLastschrift(items, gläubigerId, true);
    }

    static SepaLog CreateSepaLog(string filePath)
    {
      return new SepaLog($"{filePath}.log.xml");
    }

    void WriteLastschrift(IEnumerable<ISepaItem> items, string gläubigerId, bool b2b)
    {
      string typename = b2b ? "b2b" : "core";

      foreach (object sequenceType in System.Enum.GetValues(typeof (SepaSequenceType)))
      {
        string sequenceTypeName = sequenceType.ToString();
        string filePath = GetPathWith("sepa-directdebit-" + typename + "-" + sequenceTypeName);
        var lastschriftFile = new SepaLastschriftFile(filePath, kontoInhaber, gläubigerId, iban, bic);

        // Keeps items whose B2B flag matches and whose SequenceType equals the enum name, ignoring
        // case. A null B2B never matches.
        IEnumerable<ISepaItem> typePartItems = items
          .Where(item => b2b.Equals(item.B2B) && string.Compare(item.SequenceType, sequenceTypeName, true) == 0);

        CreateFileByItems(lastschriftFile, typePartItems, CreateSepaLog(filePath));
      }
    }

    string GetPathWith(string fileName)
    {
      // The timestamp has one-second resolution, so separate runs within the same second would
      // produce the same name.
      string fileNameExt = $"{fileName}-{System.DateTime.Now:yyMMdd-HHmmss}.xml";
      return Path.Combine(path, fileNameExt);
    }

    void CreateFileByItems(ISepaFile file, IEnumerable<ISepaItem> items, ISepaLog log)
    {
      // The log is written from the same sequence after the data file. If CreateBy throws, no log
      // is written.
      file.CreateBy(items);
      log.Write(items);
    }
  }
}
