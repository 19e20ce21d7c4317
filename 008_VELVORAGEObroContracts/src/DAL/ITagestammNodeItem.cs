/*
 * Row item for one Tagestamm entry: the Abfahrt and Rückkehr times plus nullable decimal amounts
 * for SteuerFrei, SteuerPflichtig, three Zulagen and Auslage.
 */
using VELVORA.Core.Contracts.Data;
using System;

namespace VELVORA.GEObüro.Contracts.DAL
{
    public interface ITagestammNodeItem : IDataRow
    {
        int Id { get; set; }
        DateTime? Abfahrt { get; set; }
        decimal? Auslage { get; set; }
        DateTime? Rückkehr { get; set; }
        decimal? SteuerFrei { get; set; }
        decimal? SteuerPflichtig { get; set; }
        decimal? Zulage1 { get; set; }
        decimal? Zulage2 { get; set; }
        decimal? Zulage3 { get; set; }
    }
}
