/*
 * Makes the Anwesend column of the Grenztermine grid visible while a report is written, then
 * restores its former visibility and position.
 */
using VELVORA.GEObüro.VorOrtTermin.Forms;

namespace VELVORA.GEObüro.VorOrtTermin.BL
{
  public class VorOrtTermineReport
  {
    private readonly GrenztermineControl grenztermineControl;
    /// <summary>
    /// Holds the state SetAnwesendColumnVisible returns in BeginWriteReport; EndWriteReport must
    /// follow it to restore that state.
    /// </summary>
    private (bool isVisible, int visibleIndex) isAnwesendColumnVisible;

    public VorOrtTermineReport(GrenztermineControl grenztermineControl)
    {
      this.grenztermineControl = grenztermineControl;
    }

    public void BeginWriteReport()
    {
      isAnwesendColumnVisible = grenztermineControl.SetAnwesendColumnVisible(true);
    }

    public void EndWriteReport()
    {
      grenztermineControl.SetAnwesendColumnVisible(isAnwesendColumnVisible.isVisible, isAnwesendColumnVisible.visibleIndex);
    }
  }
}
