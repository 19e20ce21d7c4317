/*
 * Generates address form letters with one call to the injected creator, which always receives -1
 * as its argument.
 */
using VELVORA.GEObüro.IO;

namespace VELVORA.GEObüro.Serienbriefe
{
    public class AdressSerienbriefGenerator : ISerienbriefGenerator
    {
        private ISerienbriefe creator;

        public AdressSerienbriefGenerator(ISerienbriefe creator)
        {
            this.creator = creator;
        }

        public void Generate()
        {
            creator.Create(-1);
        }
    }
}
