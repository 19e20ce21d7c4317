/*
 * Wraps one process step DataRow as typed properties. Each getter reads the named column through
 * GetValue; each setter compares the new value with that current value, writes it with SetValue
 * and then raises a change notification under the property's name. No value is cached in the
 * object, so a change made directly on the row is seen by the next read, though this class raises
 * no event for it. All setters follow one pattern, so adding a column means a getter and a setter
 * that use the same column string in both calls.
 */
using System;
using System.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Vorgangs.Contracts;

namespace VELVORA.GEObüro.Vorgangs.Dal
{
    /// <summary>
    /// Typed view of one process step row. The columns are those that IVorgangsItem names; each
    /// setter skips equal values, so no change event fires without a real change.
    /// </summary>
    public class VorgangsItem : DataRowItem, IVorgangsItem
    {
        /// <summary>
        /// The row goes to the base class; this class has no fields of its own.
        /// </summary>
        public VorgangsItem(DataRow row) : base(row)
        {
        }

        /// <summary>
        /// Read-only: there is no setter for the key column ID, so it cannot be changed through
        /// this view.
        /// </summary>
        public int Id => GetValue<int>("ID");

        /// <summary>
        /// The start date is the Datum column; a planned item that has not started has none.
        /// </summary>
        public DateTime? GetStartDatum() => Datum;

        public int? Auftrag
        {
            get => GetValue<int?>("#Auftrag");
            set
            {
                // The static object.Equals compares the boxed values: two nulls count as equal and
                // a null never equals a number. Setting 5 on a row that holds 5 returns here and
                // no event fires, while changing null to 5 goes on.
                if (Equals(Auftrag, value))
                    return;
                SetValue("#Auftrag", value);
                // The event comes after SetValue, so a listener that reads Auftrag in its handler
                // already sees the new value.
                OnPropertyChanged(nameof(Auftrag));
            }
        }

        /// <summary>
        /// Read as a non-nullable int, unlike the other reference columns, so this setter cannot
        /// clear the column.
        /// </summary>
        public int Vorgangsart
        {
            get => GetValue<int>("#Vorgangsart");
            set
            {
                if (Equals(Vorgangsart, value))
                    return;
                SetValue("#Vorgangsart", value);
                OnPropertyChanged(nameof(Vorgangsart));
            }
        }

        public DateTime? Datum
        {
            get => GetValue<DateTime?>("Datum");
            set
            {
                // DateTime comparison includes the time: 12.03. 08:00 and 12.03. 09:00 differ and
                // raise an event, while assigning the same instant again does not.
                if (Equals(Datum, value))
                    return;
                SetValue("Datum", value);
                OnPropertyChanged(nameof(Datum));
            }
        }

        public DateTime? Frist
        {
            get => GetValue<DateTime?>("Frist");
            set
            {
                if (Equals(Frist, value))
                    return;
                SetValue("Frist", value);
                OnPropertyChanged(nameof(Frist));
            }
        }

        public DateTime? Ende
        {
            get => GetValue<DateTime?>("Ende");
            set
            {
                if (Equals(Ende, value))
                    return;
                SetValue("Ende", value);
                OnPropertyChanged(nameof(Ende));
            }
        }

        public long? Korrespondenznr
        {
            get => GetValue<long?>("Korrespondenznr");
            set
            {
                if (Equals(Korrespondenznr, value))
                    return;
                SetValue("Korrespondenznr", value);
                OnPropertyChanged(nameof(Korrespondenznr));
            }
        }

        public int? Adresse
        {
            get => GetValue<int?>("#Adresse");
            set
            {
                if (Equals(Adresse, value))
                    return;
                SetValue("#Adresse", value);
                OnPropertyChanged(nameof(Adresse));
            }
        }

        public int? Dokument
        {
            get => GetValue<int?>("#Dokument");
            set
            {
                if (Equals(Dokument, value))
                    return;
                SetValue("#Dokument", value);
                OnPropertyChanged(nameof(Dokument));
            }
        }

        public DateTime? Erzeugt
        {
            // The column name has a leading underscore and differs from the property name, so
            // renaming the property must leave the string unchanged.
            get => GetValue<DateTime?>("_erzeugt");
            set
            {
                if (Equals(Erzeugt, value))
                    return;
                SetValue("_erzeugt", value);
                OnPropertyChanged(nameof(Erzeugt));
            }
        }

        public int? Benutzer
        {
            // The property Benutzer stands for the column #Benutzer#Bearbeiter.
            get => GetValue<int?>("#Benutzer#Bearbeiter");
            set
            {
                if (Equals(Benutzer, value))
                    return;
                SetValue("#Benutzer#Bearbeiter", value);
                OnPropertyChanged(nameof(Benutzer));
            }
        }

        public string Bemerkung
        {
            get => GetValue<string>("Bemerkung");
            set
            {
                // Strings compare by content, so assigning an equal text from another instance
                // raises no event. Null and an empty string count as different.
                if (Equals(Bemerkung, value))
                    return;
                SetValue("Bemerkung", value);
                OnPropertyChanged(nameof(Bemerkung));
            }
        }

        public int? VorgangÜbergeordnet
        {
            get => GetValue<int?>("#Vorgang#übergeordnet");
            set
            {
                if (Equals(VorgangÜbergeordnet, value))
                    return;
                SetValue("#Vorgang#übergeordnet", value);
                OnPropertyChanged(nameof(VorgangÜbergeordnet));
            }
        }

        public DateTime? Geplant
        {
            // Geplant and #VorgangsStatus are the same column strings that
            // VorgangsStatusColorBehavior looks up in grid rows, so renaming one here alone would
            // not carry over there.
            get => GetValue<DateTime?>("Geplant");
            set
            {
                if (Equals(Geplant, value))
                    return;
                SetValue("Geplant", value);
                OnPropertyChanged(nameof(Geplant));
            }
        }

        public int? GEOgrafHistorie
        {
            get => GetValue<int?>("#GEOgrafHistorie");
            set
            {
                if (Equals(GEOgrafHistorie, value))
                    return;
                SetValue("#GEOgrafHistorie", value);
                OnPropertyChanged(nameof(GEOgrafHistorie));
            }
        }

        public int? VorgangsStatus
        {
            // Nullable here, while the colour behaviour styles a row only when this column holds
            // an int, so a null status leaves the row in its default colour.
            get => GetValue<int?>("#VorgangsStatus");
            set
            {
                if (Equals(VorgangsStatus, value))
                    return;
                SetValue("#VorgangsStatus", value);
                OnPropertyChanged(nameof(VorgangsStatus));
            }
        }

        public int? GEOgrafProjekt
        {
            get => GetValue<int?>("#GEOgrafProjekt");
            set
            {
                if (Equals(GEOgrafProjekt, value))
                    return;
                SetValue("#GEOgrafProjekt", value);
                OnPropertyChanged(nameof(GEOgrafProjekt));
            }
        }

        public DateTime? EditDatum
        {
            get => GetValue<DateTime?>("EditDatum");
            set
            {
                if (Equals(EditDatum, value))
                    return;
                SetValue("EditDatum", value);
                OnPropertyChanged(nameof(EditDatum));
            }
        }

        public int? Rechnung
        {
            // The column _#rechnung is written in lower case after its prefix, unlike
            // #Rechnungsdaten below; the two are separate columns.
            get => GetValue<int?>("_#rechnung");
            set
            {
                if (Equals(Rechnung, value))
                    return;
                SetValue("_#rechnung", value);
                OnPropertyChanged(nameof(Rechnung));
            }
        }

        public int? Rechnungsdaten
        {
            get => GetValue<int?>("#Rechnungsdaten");
            set
            {
                if (Equals(Rechnungsdaten, value))
                    return;
                SetValue("#Rechnungsdaten", value);
                OnPropertyChanged(nameof(Rechnungsdaten));
            }
        }

        public int? Eingangsrechnung
        {
            get => GetValue<int?>("#Eingangsrechnung");
            set
            {
                if (Equals(Eingangsrechnung, value))
                    return;
                SetValue("#Eingangsrechnung", value);
                OnPropertyChanged(nameof(Eingangsrechnung));
            }
        }

        public decimal? Betrag
        {
            get => GetValue<decimal?>("Betrag");
            set
            {
                // Decimal equality ignores scale: setting 1.00m on a row that holds 1.0m returns
                // here, so no event fires and the stored value keeps its single decimal place.
                if (Equals(Betrag, value))
                    return;
                SetValue("Betrag", value);
                OnPropertyChanged(nameof(Betrag));
            }
        }

        public decimal? Gezahlt
        {
            get => GetValue<decimal?>("Gezahlt");
            set
            {
                // The same scale rule applies as for Betrag: 250.0m and 250m count as equal.
                if (Equals(Gezahlt, value))
                    return;
                SetValue("Gezahlt", value);
                OnPropertyChanged(nameof(Gezahlt));
            }
        }

        public string Buchungszeichen
        {
            get => GetValue<string>("Buchungszeichen");
            set
            {
                if (Equals(Buchungszeichen, value))
                    return;
                SetValue("Buchungszeichen", value);
                OnPropertyChanged(nameof(Buchungszeichen));
            }
        }

        public int? Kostenstelle
        {
            get => GetValue<int?>("#Kostenstelle");
            set
            {
                if (Equals(Kostenstelle, value))
                    return;
                SetValue("#Kostenstelle", value);
                OnPropertyChanged(nameof(Kostenstelle));
            }
        }

        public bool? Dokumentablage
        {
            // The column _dokumentablage has a leading underscore. A null there is distinct from
            // false, so setting false on a null cell raises an event.
            get => GetValue<bool?>("_dokumentablage");
            set
            {
                if (Equals(Dokumentablage, value))
                    return;
                SetValue("_dokumentablage", value);
                OnPropertyChanged(nameof(Dokumentablage));
            }
        }

        public bool? VorOrtTermin
        {
            get => GetValue<bool?>("VorOrtTermin");
            set
            {
                if (Equals(VorOrtTermin, value))
                    return;
                SetValue("VorOrtTermin", value);
                OnPropertyChanged(nameof(VorOrtTermin));
            }
        }

        public bool? AdresseEditierbar
        {
            // False and null differ under Equals, so clearing a false flag to null counts as a
            // change and raises an event.
            get => GetValue<bool?>("AdresseEditierbar");
            set
            {
                if (Equals(AdresseEditierbar, value))
                    return;
                SetValue("AdresseEditierbar", value);
                OnPropertyChanged(nameof(AdresseEditierbar));
            }
        }

        public bool? AuftragEditierbar
        {
            get => GetValue<bool?>("AuftragEditierbar");
            set
            {
                if (Equals(AuftragEditierbar, value))
                    return;
                SetValue("AuftragEditierbar", value);
                OnPropertyChanged(nameof(AuftragEditierbar));
            }
        }
    }
}
