/*
 * Sets the background of a DevExpress appearance from a packed ARGB integer or a Color, and picks
 * a matching text colour with the DevExpress GetReadableColor extension. A null appearance or a
 * missing colour leaves the appearance unchanged.
 */
using DevExpress.Utils;
using DevExpress.Utils.Extensions;
using System.Drawing;

namespace VELVORA.GEObüro.KanbanBoard
{
    public class TileViewColor
    {
        #region Public Methods

        public static void SetBackColor(AppearanceObject appearance, int? farbe)
        {
            if (appearance == null)
            {
                return;
            }

            if (farbe.HasValue == false)
            {
                return;
            }

            // The integer is read as packed ARGB with alpha in the top byte; bytes FF,00,00,FF
            // give opaque blue, and a top byte of 00 gives a fully transparent colour.
            var backColor = Color.FromArgb(farbe.Value);
            SetBackColor(appearance, backColor);
        }

        public static void SetBackColor(AppearanceObject appearance, Color farbe)
        {
            if (appearance == null)
            {
                return;
            }

            appearance.BackColor = farbe;
            // The foreground is derived from the background just set, so the text stays readable
            // on it.
            appearance.ForeColor = appearance.BackColor.GetReadableColor();
        }

        #endregion Public Methods
    }
}
