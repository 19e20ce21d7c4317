/*
 * Base for image sources. ReadImages wraps their images in a CodeImageParser whose id model reads
 * GBDokument rows by ID.
 */
using System.Drawing;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.IO;

public abstract class CodeImageParserProvider
{
    protected abstract IList<Image> GetImages();
    public CodeImageParser ReadImages(IDbConnector dbConnector)
    {
        return new CodeImageParser(GetImages(),
            new Core.Data.IdModelReader(dbConnector, "GBDokument", "ID"));
    }

}
