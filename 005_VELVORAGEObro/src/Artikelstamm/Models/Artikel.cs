/*
 * Wraps one DataRow of the article table as a bindable object: each property reads and writes
 * through the DataRowItem base's GetValue and SetValue. Each setter returns early when the value
 * is unchanged; otherwise it writes the value and raises PropertyChanged under the property's own
 * name. A few properties add rules of their own: Farbe stores 0 as null, Format compares against
 * the raw row column before writing, and Kurzname turns row constraint violations into
 * ArtikelstammConstraintException.
 */
using System;
using System.Data;

using VELVORA.Core.Data;


namespace VELVORA.GEObüro.Artikelstamm.Models {
    /// <summary>
    /// Kapselt eine abrufbare Dienstleistung (Artikel).<br/>
    /// Artikel werden durch <see cref="IRechnungsmodul">Rechnungsmodule</see> angelegt und zugeordnet.
    /// </summary>
    public class Artikel : DataRowItem, IArtikel {
        /// <summary>
        /// The same row handed to the base class; it is kept here so Format can read the raw column
        /// value and Kurzname can attach the row to its exception.
        /// </summary>
        private readonly DataRow content;

        #region Properties
        /// <see cref="IArtikel.Aktualisieren" />
        public bool Aktualisieren {
            get { return GetValue<bool>(); }
            set {
                // Each setter starts with a guard like this one: when the value is unchanged,
                // nothing is written and no PropertyChanged is raised, so binding the same value
                // again stays silent.
                if (Aktualisieren == value) return;
                SetValue(value);
                OnPropertyChanged("Aktualisieren");
            }
        }

        /// <see cref="IArtikel.Änderungsdatum" />
        public DateTime? Änderungsdatum {
            // Uses the overload with the explicit key _Änderungsdatum and the property's own name
            // as the third argument, instead of the parameterless form most properties use.
            get { return GetValue<DateTime?>("_Änderungsdatum", null, "Änderungsdatum"); }
            set {
                if (Änderungsdatum == value) return;
                SetValue("_Änderungsdatum", value, null, "Änderungsdatum");
                OnPropertyChanged("Änderungsdatum");
            }
        }

        /// <see cref="IArtikel.Benutzeränderung" />
        public bool? Benutzeränderung {
            get { return GetValue<bool?>("_Benutzeränderung", null, "Benutzeränderung"); }
            set {
                if (Benutzeränderung == value) return;
                SetValue("_Benutzeränderung", value, null, "Benutzeränderung");
                OnPropertyChanged("Benutzeränderung");
            }
        }

        /// <see cref="IArtikel.Einheit" />
        public string Einheit {
            get { return GetValue<string>(); }
            set {
                if (Einheit == value) return;
                SetValue(value);
                OnPropertyChanged("Einheit");
            }
        }

        /// <see cref="IArtikel.Einkaufspreis" />
        public decimal? Einkaufspreis {
            get { return GetValue<decimal?>(); }
            set {
                if (Einkaufspreis == value) return;
                SetValue(value);
                OnPropertyChanged("Einkaufspreis");
            }
        }

        /// <see cref="IArtikel.Einzelpreis" />
        public decimal Einzelpreis {
            get { return GetValue<decimal>(); }
            set {
                if (Einzelpreis == value) return;
                SetValue(value);
                OnPropertyChanged("Einzelpreis");
            }
        }

        /// <see cref="IArtikel.ErlöskontoId" />
        public Guid? ErlöskontoId {
            // The key #Erlöskonto differs from the property name ErlöskontoId, so the getter and
            // setter must keep the same key string.
            get { return GetValue<Guid?>("#Erlöskonto", null, "ErlöskontoId"); }
            set {
                if (ErlöskontoId == value) return;
                SetValue("#Erlöskonto", value, null, "ErlöskontoId");
                OnPropertyChanged("ErlöskontoId");
            }
        }

        /// <see cref="IArtikel.Farbe" />
        public int? Farbe {
            get { return GetValue<int?>(); }
            set {
                if (Farbe == value) return;
                // A colour of 0 is stored as null and reads back as null; the guard above compares
                // the raw value, so setting 0 while the stored value is 5 writes null.
                if(value==0) value=null;
                SetValue(value);
                OnPropertyChanged("Farbe");
            }
        }

        /// <see cref="IArtikel.Format" />
        public string Format {
            get { return GetValue<string>(); }
            set {
                if (Format == value) {
                    return;
                }
                // Null and DBNull compare as empty strings here, so switching between DBNull, null
                // and "" writes nothing into the row; PropertyChanged is still raised whenever the
                // guard above let the call through.
                if (GetString(value) != GetString(content["Format"]))
                    SetValue(value);
                OnPropertyChanged("Format");
            }
        }

        /// <summary>
        /// Any value that is neither null nor DBNull is cast to string, so the column must hold
        /// strings; null and DBNull become an empty string.
        /// </summary>
        private string GetString(object o) {
            if (o != null && o != DBNull.Value)
                return (string)o;
            return string.Empty;
        }

        /// <see cref="IArtikel.Guid" />
        public Guid Guid {
            get { return GetValue<Guid>(); }
            set {
                if (Guid == value) return;
                SetValue(value);
                OnPropertyChanged("Guid");
            }
        }

        /// <see cref="IArtikel.Icon" />
        public object Icon {
            get { return GetValue<object>(); }
            set {
                // Uses the static object.Equals rather than ==, which on object would compare
                // references; equal boxed values therefore count as unchanged.
                if (Equals(Icon, value)) {
                    return;
                }
                SetValue(value);
                
                OnPropertyChanged("Icon");
            }
        }

        /// <see cref="IArtikel.Id" />
        public int Id {
            get { return GetValue<int>(); }
            set {
                if (Id == value) return;
                SetValue(value);
                OnPropertyChanged("Id");
            }
        }

        /// <see cref="IArtikel.Konfig" />
        public string Konfig {
            get { return GetValue<string>(); }
            set {
                if (Konfig == value) return;
                SetValue(value);
                OnPropertyChanged("Konfig");
            }
        }

        /// <see cref="IArtikel.Kurzname" />
        public string Kurzname {
            get { return GetValue<string>(); }
            set {
                if (Kurzname == value) return;
                // A DataRow throws ConstraintException when the new value breaks a table
                // constraint such as a unique key.
                try
                {
                    SetValue(value);
                }
                catch (ConstraintException)
                {
                    // The exception is rethrown with the row attached, and PropertyChanged below
                    // is skipped because the write failed.
                    throw new ArtikelstammConstraintException(content);
                }
                OnPropertyChanged("Kurzname");
            }
        }

        /// <see cref="IArtikel.ModulKlassenname" />
        public string ModulKlassenname {
            get { return GetValue<string>("_Klassenname", null, "ModulKlassenname"); }
            set {
                if (ModulKlassenname == value) return;
                SetValue(value, null, "_Klassenname");
                OnPropertyChanged("ModulKlassenname");
            }
        }

        /// <see cref="IArtikel.ModulName" />
        public string ModulName {
            get { return GetValue<string>(); }
            set {
                if (ModulName == value) return;
                SetValue(value);
                OnPropertyChanged("ModulName");
            }
        }

        /// <see cref="IArtikel.Name" />
        public string Name {
            get { return GetValue<string>(); }
            set {
                if (Name == value) return;
                SetValue(value);
                OnPropertyChanged("Name");
            }
        }

        /// <see cref="IArtikel.Paragraph" />
        public string Paragraph {
            get { return GetValue<string>(); }
            set {
                if (Paragraph == value) return;
                SetValue(value);
                OnPropertyChanged("Paragraph");
            }
        }

        /// <see cref="IArtikel.RechnungsmodulId" />
        public int RechnungsmodulId {
            get { return GetValue<int>("#Rechnungsmodul", null, "RechnungsmodulId"); }
            set {
                if (RechnungsmodulId == value) return;
                SetValue("#Rechnungsmodul", value, null, "RechnungsmodulId");
                OnPropertyChanged("RechnungsmodulId");
            }
        }

        /// <see cref="IArtikel.Umsatzsteuer" />
        public int? Umsatzsteuer {
            get { return GetValue<int?>(); }
            set {
                if (Umsatzsteuer == value) return;
                SetValue(value);
                OnPropertyChanged("Umsatzsteuer");
            }
        }

        /// <see cref="IArtikel.ERechnungEinheitId" />
        public int? ERechnungEinheitId {
            get { return GetValue<int?>("#UnitCode#ERechnungsEinheit", null, "ERechnungEinheitId"); }
            set {
                if (ERechnungEinheitId == value) return;
                SetValue("#UnitCode#ERechnungsEinheit", value, null, "ERechnungEinheitId");
                OnPropertyChanged("ERechnungEinheitId");
            }
        }

        #endregion

        /// <summary>
        /// The row serves every GetValue and SetValue in the base class and is also kept in
        /// content.
        /// </summary>
        public Artikel(DataRow row) : base(row) {
            content = row;
        }

        /// <summary>
        /// Explicit interface indexer, reachable only through an IArtikel reference. It forwards
        /// the caller's key unchanged to GetValue and SetValue and passes the interface member name
        /// as the property name.
        /// </summary>
        object IArtikel.this[string name] {
            get => GetValue<object>(name, null, "VELVORA.GEObüro.Artikelstamm.Models.IArtikel.Item");
            set => SetValue(name, value, null, "VELVORA.GEObüro.Artikelstamm.Models.IArtikel.Item");
        }

        /// <summary>
        /// Exposes the base class's IsDetached through IArtikel, so callers holding only the
        /// interface can check the row state.
        /// </summary>
        bool IArtikel.IsDetached() {
            return base.IsDetached();
        }
    }
}
