/*
 * Holds one set of access rights for a named area as seven RechteObjekt slots (Aufrufen, Neu,
 * Speichern, Löschen, Ansicht, Drucken, Verschmelzen), each carrying an Erlaubt flag. The
 * constructors chain down to the four-argument one, which fills the slots from an array in that
 * fixed order. Assigning a denied object to Aufrufen clears Erlaubt on the other six slots, so
 * denying the right to call an area also denies every other right there. getRechteObjekt maps a
 * right's name to its slot, SetAll changes every slot at once, and the explicit interface members
 * expose the same slots as IRechteObjekt.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using VELVORA.GEObüro.Contracts;
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.Data
{
    [Serializable]
    public class GBZugriffsrecht : IGBZugriffsrecht, IZugriffsrecht
    {
        /// <summary>
        /// Backing field for Aufrufen; the constructor writes it directly, so the cascade in the
        /// property setter does not run during construction.
        /// </summary>
        private RechteObjekt _aufrufen;

        public GBZugriffsrecht() { }
        public GBZugriffsrecht(string name) : this(name, name == default ? new RechteObjektHelper().getRechteObjektArray(false, false, false, false, false, false, false) : default, (string)null) { }
        /// <summary>
        /// The enum value is turned into text through its TypeConverter, and that text becomes the
        /// class name.
        /// </summary>
        public GBZugriffsrecht(string name, RechteObjekt[] basicFunctions, VELVORA.GEObüro.Contracts.Zugriffsrechte recht) : this(name, basicFunctions, TypeDescriptor.GetConverter(recht).ConvertToString(recht)) { }
        public GBZugriffsrecht(string name, RechteObjekt[] basicFunctions, VELVORA.GEObüro.Contracts.Zugriffsrechte recht, string caption) : this(name, basicFunctions, TypeDescriptor.GetConverter(recht).ConvertToString(recht), caption) { }
        /// <summary>
        /// With no class name given, the name is used as class name and, through the next
        /// constructor, also as caption.
        /// </summary>
        public GBZugriffsrecht(string name, RechteObjekt[] basicFunctions) : this(name, basicFunctions, name) { }
        public GBZugriffsrecht(string name, RechteObjekt[] basicFunctions, string classname) : this(name, basicFunctions, classname, name) { }
        /// <summary>
        /// A non-null basicFunctions must hold at least seven entries in slot order; a shorter
        /// array throws IndexOutOfRangeException. ClassName is set only when an array is passed.
        /// </summary>
        public GBZugriffsrecht(string name, RechteObjekt[] basicFunctions, string className, string caption)
        {
            this.Name = name;
            // A null caption falls back to the name.
            this.Caption = caption ?? name;

            if (basicFunctions != null)
            {
                this.ClassName = className;
                this._aufrufen = basicFunctions[0];
                this.Neu = basicFunctions[1];
                this.Speichern = basicFunctions[2];
                this.Löschen = basicFunctions[3];
                this.Ansicht = basicFunctions[4];
                this.Drucken = basicFunctions[5];
                this.Verschmelzen = basicFunctions[6];
            }
        }

        /// <summary>
        /// Caption and Name carry XmlIgnore, so XML serialization keeps only ClassName and the
        /// permission slots.
        /// </summary>
        [XmlIgnore]
        public string Caption { get; set; }

        [XmlIgnore]
        public string Name { get; set; }

        public string ClassName { get; set; }

        #region Verwaltungsmethoden

        /// <summary>
        /// The match is case-sensitive and any unknown name returns null. "Dokumentvorschau" is an
        /// alias for Ansicht and "Dokument erzeugen" an alias for Drucken.
        /// </summary>
        public static IRechteObjekt getRechteObjekt(string name, GBZugriffsrecht z)
        {
            switch (name)
            {
                case "Aufrufen":
                return z.Aufrufen;
                case "Neu":
                return z.Neu;
                case "Speichern":
                return z.Speichern;
                case "Löschen":
                return z.Löschen;
                case "Ansicht":
                case "Dokumentvorschau":
                return z.Ansicht;
                case "Drucken":
                case "Dokument erzeugen":
                return z.Drucken;
                case "Verschmelzen":
                return z.Verschmelzen;
                default: return null;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// The cascade runs only on assignment: setting Erlaubt to false on the object already held
        /// later does not touch the other slots. Assigning null or an allowed object leaves them
        /// unchanged.
        /// </summary>
        public RechteObjekt Aufrufen
        {
            get { return _aufrufen; }
            set
            {
                _aufrufen = value;
                if (_aufrufen != null && !_aufrufen.Erlaubt)
                {
                    if (Neu != null) Neu.Erlaubt = false;
                    if (Speichern != null) Speichern.Erlaubt = false;
                    if (Löschen != null) Löschen.Erlaubt = false;
                    if (Ansicht != null) Ansicht.Erlaubt = false;
                    if (Drucken != null) Drucken.Erlaubt = false;
                    if (Verschmelzen != null) Verschmelzen.Erlaubt = false;
                }
            }
        }

        public RechteObjekt Neu { get; set; }
        public RechteObjekt Speichern { get; set; }
        public RechteObjekt Löschen { get; set; }
        public RechteObjekt Ansicht { get; set; }
        public RechteObjekt Drucken { get; set; }
        public RechteObjekt Verschmelzen { get; set; }

        #endregion

        #region APDS-Implementierung
        /// <summary>
        /// Each setter casts to RechteObjekt, so an IRechteObjekt of another type throws
        /// InvalidCastException; Aufrufen still goes through its cascading setter.
        /// </summary>
        IRechteObjekt IZugriffsrecht.Ansicht { get => Ansicht; set => Ansicht = (RechteObjekt)value; }
        IRechteObjekt IZugriffsrecht.Aufrufen { get => Aufrufen; set => Aufrufen = (RechteObjekt)value; }
        IRechteObjekt IZugriffsrecht.Drucken { get => Drucken; set => Drucken = (RechteObjekt)value; }
        IRechteObjekt IZugriffsrecht.Löschen { get => Löschen; set => Löschen = (RechteObjekt)value; }
        IRechteObjekt IZugriffsrecht.Neu { get => Neu; set => Neu = (RechteObjekt)value; }
        IRechteObjekt IZugriffsrecht.Speichern { get => Speichern; set => Speichern = (RechteObjekt)value; }
        /// <summary>
        /// Verschmelzen belongs to IGBZugriffsrecht, not to IZugriffsrecht.
        /// </summary>
        IRechteObjekt IGBZugriffsrecht.Verschmelzen { get => Verschmelzen; set => Verschmelzen = (RechteObjekt)value; }
        #endregion

        /// <summary>
        /// Null slots are skipped. Erlaubt is set on the held object, not through the Aufrufen
        /// setter, so passing false here triggers no cascade.
        /// </summary>
        public void SetAll(bool erlaubt)
        {
            if (Aufrufen != null) Aufrufen.Erlaubt = erlaubt;
            if (Neu != null) Neu.Erlaubt = erlaubt;
            if (Speichern != null) Speichern.Erlaubt = erlaubt;
            if (Löschen != null) Löschen.Erlaubt = erlaubt;
            if (Ansicht != null) Ansicht.Erlaubt = erlaubt;
            if (Drucken != null) Drucken.Erlaubt = erlaubt;
            if (Verschmelzen != null) Verschmelzen.Erlaubt = erlaubt;
        }
    }
}
