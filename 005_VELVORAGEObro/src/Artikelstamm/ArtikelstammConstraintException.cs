/*
 * Builds a unique-key violation for article data that carries a localized message about duplicate
 * short names and the offending row's key values.
 */
using VELVORA.GEObüro.Artikelstamm.Data;
using VELVORA.GEObüro.ML;
using System.Collections.Generic;
using System.Data;

namespace VELVORA.GEObüro.Artikelstamm
{
    internal class ArtikelstammConstraintException : UniqueKeyConstraintException
    {
        public ArtikelstammConstraintException(DataRow row) : base(ml.ml_string(4498, "Kurznamen müssen innerhalb eines Leistungsverzeichnisses eindeutig sein."))
        {
            var values = new Dictionary<string, object>();
            var table = row.Table;
            // Only the table's first constraint is read, cast to UniqueConstraint; with no
            // constraints, Values is an empty dictionary, otherwise it is keyed by column name.
            if (table.Constraints.Count > 0)
            {
                foreach (DataColumn c in ((UniqueConstraint)table.Constraints[0]).Columns)
                {
                    values.Add(c.ColumnName, row[c.ColumnName]);
                }
            }
            Values = values;
        }
    }
}
