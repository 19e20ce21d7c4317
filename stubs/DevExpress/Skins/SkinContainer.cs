// Stand-in for DevExpress (DevExpress.Skins.SkinContainer): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Skins;

public class SkinContainer {
    public SkinContainer(string skinName) { SkinName = skinName; }
    public string SkinName { get; }
}
