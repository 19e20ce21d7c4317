/*
 * Row item with the Tagestamm times and amounts plus Mitarbeiter, the Abrechnen-als
 * Mitarbeitergruppe and PrivatKfz. Its Display captions use Orders 1 to 12 in declaration order.
 */
using System;
using VELVORA.Core.Contracts.Data;
using System.ComponentModel.DataAnnotations;

namespace VELVORA.GEObüro.Contracts.DAL
{
    public interface ITruppEingebenTagestammNodeItem : IDataRow
    {
        /// <summary>
        /// ReadOnly(true) only marks Id as not editable for UI binding; the interface still
        /// declares a setter.
        /// </summary>
        [Display(Order = 1)]
        [System.ComponentModel.ReadOnly(true)]
        int Id { get; set; }

        [Display(Name = "Mitarbeiter", Order = 2)]
        [System.ComponentModel.DataAnnotations.Schema.Column("#Mitarbeiter")]
        int? MitarbeiterId { get; set; }

        [Display(Name = "Abfahrt", Order = 3)]
        DateTime? Abfahrt { get; set; }

        [Display(Name = "Rückkehr", Order = 4)]
        DateTime? Rückkehr { get; set; }

        [Display(Name = "Tagegeld steuerfrei", Order = 5)]
        decimal? SteuerFrei { get; set; }

        [Display(Name = "Tagegeld steuerpflichtig", Order = 6)]
        decimal? SteuerPflichtig { get; set; }

        [Display(Name = "Zulage 1", Order = 7)]
        decimal? Zulage1 { get; set; }

        [Display(Name = "Zulage 2", Order = 8)]
        decimal? Zulage2 { get; set; }

        [Display(Name = "Zulage 3", Order = 9)]
        decimal? Zulage3 { get; set; }

        [Display(Name = "Auslage", Order = 10)]
        decimal? Auslage { get; set; }

        /// <summary>
        /// Uses the same Column string as MitarbeiterGruppeAbrechnenAlsId in ITagezeileNodeItem.
        /// </summary>
        [Display(Name = "Abrechnen als", Order = 11)]
        [System.ComponentModel.DataAnnotations.Schema.Column("#Mitarbeitergruppe#abrechnen_als")]
        int? AbrechnenAlsMitarbeitergruppeId { get; set; }

        [Display(Name = "Privat KFZ", Order = 12)]
        bool PrivatKfz { get; set; }
    }
}
