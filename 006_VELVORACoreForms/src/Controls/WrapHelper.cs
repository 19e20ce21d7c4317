/*
 * Computes a word-wrapped preferred size for a text control that supplies its own base preferred
 * size. CacheTextSize measures the text with no width limit and empties the size cache, so it must
 * run after every text or font change. GetPreferredSize subtracts that measured line from the base
 * size to get the non-text part. It then re-measures the text within the width actually available
 * and adds the non-text part back. Results are cached per constraint until the next CacheTextSize.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Controls;

internal class WrapHelper
{
    private readonly Control                          _control;
    private          Size                             _cachedSizeOfOneLineOfText = Size.Empty;
    private readonly Dictionary<Size, Size>           _preferredSizeHash        = new(3);

    public WrapHelper(Control control)
    {
        _control = control;
    }

    public void CacheTextSize()
    {
        _preferredSizeHash.Clear();
        if (string.IsNullOrEmpty(_control.Text))
        {
            _cachedSizeOfOneLineOfText = Size.Empty;
        }
        else
        {
            _cachedSizeOfOneLineOfText = TextRenderer.MeasureText(
                _control.Text,
                _control.Font,
                new Size(int.MaxValue, int.MaxValue),
                TextFormatFlags.WordBreak);
        }
    }

    public Size GetPreferredSize(Size prefSize, Size proposedSize)
    {
        // This custommization of the "proposedSize"
        // enables the wrapping, when "PreferedSize" is
        // called in a docking context.
        if (_control.Dock == DockStyle.Top || _control.Dock == DockStyle.Bottom)
        {
            proposedSize = new Size(
                _control.Parent.Width - _control.Parent.Margin.Left - _control.Parent.Margin.Right,
                proposedSize.Height);
        }
        else if (_control.Dock == DockStyle.Fill)
        {
            // Fill constrains both axes to the parent. Left and Right docking constrain only the
            // height, so their width stays as proposed.
            proposedSize = new Size(
                _control.Parent.Width - _control.Parent.Margin.Left - _control.Parent.Margin.Right,
                _control.Parent.Height - _control.Parent.Margin.Bottom - _control.Parent.Margin.Top);
        }
        else if (_control.Dock == DockStyle.Left || _control.Dock == DockStyle.Right)
        {
            proposedSize = new Size(
                proposedSize.Width,
                _control.Parent.Height - _control.Parent.Margin.Bottom - _control.Parent.Margin.Top);
        }
        // Wrapping is computed only when the unwrapped size is wider than allowed and some bound
        // is finite. int.MaxValue in a dimension means that dimension is unconstrained.
        if (prefSize.Width > proposedSize.Width &&
            (!string.IsNullOrEmpty(_control.Text) && proposedSize.Width != int.MaxValue || proposedSize.Height != int.MaxValue))
        {
            var       nonTextSize = prefSize - _cachedSizeOfOneLineOfText;
            // Example: a base size of 120x20 with a text line of 100x17 leaves a non-text part of
            // 20x3. For a proposed width of 80 the text may use 80 - 20 - 3 = 57 pixels, keeping 3
            // pixels spare.
            var constraint  = proposedSize - nonTextSize - new Size(3, 0);

            if (!_preferredSizeHash.ContainsKey(constraint))
            {
                prefSize = nonTextSize + TextRenderer.MeasureText(
                               _control.Text,
                               _control.Font,
                               constraint,
                               TextFormatFlags.WordBreak);

                // The dictionary starts with capacity 3 but keeps growing, one entry per distinct
                // constraint, until CacheTextSize empties it.
                _preferredSizeHash[constraint] = prefSize;
            }
            else
            {
                prefSize = _preferredSizeHash[constraint];
            }
        }
        return prefSize;
    }
}
