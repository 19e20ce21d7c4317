// Stand-in for DevExpress (DevExpress.XtraEditors.Repository.RepositoryItemGridLookUpEdit): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Repository;

public class RepositoryItemGridLookUpEdit : RepositoryItemGridLookUpEditBase {
    protected override BaseEdit CreateEditorCore() => new GridLookUpEdit();
}
