/*
 * A read-only view of one row that joins a Mitarbeitergruppe to a Stundensatz through the
 * "#"-prefixed columns. It also exposes StundensatzInnen and StundensatzAussen as decimals.
 */
using VELVORA.Core.Contracts.Data;
using System.Data;

namespace VELVORA.GEObüro.Data.Models
{
    public class MitarbeitergruppeStundensatz : VELVORA.Core.Data.DataRowItem
    {
        public int MitarbeitergruppeId => GetValue<int>("#Mitarbeitergruppe");
        public int StundensatzId => GetValue<int>("#Stundensatz");

        public decimal StundensatzInnen => GetValue<decimal>();
        public decimal StundensatzAussen => GetValue<decimal>();

        public MitarbeitergruppeStundensatz(DataRow row) : base(row)
        {
        }
    }
}
