/*
 * Declares DummyAllwanzaListener and DummyLicenseControl, which implement IAllwanzaListener and
 * IKontrolle with methods that throw NotImplementedException when called. Only the two
 * DummyLicenseControl properties return values.
 */
using VELVORA.GEObüro.Contracts.IO;
using VELVORA.GEObüro.Contracts;
using System;
using VELVORA.Core;

namespace VELVORA.GEObüro.IO
{
    public class DummyAllwanzaListener : IAllwanzaListener
    {
        public string GetNextRandom()
        {
            throw new NotImplementedException();
        }
    }


    public class DummyLicenseControl : IKontrolle
    {
        #region Properties

        /// <summary>
        /// Returns the runtime type name, so a derived class reports its own name.
        /// </summary>
        public string SerialID => GetType().Name;

        public string Url => null;
        #endregion


        #region Methods

        public void Save()
        {
            throw new NotImplementedException();
        }

        public string GetBuroName(string computerId)
        {
            throw new NotImplementedException();
        }

        public string GetBuroKurzname(string computerId)
        {
            throw new NotImplementedException();
        }

        public DateTime? GetLocalCheckState()
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
