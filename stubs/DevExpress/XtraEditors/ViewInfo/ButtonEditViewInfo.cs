// Stand-in for DevExpress (DevExpress.XtraEditors.ViewInfo.ButtonEditViewInfo): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.ViewInfo;

public class ButtonEditViewInfo : BaseEditViewInfo {
    public Rectangle GlyphBounds { get; set; }
    public Rectangle GetTextBounds() => Bounds;
}
