/*
 * Declares a serializable settings type with three string slots, for the layout and the module and
 * article grids, and exposes the control's main controller read-only.
 */
using Autofac;
using VELVORA.Core.Contracts.Settings;
using VELVORA.GEObüro.Artikelstamm;
using System;
using System.ComponentModel;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
  partial class GBArtikelstamm
  {
    [Serializable]
    public class ArtikelstammSettings : BaseSettings
    {
      [DefaultValue(null)]
      public string LayoutControlSettings { get; set; }

      [DefaultValue(null)]
      public string ModulGridSettings { get; set; }

      [DefaultValue(null)]
      public string ArtikelGridSettings { get; set; }
    }

    public MainController ArtikelstammController => this.controller;
  }
}
