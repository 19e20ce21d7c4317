/*
 * Wraps a DataRow of a day record and exposes its columns as typed properties. Each setter
 * compares the new value with the current one, writes through SetValue only when they differ, and
 * then raises a change notification. Unchanged values therefore cause no write and no event.
 * Several properties use column names that differ from the property name.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.DAL;
using System;
using System.Data;

namespace VELVORA.GEObüro.Tagebuch.Models
{
    public class TagestammNodeItem : DataRowItem, ITagestammNodeItem
    {
        public int Id
        {
            get { return GetValue<int>("ID"); }
            set
            {
                // The early return avoids redundant writes and notifications. The write happens
                // before the event, so listeners read the new value.
                if (value == this.Id) return;

                SetValue("ID", value);
                OnPropertyChanged(nameof(Id));
            }
        }

        public DateTime? Abfahrt
        {
            get { return GetValue<DateTime?>("Abfahrt"); }
            set
            {
                // Nullable Equals treats two nulls as equal, so setting null on an already null
                // value does nothing. It also does not throw when value has no content.
                if (value.Equals(this.Abfahrt)) return;

                SetValue("Abfahrt", value);
                OnPropertyChanged(nameof(Abfahrt));
            }
        }

        public DateTime? Rückkehr
        {
            get { return GetValue<DateTime?>("Rückkehr"); }
            set
            {
                if (value.Equals(this.Rückkehr)) return;

                SetValue("Rückkehr", value);
                OnPropertyChanged(nameof(Rückkehr));
            }
        }

        public decimal? SteuerFrei
        {
            // The property name differs from the column it maps to: SteuerFrei reads and writes
            // TGSteuerfrei.
            get { return GetValue<decimal?>("TGSteuerfrei"); }
            set
            {
                if (value.Equals(this.SteuerFrei)) return;

                SetValue("TGSteuerfrei", value);
                OnPropertyChanged(nameof(SteuerFrei));
            }
        }
        public decimal? SteuerPflichtig
        {
            // SteuerPflichtig maps to the column TGSteuerpflichtig.
            get { return GetValue<decimal?>("TGSteuerpflichtig"); }
            set
            {
                if (value.Equals(this.SteuerPflichtig)) return;

                SetValue("TGSteuerpflichtig", value);
                OnPropertyChanged(nameof(SteuerPflichtig));
            }
        }
        public decimal? Zulage1
        {
            get { return GetValue<decimal?>("Zulage1"); }
            set
            {
                if (value.Equals(this.Zulage1)) return;

                SetValue("Zulage1", value);
                OnPropertyChanged(nameof(Zulage1));
            }
        }
        public decimal? Zulage2
        {
            get { return GetValue<decimal?>("Zulage2"); }
            set
            {
                if (value.Equals(this.Zulage2)) return;

                SetValue("Zulage2", value);
                OnPropertyChanged(nameof(Zulage2));
            }
        }
        public decimal? Zulage3
        {
            get { return GetValue<decimal?>("Zulage3"); }
            set
            {
                if (value.Equals(this.Zulage3)) return;

                SetValue("Zulage3", value);
                OnPropertyChanged(nameof(Zulage3));
            }
        }
        public decimal? Auslage
        {
            // The column name is the plural "Auslagen", while the property is Auslage.
            get { return GetValue<decimal?>("Auslagen"); }
            set
            {
                if (value.Equals(this.Auslage)) return;

                SetValue("Auslagen", value);
                OnPropertyChanged(nameof(Auslage));
            }
        }

        public float SollStunden
        {
            get { return GetValue<float>("SollStunden"); }
            set
            {
                // Floats are compared with ==, so only bit-exact equal values skip the write.
                if (value == this.SollStunden) return;

                SetValue("SollStunden", value);
                OnPropertyChanged(nameof(SollStunden));
            }
        }

        /// <summary>
        /// The row is passed to DataRowItem, whose GetValue and SetValue every property uses to
        /// access its column.
        /// </summary>
        public TagestammNodeItem(DataRow row) : base(row)
        {
        }
    }
}
