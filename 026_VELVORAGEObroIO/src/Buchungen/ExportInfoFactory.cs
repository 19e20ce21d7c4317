/*
 * Declares the internal class ExportInfoFactory, which has no members.
 */
using System.Data.OleDb;
using VELVORA.Core.Contracts.IO;
using VELVORA.GEObüro.Contracts.Buchungen;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.IO;

namespace VELVORA.GEObüro.IO.Buchungen
{
    internal class ExportInfoFactory
    {
    }
}
