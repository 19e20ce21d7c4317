/*
 * Reads order types and advances their next order number through an Entity Framework context.
 * GetAuftragsnummerDaten assembles the numbering data a caller needs. Update writes a new next
 * number back only when the stored one still matches what was read, so two callers working from
 * the same number cannot both succeed.
 */
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.Domain;
using System;
using System.Data.Entity.Validation;
using System.Linq;
using System.Text;

namespace VELVORA.GEObüro.DAL.EF
{
    public class AuftragsartRepository : IAuftragsartRepository
    {
        private readonly GEObueroModel context;

        public AuftragsartRepository(GEObueroModel context)
        {
            this.context = context;
        }

        /// <summary>
        /// As the OleDb repository: the numbers, increment and ID come from the shared counter type
        /// when the order type names one, Muster and Name always from the requested type.
        /// </summary>
        public AuftragsnummerDaten GetAuftragsnummerDaten(int auftragsartId)
        {
            var art = context.GBAuftragsart.Single(a => a.ID == auftragsartId);
            // A counter ID that matches no type falls back to the type itself; when type 5 names
            // counter type 2, the numbers, increment and ID come from type 2.
            var zähler = art.C_Auftragsart_Auftragsnummernzähler.HasValue
                ? context.GBAuftragsart.SingleOrDefault(a => a.ID == art.C_Auftragsart_Auftragsnummernzähler.Value) ?? art
                : art;
            return new AuftragsnummerDaten
            {
                NächsteNummer = zähler.nächste_Nummer,
                LetzteNummer = zähler.letzte_Nummer,
                Muster = art.nächste_Nummer,
                Inkrement = zähler.Inkrement_je_Auftrag,
                AuftragsartId = zähler.ID,
                Name = art.Name
            };
        }

        public bool Update(int auftragsartId, string nächsteNummer, string neueNächsteNummer)
        {
            // Matching on the old number as well makes this a compare-and-set: if another caller
            // already advanced it, nothing is found and false is returned.
            var auftragsart = context.GBAuftragsart
                .Where(a => a.ID == auftragsartId && a.nächste_Nummer == nächsteNummer)
                .SingleOrDefault();
            if (auftragsart != null)
            {
                try
                {
                    auftragsart.nächste_Nummer = neueNächsteNummer;
                    context.SaveChanges();
                }
                catch (DbEntityValidationException ex)
                {
                    // Collects every validation message plus the rejected number into one
                    // exception, keeping the original as the inner exception.
                    var builder = new StringBuilder();
                    foreach (var result in ex.EntityValidationErrors)
                    {
                        foreach (var error in result.ValidationErrors)
                        {
                            builder.AppendLine(error.ErrorMessage);
                        }
                    }
                    builder.AppendLine("NextNumber=" + neueNächsteNummer);
                    throw new Exception(builder.ToString(), ex);
                }
                return true;
            }
            return false;
        }

        public GBAuftragsart GetByName(string name)
        {
            // SingleOrDefault returns null when no type has the name and throws when several do;
            // the two lookups below behave the same way.
            return context.GBAuftragsart
                .Where(a => a.Name == name)
                .SingleOrDefault();
        }

        public GBAuftragsart GetByKurzname(string kurzname)
        {
            return context.GBAuftragsart
                .Where(a => a.Kurzname == kurzname)
                .SingleOrDefault();
        }

        public GBAuftragsart GetById(int id)
        {
            return context.GBAuftragsart
                .Where(a => a.ID == id)
                .SingleOrDefault();
        }
    }
}
