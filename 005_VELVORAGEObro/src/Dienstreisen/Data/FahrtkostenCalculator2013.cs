/*
 * Computes the travel cost of one row under the pre-2022 rates: private km times the vehicle rate
 * plus passenger km times the passenger rate, scaled by the row's _faktor.
 */
using System.Data;
using VELVORA.GEObüro.Dienstreisen.Data;

namespace VELVORA.GEObüro.Dienstreisen.Data
{
    public class FahrtkostenCalculator2013 : IFahrtkostenCalculator
    {
        private readonly DienstreiseSettingsBefore2022 parameter;

        public FahrtkostenCalculator2013(DienstreiseSettingsBefore2022 parameter)
        {
            this.parameter = parameter;
        }

        public decimal GetFahrtkosten(DataRow dr)
        {
            // With the defaults, a zugelassen car with luggage costs 0.37 per km. So 100 km plus
            // 50 passenger km at 0.02 give 38, and _faktor 0.5 turns that into 19.
            decimal val = true.Equals(dr["_zugelassen"]) ? parameter.Kmsatz_zugelassen : parameter.Kmsatz_nzugelassen;
            val += true.Equals(dr["Gepäck"]) ? parameter.Kmsatz_Gepäck : 0;

            decimal result = 0;
            if (dr["km_privat"] is int)
                result = (int)dr["km_privat"] * val;
            if (dr["km_Mitfahrer"] is int)
                result += (int)dr["km_Mitfahrer"] * parameter.Kmsatz_Mitfahrer;

            // The _faktor cell must hold a boxed float; the unboxing cast throws on DBNull or any
            // other type.
            result *= (decimal)(float)dr["_faktor"];

            return result;
        }
    }
}
