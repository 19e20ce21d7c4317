/*
 * Maps a GBErlösart row with Kapitel, an int geoKonto, an optional #Konto key column, a
 * four-character Buchungstyp, a text and an optional int Farbe. It has no navigation properties.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    /// <summary>
    /// Has no Table attribute, so the table name comes from the context's conventions.
    /// </summary>
    public class GBErlösart
    {
        public int ID { get; set; }
        [System.ComponentModel.DataAnnotations.StringLength(6)]
        public string Kapitel { get; set; }
        public int geoKonto { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("#Konto")]
        public Nullable<int> C_Konto { get; set; }
        [System.ComponentModel.DataAnnotations.StringLength(4)]
        public string Buchungstyp { get; set; }
        [System.ComponentModel.DataAnnotations.StringLength(50)]
        public string Text { get; set; }
        public Nullable<int> Farbe { get; set; }
    }
}
