// Stand-in for DevExpress (DevExpress.XtraLayout.BaseItemCollection): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraLayout;

public class BaseItemCollection : Collection<BaseLayoutItem> {
    public BaseItemCollection() { }
    public BaseItemCollection(IEnumerable<BaseLayoutItem> items) : base(items.ToList()) { }
}
