/*
 * Declares a disposable transaction handle whose only member besides Dispose is Commit.
 */
using System;

namespace VELVORA.Core.Contracts.Data
{
    public interface IDbConnectorTransaction : IDisposable
    {
        void Commit();
    }
}
