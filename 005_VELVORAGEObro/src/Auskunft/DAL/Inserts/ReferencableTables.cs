/*
 * Enumerates the tables that can be referenced, numbered from 0 in declaration order.
 */
namespace VELVORA.GEObüro.Auskunft.DAL.Inserts
{
    public enum ReferencableTables
    {
        /// <summary>
        /// Values follow position, so inserting a member shifts the value of every later member and
        /// puts the trailing value notes out of step. The leading-comma layout lets a member be
        /// appended on its own line.
        /// </summary>
        GBRechnung     // = 0 (Startwert)
        ,GBVorgang     // = 1
        ,GBAdresse     // = 2
        ,GBAuftrag     // = 3
        ,GBVorgangsart // = 4
        ,GBDokument    // = 5
        ,GBDokumentInfo // = 6
        ,GBAdresseKommunikation // = 7
        ,GBAuftragGemarkung // = 8
        ,GBAuftragsart // = 9
        ,GBMitarbeiter // = 10
        ,GBLagerort // = 11
        ,GBTerminart // = 12
        ,GBTermin // = 13
        ,GBBemerkung // = 14
        ,GBAuftragAdresse // = 15
        ,GBAuftragAdresseInfo // = 16
        ,GBAdresseUserdaten // = 17
        ,GBAuftragUserdaten // = 18
        ,GBGemarkung // = 19
    }
}
