/*
 * Two wrapper classes that each return the single DokumentenShareManager instance, so both give
 * callers the same shared object.
 */
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.Dokumente;

namespace VELVORA.GEObüro.Dokumente
{
    public class DokumentenShareManagerInstance
    {
        public IDokumentenShareManager GetInstance()
        {
            return DokumentenShareManager.Instance;
        }

    }

    public class DokumentenShareManagerInstanceCreator
    {
        /// <summary>
        /// Makes a new wrapper, but the manager returned is still the shared singleton.
        /// </summary>
        public IDokumentenShareManager GetShareManager()
        {
            return new DokumentenShareManagerInstance().GetInstance();
        }
    }
}
