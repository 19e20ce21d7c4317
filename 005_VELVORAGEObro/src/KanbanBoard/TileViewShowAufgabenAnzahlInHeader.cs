/*
 * Appends the number of child rows to each group row caption of a TileView by handling
 * CustomColumnDisplayText, which the constructor subscribes to. The count goes on a new line in
 * smaller text, with a German singular or plural noun; a group holding three tasks becomes
 * "Name<br><size=-2><r>3 Einträge".
 */
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Tile;

namespace VELVORA.GEObüro.KanbanBoard
{
    public class TileViewShowAufgabenAnzahlInHeader
    {
        #region Public Constructors

        public TileViewShowAufgabenAnzahlInHeader(TileView tileView)
        {
            tileView.CustomColumnDisplayText += 
                TileView_CustomColumnDisplayText_AddAufgabenAnzahlInGroupHeader;
        }

        #endregion Public Constructors

        #region Private Methods

        private void TileView_CustomColumnDisplayText_AddAufgabenAnzahlInGroupHeader(
            object sender, CustomColumnDisplayTextEventArgs e)
        {
            // Only group captions change; the display text of ordinary cells is left as it is.
            if (e.IsForGroupRow == false)
            {
                return;
            }

            // The event supplies the handle of the group row whose caption is being formatted.
            var count = ((TileView)sender).GetChildRowCount(e.GroupRowHandle);
            // Only a count of exactly 1 takes the singular, so 0 and 2 both read "Einträge".
            var suffix = count == 1 ? " Eintrag" : " Einträge";

            e.DisplayText += $"<br><size=-2><r>{count}{suffix}";
        }

        #endregion Private Methods
    }
}
