/*
 * Exposes one incoming-invoice record as typed properties over the DataRow handed to the
 * constructor and passed on to the DataRowItem base. Each getter reads a named column through the
 * base GetValue. Each setter compares with the current value and returns early when they are
 * equal; otherwise it writes the column through SetValue and raises OnPropertyChanged with the
 * property's own name, so listeners fire only on real changes. SetVorgang builds a Vorgang from
 * these values, saves it and writes the returned key back into VorgangsId, which in turn raises
 * that property's change notification.
 */
using System;
using System.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Eingangsrechnung.Data
{
    /// <summary>
    /// Column names often differ from property names: LieferantId maps to "#Adresse",
    /// RechnungsDatum to "Datum" and RechnungsNummer to "Rechnungsnr". A rename must change both
    /// the column string and the name passed to OnPropertyChanged.
    /// </summary>
    public class Eingangsrechnung : DataRowItem, IEingangsrechnung
    {
        public int Id
        {
            get => GetValue<int>("ID");
            set
            {
                // Id is a non-nullable int and compares with ==. The nullable properties below use
                // object.Equals, which treats two nulls as equal, so assigning null to a null
                // column raises no event.
                if (this.Id == value)
                {
                    return;
                }

                this.SetValue("ID", value);
                // The name raised is the property name, not the column name, so bindings on "Id"
                // are notified.
                this.OnPropertyChanged("Id");
            }
        }

        public int? LieferantId
        {
            get => GetValue<int?>("#Adresse");
            set
            {
                if (Equals(value, this.LieferantId))
                {
                    return;
                }

                this.SetValue("#Adresse", value);
                this.OnPropertyChanged("LieferantId");
            }
        }

        public int? AuftragsId
        {
            get => GetValue<int?>("#Auftrag");
            set
            {
                if (Equals(this.AuftragsId, value))
                {
                    return;
                }

                this.SetValue("#Auftrag", value);
                this.OnPropertyChanged("AuftragsId");
            }
        }

        public int? VorgangsId
        {
            get => GetValue<int?>("#Vorgang");
            set
            {
                if (Equals(this.VorgangsId, value))
                {
                    return;
                }

                this.SetValue("#Vorgang", value);
                this.OnPropertyChanged("VorgangsId");
            }
        }

        public DateTime? FälligAm
        {
            get => GetValue<DateTime?>("fällig_am");
            set
            {
                if (Equals(this.FälligAm, value))
                {
                    return;
                }

                this.SetValue("fällig_am", value);
                this.OnPropertyChanged("FälligAm");
            }
        }

        public DateTime? GeprüftAm
        {
            get => GetValue<DateTime?>("geprüft_am");
            set
            {
                if (Equals(this.GeprüftAm, value))
                {
                    return;
                }

                this.SetValue("geprüft_am", value);
                this.OnPropertyChanged("GeprüftAm");
            }
        }

        public int? PrüferId
        {
            // This column name contains two '#'-prefixed segments and is passed unchanged to both
            // GetValue and SetValue.
            get => GetValue<int?>("#Benutzer#Prüfer");
            set
            {
                if (Equals(this.PrüferId, value))
                {
                    return;
                }

                this.SetValue("#Benutzer#Prüfer", value);
                this.OnPropertyChanged("PrüferId");
            }
        }

        public float? Skonto
        {
            // Boxed floats compare by exact value, so assigning 2.0f to a Skonto of 2.0f changes
            // nothing and notifies no one.
            get => GetValue<float?>("Skonto");
            set
            {
                if (Equals(this.Skonto, value))
                {
                    return;
                }

                this.SetValue("Skonto", value);
                this.OnPropertyChanged("Skonto");
            }
        }

        public DateTime? BezahltAm
        {
            get => GetValue<DateTime?>("bezahlt_am");
            set
            {
                if (Equals(this.BezahltAm, value))
                {
                    return;
                }

                this.SetValue("bezahlt_am", value);
                this.OnPropertyChanged("BezahltAm");
            }
        }

        public int? KostenstelleId
        {
            get => GetValue<int?>("#Kostenstelle");
            set
            {
                if (Equals(this.KostenstelleId, value))
                {
                    return;
                }

                this.SetValue("#Kostenstelle", value);
                this.OnPropertyChanged("KostenstelleId");
            }
        }

        public bool? Lastschrift
        {
            get => GetValue<bool?>("Lastschrift");
            set
            {
                if (Equals(this.Lastschrift, value))
                {
                    return;
                }

                this.SetValue("Lastschrift", value);
                this.OnPropertyChanged("Lastschrift");
            }
        }

        public DateTime? AngewiesenAm
        {
            get => GetValue<DateTime?>("angewiesen_am");
            set
            {
                if (Equals(this.AngewiesenAm, value))
                {
                    return;
                }

                this.SetValue("angewiesen_am", value);
                this.OnPropertyChanged("AngewiesenAm");
            }
        }

        public DateTime? RechnungsDatum
        {
            // The invoice date lives in the generic "Datum" column, and SetVorgang copies it into
            // Vorgang.Datum.
            get => GetValue<DateTime?>("Datum");
            set
            {
                if (Equals(this.RechnungsDatum, value))
                {
                    return;
                }

                this.SetValue("Datum", value);
                this.OnPropertyChanged("RechnungsDatum");
            }
        }

        public string RechnungsNummer
        {
            get => GetValue<string>("Rechnungsnr");
            set
            {
                // Strings compare by value, so an equal but distinct instance is ignored, while
                // null versus an empty string counts as a change.
                if (Equals(this.RechnungsNummer, value))
                {
                    return;
                }

                this.SetValue("Rechnungsnr", value);
                this.OnPropertyChanged("RechnungsNummer");
            }
        }

        public string Bemerkung
        {
            get => GetValue<string>("Bemerkung");
            set
            {
                if (Equals(this.Bemerkung, value))
                {
                    return;
                }

                this.SetValue("Bemerkung", value);
                this.OnPropertyChanged("Bemerkung");
            }
        }

        public int? DokumentId
        {
            get => GetValue<int?>("#Dokument");
            set
            {
                if (Equals(this.DokumentId, value))
                {
                    return;
                }

                this.SetValue("#Dokument", value);
                this.OnPropertyChanged("DokumentId");
            }
        }

        public int? BelegNr
        {
            get => GetValue<int?>("Belegnr");
            set
            {
                if (Equals(this.BelegNr, value))
                {
                    return;
                }

                this.SetValue("Belegnr", value);
                this.OnPropertyChanged("BelegNr");
            }
        }

        public int? FirmaId
        {
            get => GetValue<int?>("#Firma");
            set
            {
                if (Equals(this.FirmaId, value))
                {
                    return;
                }

                this.SetValue("#Firma", value);
                this.OnPropertyChanged("FirmaId");
            }
        }

        /// <summary>
        /// The base class receives the row and supplies the GetValue, SetValue and
        /// OnPropertyChanged calls that every property relies on.
        /// </summary>
        public Eingangsrechnung(DataRow row) : base(row)
        {
        }

        /// <summary>
        /// Speichert die Eingangsrechnung als Vorgang in der Datenbank. 
        /// </summary>
        /// <exception cref="Exception"></exception>
        public void SetVorgang()
        {
            try
            {
                // LieferantId and RechnungsDatum are read with .Value, so a missing supplier or
                // invoice date throws InvalidOperationException inside the try. The catch rethrows
                // that exception unless its message starts with "Vorgangsart". The Vorgangsart ID
                // comes from the global GEObüro settings.
                var vorgang = new Vorgang((IDbConnector)null)
                {
                    VorgangsartId = GEObüroMain.GBEinstellungen.VorgangsartEingangsrechnung.ID,
                    AdresseId = this.LieferantId.Value,
                    Datum = this.RechnungsDatum.Value
                };
                // An existing VorgangsId is carried over as the Vorgang's ID; without one, no ID
                // is assigned here before Save.
                if (this.VorgangsId.HasValue) vorgang.ID = this.VorgangsId.Value;
                // Optional dates are copied only when present: the due date becomes Frist and the
                // payment date becomes Ende, otherwise the Vorgang keeps its own values.
                if (this.FälligAm.HasValue) vorgang.Frist = this.FälligAm.Value;
                if (this.BezahltAm.HasValue) vorgang.Ende = this.BezahltAm.Value;
                if (this.AuftragsId.HasValue) vorgang.AuftragId = this.AuftragsId.Value;

                // Bemerkung is copied even when it is null.
                vorgang.Bemerkung = this.Bemerkung;
                // Attaching a document also sets DokumentablageAktiv to true; without a DokumentId
                // that flag is left as the Vorgang has it.
                if (this.DokumentId.HasValue)
                {
                    vorgang.DokumentId = this.DokumentId.Value;
                    vorgang.DokumentablageAktiv = true;
                }
                // Save's result goes through the VorgangsId setter, which stores it in "#Vorgang"
                // and notifies only if it differs from the previous value.
                this.VorgangsId = vorgang.Save();
            }
            catch (Exception ex)
            {
                // A failure whose message begins with "Vorgangsart" is replaced by a new Exception
                // that tells the user to check the incoming-invoice Vorgangsart in the settings.
                if (ex.Message.StartsWith("Vorgangsart"))
                    throw new Exception("Bitte kontrollieren Sie die Vorgangsart für Eingangsrechnungen in den GEObüro-Einstellungen.");
                // Any other failure propagates unchanged with its original stack trace through the
                // bare throw.
                throw;
            }
        }
    }
}
