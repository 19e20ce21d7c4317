/*
 * Gives a typed view over one business-trip row, where each property reads or writes one column
 * through the DataRowItem helpers. A column name is passed only where it differs from the
 * property. The foreign-key ids use #-prefixed columns, so GemarkungId reads #Gemarkung. The
 * repository sets defaults on some of these columns and runs its lookups with the stored ids.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Dienstreisen;
using System;
using System.Data;

namespace VELVORA.GEObüro.DAL.Dienstreisen
{
    public class DienstreiseItem : DataRowItem, IDienstreiseItem
    {
        public int ID
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        public DateTime? Datum
        {
            get => GetValue<DateTime?>();
            set => SetValue(value);
        }

        public int? GemarkungId
        {
            get => GetValue<int?>("#Gemarkung");
            set => SetValue("#Gemarkung", value);
        }

        public float? Beginn
        {
            get => GetValue<float?>();
            set => SetValue(value);
        }

        public float? Ende
        {
            get => GetValue<float?>();
            set => SetValue(value);
        }

        public int? InstrumentId
        {
            get => GetValue<int?>("#Instrument");
            set => SetValue("#Instrument", value);
        }

        public int? ReiseartId
        {
            // New rows get the trip type id that the repository's name lookup found on load.
            get => GetValue<int?>("#Reiseart");
            set => SetValue("#Reiseart", value);
        }

        public bool Gepäck
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public int? KraftfahrzeugId
        {
            // The repository uses this id for the private and reason flags, the linked instrument
            // and the same-day vehicle check.
            get => GetValue<int?>("#Kraftfahrzeug");
            set => SetValue("#Kraftfahrzeug", value);
        }

        public int? BegründungId
        {
            get => GetValue<int?>("#Begründung");
            set => SetValue("#Begründung", value);
        }

        public int? AuftragId
        {
            get => GetValue<int?>("#Auftrag");
            set => SetValue("#Auftrag", value);
        }

        public int? Km_privat
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        public int? Km_unbefestigte_Straßen
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        public string Bemerkung
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        /// <summary>
        /// New rows start at 1 through the column default set in the repository's OnLoaded.
        /// </summary>
        public int Version
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        public bool Erhebliches_dienstliches_Interesse
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public int? FachamtskennnummerId
        {
            get => GetValue<int?>("#Fachamtskennnummer");
            set => SetValue("#Fachamtskennnummer", value);
        }

        public DienstreiseItem(DataRow row) : base(row)
        {
        }
    }
}
