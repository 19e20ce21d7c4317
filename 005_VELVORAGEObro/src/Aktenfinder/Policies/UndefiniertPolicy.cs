/*
 * Permits editing only "Bemerkung" and disallows deleting and adding. It is the fallback for files
 * without a storage location.
 */
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.Aktenfinder.Policies
{
  class UndefiniertPolicy : IPolicy
  {
    public bool IsEditable(object value, string name, bool isNewRow)
    {
      return name == "Bemerkung";
    }
    public bool IsDeletable(object value)
    {
      return false;
    }
    public bool AllowAdd()
    {
      return false;
    }
  }
}
