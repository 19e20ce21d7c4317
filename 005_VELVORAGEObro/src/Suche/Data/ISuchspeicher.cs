/*
 * Keeps a DataTable of search rows. Rows can be added, removed or intersected with other rows, and
 * the store offers Invalidate, HasData and a Changed event.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace VELVORA.GEObüro.Suche.Data
{
    public interface ISuchspeicher
    {
        event EventHandler Changed;

        DataTable DataTable { get; }

        bool HasData { get; }

        void Invalidate();

        void Add(IEnumerable<DataRow> dataRows);

        void Remove(IEnumerable<DataRow> dataRows);

        void Intersect(IEnumerable<DataRow> dataRows);
    }
}
