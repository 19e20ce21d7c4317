// Stand-in for DevExpress (DevExpress.XtraBars.BarCollection): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars;

public class BarCollection : Collection<Bar> {
    public void AddRange(Bar[] bars) { foreach (var b in bars) Add(b); }
}
