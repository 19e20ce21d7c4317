/*
 * Carries an OleDbDataAdapter as event data, as raised by IDataTableRepository.Saving; the
 * constructor sets it, and its setter is private.
 */
using System;
using System.Data.OleDb;

namespace VELVORA.Core.Contracts.Data
{

    public class OleDbDataAdapterEventArgs : EventArgs
    {
        public OleDbDataAdapter Adapter { get; private set; }

        public OleDbDataAdapterEventArgs(OleDbDataAdapter adapter)
        {
            Adapter = adapter;
        }
    }

}
