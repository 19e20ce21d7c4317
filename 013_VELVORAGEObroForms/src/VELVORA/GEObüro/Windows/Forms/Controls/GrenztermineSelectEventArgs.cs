/*
 * Event data for selecting a Grenztermin: it carries the date and Vorgangsart and reports element
 * type "Grenztermine" with the Vorgang id, as a string, as element id.
 */
using System;
using VELVORA.Core.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms.Controls;

public class GrenztermineSelectEventArgs : SelectEventArgs
{
    public readonly DateTime Datum;
    public readonly int Vorgangsart;

    public GrenztermineSelectEventArgs(DateTime datum, int vorgangId, int vorgangsart)
        : base()
    {
        Datum = datum;
        ElementTyp = "Grenztermine";
        elementId = vorgangId.ToString();
        Vorgangsart = vorgangsart;
    }
}
