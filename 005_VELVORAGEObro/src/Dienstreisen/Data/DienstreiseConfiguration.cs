/*
 * Supplies daily-allowance settings for a travel-expense version. The tariff formula is fetched
 * from the database using the tariff ID configured for that version, and the reduction factor is
 * read straight from the settings.
 */
using VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro.Dienstreisen.Data
{
    public class DienstreiseConfiguration
    {
        public static string GetTagegeldtarifFormel(DienstreiseVersion dienstreiseVersion)
        {
            // Only From2022 selects the 2022 tariff, and every other version uses the Before2022
            // tariff ID. A missing ID yields a null formula.
            return DienstreiseRepository.GetTagegeldTarifFormel(dienstreiseVersion == DienstreiseVersion.From2022
                ? Windows.Forms.GEObüroMain.GBEinstellungen.DienstreiseFrom2022.TagegeldtarifId
                : Windows.Forms.GEObüroMain.GBEinstellungen.DienstreiseBefore2022.TagegeldtarifId
            );
        }

        public static double GetReduktionsfaktorTagegeld(DienstreiseVersion dienstreiseVersion)
        {
            // The test here is against Before2022 rather than From2022, so any other version falls
            // back to the 2022 settings.
            return dienstreiseVersion == DienstreiseVersion.Before2022
                ? Windows.Forms.GEObüroMain.GBEinstellungen.DienstreiseBefore2022.ReduktionsfaktorTagegeld
                : Windows.Forms.GEObüroMain.GBEinstellungen.DienstreiseFrom2022.ReduktionsfaktorTagegeld;
        }
    }
}
