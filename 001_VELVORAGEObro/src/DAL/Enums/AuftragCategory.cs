/*
 * Order data categories with implicit values from zero to twelve, so inserting or reordering
 * members shifts their numbers.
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
