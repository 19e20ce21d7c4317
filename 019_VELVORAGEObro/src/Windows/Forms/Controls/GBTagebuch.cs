/*
 * Supplies the window's settings key, report title and printed report for the diary view. The
 * employee/date name comes from the combo text and date picker, and WriteReport adds the day
 * values table and the grid after the base report.
 */
namespace VELVORA.GEObüro.Windows.Forms.Controls
{
  using System;
  using VELVORA.Core.Forms.Settings;
  using VELVORA.GEObüro.ML;

  public partial class GBTagebuch
  {
    /// <summary>
    /// Called through the SettingsControlManager.QueryItems handler wired in the constructor; the
    /// fixed GUID keys the grid's stored settings.
    /// </summary>
    protected void AddSettingsItems(Core.Contracts.Settings.ISettingItemProvider settingItemProvider)
    {
      settingItemProvider.Add(this.gridControl1, "63673E0F-39B1-42FC-9AF4-58977C06869A", "Tagezeilen");
    }

    public override GEObüro.Windows.Forms.Controls.GBComboBox Navigator => null;

    public override string getElementName()
    {
      // Only the text before the first tab is kept: "A\tB" gives "A".
      var name = this.gbComboBoxMitarbeiter.Text.Split('\t');
      // The date is appended only when the picker holds a DateTime, so a null value leaves the
      // bare name.
      if (this.gbDateTimePickerDatum.Value is DateTime datetime)
        name[0] += $" am {datetime.ToShortDateString()}";
      return name[0];
    }

    public override bool WriteReport(GEObüro.Reports.ReportWriter rp)
    {
      var ret = base.WriteReport(rp);

      // OpenTag must be paired with the CloseTag below before the grid is written.
      rp.OpenTag("table");
      rp.WritePaar(ml.ml_string(1654, "Abfahrt"), this.textEditAbfahrt);
      rp.WritePaar(ml.ml_string(1655, "Rückkehr"), this.textEditRückkehr);
      rp.WritePaar(ml.ml_string(1649, "Tagegeld steuerfrei"), this.textEditSteuerFrei);
      rp.WritePaar(ml.ml_string(1650, "Tagegeld steuerpflichtig"), this.textEditSteuerPflichtig);
      rp.WritePaar(ml.ml_string(1776, "Zulagen 1"), this.textEditZulagen1);
      rp.WritePaar(ml.ml_string(1777, "Zulagen 2"), this.textEditZulagen2);
      rp.WritePaar(ml.ml_string(1778, "Zulagen 3"), this.textEditZulagen3);
      rp.WritePaar(ml.ml_string(1553, "Auslagen"), this.textEditAuslagen);
      rp.CloseTag();

      rp.Write(this.gridControl1);

      return ret;
    }
  }
}
