/*
 * Returns one fixed display member, "Name" unless another is passed in, whatever table is asked
 * for, and leaves item appearance unchanged; both members are virtual for derived descriptors.
 */
using DevExpress.XtraEditors.Repository;

namespace VELVORA.Core.Forms.Editors.Descriptors
{
  public class RepositoryItemDescriptor : IRepositoryItemDescriptor
  {
    private readonly string defaultDisplayName;

    public RepositoryItemDescriptor(string defaultDisplayName = "Name")
    {
      this.defaultDisplayName = defaultDisplayName;
    }

    public virtual string GetDisplayMember(string tabellenName)
    {
      return defaultDisplayName;
    }

    public virtual void SetAppearanceByValue(RepositoryItem item, object value)
    {
      // keine Einfärbung in der Basis-Klasse
    }
  }
}
