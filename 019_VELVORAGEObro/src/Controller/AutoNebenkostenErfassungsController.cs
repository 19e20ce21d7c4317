/*
 * Turns one surcharge type into one booked entry. Load reads the row in GBNebenkostenart whose ID
 * matches the given type ID and keeps its billing-type ID, price and name. Save inserts one
 * GBNebenkosten row from the constructor values, the loaded billing type, Preis and
 * VorgangsBemerkung. Load has to run before Save, because only Load sets the billing type and the
 * default price. Preis and VorgangsBemerkung raise PropertyChanged, so a bound view can edit them
 * between the two calls.
 */
using System;
using System.ComponentModel;
using System.Data.OleDb;
using VELVORA.GEObüro.Contracts;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data;

namespace VELVORA.GEObüro.Controller
{
    public class AutoNebenkostenErfassungsController : INotifyPropertyChanged, IAutoNebenkostenErfassungsController
    {

        #region Properties

        private object preis;
        /// <summary>
        /// Load fills this from the type's price column and Save writes it as Betrag; object.Equals
        /// compares boxed values, so setting the same number again raises no event.
        /// </summary>
        public object Preis
        {
            get
            {
                return preis;
            }

            set
            {
                if (object.Equals(preis, value))
                {
                    return;
                }
                preis = value;
                OnPropertyChanged("Preis");
            }
        }

        private object vorgangsBemerkung;
        /// <summary>
        /// Save writes this as the Text column of the new row.
        /// </summary>
        public object VorgangsBemerkung
        {
            get
            {
                return vorgangsBemerkung;
            }

            set
            {
                if (object.Equals(vorgangsBemerkung, value))
                {
                    return;
                }
                vorgangsBemerkung = value;
                OnPropertyChanged("VorgangsBemerkung");
            }
        }

        #endregion


        /// <summary>
        /// Save stores this as the Datum of the new row.
        /// </summary>
        private object ende;
        private object auftragsId;
        private object vorgangsId;
        private object nebenkostenartId;
        /// <summary>
        /// Only Load sets this, so it stays null if Load was not called or found no row, and Save
        /// then writes that null.
        /// </summary>
        private object abrechnungsartId;
        private object nebenkostenartName;

        // Konstruktor
        public AutoNebenkostenErfassungsController(object ende, object auftragsId, object vorgangsId, object nebenkostenartId, object vorgangsBemerkung)
        {
            this.ende = ende;
            this.auftragsId = auftragsId;
            this.vorgangsId = vorgangsId;
            this.nebenkostenartId = nebenkostenartId;
            // This assigns the field rather than the property, so no PropertyChanged event is
            // raised during construction.
            this.vorgangsBemerkung = vorgangsBemerkung;
        }

        public void Load()
        {
            var cmd = DataBase.CreateCommand("select #Abrechnungsart, Preis, Name, ID from GBNebenkostenart where ID=?");
            cmd.Parameters.Add(DataBase.CreateParameter(nebenkostenartId));
            using (var reader = cmd.ExecuteReader())
            {
                // Read moves to the first row and HasRows reports whether the query matched; with
                // no match every field keeps its previous value.
                reader.Read();
                if (reader.HasRows)
                {
                    abrechnungsartId = reader.GetValue(0);
                    // This goes through the property so a bound view sees the loaded price.
                    Preis = reader.GetValue(1);
                    nebenkostenartName = reader.GetValue(2);
                }
            }
        }

        public void Save()
        {

            // OleDb binds the positional ? markers in the order the parameters are added, so the
            // nine Add calls below must follow the column list exactly.
            var CMD = DataBase.CreateCommand("insert into GBNebenkosten (Datum, abgerechnet, #Nebenkostenart, #Abrechnungsart, #Auftrag, Anzahl, Betrag, #Vorgang, Text) values (?,?,?,?,?,?,?,?,?)");
            CMD.Parameters.Add(DataBase.CreateParameter(ende));
            // New entries start as not yet billed.
            CMD.Parameters.Add(DataBase.CreateParameter((object)false));
            CMD.Parameters.Add(DataBase.CreateParameter(nebenkostenartId));
            CMD.Parameters.Add(DataBase.CreateParameter(abrechnungsartId));
            CMD.Parameters.Add(DataBase.CreateParameter(auftragsId));
            // The quantity is fixed at one, so Betrag is the single price.
            CMD.Parameters.Add(DataBase.CreateParameter((object)1));
            CMD.Parameters.Add(DataBase.CreateParameter(Preis));
            CMD.Parameters.Add(DataBase.CreateParameter(vorgangsId));
            CMD.Parameters.Add(DataBase.CreateParameter(VorgangsBemerkung));
            CMD.ExecuteNonQuery();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
