using System.Data;

namespace VELVORA.GEObüro.Data.Models
{
    /// <summary>
    /// One activity type (a row of GBTätigkeitsart).
    /// </summary>
    public class Tätigkeitsart
    {
        private readonly DataRow row;

        public Tätigkeitsart(DataRow row)
        {
            this.row = row;
        }

        public int Id => (int)row["ID"];
    }
}
