/*
 * Supplies localized dialog texts by joining the ResourceName prefix with a fixed suffix and
 * looking that key up in the Artikelstamm resource manager. Instances with different prefixes
 * yield different texts for the same property.
 */
namespace VELVORA.GEObüro.Artikelstamm
  {
  public class Resources : IResources
    {
    /// <summary>
    /// Key prefix; a null prefix formats as empty, leaving only the suffix as the key.
    /// </summary>
    public string ResourceName
      {
      get;
      set;
      }

    /// <summary>
    /// Rename uses this text as a format string, with {0} replaced by the current name.
    /// </summary>
    public string RenameInput
      {
      get
        {
        return GetSelectedResourceText("RenameInput");
        }
      }

    public string RenameInputTitle
      {
      get
        {
        return GetSelectedResourceText("RenameInputTitle");
        }
      }


    public string AddInput
      {
      get
        {
        return GetSelectedResourceText("AddInput");
        }
      }

    public string AddInputTitle
      {
      get
        {
        return GetSelectedResourceText("AddInputTitle");
        }
      }

    public string AddCaption
      {
      get
        {
        return GetSelectedResourceText("AddCaption");
        }
      }

    public string RenameCaption
      {
      get
        {
        return GetSelectedResourceText("RenameCaption");
        }
      }

    public string DeleteCaption
      {
      get
        {
        return GetSelectedResourceText("DeleteCaption");
        }
      }

    public string ImportCaption
      {
      get
        {
        return GetSelectedResourceText("ImportCaption");
        }
      }

    public string ExportCaption
      {
      get
        {
        return GetSelectedResourceText("ExportCaption");
        }
      }

    public string DeleteError
      {
      get
        {
        return GetSelectedResourceText("DeleteError");
        }
      }


    /// <summary>
    /// Example: ResourceName "Modul" with suffix "RenameInput" gives the key "ModulRenameInput";
    /// ResourceManager.GetString returns null when the key is missing.
    /// </summary>
    private string GetSelectedResourceText(string postFix)
      {
      return Artikelstamm.ResourceManager.GetString(string.Format("{0}{1}", ResourceName, postFix));
      }
    }
  }
