/*
 * Creates a document share manager by building a new DokumentenShareManagerInstance and returning
 * what its GetInstance call produces.
 */
using System.Data.OleDb;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Enums;
using VELVORA.Core.Forms;
using VELVORA.Core.IO;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.Contracts.IO;
using VELVORA.GEObüro.Domain.Enums;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.IO;

namespace VELVORA.GEObüro.Dokumente
{
    public class DokumentenShareManagerInstanceCreator
    {
        public IDokumentenShareManager GetShareManager()
        {
            // Each call constructs a fresh DokumentenShareManagerInstance object before asking it
            // for the manager.
            return new DokumentenShareManagerInstance().GetInstance();
        }
    }
}
