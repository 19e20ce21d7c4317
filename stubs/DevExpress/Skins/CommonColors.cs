// Stand-in for DevExpress (DevExpress.Skins.CommonColors): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Skins;

public class CommonColors {
    public const string DisabledText = "DisabledText";
}
