// Stand-in for DevExpress (DevExpress.Skins.SkinImage): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.Skins;

public class SkinImage {
    public ImageCollection GetImages() => new ImageCollection();
}
