/*
 * Writes one cost allocation line per posted row, with sending and receiving cost centre and PSP
 * element, cost type and net amount, through a converter given a tab string. The file name is
 * built from the current time, and PrepareTable creates an HTML report named after it.
 */
using System;
using System.Data;
using VELVORA.Core.Data.Extensions;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.IO;
using VELVORA.GEObüro.Contracts.SFibu.Data;
using VELVORA.GEObüro.Contracts.SFibu.IO;

namespace VELVORA.GEObüro.IO.SFibuExport
{
    /// <summary>Sap-Buchhaltung Baden-Württemberg Debitoren</summary>
    /// <remarks>
    /// Dieser Export wird verwendet wenn bei den Einstellungen 
    /// zwischen das Bruttobetrag und der Kosten/Kostenanteil unterscheiden wird.
    /// </remarks>
    public class SFibuSapBsCo : SFibu
    {
        private readonly IReportList report;
        private string buchFileName;

        private readonly FieldDescriptorConverter<SapBsCoType> converter =
            new FieldDescriptorConverter<SapBsCoType>("\t");

        public SFibuSapBsCo(ISFibuParameter parameter, ISFibuData fibuData, IAdressDataManager adressDataManager, IReportList report)
            : base(parameter, fibuData, adressDataManager)
        {
            this.report = report;

            encoding = System.Text.Encoding.Default;
        }

        protected override void OpenBuchFile(string fname)
        {
            // Example: at 14:05 on day 45 of a year whose last two digits are YY, the name becomes
            // CDATYYGE0451405.TXT; the name passed in is ignored.
            fname = "CDAT{0:yy}GE{1:000}{0:HHmm}.TXT";
            var now = DateTime.Now;
            fname = string.Format(fname, now, now.DayOfYear);
            buchFileName = fname;
            base.OpenBuchFile(fname);
        }

        protected override void PrepareTable(DataTable table)
        {
            base.PrepareTable(table);
            report.Create(table, GetFibuPfad(buchFileName + ".html"), true);
        }

        protected override void BuchePosten(DataRow row)
        {
            // Only SendePsp is taken from the budget position here.
            var bsPosition = new BsFinanzposition(row.GetValue<string>("Finanzposition"));
            var kostenanteil = row.GetValue<string>("Kostenträger_PSP");
            if (!string.IsNullOrEmpty(kostenanteil))
            {
                // Removes all dots and inserts two spaces after the ninth character, so
                // "1234.5678.90" becomes "123456789  0"; the text without dots needs at least nine
                // characters or Insert throws.
                kostenanteil = kostenanteil.Replace(".", string.Empty).Insert(9, "  ");
            }

            var auftrag = new SapBsCoType
                              {
                                  LaufendeNummer = row.GetValue<int>("LaufendeNummer"),
                                  SenderKostenstelle = row.GetValue<string>("Kostenstelle_612_I"),
                                  SendendesPspElement = bsPosition.SendePsp,
                                  EmpfängerKostenstelle = row.GetValue<string>("Kostenträger_Kostenstelle"),
                                  EmpfangendesPspElement = kostenanteil,
                                  Kostenart = row.GetValue<string>("Kostenträger_Kostenart"),
                                  NettoBetrag = (float)row.GetValue<decimal>("Netto"),
                              };

            var newRow = (string)converter.ConvertTo(auftrag, typeof(string));
            write(newRow);
            writeLineFeed();
        }
    }
}
