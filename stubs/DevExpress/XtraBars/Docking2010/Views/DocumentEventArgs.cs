// Stand-in for DevExpress (DevExpress.XtraBars.Docking2010.Views.DocumentEventArgs): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking2010.Views;

public class DocumentEventArgs : EventArgs {
    public DocumentEventArgs(BaseDocument document) { Document = document; }
    public BaseDocument Document { get; }
}
