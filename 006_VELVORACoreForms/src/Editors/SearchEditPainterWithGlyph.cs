/*
 * Paints the image of a glyph-enabled search look-up editor in its glyph area, and paints nothing
 * when no image is set.
 */
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace VELVORA.Core.Forms.Editors
{
  public class SearchEditPainterWithGlyph : ButtonEditPainter
  {
    protected override void DrawGlyphCore(ControlGraphicsInfoArgs info, ButtonEditViewInfo be)
    {
      SearchLookUpEditWithGlyphBaseViewInfo sbe = be as SearchLookUpEditWithGlyphBaseViewInfo;
      if (sbe.Image == null)
      {
        return;
      }

      // Images over twice the default width are shrunk a good deal, so bicubic interpolation keeps
      // them smooth.
      if (sbe.Image.Size.Width > SearchLookUpEditWithGlyphBaseViewInfo.DefaultImageSize.Width * 2)
      {
        info.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
      }

      Rectangle bounds = sbe.GetTextBounds();
      // The glyph's X and size are kept but Y comes from the text bounds, aligning the image
      // vertically with the text; the last argument is false when the editor is disabled.
      Rectangle targetRectangle = new Rectangle(be.GlyphBounds.X, bounds.Location.Y, be.GlyphBounds.Size.Width, be.GlyphBounds.Size.Height);
      info.Paint.DrawImage(info.Graphics, sbe.Image, targetRectangle, new Rectangle(Point.Empty, sbe.Image.Size), sbe.State != ObjectState.Disabled);
    }
  }
}
