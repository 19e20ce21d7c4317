// Stand-in for DevExpress (DevExpress.Data.Filtering.FilterCondition): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Data.Filtering;

public enum FilterCondition {
    Default, Contains, StartsWith, Like, Equals
}
