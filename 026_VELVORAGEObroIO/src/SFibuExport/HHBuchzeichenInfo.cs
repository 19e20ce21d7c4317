/*
 * Supplies the Buchzeichen for this export through ISFibuInfo. Asking for it first fills a missing
 * Kundennummer on the parameter's address row from hhData, then returns a single space.
 */
using System.Data;
using System.Data.SqlClient;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts.IO;
using VELVORA.GEObüro.Contracts.SFibu.Data;
using VELVORA.GEObüro.Contracts.SFibu.IO;

namespace VELVORA.GEObüro.IO.SFibuExport
{
    public class HHBuchzeichenInfo : ISFibuInfo
    {
        readonly IDbConnector connector;
        readonly IHhData hhData;
        readonly ISchriftverkehrsParameter parameter;

        public HHBuchzeichenInfo(IDbConnector connector, ISchriftverkehrsParameter parameter, IHhData hhData)
        {
            this.hhData = hhData;
            this.parameter = parameter;
            this.connector = connector;
        }

        /// <summary>
        /// The return value is always one space. The useful effect is the Kundennummer written into
        /// parameter.AdressDataRow, so code that reads that number needs this call first.
        /// </summary>
        public string GetBuchzeichen()
        {
            SetKundennummerForHH(parameter.AdressDataRow);
            return " "; // Ein Buchzeichen nicht zu verwenden macht nach ausführlicher Überlegung am meisten Sinn da die PK-Nummer im Verwendungszweck gedruckt wird.
        }

        private void SetKundennummerForHH(DataRow row)
        {
            if (row.IsNull("Kundennummer"))
            {
                // Assigning to a read-only DataColumn throws, so the flag is cleared first. It
                // stays cleared on the shared table afterwards.
                row.Table.Columns["Kundennummer"].ReadOnly = false;
                // Runs only when the cell is DBNull, so an existing number is never overwritten.
                // ID must be an int column, or the unboxing cast throws.
                row["Kundennummer"] = hhData.GetKnr((int)row["ID"]);
            }
        }
    }
}
