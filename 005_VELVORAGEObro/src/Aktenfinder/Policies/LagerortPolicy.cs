/*
 * Allows editing only the "Bemerkung" column and permits neither deleting nor adding rows.
 */
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.Aktenfinder.Policies
{
  class LagerortPolicy : IPolicy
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
