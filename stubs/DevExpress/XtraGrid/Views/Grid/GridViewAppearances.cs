// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.GridViewAppearances): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.Grid;

public class GridViewAppearances : IEnumerable<AppearanceObject> {
    public AppearanceObject Row { get; } = new AppearanceObject();
    public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
    public AppearanceObject FocusedRow { get; } = new AppearanceObject();
    public AppearanceObject SelectedRow { get; } = new AppearanceObject();
    public AppearanceObject FocusedCell { get; } = new AppearanceObject();
    public AppearanceObject EvenRow { get; } = new AppearanceObject();
    public AppearanceObject OddRow { get; } = new AppearanceObject();
    public IEnumerator<AppearanceObject> GetEnumerator() => new[] { Row, HeaderPanel, FocusedRow, SelectedRow, FocusedCell, EvenRow, OddRow }.AsEnumerable().GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
