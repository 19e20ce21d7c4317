/*
 * Computes the travel cost of one row under the 2022 rates. The per-km rate is the bicycle rate
 * when _fahrzeugArt is Fahrrad. Otherwise it is one of the two car rates, picked by the
 * erhebliches_dienstliches_Interesse flag. Private km are charged at that rate, unpaved-road km
 * add their surcharge, and the sum is scaled by _faktor.
 */
using System.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Dienstreisen.Data;

namespace VELVORA.GEObüro.Dienstreisen.Data
{
    public class FahrtkostenCalculator2022 : IFahrtkostenCalculator
    {
        private readonly DienstreiseSettingsFrom2022 parameter;

        public FahrtkostenCalculator2022(DienstreiseSettingsFrom2022 parameter)
        {
            this.parameter = parameter;
        }

        public decimal GetFahrtkosten(DataRow dr)
        {
            // Example with the defaults: a car without the interest flag and 100 private km gives
            // 30. Adding 20 unpaved km at 0.05 gives 31, and _faktor 1 leaves it at 31.
            decimal kmSatz = IsFahrzeugFahrrad(dr) ? GetKmsatzFahrrad() : GetKmsatzKfz(dr);

            decimal result = 0;
            if (dr["km_privat"] is int privatePKWKm)
                result = privatePKWKm * kmSatz;

            if (dr["km_unbefestigte_Straßen"] is int unbefestigteStraßenKm)
            {
                var kmSatzUnbefestigteStraßen = parameter.Kmsatz_unbefestigteStraßen;
                result += unbefestigteStraßenKm * kmSatzUnbefestigteStraßen;
            }

            // The _faktor cell must hold a boxed float; the cast throws on DBNull.
            result *= (decimal)(float)dr["_faktor"];

            return result;
        }

        private decimal GetKmsatzKfz(DataRow dr)
        {
            bool erheblichesDienstlichesKraftfahrzeug = GetErheblichesDienstlichesInteresse(dr);
            decimal kmSatz;
            if (!erheblichesDienstlichesKraftfahrzeug)
                kmSatz = parameter.Kmsatz_privat;
            else
                kmSatz = parameter.Kmsatz_erheblichesDienstlichesInteresse;
            return kmSatz;
        }

        private decimal GetKmsatzFahrrad()
        {
            return parameter.Kmsatz_fahrrad;
        }

        private bool GetErheblichesDienstlichesInteresse(DataRow dr)
        {
            // The cast requires a bool in the cell, so DBNull here throws. The flag is only read
            // for non-bicycle rows.
            return (bool)dr["erhebliches_dienstliches_Interesse"];
        }

        private bool IsFahrzeugFahrrad(DataRow dr)
        {
            return GetFahrzeugArt(dr) == Fahrzeugart.Fahrrad;
        }

        private Fahrzeugart GetFahrzeugArt(DataRow dr)
        {
            // A missing or non-int vehicle type counts as Kfz and is charged at the car rate.
            if (!(dr["_fahrzeugArt"] is int fahrzeugArt))
                return Fahrzeugart.Kfz;

            return (Fahrzeugart)fahrzeugArt;
        }
    }
}
