// Stand-in for DevExpress (DevExpress.XtraEditors.Repository.RepositoryItemCalcEdit): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Repository;

/// <summary>The settings of a number box with a calculator button; the stand-in shows the box and its buttons.</summary>
public class RepositoryItemCalcEdit : RepositoryItemButtonEdit {
}
