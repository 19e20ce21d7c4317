using System;
using System.Drawing;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Controls;

//This is code to have CheckBox that resizes its height based on the text's wrapping,
//but limit its width within its parent.
//It also accepts docking and min sizing within its parent.
public class WrappingCheckBox : GBCheckBox
{
    /// <summary>
    /// Check box whose height grows with wrapped text while its width stays within the parent.
    /// </summary>
    private readonly WrapHelper _wrap;

    public WrappingCheckBox()
    {
        //Caching Size of The Text
        //Required for passing the core TextBounds    
        _wrap = new WrapHelper(this);
    }
    protected override void OnTextChanged(EventArgs e)
    {
        base.OnTextChanged(e);
        // The cached sizes depend on text and font, so both changes re-measure them.
        _wrap.CacheTextSize();
    }

    protected override void OnFontChanged(EventArgs e)
    {
        base.OnFontChanged(e);
        _wrap.CacheTextSize();
    }

    /// <summary>
    /// The base size is single-line, and the helper narrows it to the available width and adds
    /// height for the wrapped lines.
    /// </summary>
    public override Size GetPreferredSize(Size proposedSize)
    {
        var result = base.GetPreferredSize(proposedSize);
        result = _wrap.GetPreferredSize(result, proposedSize);
        return result;
    }
}
