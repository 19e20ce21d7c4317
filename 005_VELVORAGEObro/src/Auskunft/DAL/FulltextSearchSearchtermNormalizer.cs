/*
 * Truncates each full-text search term to at most ten characters and returns null for a null list.
 * The result is lazy, so truncation runs only when the sequence is enumerated.
 */
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.GEObüro.Auskunft.DAL
{
    public class FulltextSearchSearchtermNormalizer
    {
        private const int maxSearchTermLengthForFTS = 10;

        public IEnumerable<string> ShortenSearchTermsForFTS(IEnumerable<string> suchbegriffe)
        {
            if (suchbegriffe == null)
                return null;
            return suchbegriffe.Select(sb=>ShortenSearchTermForFTS(sb));
        }

        private string ShortenSearchTermForFTS(string suchbegriff)
        {
            var searchTermLength = suchbegriff.Length;
            // For example, Vermessungsamt (14 characters) becomes Vermessung, while Weg stays
            // unchanged.
            suchbegriff = suchbegriff.Substring(0, System.Math.Min(searchTermLength, maxSearchTermLengthForFTS));
            
            return suchbegriff;
        }
    }
}
