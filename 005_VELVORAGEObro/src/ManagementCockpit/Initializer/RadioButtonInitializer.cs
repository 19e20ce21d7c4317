/*
 * Passes a fixed DateRange to a callback when its radio button becomes checked. CheckedChanged
 * also fires on unchecking, and the check means that switching from one button to another reports
 * only the newly checked button's value.
 */
namespace VELVORA.GEObüro.ManagementCockpit.Initializer;

#region

using System;
using System.Windows.Forms;

#endregion

public class RadioButtonInitializer
{
    private readonly DateRangeController.DateRange auswahl;
    private readonly RadioButton radioButton;
    private readonly Action<DateRangeController.DateRange> setAuswahl;

    public RadioButtonInitializer(RadioButton radioButton, DateRangeController.DateRange auswahl,
        Action<DateRangeController.DateRange> setAuswahl)
    {
        this.auswahl = auswahl;
        this.radioButton = radioButton;
        this.setAuswahl = setAuswahl;
        radioButton.CheckedChanged += RadioButtonCheckedChanged;
    }

    private void RadioButtonCheckedChanged(object sender, EventArgs e)
    {
        if (radioButton.Checked) setAuswahl.Invoke(auswahl);
    }
}
