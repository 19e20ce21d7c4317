using System;

namespace VELVORA.GEObüro.Tagebuchdifferenz
{
    /// <summary>
    /// One row of the diary difference: an employee's day whose hours worked differ from the hours
    /// booked on orders. The rows of TagebuchdifferenzQuery carry these columns.
    /// </summary>
    public class TagebuchdifferenzDto
    {
        public int Mitarbeiter { get; set; }

        public DateTime Datum { get; set; }

        public double Personalstunden { get; set; }

        public double Auftragsstunden { get; set; }
    }
}
