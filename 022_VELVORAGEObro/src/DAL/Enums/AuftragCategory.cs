/*
 * Thirteen order categories numbered by declaration order from zero, so reordering members changes
 * their integer values.
 */
namespace VELVORA.GEObüro.DAL.Enums
{
    public enum AuftragCategory
    {
        Stammdaten,
        Vorgänge,
        Flurstücke,
        Adressen,
        Auftragslisten,
        Stunden,
        Nebenkosten,
        Bemerkungen,
        Schätzung,
        Grafik,
        Aktenwanderung,
        Termine,
        Techn_Daten
    }
}
