/*
 * Keeps the address group caption in step with the current location. On each location change with
 * a known location type, it shows the localized description of that type followed by the Name of
 * the matching location row. When there is no filter or no matching row, it shows the localized
 * "Adressen" text instead.
 */
using DevExpress.XtraEditors;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Gemarkungen.Data.Models;
using VELVORA.GEObüro.Gemarkungen.Forms;
using VELVORA.GEObüro.ML;
using System.Data;

namespace VELVORA.GEObüro.Gemarkungen.Initializer
{
    internal class GemarkungsGroupControlInitializer
    {
        private readonly IGemarkungController gemarkungController;
        private readonly GroupControl groupControlAdressen;

        public GemarkungsGroupControlInitializer(IGemarkungController gemarkungController, GroupControl groupControlAdressen, GemarkungAdressenLocationControl gemarkungsAdressenLocation)
        {
            this.groupControlAdressen = groupControlAdressen;
            this.gemarkungController = gemarkungController;
            gemarkungsAdressenLocation.CurrentLocationChanged += (sender, e) =>
            {
                // Without a location type, the caption keeps whatever text it had.
                if(this.gemarkungController.CurrentLocationType.HasValue)
                {
                    SetGroupControlText();
                }
            };
        }

        private void SetGroupControlText()
        {
            var filter = gemarkungController.GetCurrentLocationFilter();
            var gemarkungsLocation = ((BaseGemarkungsRepository.Typen)gemarkungController.CurrentLocationType.Value).GetAttribute<ml_DescriptionAttribute>().Description;

            DataRow[] rows = (filter != null) ? gemarkungController.DataTableGemarkung.Select(filter) : null;

            // A type description D and a row named N give "D: N". Only the first matching row is
            // used.
            groupControlAdressen.Text = (rows != null && rows.Length > 0)
                ? $"{gemarkungsLocation}: {rows[0]["Name"]}"
                : ml.ml_string(437, "Adressen");
        }
    }
}
