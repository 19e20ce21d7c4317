using System;

namespace VELVORA.GEObüro.Dienstreisen.Dienstplan
{
    /// <summary>
    /// The week of the roster, first and last day; the roster's view model sets it and its queries
    /// read it.
    /// </summary>
    public class DienstplanParameter
    {
        public DateTime DatumVon { get; set; } = DateTime.Today;

        public DateTime DatumBis { get; set; } = DateTime.Today;
    }
}
