/*
 * Exception carrying the MigrationItem whose migration is being cancelled.
 */
using System;

namespace VELVORA.Core.Data
{
    public class CancelMigrationItemException : Exception
    {
        public CancelMigrationItemException(MigrationItem item) { Item = item; }
        public MigrationItem Item { get; private set; }
    }
}
