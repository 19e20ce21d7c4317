/*
 * Carries the selected artikel with a selection-changed event; the collection reference is stored
 * as given, not copied.
 */
using VELVORA.GEObüro.Artikelstamm.Models;
using System;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Artikelstamm.Data
{
    public class SelectedArtikelChangedEventArgs : EventArgs
    {
        public IEnumerable<IArtikel> SelectedArtikels
        {
            get;
            private set;
        }

        public SelectedArtikelChangedEventArgs(IEnumerable<IArtikel> selectedArtikels)
        {
            SelectedArtikels = selectedArtikels;
        }
    }
}
