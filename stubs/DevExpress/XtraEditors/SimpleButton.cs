// Stand-in for DevExpress (DevExpress.XtraEditors.SimpleButton): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraEditors;

public class SimpleButton : BaseButton {
    int imageIndex = -1;
    object imageList;
    public new virtual int ImageIndex { get => imageIndex; set { imageIndex = value; base.ImageIndex = value; } }
    public new object ImageList { get => imageList; set { imageList = value; base.ImageList = value as ImageList; } }
    public ImageLocation ImageLocation { get; set; }
}
