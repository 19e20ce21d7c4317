/*
 * Carries one parcel parsed from GEOgraf clipboard text, its name and its area as a double, to
 * handlers of ImportingFlurstückFromGeoGraf.
 */
using System;

namespace VELVORA.GEObüro.Abrechnungsmodule.Initializer;

public class GridControlGeoGrafImportFlurstückEventArgs : EventArgs
{
    public string FlurstückName { get; }

    public double Fläche { get; }

    public GridControlGeoGrafImportFlurstückEventArgs(string name, double fläche)
    {
        FlurstückName = name;
        Fläche = fläche;
    }
}
