// Stand-in for DevExpress (DevExpress.XtraEditors.Repository.RepositoryItemCollection): plain Windows Forms, no look and feel of its own.
using System.Collections.ObjectModel;

namespace DevExpress.XtraEditors.Repository;

public class RepositoryItemCollection : Collection<RepositoryItem> {
    public RepositoryItem this[string name] => this.FirstOrDefault(i => i.Name == name);
    public void AddRange(RepositoryItem[] items) { foreach (var i in items) Add(i); }
}
