// Stand-in for DevExpress (DevExpress.Utils.WaitDialog): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace DevExpress.Utils;

public class WaitDialog : XtraForm {
}
