// Stand-in for DevExpress (DevExpress.XtraEditors.Repository.ScrollThumbStyle): plain Windows Forms, no look and feel of its own.
namespace DevExpress.XtraEditors.Repository;

public enum ScrollThumbStyle { Rectangle, ArrowDownRight, ArrowUpLeft }
