/*
 * Defines a single entry point through which caught exceptions are passed for handling.
 */
using System;

namespace VELVORA.AuftragsexportSN.Contracts
{
    public interface IExceptionHandler
    {
        void HandleException(Exception ex);
    }
}
