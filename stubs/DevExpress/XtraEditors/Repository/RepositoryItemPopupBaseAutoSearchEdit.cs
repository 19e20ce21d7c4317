// Stand-in for DevExpress (DevExpress.XtraEditors.Repository.RepositoryItemPopupBaseAutoSearchEdit): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Repository;

public class RepositoryItemPopupBaseAutoSearchEdit : RepositoryItemPopupBase {
}
