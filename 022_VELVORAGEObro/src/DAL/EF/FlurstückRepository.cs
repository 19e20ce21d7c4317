/*
 * Adds a parcel reference for the order given at construction, after resolving the Gemarkung by
 * its key. The entity is added to the context but not saved.
 */
using VELVORA.Core.Exceptions;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Domain;
using System.Linq;

namespace VELVORA.GEObüro.DAL.EF
{
    public class FlurstückRepository
    {
        private readonly GEObueroModel context;
        private readonly int auftragId;

        public FlurstückRepository(GEObueroModel context, int auftragId)
        {
            this.auftragId = auftragId;
            this.context = context;
        }
        public GBAuftragGemarkung Add(string gemarkungsSchlüssel, string flur, string flurstücke)
        {
            var geo = context.GBAuftragGemarkung.Create();
            // Only the last four characters are used, so "051234" becomes "1234". A null key
            // throws here.
            if (gemarkungsSchlüssel.Length > 4)
                gemarkungsSchlüssel = gemarkungsSchlüssel.Substring(gemarkungsSchlüssel.Length - 4, 4);

            var gemarkung = context.GBGemarkung.Where(gem => gem.Schlüssel == gemarkungsSchlüssel).FirstOrDefault();
            geo.Flur = flur;
            geo.Flurstück = flurstücke;
            geo.C_Auftrag = auftragId;
            // Without a matching Gemarkung nothing is added, and a NotFoundException reports the
            // searched values.
            if (gemarkung != null)
            {
                geo.C_Gemarkung = gemarkung.ID;
                context.GBAuftragGemarkung.Add(geo);
            }
            else
                throw new NotFoundException($"Gemarkung={gemarkungsSchlüssel} | Flur={flur} | Flurstück={flurstücke}");

            return geo;
        }
    }
}
