/*
 * Contracts for assigning article master rows to labels. IArtikelLabelController places a row at a
 * position and moves selected rows to a new position. It also exposes commands to create, fill and
 * remove labels, and persists changes through Save. IArtikelstammLabel is the observable data row
 * that links an article master id to an optional label number.
 */
using System;
using System.ComponentModel;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Contracts
{
    public interface IArtikelLabelController
    {
        void AddToLabel(int artikelstammId, int position);
        void MoveTo(IArtikelstammLabel[] artikelstammLabel, int newPosition);

        DefaultCommand AddNewLabelCommand { get; }
        DefaultCommand AddToLabelCommand { get; }
        DefaultCommand AddToNewLabelCommand { get; }

        int? LabelId { get; set; }
        DefaultCommand RemoveLabelCommand { get; }
        void Save();
    }

    public interface IArtikelstammLabel : IDataRow, INotifyPropertyChanged
    {
        int Id { get; }
        int ArtikelstammId { get; set; }
        int? ArtikelLabel { get; set; }
        int RechnungsmodulId { get; }

        string Guid { get; }
    }
}
