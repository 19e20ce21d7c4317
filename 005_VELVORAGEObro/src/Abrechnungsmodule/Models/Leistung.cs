/*
 * Exposes one LeistungsQuery result row as ILeistung, reading each column on every access with no
 * caching. Verzeichnis, ID, #Rechnungsmodul and Guid use direct casts, so a DBNull in those
 * columns throws.
 */
using VELVORA.GEObüro.Contracts.Data;
using System;
using System.Data;

namespace VELVORA.GEObüro.Abrechnungsmodule.Models
{
    internal class Leistung : ILeistung
    {
        private readonly DataRow row;

        public string Verzeichnis { get { return (string)row["Verzeichnis"]; } }
        public int ArtikelstammId { get { return (int)row["ID"]; } }
        public int RechnungsmodulId { get { return (int)row["#Rechnungsmodul"]; } }
        public Guid GUID { get { return (Guid)row["Guid"]; } }
        /// <summary>
        /// The query sets ModulKurzname to NULL for LV and standard modules; 'as string' turns that
        /// DBNull into null instead of throwing.
        /// </summary>
        public string ModulKurzname { get { return row["ModulKurzname"] as string; } }
        public string Kurzname { get { return row["Kurzname"] as string; } }
        public string Name { get { return row["Name"] as string; } }
        public string DisplayName { get { return row["DisplayName"] as string; } }

        public Leistung(DataRow row)
        {
            this.row = row;
        }
    }
}
