// Stand-in for DevExpress (DevExpress.Data.SelectionChangedEventHandler): plain Windows Forms, no look and feel of its own.
namespace DevExpress.Data;

public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
