/*
 * Fills a RadioGroup with the five date-range choices in display order. Each item carries a
 * DateRangeController.DateRange value and text from ml.ml_string, so the group's value is a
 * DateRange member rather than a caption.
 */
namespace VELVORA.GEObüro.ManagementCockpit.Initializer;

#region

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using ML;

#endregion

internal class RadioGroupInitializer
{
    public RadioGroupInitializer(RadioGroup radioGroup)
    {
        var values = new[]
        {
            new RadioGroupItem(DateRangeController.DateRange.LfdMonat, ml.ml_string(4581, "Laufender Monat")),
            new RadioGroupItem(DateRangeController.DateRange.Vormonat, ml.ml_string(4582, "Vormonat")),
            new RadioGroupItem(DateRangeController.DateRange.LdfJahr, ml.ml_string(4583, "Laufendes Jahr")),
            new RadioGroupItem(DateRangeController.DateRange.Vorjahr, ml.ml_string(4584, "Vorjahr")),
            new RadioGroupItem(DateRangeController.DateRange.Custom, ml.ml_string(5467, "Benutzerdefiniert"))
        };
        radioGroup.Properties.Items.AddRange(values);
    }
}
