/*
 * Generic item controller over data rows: a bindable list plus the current row, with the row type
 * constrained to IDataRow.
 */
using System.ComponentModel;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Contracts
{
    public interface IGEObüroItemController<TDataRow, TId> :
        IDataRowItemController<TId>        
        where TDataRow : IDataRow
    {
        BindingList<TDataRow> Items { get; }
        TDataRow Item { get; set; }
    }
}
