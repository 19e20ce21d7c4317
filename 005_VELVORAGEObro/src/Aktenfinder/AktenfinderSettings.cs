/*
 * Holds serializable layout strings for the file grid and its layout control; both default to
 * null.
 */
using VELVORA.GEObüro.Windows.Forms;
using System;
using System.ComponentModel;

namespace VELVORA.GEObüro.Aktenfinder
{
  [Serializable]
  public class AktenfinderSettings : BaseSettings
  {
    [DefaultValue(null)]
    public string AktenGridSettings { get; set; }

    [DefaultValue(null)]
    public string LayoutControlSettings { get; set; }
  }
}
