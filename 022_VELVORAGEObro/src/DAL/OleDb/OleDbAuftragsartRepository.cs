/*
 * Reads and advances the order-number counter of order types. GetAuftragsnummerDaten finds which
 * order type actually holds the counter. Update writes the next number only while the stored value
 * still equals the expected old one, so a false result shows that the number changed in between.
 */
using System.Data.OleDb;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.DAL;

namespace VELVORA.GEObüro.DAL.OleDb
{
    public class OleDbAuftragsartRepository : IAuftragsartRepository
    {
        private readonly IDbConnector connector;

        public OleDbAuftragsartRepository(IDbConnector connector)
        {
            this.connector = connector;
        }

        public bool Update(int auftragsartId, string alteNächsteNummer, string neueNächsteNummer)
        {
            string query = $@"
update GBAuftragsart 
set nächste_Nummer=? 
where ID={auftragsartId} and nächste_Nummer=?";
            using (OleDbCommand cmd = connector.CreateCommand(query))
            {
                // OleDb binds by position, not by name: the new value fills the SET placeholder
                // first and the old value fills the WHERE placeholder second.
                cmd.Parameters.AddWithValue("@neueNächsteNummer", neueNächsteNummer ?? string.Empty);
                cmd.Parameters.AddWithValue("@alteNächsteNummer", alteNächsteNummer ?? string.Empty);
                // False when no row matched, that is when the stored next number no longer equals
                // alteNächsteNummer.
                return cmd.ExecuteNonQuery() > 0;
            }
        }

        public AuftragsnummerDaten GetAuftragsnummerDaten(int auftragsartId)
        {
            // When the type points to another type through #Auftragsart#Auftragsnummernzähler, the
            // next and last number, the increment and the ID come from that counter type;
            // otherwise they come from the type itself. Muster and Name always come from the
            // requested type.
            var query =
                $@"
select case when a.ID is null then GBAuftragsart.nächste_Nummer else a.nächste_Nummer end, 
			case when a.ID is null then GBAuftragsart.letzte_Nummer else a.letzte_Nummer end, 
			GBAuftragsart.nächste_Nummer Muster, 
			case when a.ID is null then GBAuftragsart.Inkrement_je_Auftrag else a.Inkrement_je_Auftrag end, 
			case when a.ID is null then GBAuftragsart.ID else a.ID end, 
			GBAuftragsart.Name 
from GBAuftragsart 
left join GBAuftragsart a on GBAuftragsart.#Auftragsart#Auftragsnummernzähler=a.ID 
where GBAuftragsart.ID={auftragsartId}"
                ;
            using (OleDbCommand cmd = connector.CreateCommand(query))
            using (OleDbDataReader rd = cmd.ExecuteReader())
            {
                rd.Read();
                // Columns are read by position and turned into strings; AuftragsartId is the ID of
                // the type that holds the counter, which can differ from the requested ID.
                var data = new AuftragsnummerDaten
                {
                    NächsteNummer = rd[0].ToString(),
                    LetzteNummer = rd[1].ToString(),
                    Muster = rd[2].ToString(),
                    Inkrement = rd[3].ToString(),
                    AuftragsartId = (int)rd[4],
                    Name = rd[5].ToString()
                };
                return data;
            }
        }
    }
}
