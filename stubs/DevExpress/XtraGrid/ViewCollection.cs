// Stand-in for DevExpress (DevExpress.XtraGrid.ViewCollection): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid;

public class ViewCollection : Collection<BaseView> {
    public void AddRange(BaseView[] views) { foreach (var v in views) Add(v); }
}
