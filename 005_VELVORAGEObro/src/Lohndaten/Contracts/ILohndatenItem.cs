/*
 * Describes an observable payroll row that links an employee, a personnel number and a wage type
 * with a quantity, an optional date and an optional booking flag.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Lohndaten.Contracts
{
    public interface ILohndatenItem : IDataRow, INotifyPropertyChanged
    {
        int? MitarbeiterId { get; set; }

        int Personalnummer { get; set; }

        int LohnartId { get; set; }

        /// <summary>
        /// Menge is text rather than a number, and StringLength limits it to 50 characters for
        /// DataAnnotations validation.
        /// </summary>
        [StringLength(50)]
        string Menge { get; set; }

        DateTime? Datum { get; set; }

        bool? Buchen { get; set; }
    }
}
