/*
 * Typed wrapper around one Tagezeile data row, where each property reads its value from a named
 * column and writes it back. Setters compare with the current value first and return early when
 * nothing changes, so PropertyChanged is raised only for real edits. Some columns are not stored
 * in GBTagezeile itself but come from TagezeileQuery's select: _aussen from the Tätigkeitsart
 * join, _#Mitarbeitergruppe cast from the Mitarbeiter, #Rechnungsdaten and #Artikelstamm next to
 * the Rechnungsdaten-Artikelstamm join, and Bis as a computed expression.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Auftrag.Tagezeile.Contracts;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Auftrag.Tagezeile.Dal
{
    public class TagezeileItem : DataRowItem, ITagezeileItem
    {
        public TagezeileItem(System.Data.DataRow row) : base(row) { }

        /// <summary>
        /// Read-only, since there is no setter.
        /// </summary>
        public int Id => GetValue<int>("ID");

        public System.DateTime Datum
        {
            get { return GetValue<System.DateTime>("Datum"); }
            set
            {
                // DateTime.Equals compares ticks only, so a value that differs just in Kind counts
                // as unchanged and is not written.
                if (Datum.Equals(value)) return;
                SetValue("Datum", value);
                OnPropertyChanged(nameof(Datum));
            }
        }

        public bool Abgerechnet
        {
            get { return GetValue<bool>("abgerechnet"); }
            set
            {
                if (Abgerechnet == value) return;
                SetValue("abgerechnet", value);
                OnPropertyChanged(nameof(Abgerechnet));
            }
        }


        /// <summary>
        /// Nullable, so a row without an Auftrag can be represented. TagezeileViewModel skips
        /// loading its hidden Tätigkeitsarten and Mitarbeitergruppen when this is null.
        /// </summary>
        [Column("#Auftrag")]
        public int? AuftragId
        {
            get { return GetValue<int?>("#Auftrag"); }
            set
            {
                if (AuftragId.Equals(value)) return;
                SetValue("#Auftrag", value);
                OnPropertyChanged(nameof(AuftragId));
            }
        }



        [Column("_Sortierung")]
        public int? Sortierung
        {
            get { return GetValue<int?>("_Sortierung"); }
            set
            {
                if (Sortierung.Equals(value)) return;
                SetValue("_Sortierung", value);
                OnPropertyChanged(nameof(Sortierung));
            }
        }


        /// <summary>
        /// TagezeileRepository defaults this column to the current user's MitarbeiterID when that
        /// is positive. It also reads this column on save to set the Tagestamm Soll hours.
        /// </summary>
        [Column("#Mitarbeiter")]
        public int MitarbeiterId
        {
            get { return GetValue<int>("#Mitarbeiter"); }
            set
            {
                if (MitarbeiterId == value) return;
                SetValue("#Mitarbeiter", value);
                OnPropertyChanged(nameof(MitarbeiterId));
            }
        }



        /// <summary>
        /// TagezeileQuery inner-joins GBTätigkeitsart on this column and keeps only Tätigkeitsarten
        /// whose Info is 0.
        /// </summary>
        [Column("#Tätigkeitsart")]
        public int TätigkeitsartId
        {
            get { return GetValue<int>("#Tätigkeitsart"); }
            set
            {
                if (TätigkeitsartId == value) return;
                SetValue("#Tätigkeitsart", value);
                OnPropertyChanged(nameof(TätigkeitsartId));
            }
        }



        /// <summary>
        /// Hours actually worked, which the repository defaults to 0. TagezeileQuery adds this
        /// value and Pause to Start_Uhrzeit to produce Bis.
        /// </summary>
        [Column("_Ist#Dauer")]
        public float IstDauer
        {
            get { return GetValue<float>("_Ist#Dauer"); }
            set
            {
                // Float equality is exact, so any difference, however small, is written and
                // reported.
                if (IstDauer == value) return;
                SetValue("_Ist#Dauer", value);
                OnPropertyChanged(nameof(IstDauer));
            }
        }



        /// <summary>
        /// Getter and setter use the column Soll#Dauer, which the repository captions "Stunden
        /// (abzurechnen)".
        /// </summary>
        [Column("_Soll#Dauer")]
        public float SollDauer
        {
            get { return GetValue<float>("Soll#Dauer"); }
            set
            {
                if (SollDauer == value) return;
                SetValue("Soll#Dauer", value);
                OnPropertyChanged(nameof(SollDauer));
            }
        }



        [Column("_km")]
        public int? Km
        {
            get { return GetValue<int?>("_km"); }
            set
            {
                if (Km.Equals(value)) return;
                SetValue("_km", value);
                OnPropertyChanged(nameof(Km));
            }
        }



        /// <summary>
        /// The repository defaults this column to 0.
        /// </summary>
        [Column("_Kosten")]
        public decimal Kosten
        {
            get { return GetValue<decimal>("_Kosten"); }
            set
            {
                // decimal.Equals compares numerically, so 1.0 and 1.00 count as equal and a change
                // of scale alone is not written.
                if (Kosten.Equals(value)) return;
                SetValue("_Kosten", value);
                OnPropertyChanged(nameof(Kosten));
            }
        }

        public string Bemerkung
        {
            get { return GetValue<string>("Bemerkung"); }
            set
            {
                // The comparison is ordinal, so a change only in letter case counts as a change
                // and is written.
                if (string.Equals(Bemerkung, value, StringComparison.Ordinal)) return;
                SetValue("Bemerkung", value);
                OnPropertyChanged(nameof(Bemerkung));
            }
        }



        public bool Privat
        {
            get { return GetValue<bool>("Privat"); }
            set
            {
                if (Privat == value) return;
                SetValue("Privat", value);
                OnPropertyChanged(nameof(Privat));
            }
        }



        [Column("_Master")]
        public int? Master
        {
            get { return GetValue<int?>("_Master"); }
            set
            {
                if (Master.Equals(value)) return;
                SetValue("_Master", value);
                OnPropertyChanged(nameof(Master));
            }
        }



        /// <summary>
        /// Captioned "Von" by the repository; it is the start point from which the query computes
        /// Bis.
        /// </summary>
        [Column("Start_Uhrzeit")]
        public System.DateTime? StartUhrzeit
        {
            get { return GetValue<System.DateTime?>("Start_Uhrzeit"); }
            set
            {
                if (StartUhrzeit.Equals(value)) return;
                SetValue("Start_Uhrzeit", value);
                OnPropertyChanged(nameof(StartUhrzeit));
            }
        }

        /// <summary>
        /// TagezeileQuery left-joins GBRechnungsdatenArtikelstamm on this column.
        /// </summary>
        [Column("_RechnungsdatenArtikelstamm")]
        public int? RechnungsdatenArtikelstammId
        {
            get { return GetValue<int?>("_RechnungsdatenArtikelstamm"); }
            set
            {
                if (RechnungsdatenArtikelstammId.Equals(value)) return;
                SetValue("_RechnungsdatenArtikelstamm", value);
                OnPropertyChanged(nameof(RechnungsdatenArtikelstammId));
            }
        }



        [Column("#Mitarbeitergruppe#abrechnen_als")]
        public int? MitarbeitergruppeAbrechnenAlsId
        {
            get { return GetValue<int?>("#Mitarbeitergruppe#abrechnen_als"); }
            set
            {
                if (MitarbeitergruppeAbrechnenAlsId.Equals(value)) return;
                SetValue("#Mitarbeitergruppe#abrechnen_als", value);
                OnPropertyChanged(nameof(MitarbeitergruppeAbrechnenAlsId));
            }
        }

        [Column("_AbrechnungsartGUID")]
        public Guid? AbrechnungsartGuid
        {
            get { return GetValue<Guid?>("_AbrechnungsartGUID"); }
            set
            {
                if (AbrechnungsartGuid.Equals(value)) return;
                SetValue("_AbrechnungsartGUID", value);
                OnPropertyChanged(nameof(AbrechnungsartGuid));
            }
        }

        /// <summary>
        /// Break time in the same unit as Ist#Dauer, because the query adds the two. A null Pause
        /// counts as 0 in that sum.
        /// </summary>
        public float? Pause
        {
            get { return GetValue<float?>("Pause"); }
            set
            {
                if (Pause.Equals(value)) return;
                SetValue("Pause", value);
                OnPropertyChanged(nameof(Pause));
            }
        }



        /// <summary>
        /// Maps to the lower-case column außerorts.
        /// </summary>
        public bool? Außerorts
        {
            get { return GetValue<bool?>("außerorts"); }
            set
            {
                if (Außerorts.Equals(value)) return;
                SetValue("außerorts", value);
                OnPropertyChanged(nameof(Außerorts));
            }
        }



        public int? Beifahrer
        {
            get { return GetValue<int?>("Beifahrer"); }
            set
            {
                if (Beifahrer.Equals(value)) return;
                SetValue("Beifahrer", value);
                OnPropertyChanged(nameof(Beifahrer));
            }
        }



        /// <summary>
        /// Filled by the query as Start_Uhrzeit plus (Ist#Dauer + Pause) / 24 days. For example,
        /// 08:00 with 7.5 hours worked and a 0.5-hour break gives 16:00. Setting this property
        /// changes only this row's value and recomputes nothing.
        /// </summary>
        public System.DateTime? Bis
        {
            get { return GetValue<System.DateTime?>("Bis"); }
            set
            {
                if (Bis.Equals(value)) return;
                SetValue("Bis", value);
                OnPropertyChanged(nameof(Bis));
            }
        }



        /// <summary>
        /// Filled from GBTätigkeitsart.aussen through the query alias _aussen.
        /// </summary>
        [Column("_aussen")]
        public bool Außen
        {
            get { return GetValue<bool>("_aussen"); }
            set
            {
                if (Außen == value) return;
                SetValue("_aussen", value);
                OnPropertyChanged(nameof(Außen));
            }
        }



        /// <summary>
        /// Cast to int in the query from the employee's #Mitarbeitergruppe.
        /// </summary>
        [Column("_#Mitarbeitergruppe")]
        public int MitarbeitergruppeId
        {
            get { return GetValue<int>("_#Mitarbeitergruppe"); }
            set
            {
                if (MitarbeitergruppeId == value) return;
                SetValue("_#Mitarbeitergruppe", value);
                OnPropertyChanged(nameof(MitarbeitergruppeId));
            }
        }



        /// <summary>
        /// Captioned Ansatz by the repository; the query selects it next to #Artikelstamm.
        /// </summary>
        [Column("#Rechnungsdaten")]
        public int? RechnungsdatenId
        {
            get { return GetValue<int?>("#Rechnungsdaten"); }
            set
            {
                if (RechnungsdatenId.Equals(value)) return;
                SetValue("#Rechnungsdaten", value);
                OnPropertyChanged(nameof(RechnungsdatenId));
            }
        }



        /// <summary>
        /// Captioned Leistung by the repository.
        /// </summary>
        [Column("#Artikelstamm")]
        public int? ArtikelstammId
        {
            get { return GetValue<int?>("#Artikelstamm"); }
            set
            {
                if (ArtikelstammId.Equals(value)) return;
                SetValue("#Artikelstamm", value);
                OnPropertyChanged(nameof(ArtikelstammId));
            }
        }
    }
}
