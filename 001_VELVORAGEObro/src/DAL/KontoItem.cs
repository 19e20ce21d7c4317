/*
 * Wraps one account row as an editable item. Id is read-only; every other property reads its
 * column through GetValue and, in its setter, skips unchanged values before calling SetValue and
 * OnPropertyChanged. Several property names differ from their columns: for example, KontotypId
 * maps to "#Kontotyp" and DatevAuto to "Datev_Auto". The notifications always carry the property
 * name.
 */
using System;
using System.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.DAL
{
    public class KontoItem : DataRowItem, IKontoItem
    {
        public int Id
        {
            get { return GetValue<int>("ID"); }
        }
        public int Kontonummer
        {
            get { return GetValue<int>("Kontonummer"); }
            set
            {
                // Integers compare by value, so assigning the current number returns before the
                // row is touched, and no notification is raised.
                if (Kontonummer == value) { return; }
                SetValue("Kontonummer", value);
                OnPropertyChanged("Kontonummer");
            }
        }
        public string Kurzname
        {
            get { return GetValue<string>("Kurzname"); }
            set
            {
                if (String.Equals(Kurzname, value, StringComparison.Ordinal)) { return; }
                SetValue("Kurzname", value);
                OnPropertyChanged("Kurzname");
            }
        }
        public string Name
        {
            get { return GetValue<string>("Name"); }
            set
            {
                if (String.Equals(Name, value, StringComparison.Ordinal)) { return; }
                SetValue("Name", value);
                OnPropertyChanged("Name");
            }
        }
        public int Kontonummer_alt
        {
            get { return GetValue<int>("Kontonummer_alt"); }
            set
            {
                if (Kontonummer_alt == value) { return; }
                SetValue("Kontonummer_alt", value);
                OnPropertyChanged("Kontonummer_alt");
            }
        }
        public int KontotypId
        {
            get { return GetValue<int>("#Kontotyp"); }
            set
            {
                if (KontotypId == value) { return; }
                SetValue("#Kontotyp", value);
                OnPropertyChanged("KontotypId");
            }
        }
        /// <summary>
        /// The property is named in lower case, matching its column, and its notification name
        /// "gesperrt" follows suit. Binding code must use this exact spelling.
        /// </summary>
        public bool gesperrt
        {
            get { return GetValue<bool>("gesperrt"); }
            set
            {
                if (gesperrt == value) { return; }
                SetValue("gesperrt", value);
                OnPropertyChanged("gesperrt");
            }
        }
        public bool DatevAuto
        {
            get { return GetValue<bool>("Datev_Auto"); }
            set
            {
                if (DatevAuto == value) { return; }
                SetValue("Datev_Auto", value);
                OnPropertyChanged("DatevAuto");
            }
        }
        public bool BUSchlüsselausgeben
        {
            // Column names here use underscores, such as "BU_Schlüssel_ausgeben" and
            // "Nicht_an_DATEV_übergeben", while the property names join the words. Only the column
            // string reaches SetValue.
            get { return GetValue<bool>("BU_Schlüssel_ausgeben"); }
            set
            {
                if (BUSchlüsselausgeben == value) { return; }
                SetValue("BU_Schlüssel_ausgeben", value);
                OnPropertyChanged("BUSchlüsselausgeben");
            }
        }
        public bool NichtAnDATEVÜbergeben
        {
            get { return GetValue<bool>("Nicht_an_DATEV_übergeben"); }
            set
            {
                if (NichtAnDATEVÜbergeben == value) { return; }
                SetValue("Nicht_an_DATEV_übergeben", value);
                OnPropertyChanged("NichtAnDATEVÜbergeben");
            }
        }

        /// <summary>
        /// The row is passed to DataRowItem. KontoItem declares no fields, so all values live in
        /// that row.
        /// </summary>
        public KontoItem(DataRow row)
            : base(row)
        {
        }
    }
}
