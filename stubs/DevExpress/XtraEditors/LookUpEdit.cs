// Stand-in for DevExpress (DevExpress.XtraEditors.LookUpEdit): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors;

public class LookUpEdit : LookUpEditBase {
    public new RepositoryItemLookUpEdit Properties => (RepositoryItemLookUpEdit)base.Properties;
    protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemLookUpEdit();
}
