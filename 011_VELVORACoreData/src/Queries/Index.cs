/*
 * Builds CREATE and DROP INDEX statements with bracketed names. CreateUniqueIndex inserts its
 * names as given, so fieldDefinition can be a raw column list such as "A, B DESC".
 */
namespace VELVORA.Core.Data.Queries {
    
    
    public class Index {
        
        public static string CreateClusteredIndex(string tabelle, string spaltenName, string indexName) {
            return $"CREATE CLUSTERED INDEX [{indexName}] ON [{tabelle}]([{spaltenName}])";
        }
        
        public static string CreateIndex(string tabelle, string spaltenName, string indexName) {
            return $"CREATE INDEX [{indexName}] ON [{tabelle}]([{spaltenName}])";
        }
        
        public static string DropIndex(string tabelle, string indexName) {
            // IF EXISTS turns the drop into a no-op when the index is missing.
            return $"DROP INDEX IF EXISTS [{indexName}] ON [{tabelle}];";
        }
        
        public static string CreateUniqueIndex(string tabelle, string fieldDefinition, string indexName) {
            return $"CREATE UNIQUE INDEX {indexName} ON {tabelle}({fieldDefinition})";
        }
    }
}
