// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.GridViewAppearances): plain Windows Forms, no look and feel of its own.
using System.Collections;
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.Grid;

public class GridViewAppearances : IEnumerable<AppearanceObject> {
    public AppearanceObject Row { get; } = new AppearanceObject();
    public AppearanceObject SelectedRow { get; } = new AppearanceObject();
    public AppearanceObject FooterPanel { get; } = new AppearanceObject();
    public IEnumerator<AppearanceObject> GetEnumerator() => new[] { Row, SelectedRow, FooterPanel }.AsEnumerable().GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
