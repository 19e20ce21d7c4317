/*
 * Wraps one GBRechnungsmodul row as a billing module for data binding. Each setter writes the
 * column only when the value really changes, and then raises a property change; empty strings and
 * null numbers are stored as DBNull. Several properties hide same-named base members with new, so
 * code typed as DataRowItem reaches the base members instead. Export goes through the
 * AbrechnungsmodulManager given at construction.
 */
using System;
using System.Windows.Forms;
using System.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Artikelstamm.Models
{
    public class Rechnungsmodul : DataRowItem, IRechnungsmodul
    {

        #region private Felder

        private readonly AbrechnungsmodulManager manager;

        #endregion

        #region öffentliche Eigenschaften

        /// <summary>
        /// Reading columns of a Deleted row throws, so callers check this before using the other
        /// properties.
        /// </summary>
        public bool IsReadable => !(Row.RowState == DataRowState.Deleted || Row.RowState == DataRowState.Detached);

        public new string Name
        {
            get => Row["Name"] as string;
            set
            {
                // The comparison is ordinal, so a change in letter case counts as a change. Null
                // and "" differ here, although both end up stored as DBNull.
                if (string.Equals(Name, value, StringComparison.Ordinal))
                {
                    return;
                }
                
                Row["Name"] = string.IsNullOrEmpty(value) ? (object)DBNull.Value : value;
                OnPropertyChanged(nameof(Name));
            }
        }

        public new bool Ausblenden
        {
            // A direct cast, so a DBNull here throws, and so does the setter, since it reads the
            // getter first; Artikelgruppe reads the same case as false.
            get => (bool) Row["Ausblenden"];
            set
            {
                if (Ausblenden == value)
                {
                    return;
                }

                Row["Ausblenden"] = value;
                OnPropertyChanged(nameof(Ausblenden));
            }
        }

        public new int? Buchungsart
        {
            get => Row["Buchungsart"] as int?;
            set
            {
                // object.Equals on boxed nullables treats null as equal to null and 5 as equal to
                // 5, so setting the same value raises no event.
                if (Equals(Buchungsart, value))
                {
                    return;
                }

                Row["Buchungsart"] = value is int ? (object)value : DBNull.Value;
                OnPropertyChanged(nameof(Buchungsart));
            }
        }

        public new int? Abschlagskonto
        {
            get => Row["#Abschlagskonto"] as int?;
            set
            {
                if (Equals(Abschlagskonto, value))
                {
                    return;
                }

                Row["#Abschlagskonto"] = value is int ? (object)value : DBNull.Value;
                OnPropertyChanged(nameof(Abschlagskonto));
            }
        }

        public new int? Konto
        {
            get => Row["#Konto"] as int?;
            set
            {
                if (Equals(Konto, value))
                {
                    return;
                }

                Row["#Konto"] = value is int ? (object)value : DBNull.Value;
                OnPropertyChanged(nameof(Konto));
            }
        }

        public string Kurzname
        {
            get => Row["Kurzname"] as string;
            set
            {
                if (string.Equals(Kurzname, value, StringComparison.Ordinal))
                {
                    return;
                }

                // An empty Kurzname is stored as DBNull.
                Row["Kurzname"] = string.IsNullOrEmpty(value) ? (object)DBNull.Value : value;
                OnPropertyChanged(nameof(Kurzname));
            }
        }

        /// <summary>
        /// Casts throw when _Klassenname or ID is DBNull.
        /// </summary>
        public string KlassenName => (string) Row["_Klassenname"];

        public int Id => (int) Row["ID"];

        #endregion öffentliche Eigenschaften

        #region Konstruktoren

        public Rechnungsmodul(DataRow row, AbrechnungsmodulManager manager)
            : base(row)
        {
            this.manager = manager;
        }

        #endregion Konstruktoren

        #region öffentliche Methoden

        public void Rename(string newName)
        {
            // Checked before the setter so an empty name cannot turn into DBNull.
            if (string.IsNullOrEmpty(newName))
            {
                throw new ArgumentException(ml.ml_string(4531, "Es wurde kein Name eingegeben."));
            }
            Name = newName;
        }

        public void Export()
        {
            // The cast to Form picks the overload that takes a form, with null passing none.
            manager.Export((Form)null);
        }
        
        #endregion öffentliche Methoden
    }
}
