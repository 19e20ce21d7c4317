/*
 * Ordered dictionary of factories that take a Guid. Keys are upper-cased on Add and Insert, so
 * "abc" and "ABC" refer to the same entry.
 */
using VELVORA.Core.Collections.Generic;
using System;

namespace VELVORA.Core.Data
{
    public class UpperGuidMigrationItemDictionary : OrderedDictionary<string, Func<Guid, MigrationItem>>
    {
        public override int Add(string key, Func<Guid, MigrationItem> value)
        {
            return base.Add(key.ToUpper(), value);
        }

        public override void Insert(int index, string key, Func<Guid, MigrationItem> value)
        {
            base.Insert(index, key.ToUpper(), value);
        }
    }
}
