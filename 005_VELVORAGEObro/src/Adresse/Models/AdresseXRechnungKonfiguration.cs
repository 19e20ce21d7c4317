/*
 * Exposes one address data row's e-invoice settings as editable properties, which the attributes
 * group, label and order for display. Most properties read and write the wrapped row through the
 * base class's GetValue/SetValue, skip values equal to the current one, and raise PropertyChanged
 * only on a real change. Email and Telefon are kept apart, in a communication-data DataView handed
 * in through SetKommunikationsdaten, which caches the first row of each type. Writing either of
 * them adds a row of the right type to that view on demand, so the view must be supplied before
 * such a write.
 */
using VELVORA.Core.ComponentModel;
using VELVORA.Core.Data;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.Data.ERechnung;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;

namespace VELVORA.GEObüro.Adresse.Models
{
    [TypeConverter(typeof(ExtendedPropertyConverter))]
    public class AdresseXRechnungKonfiguration : DataRowItem
    {
        /// <summary>
        /// True only while CreateKommunikationsRowView adds and commits a row.
        /// SetKommunikationsdaten ignores calls in that window, so the view and both cached rows
        /// stay as they are until creation ends.
        /// </summary>
        private bool addingNewRow;

        /// <summary>
        /// Null until SetKommunikationsdaten supplies a view. AddNewKommunikationsRow uses it
        /// without a check, so a first write to Email or Telefon requires it to be set.
        /// </summary>
        private DataView dataViewKommunikationsdaten;

        /// <summary>
        /// Cached rows in the communication view, one per type; null means no row of that type is
        /// known, and the matching getter then yields an empty string.
        /// </summary>
        private DataRowView emailRow;
        private DataRowView telefonRow;

        [Category("Käufer")]
        [DisplayName("Ausgabe-Format")]
        [PropertyOrder(1)]
        public AusgabeFormat? Ausgabeformat
        {
            get
            {
                // Stored as a nullable int in the "XRechnungAusgabeFormat" column. Null stays
                // null, and any other number is cast to the enum without a range check, so a
                // number with no named member is returned as-is.
                int? value = GetValue<int?>("XRechnungAusgabeFormat", null);
                if (value == null)
                    return null;

                return (AusgabeFormat)value;
            }
            set
            {
                // Comparing against the current value avoids a redundant write and change
                // notification; null equal to null also counts as unchanged.
                if (Ausgabeformat == value)
                    return;

                SetValue("XRechnungAusgabeFormat", value);
                OnPropertyChanged(nameof(Ausgabeformat));
            }
        }

        [Category("Käufer")]
        [DisplayName("Leitweg-ID (BT-10)")]
        [PropertyOrder(2)]
        public string LeitwegId
        {
            get { return GetValue<string>(); }
            set
            {
                // Ordinal comparison means a change in letter case alone, such as "abc" to "ABC",
                // is written. Null and "" also count as different, so setting "" over null writes
                // and notifies.
                if (string.Equals(LeitwegId, value, StringComparison.Ordinal))
                    return;

                SetValue(value);
                OnPropertyChanged(nameof(LeitwegId));
            }
        }

        [Category("E-Rechnung")]
        [DisplayName("Kundennummer (Käufer) (BT-46)")]
        [Description("Geben Sie hier die Debitorennummer des Käufers ein, die vom Verkäufer verwendet wird.")]
        [PropertyOrder(3)]
        public string GlobaleNummer
        {
            get { return GetValue<string>(); }
            set
            {
                if (string.Equals(GlobaleNummer, value, StringComparison.Ordinal))
                    return;

                SetValue(value);
                OnPropertyChanged(nameof(GlobaleNummer));
            }
        }

        [Category("E-Rechnung")]
        [DisplayName("Kennung (Verkäufer) (BT-29)")]
        [Description("Geben Sie hier die Kreditorennummer des Verkäufers ein, die Ihnen vom Käufer mitgeteilt wurde.")]
        [PropertyOrder(3)]
        public string KennungVerkäufer
        {
            get { return GetValue<string>(); }
            set
            {
                if (string.Equals(KennungVerkäufer, value, StringComparison.Ordinal))
                    return;

                SetValue(value);
                OnPropertyChanged(nameof(KennungVerkäufer));
            }
        }

        [Category("Finanzamt")]
        [DisplayName("Steuernummer (BT-32)")]
        [PropertyOrder(4)]
        public string Steuernummer
        {
            get { return GetValue<string>(); }
            set
            {
                if (string.Equals(Steuernummer, value, StringComparison.Ordinal))
                    return;

                SetValue(value);
                OnPropertyChanged(nameof(Steuernummer));
            }
        }

        [Category("Finanzamt")]
        [DisplayName("Ust.-Id.-Nr. (BT-31,BT-48)")]
        [PropertyOrder(5)]
        public string UstIdNr
        {
            get { return GetValue<string>(); }
            set
            {
                if (string.Equals(UstIdNr, value, StringComparison.Ordinal))
                    return;

                SetValue(value);
                OnPropertyChanged(nameof(UstIdNr));
            }
        }

        [Category("Käufer")]
        [DisplayName("Zahlungsbedingungen (BT-20)*")]
        [PropertyOrder(6)]
        public string Zahlungsbedingungen
        {
            get { return GetValue<string>(); }
            set
            {
                if (string.Equals(Zahlungsbedingungen, value, StringComparison.Ordinal))
                    return;

                SetValue(value);
                OnPropertyChanged(nameof(Zahlungsbedingungen));
            }
        }

        [Category("Käufer")]
        [DisplayName("Skonto-Prozent (nicht hoheitlich) (BT-20)")]
        [PropertyOrder(7)]
        public string SkontoProzent
        {
            get { return GetValue<string>(); }
            set
            {
                if (string.Equals(SkontoProzent, value, StringComparison.Ordinal))
                    return;

                SetValue(value);
                OnPropertyChanged(nameof(SkontoProzent));
            }
        }

        [Category("Käufer")]
        [DisplayName("Skonto-Tage (nicht hoheitlich) (BT-20)")]
        [PropertyOrder(8)]
        public int? SkontoTage
        {
            // Lifted int comparison: 14 against 14 or null against null returns early, while 14
            // against null writes.
            get { return GetValue<int?>(); }
            set
            {
                if (SkontoTage == value)
                    return;

                SetValue(value);
                OnPropertyChanged(nameof(SkontoTage));
            }
        }

        [Category("Verkäufer")]
        [DisplayName("Geschäftsführer (BT-22)")]
        [PropertyOrder(9)]
        public string Geschäftsführer
        {
            get { return GetValue<string>(); }
            set
            {
                if (string.Equals(Geschäftsführer, value, StringComparison.Ordinal))
                    return;

                SetValue(value);
                OnPropertyChanged(nameof(Geschäftsführer));
            }
        }

        [Category("Verkäufer")]
        [DisplayName("Handelsregistereintrag (BT-30)")]
        [PropertyOrder(10)]
        public string Handelsregister
        {
            get { return GetValue<string>(); }
            set
            {
                if (string.Equals(Handelsregister, value, StringComparison.Ordinal))
                    return;

                SetValue(value);
                OnPropertyChanged(nameof(Handelsregister));
            }
        }

        [Category("Käufer")]
        [DisplayName("Geschäftsprozesstyp (BT-23)")]
        [PropertyOrder(11)]
        public string GeschäftsprozessTyp
        {
            get { return GetValue<string>(); }
            set
            {
                if (string.Equals(GeschäftsprozessTyp, value, StringComparison.Ordinal))
                    return;

                SetValue(value);
                OnPropertyChanged(nameof(GeschäftsprozessTyp));
            }
        }

        [Category("Käufer")]
        [DisplayName("Zahlungsart (BT-82)*")]
        [PropertyOrder(12)]
        public Zahlungsart? Zahlungsart
        {
            get
            {
                // Same pattern as Ausgabeformat: the stored nullable int is cast straight to the
                // enum, and null means no payment type is set.
                int? value = GetValue<int?>();
                if (value == null)
                    return null;

                return (Zahlungsart)value;
            }
            set
            {
                if (Zahlungsart == value)
                    return;

                SetValue(value);
                OnPropertyChanged(nameof(Zahlungsart));
            }
        }

        [Category("Verkäufer")]
        [DisplayName("Kontoinhaber (BT-85)")]
        [PropertyOrder(13)]
        public string Kontoinhaber
        {
            get { return GetValue<string>(); }
            set
            {
                if (string.Equals(Kontoinhaber, value, StringComparison.Ordinal))
                    return;

                SetValue(value);
                OnPropertyChanged(nameof(Kontoinhaber));
            }
        }

        [Category("Kontakt")]
        [DisplayName("Firma (BT-27,BT-41,BT-44,BT-56)")]
        [PropertyOrder(20)]
        public string Firma
        {
            get { return GetValue<string>(); }
            set
            {
                if (string.Equals(Firma, value, StringComparison.Ordinal))
                    return;

                SetValue(value);
                OnPropertyChanged(nameof(Firma));
            }
        }


        [Category("Kontakt")]
        [DisplayName("Vorname (BT-27,BT-41,BT-44,BT-56)")]
        [PropertyOrder(21)]
        public string Vorname
        {
            get { return GetValue<string>(); }
            set
            {
                if (string.Equals(Vorname, value, StringComparison.Ordinal))
                    return;

                SetValue(value);
                OnPropertyChanged(nameof(Vorname));
            }
        }


        [Category("Kontakt")]
        [DisplayName("Nachname (BT-27,BT-41,BT-44,BT-56)")]
        [PropertyOrder(22)]
        public string Nachname
        {
            get { return GetValue<string>(); }
            set
            {
                if (string.Equals(Nachname, value, StringComparison.Ordinal))
                    return;

                SetValue(value);
                OnPropertyChanged(nameof(Nachname));
            }
        }


        [Category("Kontakt")]
        [DisplayName("Straße (BT-35,BT-50)")]
        [PropertyOrder(23)]
        public string Strasse
        {
            get { return GetValue<string>(); }
            set
            {
                if (string.Equals(Strasse, value, StringComparison.Ordinal))
                    return;

                SetValue(value);
                OnPropertyChanged(nameof(Strasse));
            }
        }


        [Category("Kontakt")]
        [DisplayName("Hausnr (BT-35,BT-50)")]
        [PropertyOrder(24)]
        public string Hausnr
        {
            get { return GetValue<string>(); }
            set
            {
                if (string.Equals(Hausnr, value, StringComparison.Ordinal))
                    return;

                SetValue(value);
                OnPropertyChanged(nameof(Hausnr));
            }
        }


        [Category("Kontakt")]
        [DisplayName("Adresszusatz (BT-51)")]
        [PropertyOrder(25)]
        public string Adresszusatz
        {
            get { return GetValue<string>(); }
            set
            {
                if (string.Equals(Adresszusatz, value, StringComparison.Ordinal))
                    return;

                SetValue(value);
                OnPropertyChanged(nameof(Adresszusatz));
            }
        }

        
        [Category("Kontakt")]
        [DisplayName("Plz (BT-38,BT-53)")]
        [PropertyOrder(25)]
        public string Plz
        {
            get { return GetValue<string>(); }
            set
            {
                if (string.Equals(Plz, value, StringComparison.Ordinal))
                    return;

                SetValue(value);
                OnPropertyChanged(nameof(Plz));
            }
        }


        [Category("Kontakt")]
        [DisplayName("Ort (BT-37,BT-52)")]
        [PropertyOrder(26)]
        public string Ort
        {
            get { return GetValue<string>(); }
            set
            {
                if (string.Equals(Ort, value, StringComparison.Ordinal))
                    return;

                SetValue(value);
                OnPropertyChanged(nameof(Ort));
            }
        }

        [Category("Kontakt")]
        [DisplayName("Email (BT-43, BT-58)")]
        [PropertyOrder(27)]
        public string Email
        {
            // Never returns null: with no cached row, or a null or DBNull value, the result is an
            // empty string.
            get { return GetKommunkationsValueFor(emailRow); }
            set
            {
                // Because the getter yields "" when no row exists, setting "" then returns here
                // and creates no row. Setting null does not match "", so it creates a row and
                // stores null in it.
                if (string.Equals(Email, value, StringComparison.Ordinal))
                    return;

                // Reuses the cached row or adds a new email-typed row. The value then goes into
                // that row's "Wert" column, not into the address row.
                emailRow = TryCreateKommunikationsRow(emailRow, Kommunikationstyp.Email);
                SetValue("Wert", value, emailRow.Row);

                OnPropertyChanged(nameof(Email));
            }
        }

        private string GetKommunkationsValueFor(DataRowView dataRowView)
        {
            if (dataRowView != null)
                return GetWertFromDataRow(dataRowView);

            return string.Empty;
        }

        private string GetWertFromDataRow(DataRowView dataRowView)
        {
            // The null-conditional covers a null cell, and DBNull.Value.ToString() already gives
            // an empty string, so both become "".
            return dataRowView["Wert"]?.ToString() ?? string.Empty;
        }

        [Category("Kontakt")]
        [DisplayName("Telefonnr. (BT-42, BT-57)")]
        [PropertyOrder(28)]
        public string Telefon
        {
            get { return GetKommunkationsValueFor(telefonRow); }
            set
            {
                if (string.Equals(Telefon, value, StringComparison.Ordinal))
                    return;

                // Same flow as Email: a phone-typed row is added only on the first write that
                // differs from the current value.
                telefonRow = TryCreateKommunikationsRow(telefonRow, Kommunikationstyp.Telefon);
                SetValue("Wert", value, telefonRow.Row);
                OnPropertyChanged(nameof(Telefon));
            }
        }

        /// <summary>
        /// An existing row is returned unchanged. Otherwise a row is added and its "Typ" set to the
        /// enum's integer value, which is what SetKommunikationsValues matches on when the view is
        /// scanned again.
        /// </summary>
        private DataRowView TryCreateKommunikationsRow(DataRowView dataRowView, Kommunikationstyp kommunikationstyp)
        {
            if (dataRowView != null)
                return dataRowView;

            dataRowView = CreateKommunikationsRowView();
            // Runs after CreateKommunikationsRowView has already called EndEdit, so the row is
            // committed before its type is assigned.
            dataRowView["Typ"] = (int)kommunikationstyp;

            return dataRowView;
        }

        /// <summary>
        /// The nested finally blocks keep the cleanup order even on failure. If AddNew throws,
        /// result stays null and the EndEdit step does nothing. If EndEdit throws, the flag is
        /// still cleared. Any exception then propagates to the property setter.
        /// </summary>
        private DataRowView CreateKommunikationsRowView()
        {
            DataRowView result = null;

            try
            {
                BeginAddingNewKommunikationsRow();
                result = AddNewKommunikationsRow();
            }
            finally
            {
                try
                {
                    AcceptRowIntoDataTable(result);
                }
                finally
                {
                    EndAddingNewKommunikationsRow();
                }
            }

            return result;
        }

        private DataRowView AddNewKommunikationsRow()
        {
            // AddNew creates a pending row in the view. It becomes part of the underlying table
            // only once EndEdit is called.
            return dataViewKommunikationsdaten.AddNew();
        }

        private void AcceptRowIntoDataTable(DataRowView dataRowView)
        {
            // The null-conditional covers the case where AddNew failed and no row exists.
            dataRowView?.EndEdit();
        }

        private void EndAddingNewKommunikationsRow()
        {
            addingNewRow = false;
        }

        private void BeginAddingNewKommunikationsRow()
        {
            addingNewRow = true;
        }

        /// <summary>
        /// Only the address row is bound here, so Email and Telefon read as empty until
        /// SetKommunikationsdaten is called.
        /// </summary>
        public AdresseXRechnungKonfiguration(DataRow dataRow)
            : base(dataRow)
        {
        }

        /// <summary>
        /// Replaces the view, drops both cached rows, then rescans. The early return keeps a call
        /// made during row creation from discarding the row being built.
        /// </summary>
        public void SetKommunikationsdaten(DataView dataView)
        {
            if (addingNewRow)
                return;

            dataViewKommunikationsdaten = dataView;

            // Cleared before scanning, so a null or empty view leaves no stale rows. In that case
            // SetKommunikationsValues returns early and raises no change notification for Email or
            // Telefon.
            emailRow = null;
            telefonRow = null;

            SetKommunikationsValues(dataView);
        }

        private void SetKommunikationsValues(DataView dataView)
        {
            if (dataView == null)
                return;

            if (dataView.Count <= 0)
                return;

            DataRowView dataRowViewEmail = null;
            DataRowView dataRowViewTelefon = null;

            // The first row of each type wins. For rows typed Email, Telefon, Email, the first two
            // are taken and the loop stops before the third.
            foreach (DataRowView drv in dataView)
            {
                int typ = GetTyp(drv);
                // IsTyp is true only when the slot passed to it is still empty, so later rows of
                // an already found type are skipped. A row taken as email is not tested for phone.
                if (IsTyp(dataRowViewEmail, typ, Kommunikationstyp.Email))
                    dataRowViewEmail = drv;
                else if (IsTyp(dataRowViewTelefon, typ, Kommunikationstyp.Telefon))
                    dataRowViewTelefon = drv;

                if (dataRowViewEmail != null && dataRowViewTelefon != null)
                    break;
            }

            // Both setters run even when no row of a type was found, storing null and raising the
            // change notification either way.
            SetEmailRow(dataRowViewEmail);
            SetTelefonRow(dataRowViewTelefon);
        }

        private int GetTyp(DataRowView drv)
        {
            // The cell must hold a boxed int. Any other boxed type, including DBNull, makes this
            // unboxing cast throw InvalidCastException, which aborts the scan.
            return (int)drv["Typ"];
        }

        /// <summary>
        /// True only when the row's type equals the expected one and the passed slot is still null.
        /// The same check serves both the email and the phone slot.
        /// </summary>
        private bool IsTyp(DataRowView dataRowViewEmail, int typ, Kommunikationstyp expected)
        {
            return (typ == (int)expected && dataRowViewEmail == null);
        }

        /// <summary>
        /// Public so a caller can point Email at a given row directly. The change notification
        /// makes bound views re-read the value from the new row.
        /// </summary>
        public void SetEmailRow(DataRowView dataRow)
        {
            emailRow = dataRow;

            OnPropertyChanged(nameof(Email));
        }

        /// <summary>
        /// Counterpart of SetEmailRow for the phone row; a null argument makes Telefon read as
        /// empty again.
        /// </summary>
        public void SetTelefonRow(DataRowView dataRow)
        {
            telefonRow = dataRow;

            OnPropertyChanged(nameof(Telefon));
        }
    }
}
