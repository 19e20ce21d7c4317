/*
 * Serializable settings of the Auftrag control; the constructor sets no default responsible
 * employee (null), IngModus off and Version 1, while InfoDockAutoHide starts false.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Windows.Forms.Controls;

[Serializable]
public class GBAuftragSettings:BaseSettings
{
    public int? DefaultVerantwortlicherMitarbeiterID { get; set; }

    [DefaultValue(false)]
    public bool IngModus { get; set; }

    public int Version { get; set; }
    public bool InfoDockAutoHide { get; set; }

    public GBAuftragSettings()
    {
        DefaultVerantwortlicherMitarbeiterID = null;
        IngModus = false;
        Version = 1;
    }
}
