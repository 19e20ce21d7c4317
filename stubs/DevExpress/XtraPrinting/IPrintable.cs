// Stand-in for DevExpress (DevExpress.XtraPrinting.IPrintable): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraPrinting;

/// <summary>Something a link can print: it draws its areas as bricks.</summary>
public interface IPrintable {
    bool CreatesIntersectedBricks { get; }
    UserControl PropertyEditorControl { get; }
    void AcceptChanges();
    void RejectChanges();
    bool HasPropertyEditor();
    void ShowHelp();
    bool SupportsHelp();
    void Initialize(PrintingSystemBase ps, LinkBase link);
    void Finalize(PrintingSystemBase ps, LinkBase link);
    void CreateArea(string areaName, BrickGraphics graph);
}
