// Stand-in for DevExpress (DevExpress.Printing.PrinterItemContainer): plain Windows Forms, no look and feel of its own.
// It lists the installed printers through the framework's printer settings.
namespace DevExpress.Printing;

public class PrinterItemContainer {
    public PrinterItemContainer() { Items = System.Drawing.Printing.PrinterSettings.InstalledPrinters.Cast<string>().ToList(); }
    public List<string> Items { get; }
}
