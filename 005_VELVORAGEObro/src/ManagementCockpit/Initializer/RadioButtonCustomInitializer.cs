/*
 * Reports a custom date range to a callback while its radio button is checked. The button's check
 * changes and edits to either date all run the same handler. That handler passes both dates and
 * the fixed range kind only while the button is checked, so date edits made under another
 * selection are ignored.
 */
using DevExpress.XtraEditors;

namespace VELVORA.GEObüro.ManagementCockpit.Initializer;

#region

using System;
using System.Windows.Forms;

#endregion

public class RadioButtonCustomInitializer
{
    private readonly DateRangeController.DateRange auswahl;
    private readonly DateEdit bis;
    private readonly RadioButton radioButton;
    private readonly Action<DateTime, DateTime, DateRangeController.DateRange> setDateRange;
    private readonly DateEdit von;

    public RadioButtonCustomInitializer(RadioButton radioButton, DateEdit von, DateEdit bis,
        DateRangeController.DateRange auswahl,
        Action<DateTime, DateTime, DateRangeController.DateRange> setDateRange)
    {
        this.von = von;
        this.bis = bis;
        this.auswahl = auswahl;
        this.radioButton = radioButton;
        this.setDateRange = setDateRange;
        this.radioButton.CheckedChanged += SetDateRange;
        this.von.EditValueChanged += SetDateRange;
        this.bis.EditValueChanged += SetDateRange;
    }

    private void SetDateRange(object sender, EventArgs e)
    {
        if (radioButton.Checked) setDateRange.Invoke(von.DateTime, bis.DateTime, auswahl);
    }
}
