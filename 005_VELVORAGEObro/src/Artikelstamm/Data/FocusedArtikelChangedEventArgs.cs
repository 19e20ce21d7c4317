/*
 * Event data carrying the artikel that has become focused, readable by handlers but set only
 * through the constructor.
 */
using VELVORA.GEObüro.Artikelstamm.Models;
using System;

namespace VELVORA.GEObüro.Artikelstamm.Data
{
    public class FocusedArtikelChangedEventArgs : EventArgs
    {
        public IArtikel FocusedArtikel
        {
            get;
            private set;
        }

        public FocusedArtikelChangedEventArgs(IArtikel focusedArtikel)
        {
            FocusedArtikel = focusedArtikel;
        }

    }
}
