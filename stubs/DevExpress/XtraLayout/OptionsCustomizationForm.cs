// Stand-in for DevExpress (DevExpress.XtraLayout.OptionsCustomizationForm): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraLayout;

public class OptionsCustomizationForm {
    public Rectangle DesignTimeCustomizationFormPositionAndSize { get; set; }
}
