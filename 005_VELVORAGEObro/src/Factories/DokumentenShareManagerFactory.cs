/*
 * Returns a document share manager, or null when creating it fails with a TypeLoadException, so
 * callers must check for null before use.
 */
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.Dokumente;
using System;

namespace VELVORA.GEObüro.Factories
{
    public class DokumentenShareManagerFactory
    {
        public static IDokumentenShareManager GetShareManger()
        {
            try
            {
                var creator = new DokumentenShareManagerInstanceCreator();
                return creator.GetShareManager();
            }
            catch (TypeLoadException)
            {
                return null;
            }
        }
    }
}
