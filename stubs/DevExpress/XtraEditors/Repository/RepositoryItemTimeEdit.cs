// Stand-in for DevExpress (DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Repository;

/// <summary>The settings of an editor for a time of day.</summary>
public class RepositoryItemTimeEdit : RepositoryItemButtonEdit {
}
